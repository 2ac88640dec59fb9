using System.IO;

namespace JALMENIA.Commons
{
    public static class FileUtil
    {
        /// <summary>
        /// True if the path names an existing directory or file; null, empty or malformed paths
        /// give false.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            return Directory.Exists(path) || File.Exists(path);
        }
    }
}
