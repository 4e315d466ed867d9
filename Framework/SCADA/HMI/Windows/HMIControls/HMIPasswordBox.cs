using System.Windows;
using System.Windows.Controls;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A password box.
    /// </summary>
    public class HMIPasswordBox : HMIControl
    {
        private string _password;

        /// <summary>
        /// The password.
        /// </summary>
        public string Password { get { return _password; } set { _password = value; Draw(); } }

        /// <summary>
        /// A password box holding the password.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new PasswordBox { Password = Password ?? string.Empty };
        }
    }
}
