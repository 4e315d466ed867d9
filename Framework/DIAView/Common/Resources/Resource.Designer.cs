namespace DIAView.Common.Resources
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Framework.DIAView.Common.Resources.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to Error invalid name.
        /// </summary>
        public static string Error_InvalidName {
            get {
                return ResourceManager.GetString("Error_InvalidName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image files (*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif.
        /// </summary>
        public static string ImageFileter {
            get {
                return ResourceManager.GetString("ImageFileter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not support image format.
        /// </summary>
        public static string NotSupportImageFormat {
            get {
                return ResourceManager.GetString("NotSupportImageFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project creating.
        /// </summary>
        public static string ProjectCreating {
            get {
                return ResourceManager.GetString("ProjectCreating", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project deleting.
        /// </summary>
        public static string ProjectDeleting {
            get {
                return ResourceManager.GetString("ProjectDeleting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project loading.
        /// </summary>
        public static string ProjectLoading {
            get {
                return ResourceManager.GetString("ProjectLoading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Size error.
        /// </summary>
        public static string SizeError {
            get {
                return ResourceManager.GetString("SizeError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string ExportDlg_Title {
            get {
                return ResourceManager.GetString("ExportDlg_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        public static string SaveAsDlg_Title {
            get {
                return ResourceManager.GetString("SaveAsDlg_Title", resourceCulture);
            }
        }
    }
}
