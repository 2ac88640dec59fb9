/*
 * Wraps the designer's user-scoped options on top of ApplicationSettingsBase and exposes them
 * through one shared Default instance. Each property reads and writes the base class's indexer
 * under a string key, and its DefaultSettingValue attribute supplies the value until the user
 * stores another. The folder and path options start empty, logging and error screenshots start on,
 * and the log level and flow generation mode are kept as plain strings.
 */
namespace ScreenArchitect.Properties
{
    /// <summary>
    ///   The user's saved options: output folders, logging and information flow generation.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "4.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so reads and writes from several threads are
        /// serialized, and every caller reaches that same wrapper through Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped, so each user keeps a separate value, and changes persist only when Save is
        /// called on the instance. The empty default means no folder has been chosen yet.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultOutputFolder {
            get {
                // The key string must match the property name, because the base class looks
                // settings up by that name. A misspelt key fails at runtime, not at compile time.
                return ((string)(this["DefaultOutputFolder"]));
            }
            set {
                this["DefaultOutputFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastHtmlDocumentationPath {
            get {
                return ((string)(this["LastHtmlDocumentationPath"]));
            }
            set {
                this["LastHtmlDocumentationPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsLoggingEnabled {
            get {
                return ((bool)(this["IsLoggingEnabled"]));
            }
            set {
                this["IsLoggingEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TakeScreenShotOnError {
            get {
                return ((bool)(this["TakeScreenShotOnError"]));
            }
            set {
                this["TakeScreenShotOnError"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ERROR")]
        public string LogLevel {
            get {
                return ((string)(this["LogLevel"]));
            }
            set {
                this["LogLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DontGenerate")]
        public string InformationFlowGenerationMode {
            get {
                return ((string)(this["InformationFlowGenerationMode"]));
            }
            set {
                this["InformationFlowGenerationMode"] = value;
            }
        }
    }
}
