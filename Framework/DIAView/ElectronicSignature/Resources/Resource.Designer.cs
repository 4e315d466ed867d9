namespace DIAView.ElectronicSignature.Resources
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Framework.DIAView.ElectronicSignature.Resources.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to Confirm need save.
        /// </summary>
        public static string Confirm_NeedSave {
            get {
                return ResourceManager.GetString("Confirm_NeedSave", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lable info.
        /// </summary>
        public static string Lable_Info {
            get {
                return ResourceManager.GetString("Lable_Info", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file {0} does not exist..
        /// </summary>
        public static string Message_FileNotExists {
            get {
                return ResourceManager.GetString("Message_FileNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe write.
        /// </summary>
        public static string OpType_ReceipWrite {
            get {
                return ResourceManager.GetString("OpType_ReceipWrite", resourceCulture);
            }
        }
    }
}
