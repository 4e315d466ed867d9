namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A text box.
    /// </summary>
    public class HMITextBox : HMIControl
    {
        /// <summary>
        /// The text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Whether several lines may be typed.
        /// </summary>
        public bool AcceptsReturn { get; set; }
    }
}
