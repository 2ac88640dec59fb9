using System;
using System.Collections.Generic;
using System.Linq;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// The child controls of a container.
    /// </summary>
    [Serializable]
    public class ControlCollection : List<Control>, ICloneable
    {
        public ControlCollection()
        {
        }

        public ControlCollection(IEnumerable<Control> controls) : base(controls)
        {
        }

        /// <summary>
        /// True when a control with this Id is in the collection (children are not searched).
        /// </summary>
        public bool Contains(Guid id)
        {
            return this.Any(control => control.Id == id);
        }

        /// <summary>
        /// Lowest ZOrder first; controls with the same ZOrder keep their order.
        /// </summary>
        public ControlCollection SortByZOrder()
        {
            return new ControlCollection(this.OrderBy(control => control.ZOrder));
        }

        /// <summary>
        /// Copies each control through its own Clone.
        /// </summary>
        public object Clone()
        {
            return new ControlCollection(this.Select(control => (Control) control.Clone()));
        }
    }
}
