/*
 * Loads the stored trial state once at construction and replaces it if the stored version is older
 * or unreadable. It then lets the updater record this run and decide expiry, and writes the record
 * straight back. The store only supplies and receives bytes, and BinaryFormatter turns them into a
 * TrialInfo and back. The public properties read this in-memory record, so they reflect the state
 * after this run was counted.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using JALMENIA.Commons.Licensing;

namespace JALMENIA.Commons.Trial
{
    public class TrialManager : ITrialManager
    {
        private TrialInfo _info;
        private readonly Func<string> _currentVersionFunction;
        private readonly Func<DateTime> _nowFunction;
        private readonly IEncryptedStore _store;
        private readonly ITrialUpdater _updater;

        /// <summary>
        /// Defaults to the local clock and to this assembly's version string.
        /// </summary>
        public TrialManager(ITrialUpdater updater, IEncryptedStore store)
            : this(() => DateTime.Now, () => typeof(TrialInfo).Assembly.GetName().Version.ToString(), updater, store)
        {
        }

        public TrialManager(Func<DateTime> nowFunction, Func<string> currentVersionFunction, ITrialUpdater updater, IEncryptedStore store)
        {
            if (nowFunction == null)
            {
                throw new ArgumentNullException("nowFunction");
            }

            if (currentVersionFunction == null)
            {
                throw new ArgumentNullException("currentVersionFunction");
            }

            if (updater == null)
            {
                throw new ArgumentNullException("updater");
            }

            if (store == null)
            {
                throw new ArgumentNullException("store");
            }

            _nowFunction = nowFunction;
            _currentVersionFunction = currentVersionFunction;
            _updater = updater;
            _store = store;

            // Initialize runs inside the constructor, so each new instance hands the record to the
            // updater and rewrites the store.
            Initialize();
        }

        public bool Expired
        {
            get
            {
                return _info.Expired;
            }
        }

        public int RemainingExecutions
        {
            get
            {
                return _updater.RemainingExecutions(_info);
            }
        }

        public TimeSpan RemainingTime
        {
            get
            {
                return _updater.RemainingTime(_info);
            }
        }

        private TrialInfo ReadInfo()
        {
            byte[] encrypted;
            BinaryFormatter formatter;

            try
            {
                encrypted = _store.Read();

                using (var stream = new MemoryStream(encrypted))
                {
                    formatter = new BinaryFormatter();
                    // The binder rejects any type name other than TrialInfo, so a payload holding
                    // other types throws and lands in the catch below.
                    formatter.Binder = new TrialInfoBinder();

                    return (TrialInfo)formatter.Deserialize(stream);
                }
            }
            catch
            {
                // Missing, unreadable or rejected data all start a new trial at the current time
                // and version.
                return new TrialInfo(_nowFunction(), _currentVersionFunction());
            }
        }

        private void WriteInfo(TrialInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, info);
                _store.Write(stream.ToArray());
            }
        }

        private TrialInfo ResetInfoIfVersionChanged(TrialInfo info)
        {
            try
            {
                var stored = new Version(info.Version);
                var current = new Version(_currentVersionFunction());
                if (stored < current)
                {
                    return new TrialInfo(_nowFunction(), _currentVersionFunction());
                }
            }
            catch (Exception)
            {
                // A version string that Version cannot parse, such as null, empty or malformed,
                // also starts a new trial.
                return new TrialInfo(_nowFunction(), _currentVersionFunction());
            }

            return info;
        }

        private void Initialize()
        {
            _info = ReadInfo();
            // This reset comes after the read and before the update, so a record from an older
            // version is replaced before this run is counted.
            _info = ResetInfoIfVersionChanged(_info);

            _updater.UpdateTrialInfo(_info);
            WriteInfo(_info);
        }

        private sealed class TrialInfoBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(TrialInfo).FullName)
                {
                    return typeof(TrialInfo);
                }

                throw new SerializationException("Unexpected type in trial data.");
            }
        }
    }
}
