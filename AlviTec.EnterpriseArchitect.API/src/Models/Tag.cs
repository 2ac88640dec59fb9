using System;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public class Tag : ITag
    {
        private Guid _guid = Guid.NewGuid();
        private string _notes;
        private string _value;

        public virtual int Id { get; set; }
        
        /// <summary>
        /// The tag name
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// The tag value
        /// If set to an empty string or null, the stored value will always be null
        /// </summary>
        public virtual string Value
        {
            // After setting "" this reads back null, so comparing against an empty string never
            // matches.
            get
            {
                return _value;
            }
            set
            {
                _value = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        /// <summary>
        /// The tag notes
        /// If set to an empty string or null, the stored value will always be null
        /// </summary>
        public virtual string Notes
        {
            get
            {
                return _notes;
            }
            // After setting "" this reads back null, so comparing against an empty string never
            // matches.
            set
            {
                _notes = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public virtual Element Element { get; set; }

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
    }
}
