using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.WebBrowser
{
    /// <summary>
    /// A web browser element.
    /// </summary>
    public class HMIWebBrowser : HMIAdvancedControl
    {
        /// <summary>
        /// The address shown.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Whether the tool bar is shown.
        /// </summary>
        public bool IsShowToolBar { get; set; } = true;

        /// <summary>
        /// Whether the status bar is shown.
        /// </summary>
        public bool IsShowStatusBar { get; set; } = true;
    }
}
