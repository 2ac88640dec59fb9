/*
 * Holds an ordered list of menu items and links each menu to the menu above it, so items can be
 * reached by index, by name or through a search of the whole subtree. A MenuItem is itself a Menu,
 * so every item can hold its own child items. The chain of parents, fixed at construction, lets
 * any node find the root. Items made through Add(string) get this menu as their parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class Menu : IEnumerable<MenuItem>
    {
        private readonly Menu _parent;
        private readonly List<MenuItem> _items = new List<MenuItem>();

        public Menu(Menu parent)
        {
            _parent = parent;
        }

        public Menu() : this(null) {}

        public int Count { get { return _items.Count; } }

        public MenuItem this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// Matches names case-insensitively with the invariant culture and returns the first match
        /// or null, so "File" and "FILE" find the same item; duplicate names are allowed.
        /// </summary>
        public MenuItem this[string name]
        {
            get
            {
                return _items.Find(
                    item => item.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Follows Parent links upward until one is null; a menu built without a parent is its own
        /// top.
        /// </summary>
        public Menu Top
        {
            get
            {
                Menu current = this;

                while (current.Parent != null)
                {
                    current = current.Parent;
                }

                return current;
            }
        }

        public Menu Parent { get { return _parent; } }

        public IEnumerator<MenuItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public MenuItem Add(string name)
        {
            var item = new MenuItem(this, name);
            Add(item);
            return item;
        }

        /// <summary>
        /// The item's Parent was set when it was built and is not changed here.
        /// </summary>
        public void Add(MenuItem item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Checks direct children first, then searches each child's subtree depth-first in list
        /// order and stops at the first hit; returns null when no item anywhere below matches.
        /// </summary>
        public MenuItem Find(string name)
        {
            MenuItem item = this[name];

            if (item == null)
            {
                foreach (MenuItem i in this)
                {
                    item = i.Find(name);

                    if (item != null)
                    {
                        break;
                    }
                }
            }

            return item;
        }
    }
}
