/*
 * Event data that carries the repository and the menu item that raised the event. A null menu item
 * is rejected; a null repository is stored as given.
 */
using System;
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class MenuItemEventArgs : EventArgs
    {
        private readonly MenuItem _menuItem;
        private readonly Repository _repository;

        public MenuItemEventArgs(Repository repository, MenuItem menuItem)
        {
            if (menuItem == null)
            {
                throw new ArgumentNullException("menuItem");
            }

            _repository = repository;
            _menuItem = menuItem;
        }

        public Repository Repository { get { return _repository; } }

        public MenuItem MenuItem { get { return _menuItem; } }
    }
}
