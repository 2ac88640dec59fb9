/*
 * Lets the user enter a license key, and offers the action only while the product is unlicensed.
 * Its status is recomputed whenever the licensing controller reports a change.
 */
using System;
using System.Collections.Generic;
using JALMENIA.Commons;
using JALMENIA.Commons.Licensing;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class EnterLicenseKeyAction : AbstractAction
    {
        public new const string ActionName = "Help.EnterLicenseKey";
        private readonly ILicensingController _licensingController;

        public EnterLicenseKeyAction(ILicensingController licensingController)
            : base(ActionName, "Enter License Key...", ActionStatus.Enabled)
        {
            if (licensingController == null)
            {
                throw new ArgumentNullException("licensingController");
            }
            _licensingController = licensingController;

            // If a license change makes IsLicensed true, this handler disables the action without
            // any further call.
            _licensingController.IsLicenseChanged += SingletonLicensingController_IsLicensedChanged;

            // Replaces the Enabled passed to the base with the current license state.
            UpdateStatus();
        }

        private void SingletonLicensingController_IsLicensedChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // The whole retrieval is delegated. This action neither reads a result nor changes its
            // own status here.
            _licensingController.RetrieveLicenseKey();
        }

        protected virtual void UpdateStatus()
        {
            Status = (_licensingController.IsLicensed ? ActionStatus.Disabled : ActionStatus.Enabled);
        }
    }
}
