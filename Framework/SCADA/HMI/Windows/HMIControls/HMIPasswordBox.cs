namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A password box.
    /// </summary>
    public class HMIPasswordBox : HMIControl
    {
        /// <summary>
        /// The password.
        /// </summary>
        public string Password { get; set; }
    }
}
