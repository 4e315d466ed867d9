namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// An item of a combo box.
    /// </summary>
    public class HMIComboItem
    {
        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text { get; set; }
    }
}
