namespace PackageGenerator.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PackageGenerator.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File not found: {0}
        /// </summary>
        public static string Common_FileNotFound {
            get {
                return ResourceManager.GetString("Common_FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid directory: {0}
        /// </summary>
        public static string Common_InvalidDirectory {
            get {
                return ResourceManager.GetString("Common_InvalidDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For an English setup the shortcut name may hold only letters, digits and spaces.
        /// </summary>
        public static string MainWindow_EnglishModelShortcutInputTip {
            get {
                return ResourceManager.GetString("MainWindow_EnglishModelShortcutInputTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file is not a valid icon.
        /// </summary>
        public static string MainWindow_InvalidIcon {
            get {
                return ResourceManager.GetString("MainWindow_InvalidIcon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The output folder is not empty. Overwrite it?
        /// </summary>
        public static string MainWindow_OutputDirOverwrittenConfirm {
            get {
                return ResourceManager.GetString("MainWindow_OutputDirOverwrittenConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For a Simplified Chinese setup the shortcut name may hold only Simplified Chinese characters, letters, digits, underscores and spaces.
        /// </summary>
        public static string MainWindow_SimpleChineseModelShortcutInputTip {
            get {
                return ResourceManager.GetString("MainWindow_SimpleChineseModelShortcutInputTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For a Traditional Chinese setup the shortcut name may hold only Traditional Chinese characters, letters, digits, underscores and spaces.
        /// </summary>
        public static string MainWindow_TraditionalChineseModelShortcutInputTip {
            get {
                return ResourceManager.GetString("MainWindow_TraditionalChineseModelShortcutInputTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The HMI runtime or the server is running. Close it and go on?
        /// </summary>
        public static string PackingCheck_CloseRuningServeConfirm {
            get {
                return ResourceManager.GetString("PackingCheck_CloseRuningServeConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icon file not found: {0}
        /// </summary>
        public static string PackingCheck_IconFileNotExist {
            get {
                return ResourceManager.GetString("PackingCheck_IconFileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licence file not found: {0}
        /// </summary>
        public static string PackingCheck_LicenseFileNotExist {
            get {
                return ResourceManager.GetString("PackingCheck_LicenseFileNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to clear the output folder.
        /// </summary>
        public static string PackingClearDirectoryFailed {
            get {
                return ResourceManager.GetString("PackingClearDirectoryFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start packing?
        /// </summary>
        public static string PackingConfirmMessage {
            get {
                return ResourceManager.GetString("PackingConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Packing failed.
        /// </summary>
        public static string PackingFailedMessage {
            get {
                return ResourceManager.GetString("PackingFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Packing finished.
        /// </summary>
        public static string PackingSuccessMessage {
            get {
                return ResourceManager.GetString("PackingSuccessMessage", resourceCulture);
            }
        }
    }
}
