/*
 * Implements the add-in entry points by forwarding menu lists, menu states, clicks, help requests
 * and element double-clicks to the menu trees of an IAddinApplication. Connect, disconnect, file
 * open and file close go to its AbstractAddinApplication base when it has one. A menu lookup turns
 * a location string into a root menu, then finds a submenu by name, then an item by name. The
 * leading '-' that EA uses to mark submenu names is added on the way out and stripped on the way
 * back. Disconnect is handed to a thread pool thread and followed by a forced garbage collection.
 * The remaining creation, deletion, output and notification events are acknowledged without
 * reaching the application.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Castle.Core.Logging;
using EA;
using JALMENIA.Commons;

namespace JALMENIA.EnterpriseArchitect.Core
{
    /// <summary>
    /// Routes events received from isolatad Enterprise Architect context to an application in
    /// core context.
    /// </summary>
    public class ApplicationRouterAddin : IAddin
    {
        /// <summary>
        /// FindMenuByLocation compares the location string sent by the host against these values
        /// exactly. Any other location, including MainMenu, selects the application's main menu.
        /// </summary>
        public const string DiagramMenu = "Diagram";
        public const string MainMenu = "MainMenu";
        public const string TreeViewMenu = "TreeView";

        /// <summary>
        /// Supplies the three menu trees. When it derives from AbstractAddinApplication, it also
        /// supplies the lifecycle and element-click handling.
        /// </summary>
        private readonly IAddinApplication _application;

        public ApplicationRouterAddin(IAddinApplication application)
        {
            if (application == null)
                throw new ArgumentNullException("application");

            _application = application;
        }

        public IAddinApplication Application
        {
            get { return _application; }
        }

        /// <summary>
        /// Null when the application does not derive from AbstractAddinApplication; connect,
        /// disconnect, element clicks, file open and file close are then skipped.
        /// </summary>
        private AbstractAddinApplication BaseApplication
        {
            get { return _application as AbstractAddinApplication; }
        }

        #region IAddin Members

        /// <summary>
        /// Connects the base application to the repository the host passes. The empty string is
        /// returned whether or not a base application exists.
        /// </summary>
        public virtual string EA_Connect(Repository repository)
        {
            if (BaseApplication != null)
                BaseApplication.Connect(repository);
            return String.Empty;
        }

        public virtual void EA_Disconnect()
        {
            try
            {
                // The disconnect runs later on a thread pool thread, and this call returns at
                // once. The catch covers only queuing the work item, not errors raised by the
                // disconnect itself.
                ThreadPool.QueueUserWorkItem(x => BaseApplicationDisconnect());
            }
            catch (Exception ex)
            {
                ILogger logger = IoC.Resolve<ILoggerFactory>().Create(GetType());
                logger.Error("Error occured during EA_Disconnect", ex);
            }
        }

        public object EA_GetMenuItems(Repository repository, string location, string menuName)
        {
            // itemName is empty, so the lookup stops at the menu addressed by location and
            // menuName, and its entries are listed.
            Menu menu = FindMenuItem(location, menuName, "");

            var items = new List<string>();
            foreach (MenuItem subItem in menu)
            {
                String name = subItem.Name;
                // A '-' prefix marks an entry that has children as a submenu. For example, an item
                // named Export that holds two children is listed as -Export, and ParseMenuName
                // strips the prefix again when the host later sends that name back.
                if (subItem.Count > 0)
                    name = "-" + name;
                items.Add(name);
            }
            
            return items.ToArray();
        }

        public void EA_GetMenuState(Repository repository, string location, string menuName, string itemName,
            ref bool isEnabled, ref bool isChecked)
        {
            // The item gets a chance to refresh its state before it is read. When no item matches,
            // isEnabled and isChecked keep the values the host passed in.
            var item = FindMenuItem(location, menuName, itemName) as MenuItem;
            if (item != null)
            {
                item.OnPreparingState(this, repository);
                // An item counts as enabled only when both the item and its parent are enabled.
                isEnabled = item.IsEnabled && item.IsParentEnabled;
                isChecked = item.IsChecked;
            }
        }

        public void EA_MenuClick(Repository repository, string location, string menuName, string itemName)
        {
            var item = FindMenuItem(location, menuName, itemName) as MenuItem;
            // This will be a Main Menu item if the EA menu item was from a sub menu item in the Diagram Manu
            if (item == null)
            {
                // Retries the same menu and item names against the main menu when the lookup under
                // the given location finds nothing.
                item = FindMenuItem(MainMenu, menuName, itemName) as MenuItem;
            }
            if (item != null)
                item.OnClicked(this, repository);
        }

        public void EA_OnOutputItemClicked(Repository repository, string tabName, string lineText, long ID)
        {
            //Empty
        }

        public void EA_OnOutputItemDoubleClicked(Repository repository, string tabName, string lineText, long lineNo)
        {
            //Empty
        }

        public void EA_ShowHelp(Repository repository, string location, string menuName, string itemName)
        {
            MenuItem item = FindMenuItem(location, menuName, itemName) as MenuItem;
            if (item != null)
                item.OnHelp(this, repository);
        }

        public void EA_FileOpen(Repository repository)
        {
            if (BaseApplication != null)
                BaseApplication.Open();
        }

        public void EA_FileClose(Repository repository)
        {
            if (BaseApplication != null)
                BaseApplication.Close();
        }

        /// <summary>
        /// This handler and the other pre- and post-event handlers below return true without
        /// consulting the application.
        /// </summary>
        public bool EA_OnPreDeleteElement(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreDeleteConnector(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreDeleteDiagram(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreDeletePackage(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreDeleteTechnology(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreNewElement(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreNewConnector(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreNewAttribute(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreNewMethod(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPreNewPackage(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPostNewElement(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPostNewConnector(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPostNewAttribute(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPostNewMethod(Repository repository, EventProperties info)
        {
            return true;
        }

        public bool EA_OnPostNewPackage(Repository repository, EventProperties info)
        {
            return true;
        } 

        public void EA_OnDeleteTechnology(Repository repository, EventProperties info)
        {
            //Empty
        }

        public void EA_OnImportTechnology(Repository repository, EventProperties info)
        {
            //Empty
        }

        public void EA_OnPostTransform(Repository repository, EventProperties info)
        {
            //Empty
        }

        public void EA_OnContextItemChanged(Repository repository, string guid, ObjectType ot)
        {
            //Empty
        }

        #endregion

        public bool EA_OnContextItemDoubleClicked(Repository repository, string guid, ObjectType ot)
        {
            // Only element double-clicks reach the application. Other object types, or an
            // application without the base class, return false.
            return ot == ObjectType.otElement && InvokeOnElementClickedEvent(repository, guid, true);
        }

        public void EA_OnNotifyContextItemModified(Repository repository, string guid, ObjectType ot)
        {
            //Empty
        }

        /// <summary>
        /// Resolves location to a root menu, then narrows to the submenu named menuName, then to
        /// the entry named itemName. An empty menuName or itemName skips that step. A null from
        /// Find skips the item step, and null is returned.
        /// </summary>
        private Menu FindMenuItem(string location, string menuName, string itemName)
        {
            Menu menu = FindMenuByLocation(location);
            if (menuName.Length > 0)
                menu = menu.Find(ParseMenuName(menuName));

            if (menu != null)
            {
                if (itemName.Length > 0)
                    menu = menu[ParseMenuName(itemName)];
            }

            return menu;
        }

        private static string ParseMenuName(string name)
        {
            // EA will send the name of the menu item including the "-" character to indicate that the
            // item is a submenu. We don't want that for the purposes of this method,
            // which should just find the appropriate submenu by its name.
            if (!String.IsNullOrEmpty(name))
            {
                // For example, -Export becomes Export, while Export, an empty string or null come
                // back unchanged.
                if (name.StartsWith("-"))
                    return name.Substring(1);
            }
            return name;
        }

        private Menu FindMenuByLocation(String location)
        {
            switch (location)
            {
                case TreeViewMenu:
                    return Application.TreeViewMenu;
                case DiagramMenu:
                    return Application.DiagramMenu;
                default:
                    return Application.MainMenu;
            }
        }

        private bool InvokeOnElementClickedEvent(Repository repository, String guid, bool isDoubleClick)
        {
            return BaseApplication != null && 
                BaseApplication.OnElementClicked(guid, isDoubleClick);
        }

        private void BaseApplicationDisconnect()
        {
            if (BaseApplication != null)
                BaseApplication.Disconnect();
            // Forcing a collection and waiting for pending finalizers after the disconnect means
            // objects left unreferenced by it are collected and finalized before this work item
            // finishes.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
