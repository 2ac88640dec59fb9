/*
 * Carries one access check's results: the full .eap path, its .ldb path, and write and existence
 * flags.
 */
namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public class JetFileAccessReport
    {
        public string EapFile { get; set; }
        public string LdbFile { get; set; }
        public bool HasWritePermissionToEapFile { get; set; }
        public bool HasWritePermissionToLdbFile { get; set; }
        public bool LdbFileExists { get; set; }
    }
}
