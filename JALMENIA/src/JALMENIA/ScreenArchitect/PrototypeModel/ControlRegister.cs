/*
 * Keeps control types in a list without duplicates, where each type's index is its registration
 * position; registering a type again leaves it at its first position.
 */
using System;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// The model types the control plugins register, in registration order.
    /// </summary>
    public class ControlRegister : IControlRegister
    {
        private readonly List<Type> _types = new List<Type>();

        public int Count
        {
            get { return _types.Count; }
        }

        public Type this[int index]
        {
            get { return _types[index]; }
        }

        public void RegisterControl(Type controlType)
        {
            if (!_types.Contains(controlType))
            {
                _types.Add(controlType);
            }
        }

        /// <summary>
        /// Removing a type that is not registered does nothing; removing one shifts every later
        /// type down one index.
        /// </summary>
        public void UnregisterControl(Type controlType)
        {
            _types.Remove(controlType);
        }

        public bool IsRegistered(Type controlType)
        {
            return _types.Contains(controlType);
        }
    }
}
