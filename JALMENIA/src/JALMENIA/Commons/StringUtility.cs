namespace JALMENIA.Commons
{
    public static class StringUtility
    {
        /// <summary>
        /// Replaces each "\r\n", "\n" and "\r" with the replacement; "\r\n" counts as one newline.
        /// </summary>
        public static string ReplaceNewLines(string value, string replacement)
        {
            return value.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", replacement);
        }
    }
}
