/*
 * Saves the prototype designer that is currently active in the dock panel. The enabled state is
 * re-evaluated whenever the active content or active document changes and once at construction.
 * Invoking saves the same designer that the status check finds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class SaveAction : AbstractAction
    {
        public const string ActionName = "File.Save";
        private readonly global::ScreenArchitect.IDockPanel _dockPanel;

        public SaveAction(global::ScreenArchitect.IDockPanel dockPanel)
            : base(ActionName, "&Save", ActionStatus.Disabled, Keys.S | Keys.Control)
        {
            if (dockPanel == null) throw new ArgumentNullException("dockPanel");
            _dockPanel = dockPanel;
            // The same handler serves both events, so a change of either the active document or
            // the active content updates Status.
            _dockPanel.ActiveContentChanged += DockPanel_ActiveItemChanged;
            _dockPanel.ActiveDocumentChanged += DockPanel_ActiveItemChanged;
            // Status is set here, at construction, so the action is correct before either event
            // has fired.
            UpdateStatus();
        }

        private PrototypeDesigner.Content.PrototypeDesignerContent ActiveDesigner
        {
            get
            {
                // The active document is checked first. Active content is used only when the
                // document is not a PrototypeDesignerContent, for example when it is some other
                // document type or null.
                var designer = _dockPanel.ActiveDocument as PrototypeDesigner.Content.PrototypeDesignerContent;
                if (designer == null)
                {
                    designer = _dockPanel.ActiveContent as PrototypeDesigner.Content.PrototypeDesignerContent;
                }
                return designer;
            }
        }

        private void DockPanel_ActiveItemChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            // Ctrl+S is therefore enabled only while a designer can be found through either route.
            Status = ActiveDesigner != null ? ActionStatus.Enabled : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            var designer = ActiveDesigner;
            // The designer is re-read at invoke time, so if nothing is active, the save does
            // nothing.
            if (designer != null)
            {
                designer.Save();
            }
        }
    }
}
