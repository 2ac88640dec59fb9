/*
 * Builds one process-wide LicensingController in a static constructor. It wires a trial manager
 * and a license manager, each keeping its state in an encrypted file under the common application
 * data folder, together with a license decoder and a UiService. The construction runs once, on
 * first use of the class, and Current returns that same instance on every call.
 */
using System;
using System.IO;
using JALMENIA.Commons.Licensing;
using JALMENIA.Commons.Trial;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.Licensing.Decoder;

namespace JALMENIA.ScreenArchitect.Core.Licensing
{
    public static class SingletonLicensingController
    {
        private static readonly LicensingController _controller;

        static SingletonLicensingController()
        {
            #region Trial Manager

            // configuration of the trial manager
            const int executions = 100;
            // Trial limits passed to TrialUpdater: 100 executions and a 30-day duration.
            TimeSpan trialDuration = new TimeSpan(30, 0, 0, 0);
            // Fixed file names in the machine-wide common application data folder mean every run
            // and every user on the machine share the same trial and license stores.
            const string storeFileName = "4D249591-B1C1-4cd1-BFEC-8EBC80A73FE1.tmp";
            ITrialUpdater trialUpdater = new TrialUpdater(executions, trialDuration);

            // common application data
            string trailStorePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), storeFileName);
            EncryptedStore trialStore = new EncryptedStore(trailStorePath);
            ITrialManager trial = new TrialManager(trialUpdater, trialStore);

            #endregion

            var decoder = new LicenseDecoder();

            #region License Manager

            const string licenseFileName = "6712A872-975A-451e-99FF-7DC73DCC505F.tmp";
            string licenseStorePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), licenseFileName);
            EncryptedStore licenseStore = new EncryptedStore(licenseStorePath);
            LicenseManager license = new LicenseManager(licenseStore);

            #endregion

            UiService service = new UiService();

            // The controller's Logger is left unset here, so it reads as NullLogger.Instance.
            _controller = new LicensingController(trial, license, decoder, service);
        }

        public static LicensingController Current
        {
            get { return _controller; }
        }
    }
}
