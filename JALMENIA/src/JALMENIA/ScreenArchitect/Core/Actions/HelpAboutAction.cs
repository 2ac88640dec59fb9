/*
 * Shows an About dialog filled with the assembly version, licence details and the current store
 * connection. The short constructor supplies a new UiService, the long one accepts any IUIService,
 * and both reject null arguments. DoInvoke reads every value at invocation time, so the dialog
 * reflects the licence and store state at the moment it opens.
 */
using System;
using System.Collections.Generic;
using AlviTec.EnterpriseArchitect.API.Orm;
using JALMENIA.Commons;
using JALMENIA.Commons.Licensing;
using JALMENIA.ScreenArchitect.Core.Dialogs;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class HelpAboutAction : AbstractAction
    {
        public const string ActionName = "Help.About";
        private readonly ILicensingController _licensingController;
        private readonly Services.IUIService _uiService;
        private readonly StoreConnector _storeConnector;

        public HelpAboutAction(ILicensingController licensingController, StoreConnector storeConnector)
            : this(licensingController, new Services.UiService(), storeConnector)
        {
        }

        public HelpAboutAction(ILicensingController licensingController, Services.IUIService uiService, StoreConnector storeConnector)
            : base(ActionName, "&About", ActionStatus.Enabled)
        {
            if (licensingController == null)
            {
                throw new ArgumentNullException("licensingController");
            }
            if (uiService == null)
            {
                throw new ArgumentNullException("uiService");
            }
            if (storeConnector == null)
            {
                throw new ArgumentNullException("storeConnector");
            }

            _licensingController = licensingController;
            _uiService = uiService;
            _storeConnector = storeConnector;
        }

        #region Base class overrides

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // The version comes from the assembly that defines AboutDialog.
            string version = typeof (AboutDialog).Assembly.GetName().Version.ToString();
            // Nullable, and handed to the dialog unchanged together with the licence key.
            DateTime? maintenanceEndDate = _licensingController.MaintenanceEndDate;
            string connectionString = _storeConnector.ConnectionString;
            // The store type is shown as the name produced by ToString.
            string type = _storeConnector.Type.ToString();
            var dialog = new AboutDialog(version, maintenanceEndDate, _licensingController.LicenseKey, connectionString, type);
            // Shown through the injected IUIService rather than directly, so whichever service was
            // passed to the constructor decides how the dialog is displayed.
            _uiService.ShowDialog(dialog);
        }

        #endregion Base class overrides
    }
}
