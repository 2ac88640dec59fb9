/*
 * Keeps name/value pairs in a plain list rather than a dictionary, so the whole set serializes as
 * is. Lookups take the first pair whose name matches, so duplicate names in a list assigned
 * through Properties are never read past the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// Named string values that one owner attaches to a control.
    /// </summary>
    [Serializable]
    public class AttachedPropertySet
    {
        private List<AttachedProperty> _properties = new List<AttachedProperty>();

        public Guid OwnerId { get; set; }

        public List<AttachedProperty> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Names are compared with string equality, so matching is case-sensitive.
        /// </summary>
        public bool HasProperty(string name)
        {
            return _properties.Any(p => p.Name == name);
        }

        /// <summary>
        /// Null for a property that is not set.
        /// </summary>
        public string this[string name]
        {
            get
            {
                var property = _properties.FirstOrDefault(p => p.Name == name);
                return property == null ? null : property.Value;
            }
            // Updates the first pair with this name in place, or appends a new pair. Setting null
            // stores null rather than removing the pair, so HasProperty stays true afterwards.
            set
            {
                var property = _properties.FirstOrDefault(p => p.Name == name);
                if (property == null)
                {
                    _properties.Add(new AttachedProperty {Name = name, Value = value});
                }
                else
                {
                    property.Value = value;
                }
            }
        }

        [Serializable]
        public class AttachedProperty
        {
            public string Name { get; set; }

            public string Value { get; set; }
        }
    }
}
