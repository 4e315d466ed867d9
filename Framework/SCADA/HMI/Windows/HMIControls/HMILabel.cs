namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A label.
    /// </summary>
    public class HMILabel : HMIControl
    {
        /// <summary>
        /// The text.
        /// </summary>
        public string Text { get; set; }
    }
}
