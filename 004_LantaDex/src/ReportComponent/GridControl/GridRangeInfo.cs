using System;
using System.Text;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A rectangle of cells, whole rows, whole columns or the whole table. Rows and columns are
    /// grid indexes (row 0 and column 0 are the headers); for row ranges Left and Right are 0, for
    /// column ranges Top and Bottom are 0.
    /// </summary>
    [Serializable]
    public class GridRangeInfo : IEquatable<GridRangeInfo>
    {
        /// <summary>The empty range.</summary>
        public static readonly GridRangeInfo Empty = new GridRangeInfo(GridRangeInfoType.Empty, 0, 0, 0, 0);

        public GridRangeInfo()
            : this(GridRangeInfoType.Empty, 0, 0, 0, 0)
        {
        }

        /// <summary>
        /// A cell range; the corners may be given in any order.
        /// </summary>
        public GridRangeInfo(int top, int left, int bottom, int right)
            : this(GridRangeInfoType.Cells, top, left, bottom, right)
        {
        }

        public GridRangeInfo(GridRangeInfoType rangeType, int top, int left, int bottom, int right)
        {
            RangeType = rangeType;
            Top = Math.Min(top, bottom);
            Bottom = Math.Max(top, bottom);
            Left = Math.Min(left, right);
            Right = Math.Max(left, right);
        }

        /// <summary>What the range covers.</summary>
        public GridRangeInfoType RangeType { get; private set; }

        public int Top { get; private set; }

        public int Left { get; private set; }

        public int Bottom { get; private set; }

        public int Right { get; private set; }

        /// <summary>Columns covered.</summary>
        public int Width
        {
            get { return Right - Left + 1; }
        }

        /// <summary>Rows covered.</summary>
        public int Height
        {
            get { return Bottom - Top + 1; }
        }

        public bool IsEmpty
        {
            get { return RangeType == GridRangeInfoType.Empty; }
        }

        public bool IsCells
        {
            get { return RangeType == GridRangeInfoType.Cells; }
        }

        public bool IsRows
        {
            get { return RangeType == GridRangeInfoType.Rows; }
        }

        public bool IsCols
        {
            get { return RangeType == GridRangeInfoType.Cols; }
        }

        public bool IsTable
        {
            get { return RangeType == GridRangeInfoType.Table; }
        }

        /// <summary>One cell.</summary>
        /// <summary>The range as the cells it holds in the model.</summary>
        public GridRangeInfo ToCellSpan(GridModel model)
        {
            return ExpandRange(model.RowCount - 1, model.ColumnCount - 1);
        }

        public static GridRangeInfo Cell(int row, int column)
        {
            return new GridRangeInfo(GridRangeInfoType.Cells, row, column, row, column);
        }

        /// <summary>A rectangle of cells.</summary>
        public static GridRangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new GridRangeInfo(GridRangeInfoType.Cells, top, left, bottom, right);
        }

        /// <summary>One whole row.</summary>
        public static GridRangeInfo Row(int row)
        {
            return Rows(row, row);
        }

        /// <summary>Whole rows.</summary>
        public static GridRangeInfo Rows(int top, int bottom)
        {
            return new GridRangeInfo(GridRangeInfoType.Rows, top, 0, bottom, 0);
        }

        /// <summary>One whole column.</summary>
        public static GridRangeInfo Col(int column)
        {
            return Cols(column, column);
        }

        /// <summary>Whole columns.</summary>
        public static GridRangeInfo Cols(int left, int right)
        {
            return new GridRangeInfo(GridRangeInfoType.Cols, 0, left, 0, right);
        }

        /// <summary>The whole table.</summary>
        public static GridRangeInfo Table()
        {
            return new GridRangeInfo(GridRangeInfoType.Table, 0, 0, 0, 0);
        }

        /// <summary>
        /// The cell range with the given corners.
        /// </summary>
        public GridRangeInfo ExpandRange(int top, int left, int bottom, int right)
        {
            return Cells(top, left, bottom, right);
        }

        /// <summary>
        /// The range as cells, whole rows and columns running to the given last row and column.
        /// </summary>
        public GridRangeInfo ExpandRange(int rowCount, int columnCount)
        {
            switch (RangeType)
            {
                case GridRangeInfoType.Rows:
                    return Cells(Top, 1, Bottom, columnCount);
                case GridRangeInfoType.Cols:
                    return Cells(1, Left, rowCount, Right);
                case GridRangeInfoType.Table:
                    return Cells(1, 1, rowCount, columnCount);
                default:
                    return this;
            }
        }

        /// <summary>
        /// True when the cell lies in the range.
        /// </summary>
        public bool Contains(int row, int column)
        {
            switch (RangeType)
            {
                case GridRangeInfoType.Cells:
                    return row >= Top && row <= Bottom && column >= Left && column <= Right;
                case GridRangeInfoType.Rows:
                    return row >= Top && row <= Bottom;
                case GridRangeInfoType.Cols:
                    return column >= Left && column <= Right;
                case GridRangeInfoType.Table:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when every cell of the other cell range lies in this one.
        /// </summary>
        public bool Contains(GridRangeInfo range)
        {
            return range != null && !range.IsEmpty && Contains(range.Top, range.Left) && Contains(range.Bottom, range.Right);
        }

        /// <summary>
        /// True when the two cell ranges share a cell.
        /// </summary>
        public bool IntersectsWith(GridRangeInfo range)
        {
            if (range == null || range.IsEmpty || IsEmpty)
            {
                return false;
            }
            return range.Top <= Bottom && range.Bottom >= Top && range.Left <= Right && range.Right >= Left;
        }

        /// <summary>
        /// The smallest cell range holding both.
        /// </summary>
        public GridRangeInfo UnionRange(GridRangeInfo range)
        {
            if (range == null || range.IsEmpty)
            {
                return this;
            }
            if (IsEmpty)
            {
                return range;
            }
            return Cells(Math.Min(Top, range.Top), Math.Min(Left, range.Left), Math.Max(Bottom, range.Bottom), Math.Max(Right, range.Right));
        }

        /// <summary>
        /// The column letters of a column number: 1 is A, 26 is Z, 27 is AA.
        /// </summary>
        public static string GetAlphaLabel(int column)
        {
            StringBuilder label = new StringBuilder();
            int n = column;
            while (n > 0)
            {
                n--;
                label.Insert(0, (char)('A' + n % 26));
                n /= 26;
            }
            return label.ToString();
        }

        /// <summary>
        /// The column number of column letters: A is 1, Z is 26, AA is 27.
        /// </summary>
        public static int GetAlphaColumnNumber(string label)
        {
            int number = 0;
            foreach (char ch in label.Trim().ToUpperInvariant())
            {
                if (ch < 'A' || ch > 'Z')
                {
                    break;
                }
                number = number * 26 + (ch - 'A' + 1);
            }
            return number;
        }

        public bool Equals(GridRangeInfo other)
        {
            return !ReferenceEquals(other, null) && RangeType == other.RangeType && Top == other.Top && Left == other.Left
                && Bottom == other.Bottom && Right == other.Right;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GridRangeInfo);
        }

        public override int GetHashCode()
        {
            return ((int)RangeType * 397) ^ (Top * 31 + Left) ^ ((Bottom * 17 + Right) << 8);
        }

        public static bool operator ==(GridRangeInfo a, GridRangeInfo b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(GridRangeInfo a, GridRangeInfo b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            switch (RangeType)
            {
                case GridRangeInfoType.Cells:
                    return GetAlphaLabel(Left) + Top + ":" + GetAlphaLabel(Right) + Bottom;
                case GridRangeInfoType.Rows:
                    return "R" + Top + ":R" + Bottom;
                case GridRangeInfoType.Cols:
                    return "C" + Left + ":C" + Right;
                case GridRangeInfoType.Table:
                    return "Table";
                default:
                    return "Empty";
            }
        }
    }
}
