using System;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using ScreenArchitect;

namespace JALMENIA.ScreenArchitect.Core.Services
{
    /// <summary>
    /// The actions get one command performer; this one hands each command to the designer that
    /// is the active document, and does nothing while none is.
    /// </summary>
    public class ActiveDesignerCommandPerformer : ICommandPerformer
    {
        private readonly IDockPanel _dockPanel;

        public ActiveDesignerCommandPerformer(IDockPanel dockPanel)
        {
            if (dockPanel == null) throw new ArgumentNullException("dockPanel");
            _dockPanel = dockPanel;
        }

        public void PerformCommand(CommandID commandId)
        {
            var designer = _dockPanel.ActiveDocument as ICommandPerformer;
            if (designer != null)
            {
                designer.PerformCommand(commandId);
            }
        }
    }
}
