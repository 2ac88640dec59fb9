/*
 * Decides at startup whether the application may run, using a stored license key, a trial manager
 * and modal dialogs shown through the UI service. CheckExecutionConditions runs the full check
 * once and caches the answer. On first use it loops the first-install dialog until a key is
 * accepted or the user cancels, and on cancel it falls back to the trial key. Later runs decode
 * the stored key and branch to the trial checks or the maintenance checks. Every dialog loop
 * accepts a new key through RetrieveLicenseKey, which stores the key and raises IsLicenseChanged.
 */
using System;
using Castle.Core.Logging;
using JALMENIA.Commons.Licensing;
using JALMENIA.Commons.Trial;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.Licensing;
using JALMENIA.ScreenArchitect.Licensing.Decoder;

namespace JALMENIA.ScreenArchitect.Core.Licensing
{
    public class LicensingController : ILicensingController
    {
        /// <summary>
        /// Cutoff used by IsLicenseInsideMaintenancePeriod: a license generated on or after this
        /// value counts as covering this build.
        /// </summary>
        private static readonly DateTime MaintenanceDate = new DateTime(2008, 9, 9);

        /// <summary>
        /// Written to the license store when the user cancels the first-install loop, so it takes
        /// the place of a user key from then on.
        /// </summary>
        private const string TrialLicenseKey = "0TCWH-K5YWB-F4L7Y-B6BTE-KJNB7";
        private readonly ILicenseDecoder _licenseDecoder;
        private readonly ILicenseManager _licenseManager;
        private readonly ITrialManager _trialManager;
        

        // this is used to cache the result, so that the calling application can store the result while its running,
        // and not have to invoke this mess for perforamnce issues
        private bool _cachedResult;
        /// <summary>
        /// Not null-checked in the constructor; every dialog and message in this class goes through
        /// it.
        /// </summary>
        private readonly IUIService _uiService;
        /// <summary>
        /// Set by CheckExecutionConditions after its first complete run; while it is true, the
        /// cached result is returned without showing dialogs. Setting Invoked to false forces the
        /// next call to run the full check again.
        /// </summary>
        private bool _invoked;
        private ILogger _logger;

        /// <summary>
        /// trialManager, licenseManager and licenseDecoder must be non-null or
        /// ArgumentNullException is thrown; uiService is stored as given.
        /// </summary>
        public LicensingController(
            ITrialManager trialManager,
            ILicenseManager licenseManager,
            ILicenseDecoder licenseDecoder,
            IUIService uiService)
        {
            if (trialManager == null)
            {
                throw new ArgumentNullException("trialManager");
            }
            if (licenseDecoder == null)
            {
                throw new ArgumentNullException("licenseDecoder");
            }
            if (licenseManager == null)
            {
                throw new ArgumentNullException("licenseManager");
            }
            this._trialManager = trialManager;
            this._licenseManager = licenseManager;
            this._licenseDecoder = licenseDecoder;
            this._uiService = uiService;
        }

        /// <summary>
        /// Never returns null: an unset or null-assigned logger is replaced with
        /// NullLogger.Instance on read, so Logger.Error in RetrieveLicenseKey needs no check.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = NullLogger.Instance;
                }
                return _logger;
            }
            set { _logger = value; }
        }

        // ILicensingController Members

        public event EventHandler IsLicenseChanged;

        /// <summary>
        /// True only when the stored key decodes as a Standard license for this product. A Trial
        /// license, another product, or a LicenseException while decoding all yield false. The key
        /// is decoded anew on each read and nothing is cached.
        /// </summary>
        public bool IsLicensed
        {
            get
            {
                try
                {
                    LicenseInfo info = _licenseDecoder.DecodeLicense(_licenseManager.LicenseKey);
                    return info.ProductType == ProductType.ScreenArchitect &&
                           info.LicenseType == JALMENIA.ScreenArchitect.Licensing.LicenseType.Standard;
                }
                catch (LicenseException)
                {
                }
                return false;
            }
        }

        public bool Invoked
        {
            get { return _invoked; }
            set { _invoked = value; }
        }

        /// <summary>
        /// Shows the key dialog and returns true only when the entered key decodes as a non-trial
        /// license for this product that is inside the maintenance period; only then is the key
        /// stored and IsLicenseChanged raised. Cancel returns false with no message. An expired
        /// maintenance period shows its own error. A key for another product, or a LicenseException
        /// (including the one thrown for trial keys), ends in the generic invalid-license message.
        /// </summary>
        public bool RetrieveLicenseKey()
        {
            LicenseKeyDialog keyDialog = new LicenseKeyDialog();
            if (_uiService.ShowDialog(keyDialog) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string licenseKey = keyDialog.LicenseKey;
                    LicenseInfo info = _licenseDecoder.DecodeLicense(licenseKey);
                    if (info.ProductType == ProductType.ScreenArchitect)
                    {
                        if (info.LicenseType == JALMENIA.ScreenArchitect.Licensing.LicenseType.Trial)
                        {
                            // Thrown so the catch below handles a hand-entered trial key: it is
                            // logged and gets the same invalid-license message as an undecodable
                            // key.
                            throw new LicenseException("We do not support non-default trial licenses at this point");                            
                        }
                        if (!IsLicenseInsideMaintenancePeriod(info))
                        {
                            // Returns before the key is stored, so an out-of-maintenance key never
                            // replaces the stored one, and the generic error at the end is not
                            // shown.
                            _uiService.ShowErrorMessage("License was invalid", string.Format("Your license's maintenance period expired at {0}, this license is not supported for this version of Screen Architect", info.MaintenanceEndDate.ToShortDateString()));                                 return 
                            false;
                        }

                        // a valid license key
                        _licenseManager.LicenseKey = licenseKey;


                        // Raised only after the new key is stored, so handlers that read
                        // IsLicensed or LicenseKey see the new license.
                        OnIsLicenseChanged();
                        _uiService.ShowMessage("License was valid", "Your license was valid, thankyou for purchasing Screen Architect.");
                        return true;
                    }
                }
                catch (LicenseException e)
                {
                    Logger.Error("Licensing exception occured", e);
                }
                // Reached for a key from another product, or after a caught LicenseException.
                _uiService.ShowErrorMessage("Invalid License", "The license details were invalid");
            }
            return false;
        }

        // returns true is all conditions are met
        public bool CheckExecutionConditions()
        {
            // The first call runs the full check, which may show modal dialogs, and keeps the
            // result in _cachedResult for every later call until Invoked is reset. If the check
            // throws, _invoked stays false and the next call runs the check again.
            if (!_invoked)
            {
                _cachedResult = DoCheckExecutionConditions();
                _invoked = true;
            }
            return _cachedResult;
        }

        /// <summary>
        /// Decodes the stored key on each read; only a Standard license yields a date, and any
        /// other type yields null. A LicenseException from decoding is not caught here and reaches
        /// the caller.
        /// </summary>
        public DateTime? MaintenanceEndDate
        {
            get
            {
                string key =  _licenseManager.LicenseKey;
                LicenseInfo info = _licenseDecoder.DecodeLicense(key);
                if (info.LicenseType == JALMENIA.ScreenArchitect.Licensing.LicenseType.Standard)
                {
                    return info.MaintenanceEndDate;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns placeholder text instead of the stored key whenever IsLicensed is false, so the
        /// trial key is never returned from this property.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                if (!IsLicensed)
                {
                    return "Trial license";
                }
                return _licenseManager.LicenseKey;
            }
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread; with no subscribers nothing happens.
        /// </summary>
        protected void OnIsLicenseChanged()
        {
            if (IsLicenseChanged != null)
            {
                IsLicenseChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Example: on first use the user presses OK, enters a rejected key, then cancels the next
        /// first-install dialog. TrialLicenseKey is stored and the trial check's result is
        /// returned.
        /// </summary>
        private bool DoCheckExecutionConditions()
        {
            // First run: each OK on the first-install dialog opens the key dialog, and a rejected
            // key brings the first-install dialog back.
            if (_licenseManager.IsFirstUse)
            {
                while (true)
                {
                    FirstInstallDialog firstInstallDialog = new FirstInstallDialog();
                    if (_uiService.ShowDialog(firstInstallDialog) == System.Windows.Forms.DialogResult.OK)
                    {
                        if (RetrieveLicenseKey())
                        {
                            // a valid license key was entered
                            return true;
                        }
                        // loop around again -> re show install dialog
                    }
                    else
                    {
                        // we want to exit, as in Cancel was picked
                        break;
                    }
                }
                // Reached only through Cancel on the first-install dialog; the trial key is stored
                // before the trial state is checked.
                _licenseManager.LicenseKey = TrialLicenseKey;
                return CheckTrialConditions();
            }

            string licenseKey = _licenseManager.LicenseKey;
            // Listeners are notified on every non-first-use run, even though the key is not
            // changed here.
            OnIsLicenseChanged();
            // A LicenseException from decoding is not caught in this method and reaches the caller
            // of CheckExecutionConditions.
            LicenseInfo licenseInfo = _licenseDecoder.DecodeLicense(licenseKey);
            if (licenseInfo.ProductType == ProductType.ScreenArchitect)
            {
                if (licenseInfo.LicenseType == JALMENIA.ScreenArchitect.Licensing.LicenseType.Trial)
                {
                    return CheckTrialConditions();
                }
                // else standard license
                // check expiry
                if (!licenseInfo.CanExpire)
                {
                    // A standard license that cannot expire passes if it is inside the maintenance
                    // period; otherwise the user is offered a replacement key.
                    return CheckMaintenanceConditions(licenseInfo);
                }
                throw new NotImplementedException("expiring licenses not implemented yet");
            }
            // Keys for other products fail without showing any dialog.
            return false;
        }

        /// <summary>
        /// Shows the maintenance-expired dialog repeatedly. Each OK opens the key dialog, and only
        /// an accepted key returns true; Cancel returns false.
        /// </summary>
        private bool CheckMaintenanceConditions(LicenseInfo license)
        {
            if (IsLicenseInsideMaintenancePeriod(license))
            {
                return true;
            }

            MaintenanceExpiredDialog expiredDialog = new MaintenanceExpiredDialog {ExpiryDate = license.MaintenanceEndDate};

            while (_uiService.ShowDialog(expiredDialog) == System.Windows.Forms.DialogResult.OK)
            {
                if (RetrieveLicenseKey())
                {
                    return true;
                }
                // loop around again -> show expiredDialog
            }
            return false;
        }

        /// <summary>
        /// Looks only at the license's generation date against MaintenanceDate; the license's own
        /// MaintenanceEndDate is not consulted.
        /// </summary>
        private bool IsLicenseInsideMaintenancePeriod(LicenseInfo license)
        {
            if (license.GeneratedDate >= MaintenanceDate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// While the trial is active, the trial dialog shows the remaining days and executions, and
        /// true is returned whatever the user picks. An expired trial loops the expired dialog
        /// until a key is accepted (true) or the user cancels (false).
        /// </summary>
        private bool CheckTrialConditions()
        {
            if (!_trialManager.Expired)
            {
                // The int cast truncates, so 2.9 remaining days is shown as 2.
                TrialDialog trialDialog = new TrialDialog((int) _trialManager.RemainingTime.TotalDays,
                                                          _trialManager.RemainingExecutions);
                _uiService.ShowDialog(trialDialog);
                return true;
            }

            TrialExpiredDialog expiredDialog = new TrialExpiredDialog();
            while (_uiService.ShowDialog(expiredDialog) == System.Windows.Forms.DialogResult.OK)
            {
                if (RetrieveLicenseKey())
                {
                    return true;
                }
                // loop around again -> show expiredDialog
            }
            return false;
        }
    }
}
