using System.Collections.Generic;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Binds tool strip items (menu items and buttons) to actions: a click invokes the action and
    /// the item follows the action's status. One action can be bound to several items.
    /// </summary>
    public class ActionToolStripMenuItemBuilder
    {
        /// <summary>
        /// The action is invoked with null arguments.
        /// </summary>
        public void TakeControl(ToolStripItem item, IAction action)
        {
            TakeControl(item, action, null);
        }

        /// <summary>
        /// The arguments are fetched from getArgs at click time, so they reflect the current
        /// selection.
        /// </summary>
        public void TakeControl(ToolStripItem item, IAction action, Func<Dictionary<string, object>> getArgs)
        {
            TakeAppearance(item, action);
            ShowStatus(item, action);

            item.Click += (sender, e) => action.Invoke(getArgs == null ? null : getArgs());
            action.StatusChanged += (sender, e) => OnStatusChanged(item, action);
        }

        /// <summary>
        /// Text and image set on the item itself win, so a menu keeps wording that fits its
        /// context (e.g. "&amp;Delete" in the package menu). An item that shows only its image
        /// takes the action's text, which then serves as its tool tip. Menu items without
        /// shortcut keys take the action's default ones.
        /// </summary>
        private static void TakeAppearance(ToolStripItem item, IAction action)
        {
            bool showsText = (item.DisplayStyle & ToolStripItemDisplayStyle.Text) == ToolStripItemDisplayStyle.Text;
            if (!showsText || string.IsNullOrEmpty(item.Text))
            {
                item.Text = action.Text;
            }

            if (item.Image == null)
            {
                item.Image = action.Image;
            }

            var menuItem = item as ToolStripMenuItem;
            if (menuItem != null && menuItem.ShortcutKeys == Keys.None)
            {
                menuItem.ShortcutKeys = action.DefaultShortcutKeys;
            }
        }

        /// <summary>
        /// Status changes can be raised on any thread; the item is updated on the thread of the
        /// tool strip that owns it. The status is read when the update runs, so the last change
        /// wins.
        /// </summary>
        private static void OnStatusChanged(ToolStripItem item, IAction action)
        {
            ToolStrip owner = item.Owner;
            if (owner != null && owner.InvokeRequired)
            {
                owner.BeginInvoke(new Proc(() => ShowStatus(item, action)));
            }
            else
            {
                ShowStatus(item, action);
            }
        }

        /// <summary>
        /// Enabled: enabled and visible; Disabled: visible but disabled; Unavailable: hidden.
        /// </summary>
        private static void ShowStatus(ToolStripItem item, IAction action)
        {
            ActionStatus status = action.Status;
            item.Enabled = status == ActionStatus.Enabled;
            item.Visible = status != ActionStatus.Unavailable;
        }
    }
}
