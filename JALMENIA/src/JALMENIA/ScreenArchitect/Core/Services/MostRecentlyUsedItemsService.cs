/*
 * Keeps a most-recently-used file list in a WinForms menu in step with a persistent store, and
 * opens a project when one of its entries is clicked. The main constructor builds the inline menu
 * under the given owner item, sized by the store's entry limit, and fills it from the store. Each
 * public add, remove or rename runs on the UI thread and then writes the whole menu back to the
 * store, so the store matches the menu after every change. Clicks are sent to the project-open
 * action found in the IoC container.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Controls;

namespace JALMENIA.ScreenArchitect.Core.Services
{
    public class MostRecentlyUsedItemsService : IMostRecentlyUsedItemsService
    {
        private readonly MruStripMenu _menu;
        private readonly ToolStripMenuItem _owner;
        private readonly IMruStore _store;

        public MostRecentlyUsedItemsService(ToolStripMenuItem owner, ToolStripMenuItem existingMenuItem,
                                            IMruStore store)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");

            if (existingMenuItem == null)
                throw new ArgumentNullException("existingMenuItem");

            if (store == null)
                throw new ArgumentNullException("store");

            // The entry limit comes from the store, and HandleClickOfMruItem is passed in as the
            // click callback, so every entry click goes through this class.
            _menu = new MruStripMenuInline(owner, existingMenuItem, HandleClickOfMruItem, store.GetMaxEntries());
            // Loading has to happen after the menu exists. The fields are set only after this
            // step, so nothing in the class uses them while the menu is being filled.
            _menu.LoadFromStore(store);

            _owner = owner;
            _store = store;
        }

        /// <summary>
        /// Takes an already built menu and sets only the store and menu fields. Nothing is loaded
        /// from the store here.
        /// </summary>
        public MostRecentlyUsedItemsService(IMruStore store, MruStripMenu menu)
        {
            _store = store;
            _menu = menu;
        }

        /// <summary>
        /// The check uses the ToolStrip that owns the owner item. Control.Invoke blocks the caller
        /// until the action has finished on the UI thread, so each mutator returns only after the
        /// menu and store are both updated.
        /// </summary>
        public void InvokeOnUserInterfaceThread(Action action)
        {
            if (_owner.Owner.InvokeRequired)
            {
                _owner.Owner.Invoke(action);
                return;
            }

            action();
        }

        public void AddFile(string filename)
        {
            // The change and the save run together in one delegate, so no other UI-thread work can
            // see the menu changed but not yet saved.
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.AddFile(filename);
                                                _menu.SaveToStore(_store);
                                            });
        }

        public void AddFile(string filename, string entryname)
        {
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.AddFile(filename, entryname);
                                                _menu.SaveToStore(_store);
                                            });
        }

        /// <summary>
        /// Removes an entry by its position in the menu rather than by file name. The change and
        /// the save run on the UI thread like every other mutator.
        /// </summary>
        public void RemoveFile(int number)
        {
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.RemoveFile(number);
                                                _menu.SaveToStore(_store);
                                            });
        }

        public void RemoveFile(string filename)
        {
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.RemoveFile(filename);
                                                _menu.SaveToStore(_store);
                                            });
        }

        public void RemoveAll()
        {
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.RemoveAll();
                                                _menu.SaveToStore(_store);
                                            });
        }

        /// <summary>
        /// The second overload also replaces the entry's display name. Both save right away, the
        /// same as the add and remove methods.
        /// </summary>
        public void RenameFile(string oldFilename, string newFilename)
        {
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.RenameFile(oldFilename, newFilename);
                                                _menu.SaveToStore(_store);
                                            });
        }

        public void RenameFile(string oldFilename, string newFilename, string newEntryname)
        {
            InvokeOnUserInterfaceThread(() =>
                                            {
                                                _menu.RenameFile(oldFilename, newFilename, newEntryname);
                                                _menu.SaveToStore(_store);
                                            });
        }

        /// <summary>
        /// The click index is ignored. Only the file name is passed on, under the "FileName" key,
        /// to the action registered for FileOpenProjectAction.
        /// </summary>
        private void HandleClickOfMruItem(int number, string filename)
        {
            var action = IoC.Resolve<ActionContainer>()[typeof(FileOpenProjectAction)];
            var arguments = new Dictionary<string, object>();
            arguments["FileName"] = filename;
            action.Invoke(arguments);
        }
    }
}
