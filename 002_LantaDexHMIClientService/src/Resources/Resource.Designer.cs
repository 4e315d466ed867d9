namespace LantaDex.HMI.ClientService.Resources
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LantaDex.HMI.ClientService.src.Resources.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to A web client is already connected..
        /// </summary>
        public static string AlreadyOneWebClientConnection {
            get {
                return ResourceManager.GetString("AlreadyOneWebClientConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The clients have reached the maximum..
        /// </summary>
        public static string ClientsHaveReacherTheMaximum {
            get {
                return ResourceManager.GetString("ClientsHaveReacherTheMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server IP is wrong..
        /// </summary>
        public static string ErrorServerIP {
            get {
                return ResourceManager.GetString("ErrorServerIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server port is wrong..
        /// </summary>
        public static string ErrorServerPort {
            get {
                return ResourceManager.GetString("ErrorServerPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the network communication..
        /// </summary>
        public static string InternetComnunication {
            get {
                return ResourceManager.GetString("InternetComnunication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The IP or port is wrong..
        /// </summary>
        public static string IporPortError {
            get {
                return ResourceManager.GetString("IporPortError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login error.
        /// </summary>
        public static string LoginError {
            get {
                return ResourceManager.GetString("LoginError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the server address..
        /// </summary>
        public static string LoginWin_LoginToolTip {
            get {
                return ResourceManager.GetString("LoginWin_LoginToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the server port..
        /// </summary>
        public static string LoginWin_LoginToolTip1 {
            get {
                return ResourceManager.GetString("LoginWin_LoginToolTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the user name..
        /// </summary>
        public static string LoginWin_LoginToolTip2 {
            get {
                return ResourceManager.GetString("LoginWin_LoginToolTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the password..
        /// </summary>
        public static string LoginWin_LoginToolTip3 {
            get {
                return ResourceManager.GetString("LoginWin_LoginToolTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log in automatically..
        /// </summary>
        public static string LoginWin_LoginToolTip4 {
            get {
                return ResourceManager.GetString("LoginWin_LoginToolTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max value.
        /// </summary>
        public static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min value.
        /// </summary>
        public static string MinValue {
            get {
                return ResourceManager.GetString("MinValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The name already exists..
        /// </summary>
        public static string Msg_InputNameIsExist {
            get {
                return ResourceManager.GetString("Msg_InputNameIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The recipe item name already exists..
        /// </summary>
        public static string Msg_RecipeItemNameIsExist {
            get {
                return ResourceManager.GetString("Msg_RecipeItemNameIsExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project is not running or does not exist..
        /// </summary>
        public static string ProjectNotRunOrNotExisted {
            get {
                return ResourceManager.GetString("ProjectNotRunOrNotExisted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the proxy setting..
        /// </summary>
        public static string ProxySetting {
            get {
                return ResourceManager.GetString("ProxySetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe element name.
        /// </summary>
        public static string RecipeElementName {
            get {
                return ResourceManager.GetString("RecipeElementName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe item name.
        /// </summary>
        public static string RecipeItemName2 {
            get {
                return ResourceManager.GetString("RecipeItemName2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe type.
        /// </summary>
        public static string RecipeType {
            get {
                return ResourceManager.GetString("RecipeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe variable.
        /// </summary>
        public static string RecipeVariable {
            get {
                return ResourceManager.GetString("RecipeVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnecting for {0}.
        /// </summary>
        public static string ReconnectedTime {
            get {
                return ResourceManager.GetString("ReconnectedTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnecting.
        /// </summary>
        public static string Reconnecting {
            get {
                return ResourceManager.GetString("Reconnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote server.
        /// </summary>
        public static string RomateServer {
            get {
                return ResourceManager.GetString("RomateServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server authorization failed..
        /// </summary>
        public static string ServerAuthorizationFailed {
            get {
                return ResourceManager.GetString("ServerAuthorizationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server link failed..
        /// </summary>
        public static string ServerLinkError {
            get {
                return ResourceManager.GetString("ServerLinkError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The user password authentication failed..
        /// </summary>
        public static string UserPasswordAuthenticationFailed {
            get {
                return ResourceManager.GetString("UserPasswordAuthenticationFailed", resourceCulture);
            }
        }
    }
}
