/*
 * Splits the product/license byte into nibbles: the high four bits give the product type and the
 * low four give the license type, so 0x21 yields product 2 and license 1.
 */
namespace JALMENIA.ScreenArchitect.Licensing.Decoder
{
    public class ProductAndLicenseDecoder
    {
        public ProductType GetProductType(byte value)
        {
            int shifted = value >> 4;
            return (ProductType)shifted;
        }

        public LicenseType GetLicenseType(byte value)
        {
            int shiftedUp = value << 4;
            int shiftedDown = (0xff & shiftedUp) >> 4;
            return (LicenseType) shiftedDown;
        }
    }
}
