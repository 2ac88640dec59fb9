/*
 * Reads the JET4 value from a per-user options key in the registry and reports true only when that
 * value converts to the integer 1.
 */
using System;
using Microsoft.Win32;

namespace ScreenArchitect.EnterpriseArchitect
{
    public static class JetVersionUtility
    {
        public static bool IsJet4EnabledInEnterpriseArchitect
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(
                    @"Software\Sparx Systems\EA400\EA\OPTIONS");
                // A missing key throws. A missing value, or one that cannot convert such as the
                // text yes, returns false. A string value of 1 converts and counts as true.
                if (key == null)
                    throw new Exception("Enterprise Architect is not installed, or has not been used by the current user.");
                object value = key.GetValue("JET4");
                if (value == null)
                    return false;
                try
                {
                    return Convert.ToInt32(value) == 1;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
