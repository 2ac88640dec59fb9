/*
 * Base for named model items: each instance gets a fresh Guid when constructed, which Id can
 * replace, and ToString shows Name, or "<No Name>" when it is null or empty; subclasses must
 * supply Clone.
 */
using System;
// ReSharper disable InconsistentNaming

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    [Serializable]
    public abstract class Artifact : Model, ICloneable
    {
        private Guid _id = Guid.NewGuid();
        private string _name;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            var name = _name;
            return String.IsNullOrEmpty(name) ? "<No Name>" : name;
        }

        public abstract Object Clone();
    }
}
