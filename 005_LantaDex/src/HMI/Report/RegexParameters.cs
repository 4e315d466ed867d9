namespace LantaDex.HMI.Report
{
    /// <summary>
    /// Colouring of external data by regular expressions, as SetRegexParameters checked it: per
    /// column, patterns split by '#', and background and font colours split by '|'.
    /// </summary>
    public class RegexParameters
    {
        /// <summary>Indexes of the coloured columns.</summary>
        public int[] ColumnArray { get; set; }

        /// <summary>The pattern group of each column.</summary>
        public string[] RegexStrs { get; set; }

        /// <summary>The font colour group of each column.</summary>
        public string[] FontColors { get; set; }

        /// <summary>The background colour group of each column.</summary>
        public string[] BackgroundColors { get; set; }
    }
}
