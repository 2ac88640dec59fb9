namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    /// <summary>
    /// Interface for classes that implement the <see cref="LicenseDecoder"/> contract.
    /// </summary>
    public interface ILicenseDecoder
    {
        /// <summary>
        /// Decodes a license and returns an Object 
        /// </summary>
        /// <param name="key">The license to decode</param>
        /// <returns>Information about the license.</returns>
        LicenseInfo DecodeLicense(string key);
    }
}
