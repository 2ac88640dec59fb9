/*
 * Reports whether a class GUID is registered; RegistryAccessor looks under HKEY_CLASSES_ROOT
 * CLSID.
 */
namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public interface IRegistryAccessor
    {
        bool CheckClassKeyExists(string classGuid);
    }
}
