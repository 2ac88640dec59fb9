/*
 * Checks whether the current user can write a Jet .eap file and its companion .ldb lock file,
 * returning the findings as a JetFileAccessReport. Each permission is tested by actually opening
 * the file for read/write, and any exception counts as no permission.
 */
using System.IO;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public static class JetFileAccessUtility
    {

        public static JetFileAccessReport GetReportOnEapFileAccess(string eapFile)
        {
            // Resolving the full path first makes the derived .ldb path absolute too, for example
            // a relative "m.eap" resolves against the current directory.
            eapFile = Path.GetFullPath(eapFile);
            string ldbFile = GetLdbFileForEapFile(eapFile);
            bool eapFileHasWritePermission = DoesCurrentUserHaveWritePermissionsToEapFile(eapFile);
            // Existence is read before the .ldb write probe, because that probe can create the
            // file and would otherwise make a missing .ldb look present.
            bool ldbFileExists = File.Exists(ldbFile);
            bool ldbFileHasWritePermission = DoesCurrentUserHaveWritePermissionsToLdbFile(ldbFile);            
                                    
            return new JetFileAccessReport
                       {
                           EapFile = eapFile,
                           LdbFile = ldbFile,
                           HasWritePermissionToEapFile = eapFileHasWritePermission,
                           LdbFileExists = ldbFileExists,
                           HasWritePermissionToLdbFile = ldbFileHasWritePermission
                       };
        }


        private static bool DoesCurrentUserHaveWritePermissionsToLdbFile(string ldbFile)
        {
            // Records whether the file already existed, so that the finally block deletes only a
            // file the probe itself created.
            bool exists = File.Exists(ldbFile);
            try
            {
                // OpenOrCreate lets a missing .ldb be tested by creating it, since creating it
                // also needs write access.
                using (FileStream fileStream = File.Open(ldbFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fileStream.Close();
                    return true;
                }
            }catch
            {
                return false;
            }
            finally
            {
                try
                {
                    // Errors while deleting are swallowed so they cannot replace the probe's
                    // result.
                    if (!exists)
                    {
                        File.Delete(ldbFile);
                    }
                }catch {}
            }
        }

        
        private static bool DoesCurrentUserHaveWritePermissionsToEapFile(string eapFile)
        {
            try
            {
                // FileMode.Open never creates the file, so a missing .eap reports false.
                using (FileStream fileStream = File.Open(eapFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    fileStream.Close();
                    return true;
                }
            }catch
            {
                return false;
            }
        }

        private static string GetLdbFileForEapFile(string eapFile)
        {
            // Example: "C:\m\model.eap" gives "C:\m\model.ldb".
            return Path.Combine(Path.GetDirectoryName(eapFile), Path.GetFileNameWithoutExtension(eapFile) + ".ldb");
        }
    }
}
