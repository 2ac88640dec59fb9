using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// The properties other controls attach to a control (for example its cell in a table), one
    /// set per owner. Sets are keyed by the owner's Id, which stays the same across saving and
    /// loading. Public members only, so XmlSerializer can write it.
    /// </summary>
    [Serializable]
    public class AttachedPropertySetCollection
    {
        private List<AttachedPropertySet> _sets = new List<AttachedPropertySet>();

        public List<AttachedPropertySet> Sets
        {
            get { return _sets; }
            set { _sets = value; }
        }

        /// <summary>
        /// The set of the owner, created on first use.
        /// </summary>
        public AttachedPropertySet this[Control owner]
        {
            get
            {
                var set = _sets.FirstOrDefault(s => s.OwnerId == owner.Id);
                if (set == null)
                {
                    set = new AttachedPropertySet {OwnerId = owner.Id};
                    _sets.Add(set);
                }
                return set;
            }
        }

        [XmlIgnore]
        public bool IsEmpty
        {
            get { return _sets.All(s => s.Properties.Count == 0); }
        }
    }
}
