/*
 * Edit-menu actions that forward a designer command, such as cut, copy or undo, to a command
 * performer. The shared base enables an action only while the dock panel's active document has
 * keyboard focus. It re-checks this whenever the panel's active content, document or pane changes.
 * Each subclass only supplies a name, caption, shortcut and command id. The paste-image action
 * also ties its status to whether the clipboard holds an image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Clipboard;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using ScreenArchitect;
using IDockPanel = ScreenArchitect.IDockPanel;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public abstract class AbstractEditAction : AbstractAction
    {
        /// <summary>
        /// Command handed to the performer on each invoke; fixed by the subclass.
        /// </summary>
        private readonly CommandID _commandId;
        private readonly ICommandPerformer _commandPerformer;
        private readonly IDockPanel _panel;

        public AbstractEditAction(string name, string text, ActionStatus status, Keys defaultShortcutKeys,
                                  ICommandPerformer commandPerformer, CommandID commandId, IDockPanel dockPanel)
            : base(name, text, status, defaultShortcutKeys)
        {
            if (commandPerformer == null)
            {
                throw new ArgumentNullException("commandPerformer");
            }
            if (dockPanel == null)
            {
                throw new ArgumentNullException("dockPanel");
            }

            _commandPerformer = commandPerformer;
            _panel = dockPanel;

            _commandId = commandId;

            // All three events share one handler, so any change of active content, document or
            // pane reruns the same focus test.
            dockPanel.ActiveContentChanged += UpdateState;
            dockPanel.ActiveDocumentChanged += UpdateState;
            dockPanel.ActivePaneChanged += UpdateState;
        }

        /// <summary>
        /// Status is not computed in the constructor, so the status passed in stays until the first
        /// panel event; every subclass here passes Enabled.
        /// </summary>
        private void UpdateState(object sender, EventArgs e)
        {
            // ContainsFocus is also true when a child control of the document form has focus. If
            // focus moves to a tool window, the action turns Disabled. The null check comes first,
            // so a panel with no active document never touches DockHandler.
            if (_panel.ActiveDocument != null && _panel.ActiveDocument.DockHandler.Form.ContainsFocus)
            {
                Status = ActionStatus.Enabled;
            }
            else
            {
                Status = ActionStatus.Disabled;
            }
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // args is ignored; the command id alone decides what the performer does.
            _commandPerformer.PerformCommand(_commandId);
        }
    }

    #region EditActions

    public class EditCutAction : AbstractEditAction
    {
        /// <summary>
        /// new hides the base class's ActionName. Each subclass exposes its own constant, but code
        /// reading it through the base type gets the base value.
        /// </summary>
        public new const string ActionName = "Edit.Cut";

        public EditCutAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Cut", ActionStatus.Enabled, Keys.X | Keys.Control, commandPerformer, StandardCommands.Cut,
                   dockPanel)
        {
        }
    }

    public class EditCopyAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.Copy";

        public EditCopyAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Copy", ActionStatus.Enabled, Keys.C | Keys.Control, commandPerformer, StandardCommands.Copy,
                   dockPanel)
        {
        }
    }

    public class EditPasteAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.Paste";

        public EditPasteAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Paste", ActionStatus.Enabled, Keys.V | Keys.Control, commandPerformer, StandardCommands.Paste,
                   dockPanel)
        {
        }
    }

    public class EditPasteImageAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.PasteImage";

        /// <summary>
        /// Bound to Ctrl+Shift+V, next to plain Paste on Ctrl+V. It forwards a command id from
        /// DefaultMenuCommandService rather than a StandardCommands entry.
        /// </summary>
        public EditPasteImageAction(ICommandPerformer commandPerformer, IClipboardMonitorService clipboardMonitorService,
                                    IDockPanel dockPanel)
            : base(ActionName, "Paste Image", ActionStatus.Enabled, Keys.V | Keys.Shift | Keys.Control, commandPerformer,
                   DefaultMenuCommandService.PasteImageCommand, dockPanel)
        {
            // Both this handler and the base focus handler write Status, so whichever event fired
            // last decides. For example, copying an image enables the action even while no
            // document has focus.
            clipboardMonitorService.ClipboardChanged += clipboardMonitorService_ClipboardChanged;
            // Sets the first status from the current clipboard contents, replacing the Enabled
            // passed to the base.
            clipboardMonitorService_ClipboardChanged(this, EventArgs.Empty);
        }

        private void clipboardMonitorService_ClipboardChanged(object sender, EventArgs e)
        {
            Status = (Clipboard.ContainsImage() ? ActionStatus.Enabled : ActionStatus.Disabled);
        }
    }

    public class EditDeleteAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.Delete";

        /// <summary>
        /// Bound to the bare Delete key, with no modifier, unlike the other edit shortcuts.
        /// </summary>
        public EditDeleteAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Delete", ActionStatus.Enabled, Keys.Delete, commandPerformer, StandardCommands.Delete,
                   dockPanel)
        {
        }
    }

    public class EditSelectAllAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.SelectAll";

        public EditSelectAllAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Select All", ActionStatus.Enabled, Keys.A | Keys.Control, commandPerformer,
                   StandardCommands.SelectAll,
                   dockPanel)
        {
        }
    }

    public class EditClearSelectionAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.ClearSelection";

        /// <summary>
        /// No shortcut; like Paste Image it forwards a command id from DefaultMenuCommandService.
        /// </summary>
        public EditClearSelectionAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Clear Selection", ActionStatus.Enabled, Keys.None, commandPerformer,
                   DefaultMenuCommandService.ClearSelectionCommand,
                   dockPanel)
        {
        }
    }

    public class EditUndoAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.Undo";

        /// <summary>
        /// Undo and Redo use Ctrl+Z and Ctrl+Y and, like the rest, are enabled only while the
        /// document has focus.
        /// </summary>
        public EditUndoAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Undo", ActionStatus.Enabled, Keys.Z | Keys.Control, commandPerformer, StandardCommands.Undo,
                   dockPanel)
        {
        }
    }

    public class EditRedoAction : AbstractEditAction
    {
        public new const string ActionName = "Edit.Redo";

        public EditRedoAction(ICommandPerformer commandPerformer, IDockPanel dockPanel)
            : base(ActionName, "Redo", ActionStatus.Enabled, Keys.Y | Keys.Control, commandPerformer, StandardCommands.Redo,
                   dockPanel)
        {
        }
    }

    #endregion
}
