/*
 * Standard is 0 and Trial is 1, and LicenseInfoValidator rejects any other decoded value.
 */
namespace JALMENIA.ScreenArchitect.Licensing
{
    public enum LicenseType
    {
        Standard,
        Trial
    }
}
