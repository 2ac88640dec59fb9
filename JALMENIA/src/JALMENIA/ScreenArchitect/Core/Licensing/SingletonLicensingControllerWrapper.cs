/*
 * Exposes the process-wide SingletonLicensingController.Current through the ILicensingController
 * interface, so each instance created with the parameterless constructor shares one license state.
 * Every member forwards to that controller, including event subscriptions, so handlers attached
 * here are held by the shared controller.
 */
using System;
using JALMENIA.Commons.Licensing;
using JALMENIA.Commons.Trial;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.Licensing.Decoder;

namespace JALMENIA.ScreenArchitect.Core.Licensing
{
    public class SingletonLicensingControllerWrapper : ILicensingController
    {
        private readonly ILicensingController _innerController;

        public SingletonLicensingControllerWrapper()
        {
            // Captured once at construction; reading Current here triggers the singleton's static
            // setup if it has not run yet.
            _innerController = SingletonLicensingController.Current;
        }

        #region ILicensingController Members

        public event EventHandler IsLicenseChanged
        {
            add { _innerController.IsLicenseChanged += value; }
            remove { _innerController.IsLicenseChanged -= value; }
        }

        public bool IsLicensed
        {
            get { return _innerController.IsLicensed; }
        }

        /// <summary>
        /// Setting Invoked to false here resets the shared cache, so the next
        /// CheckExecutionConditions call from any caller runs the dialogs again.
        /// </summary>
        public bool Invoked
        {
            get { return _innerController.Invoked; }
            set { _innerController.Invoked = value; }
        }

        public bool RetrieveLicenseKey()
        {
            return _innerController.RetrieveLicenseKey();
        }

        public bool CheckExecutionConditions()
        {
            return _innerController.CheckExecutionConditions();
        }

        public DateTime? MaintenanceEndDate
        {
            get { return _innerController.MaintenanceEndDate; }
        }

        public string LicenseKey
        {
            get { return _innerController.LicenseKey; }
        }

        #endregion
    }
}
