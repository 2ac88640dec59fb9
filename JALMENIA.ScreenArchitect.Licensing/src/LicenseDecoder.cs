/*
 * Runs a key string through the whole decoding pipeline: dashes are stripped, the characters
 * become bytes packed with a width argument of 5, and the packed array, which UnjumbleBytes
 * requires to be 16 bytes long, is unjumbled, parsed and checksum-verified into a LicenseInfo,
 * which is then validated.
 */
using System;
using JALMENIA.ScreenArchitect.Licensing.Checksum;

namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    public class LicenseDecoder : ILicenseDecoder
    {
        #region ILicenseDecoder Members

        public LicenseInfo DecodeLicense(string key)
        {
            try
            {
                if (key == null)
                {
                    throw new ArgumentNullException("key");
                }
                var packed = CharacterUtils.PackBytes(CharacterUtils.ConvertToBytes(CharacterUtils.FilterOutDashes(key)), 5);
                var rawBytes = CharacterUtils.ToArray(packed);
                var decoder = new BitJumbler125BitDecoder();
                var infoDecoder = new LicenseInfoDecoder();
                var bytes = decoder.UnjumbleBytes(rawBytes);
                var result = infoDecoder.DecodeLicenseInfo(new Crc32(), bytes);
                LicenseInfoValidator.ValidateInfo(result);
                return result;
            }
            catch (Exception e)
            {
                // Every failure, including the null-key check above, reaches callers as a
                // LicenseException that carries the original exception as its inner exception.
                throw new LicenseException("Exception occured while decoding license: " + e, e);
            }
        }

        #endregion
    }
}
