/*
 * Keeps a byte array in one hidden file. Write Base64-encodes the bytes and writes that text
 * through a TripleDES encrypting CryptoStream; Read decrypts the file and Base64-decodes the text
 * back to bytes. Both directions use the same static key and IV. Failures are logged through
 * Logger and swallowed: Read returns null, and Write deletes any existing file first, so a failed
 * write can leave no file.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Castle.Core.Logging;
using JALMENIA.Commons.IO;

namespace JALMENIA.Commons.Licensing
{
    public class EncryptedStore : IEncryptedStore
    {
        /// <summary>
        /// Read and Write must use identical key and IV values; with different ones, existing files
        /// fail to decrypt and Read logs and returns null.
        /// </summary>
        private static readonly byte[] _iv = new byte[8];
        private static readonly byte[] _key = new byte[] 
        { 
            1, 2, 3, 4, 5, 6, 7, 8, 
            9, 10, 11, 12, 13, 14, 15, 16, 
            17, 18, 19, 20, 21, 22, 23, 24
        };

        private readonly string _fileName;
        private ILogger _logger;

        public EncryptedStore(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Falls back to NullLogger, so the error paths can log even when no logger was assigned.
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

        /// <summary>
        /// Only checks that the file exists, not that it decrypts.
        /// </summary>
        public bool CanRead()
        {
            return File.Exists(_fileName);
        }

        public byte[] Read()
        {
            // A missing file yields null without logging anything.
            if (!File.Exists(_fileName))
                return null;

            try
            {  
                using (FileStream fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read))
                {
                    TripleDES tdes = new TripleDESCryptoServiceProvider();
                    using (CryptoStream cs = new CryptoStream(fs, tdes.CreateDecryptor(_key, _iv), CryptoStreamMode.Read))
                    {
                        using (StreamReader r = new StreamReader(cs))
                        {                          
                            // The whole decrypted text is read and then decoded. A wrong key or a
                            // damaged file throws during decryption or decoding, and the catch
                            // below handles it.
                            var bytes = Convert.FromBase64String(r.ReadToEnd());                     
                            return bytes;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while attempting to read bytes from encryped store", ex);
                return null;
            }
            finally
            {
                // Runs after both a successful and a failed read of an existing file, so the
                // Hidden attribute is set again each time.
                EnsureHidden();
            }
        }

        public void Write(byte[] bytes)
        {
            try
            {
                // OpenOrCreate does not truncate, so deleting first keeps bytes from a longer old
                // file from trailing the new data.
                DeleteFile();
                CreateDirectoriesIfMissing();

                using (FileStream fs = new FileStream(_fileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    TripleDES tdes = new TripleDESCryptoServiceProvider();
                    using (CryptoStream cs = new CryptoStream(fs, tdes.CreateEncryptor(_key, _iv), CryptoStreamMode.Write))
                    {
                        // Disposing the writer flushes it and disposes the CryptoStream, which
                        // writes the final padded block before the file closes.
                        using (StreamWriter w = new StreamWriter(cs))
                        {                          
                            w.Write(Convert.ToBase64String(bytes));
                        }
                    }
                }

                EnsureHidden();
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while attempting to write bytes to encryped store", ex);
            }
        }

        private void CreateDirectoriesIfMissing()
        {
            string dir = Path.GetDirectoryName(_fileName);

            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
        }

        private void DeleteFile()
        {
            if (File.Exists(_fileName))
                File.Delete(_fileName);
        }

        private void EnsureHidden()
        {
            // Hidden is ORed into the current attributes, so the file's other attributes are kept.
            File.SetAttributes(_fileName, File.GetAttributes(_fileName) | FileAttributes.Hidden);
        }
    }
}
