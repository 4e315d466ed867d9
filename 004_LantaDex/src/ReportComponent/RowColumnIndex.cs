using System;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// A row and column of a grid.
    /// </summary>
    [Serializable]
    public struct RowColumnIndex : IEquatable<RowColumnIndex>
    {
        /// <summary>No cell.</summary>
        public static readonly RowColumnIndex Empty = new RowColumnIndex(-1, -1);

        public RowColumnIndex(int rowIndex, int columnIndex)
            : this()
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        /// <summary>True for no cell.</summary>
        public bool IsEmpty
        {
            get { return RowIndex < 0 && ColumnIndex < 0; }
        }

        public bool Equals(RowColumnIndex other)
        {
            return RowIndex == other.RowIndex && ColumnIndex == other.ColumnIndex;
        }

        public override bool Equals(object obj)
        {
            return obj is RowColumnIndex && Equals((RowColumnIndex)obj);
        }

        public override int GetHashCode()
        {
            return RowIndex * 397 ^ ColumnIndex;
        }

        public static bool operator ==(RowColumnIndex a, RowColumnIndex b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(RowColumnIndex a, RowColumnIndex b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return "R" + RowIndex + "C" + ColumnIndex;
        }
    }
}
