using System.Collections.Generic;

namespace LantaDex.ReportComponent.PdfCvs
{
    /// <summary>
    /// What a template sheet's PDF holds.
    /// </summary>
    public class ExportToPdfOptions
    {
        public ExportToPdfOptions()
        {
            ExportStyles = true;
            ExcludeColumns = new List<string>();
            ExcludeColumnsIndexList = new List<int>();
        }

        /// <summary>True leaves the column widths to the grid instead of the template's.</summary>
        public bool AutoColumnWidth { get; set; }

        /// <summary>True carries the cells' fonts, fills and borders over.</summary>
        public bool ExportStyles { get; set; }

        /// <summary>First column exported (1-based).</summary>
        public int StartColumnIndex { get; set; }

        /// <summary>Last column exported (1-based).</summary>
        public int EndColumnIndex { get; set; }

        /// <summary>Names of the columns left out.</summary>
        public List<string> ExcludeColumns { get; set; }

        /// <summary>Indexes of the columns left out.</summary>
        public List<int> ExcludeColumnsIndexList { get; set; }
    }
}
