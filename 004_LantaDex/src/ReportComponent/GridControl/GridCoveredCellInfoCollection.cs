using System;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A merged range: its top-left cell covers the others.
    /// </summary>
    [Serializable]
    public class CoveredCellInfo
    {
        public CoveredCellInfo(int top, int left, int bottom, int right)
        {
            Top = Math.Min(top, bottom);
            Bottom = Math.Max(top, bottom);
            Left = Math.Min(left, right);
            Right = Math.Max(left, right);
        }

        public int Top { get; internal set; }

        public int Left { get; internal set; }

        public int Bottom { get; internal set; }

        public int Right { get; internal set; }

        /// <summary>The range spans the whole row of a data grid (nested table, group caption...).</summary>
        public bool SpanWholeRow { get; set; }

        /// <summary>The range is drawn clipped to its columns.</summary>
        public bool ClipColumns { get; set; }

        /// <summary>The range covered.</summary>
        public GridRangeInfo Range
        {
            get { return GridRangeInfo.Cells(Top, Left, Bottom, Right); }
        }

        /// <summary>True when the cell lies in the range.</summary>
        public bool Contains(int row, int column)
        {
            return row >= Top && row <= Bottom && column >= Left && column <= Right;
        }
    }

    /// <summary>
    /// The merged ranges of a grid.
    /// </summary>
    [Serializable]
    public class GridCoveredCellInfoCollection : List<CoveredCellInfo>
    {
        /// <summary>
        /// The merged range holding the cell, or null.
        /// </summary>
        public CoveredCellInfo GetCoveredCell(int row, int column)
        {
            foreach (CoveredCellInfo info in this)
            {
                if (info.Contains(row, column))
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a merged range over the cells of a range.
        /// </summary>
        public void Add(GridRangeInfo range)
        {
            Add(new CoveredCellInfo(range.Top, range.Left, range.Bottom, range.Right));
        }

        /// <summary>
        /// Removes the merged ranges that share a cell with the range.
        /// </summary>
        public void RemoveRange(GridRangeInfo range)
        {
            RemoveAll(info => range.IntersectsWith(info.Range));
        }

        /// <summary>
        /// Moves the ranges for inserted (delta above 0) or removed lines at index; a range losing
        /// all its lines is dropped, one losing some shrinks.
        /// </summary>
        internal void ShiftLines(bool columns, int index, int delta)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                CoveredCellInfo info = this[i];
                int first = columns ? info.Left : info.Top;
                int last = columns ? info.Right : info.Bottom;
                if (delta > 0)
                {
                    if (first >= index)
                    {
                        first += delta;
                        last += delta;
                    }
                    else if (last >= index)
                    {
                        last += delta;
                    }
                }
                else
                {
                    int removedLast = index - delta - 1;
                    int newFirst = first < index ? first : (first > removedLast ? first + delta : index);
                    int newLast = last < index ? last : (last > removedLast ? last + delta : index - 1);
                    if (newLast < newFirst)
                    {
                        RemoveAt(i);
                        continue;
                    }
                    first = newFirst;
                    last = newLast;
                }
                if (columns)
                {
                    info.Left = first;
                    info.Right = last;
                }
                else
                {
                    info.Top = first;
                    info.Bottom = last;
                }
            }
        }
    }
}
