/*
 * Reports whether a COM class is registered by opening its CLSID key under HKEY_CLASSES_ROOT. Any
 * exception while opening the key counts as not installed.
 */
using Microsoft.Win32;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public static class EnterpriseArchitectUtility
    {
        public static bool IsEnterpriseArchitectInstalled()
        {
            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(
                    @"CLSID\{67F4E0FA-46A7-4255-B084-69A9433D08C3}");
            }
            catch
            {
                key = null;
            }
            return key != null;
        }
    }
}
