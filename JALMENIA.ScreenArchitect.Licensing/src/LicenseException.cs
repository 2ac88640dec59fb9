using System;

namespace JALMENIA.ScreenArchitect.Licensing
{
    /// <summary>
    /// Thrown when a licence key cannot be decoded or is not valid.
    /// </summary>
    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message) {}

        public LicenseException(string message, Exception innerException) : base(message, innerException) {}
    }
}
