using Microsoft.Win32;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    /// <summary>
    /// Provides READ ONLY access to the windows Registry
    /// </summary>
    public class RegistryAccessor : IRegistryAccessor
    {
        public bool CheckClassKeyExists(string classGuid)
        {
            // OpenSubKey without a writable flag opens read-only. Only the existence of the key
            // under CLSID is tested.
            if (Registry.ClassesRoot.OpenSubKey(@"CLSID\" + classGuid) == null) // doesn't exist
            {
                return false;
            }
            return true;
        }
    }
}
