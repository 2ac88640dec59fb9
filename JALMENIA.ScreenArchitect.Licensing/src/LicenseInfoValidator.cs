using System;

namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    public static class LicenseInfoValidator
    {
        /// <summary>
        /// The product and licence type come from nibbles of the key, so they must name a known value.
        /// </summary>
        public static void ValidateInfo(LicenseInfo info)
        {
            if (!Enum.IsDefined(typeof(ProductType), info.ProductType))
            {
                throw new LicenseException("Unknown product type: " + info.ProductType);
            }
            if (!Enum.IsDefined(typeof(LicenseType), info.LicenseType))
            {
                throw new LicenseException("Unknown license type: " + info.LicenseType);
            }
        }
    }
}
