using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace JALMENIA.Commons.ExceptionHandling
{
    /// <summary>
    /// Describes the machine and process, for logs and support files.
    /// </summary>
    public static class EnvironmentDetails
    {
        /// <summary>
        /// Multi-line text: OS, runtime, bitness, culture, screens and loaded assemblies.
        /// </summary>
        public static string EnvironmentInfo
        {
            get
            {
                var builder = new StringBuilder();
                builder.AppendLine("OS Version: " + Environment.OSVersion);
                builder.AppendLine("CLR Version: " + Environment.Version);
                string monoVersion = GetMonoVersion();
                if (monoVersion != null)
                {
                    builder.AppendLine("Mono Version: " + monoVersion);
                }
                builder.AppendLine("64-bit Process: " + (Environment.Is64BitProcess ? "Yes" : "No"));
                builder.AppendLine(String.Format("Current Culture: {0} ({1})", CultureInfo.CurrentCulture.Name,
                                                 CultureInfo.CurrentCulture.DisplayName));

                AppendScreens(builder);

                builder.AppendLine("Loaded Assemblies:");
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    AssemblyName name = assembly.GetName();
                    builder.AppendLine(String.Format("    {0} {1}", name.Name, name.Version));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Without a display (the add-in can start with no UI; Mono then has no X server) the
        /// screens cannot be read, and that is written instead.
        /// </summary>
        private static void AppendScreens(StringBuilder builder)
        {
            Screen[] screens;
            try
            {
                screens = Screen.AllScreens;
            }
            catch (TypeInitializationException ex)
            {
                builder.AppendLine("Screens: unavailable (" + ex.GetBaseException().Message + ")");
                return;
            }

            builder.AppendLine("Screens: " + screens.Length);
            foreach (Screen screen in screens)
            {
                builder.AppendLine(String.Format("    {0}: {1}x{2}{3}", screen.DeviceName, screen.Bounds.Width,
                                                 screen.Bounds.Height, screen.Primary ? " (primary)" : ""));
            }
        }

        /// <summary>
        /// Whether the process runs on Mono rather than the .NET Framework.
        /// </summary>
        public static bool IsMono
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        /// <summary>
        /// Environment.UserInteractive, except under Mono, which reports false even on a desktop.
        /// </summary>
        public static bool IsUserInteractive
        {
            get { return Environment.UserInteractive || IsMono; }
        }

        /// <summary>
        /// Null when not running on Mono.
        /// </summary>
        private static string GetMonoVersion()
        {
            Type monoRuntime = Type.GetType("Mono.Runtime");
            if (monoRuntime == null)
            {
                return null;
            }

            MethodInfo displayName = monoRuntime.GetMethod("GetDisplayName", BindingFlags.NonPublic | BindingFlags.Static);
            return displayName != null ? (string)displayName.Invoke(null, null) : "unknown";
        }
    }
}
