using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    /// <summary>
    /// Shows the modelling tool's properties dialog for the element of a designer control; the
    /// designer's context menu passes its "ArtifactId".
    /// </summary>
    public class ViewPropertiesAction : AbstractAction
    {
        public const string ActionName = "General.ViewProperties";
        private readonly IEaDialogManager _dialogManager;
        private readonly IWin32Window _owner;

        public ViewPropertiesAction(IWin32Window owner, IEaDialogManager dialogManager)
            : base(ActionName, "Properties...", ActionStatus.Enabled, Keys.None)
        {
            if (owner == null) throw new ArgumentNullException("owner");
            if (dialogManager == null) throw new ArgumentNullException("dialogManager");

            _owner = owner;
            _dialogManager = dialogManager;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            _dialogManager.ShowElementPropertiesDialog(_owner, (Guid)args["ArtifactId"], null);
        }
    }
}
