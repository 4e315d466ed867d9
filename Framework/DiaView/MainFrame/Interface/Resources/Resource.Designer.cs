namespace DiaView.MainFrame.Interface.Resources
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Framework.DiaView.MainFrame.Interface.Resources.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to The name must hold 1 to 200 characters..
        /// </summary>
        public static string ReName_ErrorMsg1 {
            get {
                return ResourceManager.GetString("ReName_ErrorMsg1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The name must start with a letter..
        /// </summary>
        public static string ReName_ErrorMsg2 {
            get {
                return ResourceManager.GetString("ReName_ErrorMsg2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The name may hold only letters and digits..
        /// </summary>
        public static string ReName_ErrorMsg3 {
            get {
                return ResourceManager.GetString("ReName_ErrorMsg3", resourceCulture);
            }
        }
    }
}
