namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A check box.
    /// </summary>
    public class HMICheckBox : HMIControl
    {
        /// <summary>
        /// Whether it is checked.
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
