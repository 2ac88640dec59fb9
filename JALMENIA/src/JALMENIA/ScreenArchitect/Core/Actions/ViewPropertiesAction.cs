using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Repositories;
using AlviTec.EnterpriseArchitect.API.Session;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    /// <summary>
    /// Shows the modelling tool's properties dialog for the element of a designer control; the
    /// designer's context menu passes its "ArtifactId", which the element carries as a tag, not as its GUID.
    /// </summary>
    public class ViewPropertiesAction : AbstractAction
    {
        public const string ActionName = "General.ViewProperties";
        private readonly IEaDialogManager _dialogManager;
        private readonly IElementRepository _elementRepository;
        private readonly IWin32Window _owner;

        public ViewPropertiesAction(IWin32Window owner, IEaDialogManager dialogManager, IElementRepository elementRepository)
            : base(ActionName, "Properties...", ActionStatus.Enabled, Keys.None)
        {
            if (owner == null) throw new ArgumentNullException("owner");
            if (dialogManager == null) throw new ArgumentNullException("dialogManager");

            _owner = owner;
            _dialogManager = dialogManager;
            _elementRepository = elementRepository;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            Guid elementGuid;
            using (UnitOfWork.Start())
            {
                elementGuid = _elementRepository.GetElementByArtifactId((Guid)args["ArtifactId"]).Guid;
            }
            _dialogManager.ShowElementPropertiesDialog(_owner, elementGuid, null);
        }
    }
}
