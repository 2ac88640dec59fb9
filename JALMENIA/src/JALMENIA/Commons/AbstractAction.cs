/*
 * Provides a base action that holds a fixed name, display text and default shortcut, plus a
 * mutable status that decides whether it can run. Changing Status to a different value raises
 * StatusChanged. Invoke calls the subclass's DoInvoke only while the status is Enabled, and passes
 * an empty dictionary in place of null arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Base class for good citizens implementing IAction.
    /// </summary>
    public abstract class AbstractAction : IAction
    {
        #region Fields
        private ActionStatus _status = ActionStatus.Unavailable;
        private readonly Keys _defaultShortcutKeys ;
        private readonly String _name ;
        private readonly String _text;
        #endregion

        #region Events
        /// <summary>
        /// Event triggered after the status of this action has changed.
        /// </summary>
        public event EventHandler StatusChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Chains through the other constructors, so the action starts Enabled with Keys.None as
        /// its shortcut.
        /// </summary>
        public AbstractAction(String name, String text) : this(name, text, ActionStatus.Enabled) {}

        public AbstractAction(String name, String text, ActionStatus status) : this(name, text, status, Keys.None){ }

        public AbstractAction(String name, String text, ActionStatus status, Keys defaultShortcutKeys)
        {
            // Empty strings are rejected as well as null, and both are reported as
            // ArgumentNullException.
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (String.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException("text");
            }

            _name = name;
            _text = text;
            _status = status;
            _defaultShortcutKeys = defaultShortcutKeys;
        }

        #endregion

        #region Properties
        public String Name { get { return _name; } }

        public ActionStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                // Assigning the status the action already has raises no StatusChanged event.
                if (_status != value)
                {
                    _status = value;
                    OnStatusChanged();
                }
            }
        }

        public void Invoke(Dictionary<String, object> args)
        {
            // Any status other than Enabled makes the call return silently, without an exception
            // or any effect.
            if (ActionStatus.Enabled == Status)
            {
                if (args == null)
                {
                    args = new Dictionary<String, object>();
                }

                DoInvoke(args);
            }
        }

        public String Text { get { return _text; } }

        public Keys DefaultShortcutKeys { get { return _defaultShortcutKeys; } }

        /// <summary>
        /// Returns null unless a subclass overrides it to supply an image.
        /// </summary>
        public virtual System.Drawing.Image Image { get { return null; } }
        #endregion

        #region Methods
        protected void OnStatusChanged()
        {
            // The event field is null while no handler is subscribed, so this check avoids a
            // NullReferenceException.
            if (StatusChanged != null)
            {
                StatusChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When called through Invoke, args is never null, though it may be empty.
        /// </summary>
        protected abstract void DoInvoke(Dictionary<String, object> args);
        #endregion
    }
}
