using System;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore
{
    /// <summary>
    /// This class exposes a number of common well-known stereotypes otherwise
    /// resident inside this assembly.
    /// </summary>
    public static class StandardStereotypes
    {
        /// <summary>
        /// The stereotype associated with a screen.
        /// </summary>
        public const string Screen = "ScreenArchitect.Screen";

        /// <summary>
        /// Returns true if the specified stereotype name is associated with a screen.
        /// </summary>
        public static bool IsScreen(string stereotype)
        {
            if (string.IsNullOrEmpty(stereotype))
                return false;
            // The comparison ignores case, so "screenarchitect.screen" also counts as a screen.
            return stereotype.Equals(Screen, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
