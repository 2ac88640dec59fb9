/*
 * ScreenArchitect is 0, the only product value that LicenseInfoValidator accepts.
 */
namespace JALMENIA.ScreenArchitect.Licensing
{
    public enum ProductType
    {
        ScreenArchitect
    }
}
