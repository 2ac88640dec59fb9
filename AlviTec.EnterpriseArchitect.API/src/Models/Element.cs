using System;
using System.Collections.Generic;
using System.Linq;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Element
    {
        /// <summary>
        /// Defaults for a new element are a fresh Guid and Type "Class". Both timestamps are set to
        /// local DateTime.Now at construction.
        /// </summary>
        private Guid _guid = Guid.NewGuid();
        private string _type = "Class";
        private DateTime? _created = DateTime.Now;
        private DateTime? _lastUpdatedAt = DateTime.Now;

        public virtual int Id { get; set; }

        public virtual string Type
        { 
            get { return _type; } 
            set { _type = value; }
        }
        public virtual string PrivateData1 { get; set; }
        public virtual string PrivateData2 { get; set; }
        /// <summary>
        /// Difficulty reads and writes this same field, so setting either one changes the other.
        /// </summary>
        public virtual string PrivateData3 { get; set; }
        /// <summary>
        /// Priority reads and writes this same field, so setting either one changes the other.
        /// </summary>
        public virtual string PrivateData4 { get; set; }
        public virtual string PrivateData5 { get; set; }
        public virtual string Status { get; set; }
        public virtual string Name { get; set; }
        public virtual string Author { get; set; }
        public virtual string Stereotype { get; set; }
        public virtual int? TreePosition { get; set; }
        public virtual string Notes { get; set; }

        /// <summary>
        /// Elements are always owned by packages
        /// There are no sub-elements owning other elements. 
        /// </summary>
        public virtual Package Package { get; set; }

        public virtual IList<Tag> Tags { get; set; }

        public virtual Element Parent { get; set; }

        public virtual IList<Element> Children { get; set; }

        public virtual IList<Constraint> Constraints { get; set; }

        public virtual IList <Scenario> Scenarios { get; set; }

        public virtual IList<Requirement> Requirements { get; set; }

        public virtual DateTime? CreatedAt
        {
            get
            {
                return _created;
            }
            set
            {
                _created = value;
            }
        }

        /// <summary>
        /// Nothing here updates this on change. Callers must set it themselves.
        /// </summary>
        public virtual DateTime? LastUpdatedAt
        {
            get 
            {
                return _lastUpdatedAt;
            }
            set
            {
                _lastUpdatedAt = value;
            }
        }

        /// <summary>
        /// Difficulty is actually stored in PrivateData3 field inside EA
        /// There isn't a supported way to retrieve or set this value, so implemented as the PrivateData3 proxy.
        /// </summary>
        public virtual string Difficulty
        {
            get
            {
                return PrivateData3;
            }
            set
            {
                PrivateData3 = value;
            }
        }

        /// <summary>
        /// Priority is actually stored in PrivateData2 field inside EA
        /// There isn't a supported way to retrieve or set this value, so implemented as the PrivateData2 proxy.
        /// </summary>
        public virtual string Priority
        {
            get
            {
                return PrivateData2;
            }
            set
            {
                PrivateData2 = value;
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
        /// Will populate the Tags collection if it is not already
        /// </summary>
        public virtual void AddTag(Tag tag)
        {
            // The back-reference is set before the tag is added, so tag.Element and Tags agree. A
            // null tag throws.
            if (Tags == null)
            {
                Tags = new List<Tag>();
            }

            tag.Element = this;
            Tags.Add(tag);
        }

        /// <summary>
        /// Will populate the Tags collection if it is not already
        /// </summary>
        public virtual Tag AddTag(string name, string value)
        {
            // An empty name is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            var tag = new Tag { Name = name, Value = value };
            AddTag(tag);
            return tag;
        }

        /// <summary>
        /// Will populate the Tags collection if it is not already
        /// </summary>
        public virtual Tag AddTag(string name, string value, string notes)
        {
            var tag = AddTag(name, value);
            tag.Notes = notes;
            return tag;
        }

        /// <summary>
        /// Names compare case-sensitively and return the first match. Duplicate names are possible
        /// because AddTag does not check.
        /// </summary>
        public virtual Tag TryGetTagByName(string name)
        {
            if (Tags == null)
            {
                return null;
            }

            return Tags.FirstOrDefault(tag => tag.Name == name);
        }

        /// <summary>
        /// This always returns false. No lock state is read.
        /// </summary>
        public virtual bool IsLocked
        {
            get
            {
                return false;
            }
        }
    }
}
