/*
 * Menu entry that can also hold child items, with enabled and checked state and three events. The
 * internal On methods raise each event with the sender given by the caller and new arguments that
 * pair the repository with this item.
 */
using System;
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class MenuItem : Menu
    {
        public event EventHandler<MenuItemEventArgs> PreparingState;
        public event EventHandler<MenuItemEventArgs> Clicked;
        public event EventHandler<MenuItemEventArgs> Help;

        private bool _isEnabled = true;

        public MenuItem(Menu parent) : base(parent) {}

        public MenuItem(Menu parent, string name) : this(parent)
        {
            Name = name;
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }

            set { _isEnabled = value; }
        }

        /// <summary>
        /// True unless some ancestor that is a MenuItem is disabled; ancestors that are plain Menu
        /// objects are skipped, and the item's own IsEnabled is not considered. For example, an
        /// item whose grandparent item is disabled reports false even when its parent is enabled.
        /// </summary>
        public bool IsParentEnabled
        {
            get
            {
                for (Menu parent = Parent; parent != null; parent = parent.Parent)
                {
                    var menu = parent as MenuItem;

                    if (menu == null)
                    {
                        continue;
                    }

                    if (menu.IsEnabled == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool IsChecked { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Does nothing when there are no subscribers; otherwise each call builds a new
        /// MenuItemEventArgs.
        /// </summary>
        internal void OnClicked(object sender, Repository repository)
        {
            if (Clicked != null)
            {
                Clicked(sender, new MenuItemEventArgs(repository, this));
            }
        }

        internal void OnHelp(object sender, Repository repository)
        {
            if (Help != null)
            {
                Help(sender, new MenuItemEventArgs(repository, this));
            }
        }

        /// <summary>
        /// Works like OnClicked, but for the PreparingState event, where subscribers can set the
        /// item's state.
        /// </summary>
        internal void OnPreparingState(object sender, Repository repository)
        {
            if (PreparingState != null)
            {
                PreparingState(sender, new MenuItemEventArgs(repository, this));
            }
        }
    }
}
