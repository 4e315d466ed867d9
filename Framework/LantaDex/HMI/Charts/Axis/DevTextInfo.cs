namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// An axis title as a text object (the multi-language search and replace read DevTextInfo.Text).
    /// </summary>
    public class DevTextInfo
    {
        /// <summary>
        /// The text.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Text { get; set; }
    }
}
