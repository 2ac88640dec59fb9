/*
 * Models a package in a tree of packages, where each package can own elements and child packages.
 * A new package gets a fresh Guid from its constructor, and the setter can replace it with an
 * existing identity. The package with no Parent is the model itself, so IsModel follows directly
 * from Parent.
 */
using System;
using System.Collections.Generic;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Package
    {
        private Guid _guid;
        private string _name;

        public Package()
        {
            _guid = Guid.NewGuid();
        }

        public virtual int Id { get; set; }

        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public virtual DateTime? CreatedDate { get; set; }
        public virtual DateTime? ModifiedDate { get; set; }
        public virtual string Notes { get; set; }
        public virtual string XMLPath { get; set; }
        /// <summary>
        /// IsControlled, Protected, UseDTD and LogXML are plain integers stored as given; nothing
        /// here limits their range.
        /// </summary>
        public virtual int IsControlled { get; set; }
        public virtual DateTime? LastLoadDate { get; set; }
        public virtual DateTime? LastSaveDate { get; set; }
        public virtual string Version { get; set; }
        public virtual int Protected { get; set; }
        public virtual string PkgOwner { get; set; }
        public virtual string UMLVersion { get; set; }
        public virtual int UseDTD { get; set; }
        public virtual int LogXML { get; set; }
        public virtual string CodePath { get; set; }
        public virtual string Namespace { get; set; }
        public virtual int? TreePosition { get; set; }
        public virtual string Flags { get; set; }
        public virtual int? BatchSave { get; set; }
        public virtual int? BatchLoad { get; set; }

        /// <summary>
        /// Null marks the root. Setting a Parent makes IsModel false, but it does not add this
        /// package to the parent's Children.
        /// </summary>
        public virtual Package Parent { get; set; }

        /// <summary>
        /// Root nodes don't have a parent
        /// 
        /// Model Name is the Name of the root element, also
        /// Root is the name of the model.
        /// </summary>
        public virtual bool IsModel
        {
            get
            {
                return Parent == null;
            }
        }

        public virtual Guid Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        /// <summary>
        /// Elements and Children are not created here and stay null until assigned.
        /// </summary>
        public virtual IList<Element> Elements { get; set; }

        public virtual IList<Package> Children { get; set; }
    }
}
