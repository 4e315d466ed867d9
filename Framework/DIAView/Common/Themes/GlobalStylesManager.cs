using System.Windows;

namespace DIAView.Common.Themes
{
    /// <summary>
    /// The styles the suite's controls share; null leaves a control with WPF's default style.
    /// </summary>
    public static class GlobalStylesManager
    {
        /// <summary>The style of scroll viewers.</summary>
        public static Style GlobalScrollViewerControlStyle { get; set; }

        /// <summary>The style of scroll bars.</summary>
        public static Style GlobalScrollBarStyle { get; set; }
    }
}
