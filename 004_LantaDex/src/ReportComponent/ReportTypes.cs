namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Which page of the sheet list to show.
    /// </summary>
    public enum PageChanges
    {
        First,
        Previous,
        Current,
        Next,
        Last
    }

    /// <summary>
    /// How a printed grid is scaled onto pages.
    /// </summary>
    public enum ScalingOptions
    {
        NoScaling,
        FitAllColumnsonOnePage,
        FitAllRowsonOnePage,
        FitGridonOnePage
    }

    /// <summary>
    /// The three texts of a page header or footer.
    /// </summary>
    [System.Serializable]
    public class HeaderFooter
    {
        public HeaderFooter()
        {
            Left = string.Empty;
            Center = string.Empty;
            Right = string.Empty;
        }

        public string Left { get; set; }

        public string Center { get; set; }

        public string Right { get; set; }
    }

    /// <summary>
    /// The ribbon item a command comes from: the ribbon control and the item's name.
    /// </summary>
    public class WrapRibbonParameter
    {
        /// <summary>The ribbon (an IPassingActiveControl).</summary>
        public System.Windows.FrameworkElement RibbonControl { get; set; }

        /// <summary>The name of the item.</summary>
        public string StrName { get; set; }
    }
}
