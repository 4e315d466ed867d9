namespace LantaDex.HMI.WindowTemplate.Resources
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Framework.LantaDex.HMI.WindowTemplate.Resources.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to New window from template.
        /// </summary>
        public static string HMI_WindowTemplate_CreateWindow {
            get {
                return ResourceManager.GetString("HMI_WindowTemplate_CreateWindow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window templates.
        /// </summary>
        public static string HMI_WindowTemplate_Manage {
            get {
                return ResourceManager.GetString("HMI_WindowTemplate_Manage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string HMI_WindowTemplate_Delete {
            get {
                return ResourceManager.GetString("HMI_WindowTemplate_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string HMI_WindowTemplate_Import {
            get {
                return ResourceManager.GetString("HMI_WindowTemplate_Import", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window templates (*.wtpl)|*.wtpl.
        /// </summary>
        public static string HMI_WindowTemplate_Filter {
            get {
                return ResourceManager.GetString("HMI_WindowTemplate_Filter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The template holds no window..
        /// </summary>
        public static string HMI_WindowTemplate_Empty {
            get {
                return ResourceManager.GetString("HMI_WindowTemplate_Empty", resourceCulture);
            }
        }
    }
}
