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

        /// <summary>Top row of the cell's span (merged range), 1-based.</summary>
        public int Top { get; set; }

        /// <summary>Left column of the span, 1-based.</summary>
        public int Left { get; set; }

        /// <summary>Bottom row of the span, 1-based.</summary>
        public int Bottom { get; set; }

        /// <summary>Right column of the span, 1-based.</summary>
        public int Right { get; set; }

        /// <summary>Rows the span covers below the first.</summary>
        public int SpanHeight { get; set; }

        /// <summary>Width in pixels (pictures).</summary>
        public double Width { get; set; }

        /// <summary>Height in pixels (pictures).</summary>
        public double Height { get; set; }

        /// <summary>True when the cell is the top-left of a merged range.</summary>
        public bool IsMerge { get; set; }

        /// <summary>True when the text wraps.</summary>
        public bool IsWrap { get; set; }

        /// <summary>True when the value is a date and time.</summary>
        public bool IsDateTime { get; set; }

        /// <summary>True when the cell holds a history function.</summary>
        public bool IsDefineFunc { get; set; }

        /// <summary>True when the cell holds a real-time function.</summary>
        public bool IsRealTimeFunc { get; set; }

        /// <summary>True when the cell holds an Excel formula.</summary>
        public bool IsCommonFunc { get; set; }

        /// <summary>True when the cell holds a picture.</summary>
        public bool IsImage { get; set; }

        /// <summary>The picture's bytes.</summary>
        public byte[] ImageBinary { get; set; }

        /// <summary>Index of the picture in the workbook; -1 for none yet.</summary>
        public int PictureIndex { get; set; } = -1;

        /// <summary>The variable or column the cell reads.</summary>
        public string VariablePath { get; set; }

        /// <summary>The table of the data set the cell reads.</summary>
        public int DtIndex { get; set; }

        /// <summary>The sheet of the cell.</summary>
        public int SheetIndex { get; set; }

        /// <summary>The look of the cell.</summary>
        public SCell Cell { get; set; }

        /// <summary>
        /// A copy of the cell; its look is copied too.
        /// </summary>
        public CellInfo Clone()
        {
            CellInfo copy = (CellInfo)MemberwiseClone();
            copy.Cell = Cell != null ? Cell.Clone() : null;
            return copy;
        }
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
