using System;

namespace LantaDex.ReportComponent.SerializeTemplate
{
    /// <summary>
    /// A marked cell of a template sheet (1-based row and column).
    /// </summary>
    [Serializable]
    public class CellInfo
    {
        /// <summary>Row, 1-based.</summary>
        public int RowIndex { get; set; }

        /// <summary>Column, 1-based.</summary>
        public int ColumnIndex { get; set; }

        /// <summary>The cell text: a function ("#..."), a formula ("=...") or a value.</summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// A saved row height.
    /// </summary>
    [Serializable]
    public class RowHeightInfo
    {
        /// <summary>Row of the grid.</summary>
        public int RowIndex { get; set; }

        /// <summary>Height in pixels.</summary>
        public double Height { get; set; }
    }

    /// <summary>
    /// A saved column width.
    /// </summary>
    [Serializable]
    public class ColumnWidthInfo
    {
        /// <summary>Column of the grid.</summary>
        public int ColumnIndex { get; set; }

        /// <summary>Width in pixels.</summary>
        public double Width { get; set; }

        /// <summary>Width in characters.</summary>
        public double CharWidth { get; set; }
    }
}
