/*
 * Stores a license key string as ASCII bytes in an IEncryptedStore. Every read of LicenseKey goes
 * back to the store; nothing is cached. IsFirstUse and HasLicenseKey are exact opposites, both
 * based on whether that read gives null or empty, so each call reads the store again. Read
 * failures are logged and become null; write failures are logged and swallowed.
 */
using System;
using System.Text;
using Castle.Core.Logging;

namespace JALMENIA.Commons.Licensing
{
    public class LicenseManager : ILicenseManager
    {
        private readonly IEncryptedStore _store;
        private ILogger _logger;

        public LicenseManager(IEncryptedStore store)
        {
            if (store == null)
                throw new ArgumentNullException("store");

            _store = store;
        }

        /// <summary>
        /// Falls back to NullLogger when no logger was assigned.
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

        private string GetLicenseKey()
        {
            try
            {
                var ecoder = new ASCIIEncoding();
                var bytes = _store.Read();
                // When the store returns null, GetString throws ArgumentNullException; it is
                // caught, so a missing key reads as null.
                string key = ecoder.GetString(bytes);

                return key;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while attempting to read license key, will return null instead", ex);
                return null;
            }
        }

        private void SetLicenseKey(string key)
        {
            // A null key throws to the caller instead of being logged. An empty key is written and
            // reads back empty, so IsFirstUse becomes true.
            if (key == null)
                throw new ArgumentNullException("key");

            try
            {
                var ecoder = new ASCIIEncoding();
                // ASCIIEncoding turns characters outside ASCII into '?', so such a key reads back
                // changed.
                var bytes = ecoder.GetBytes(key);
                _store.Write(bytes);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while attempting to write license key", ex);
            }
        }

        #region ILicenseManager Members

        public string LicenseKey
        {
            get { return GetLicenseKey(); }
            set { SetLicenseKey(value); }
        }

        public bool IsFirstUse
        {
            get { return String.IsNullOrEmpty(LicenseKey); }
        }

        public bool HasLicenseKey
        {
            get { return !String.IsNullOrEmpty(LicenseKey); }
        }

        #endregion
    }
}
