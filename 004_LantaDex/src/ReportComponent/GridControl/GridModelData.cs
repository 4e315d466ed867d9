using System;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The stored values of the cells of a grid, one style store per cell that holds any.
    /// </summary>
    [Serializable]
    public class GridModelData
    {
        private Dictionary<long, GridStyleInfoStore> cells = new Dictionary<long, GridStyleInfoStore>();

        private static long Key(int row, int column)
        {
            return ((long)row << 32) | (uint)column;
        }

        /// <summary>
        /// The store of a cell, or null when the cell holds nothing; setting null clears the cell.
        /// </summary>
        public GridStyleInfoStore this[int row, int column]
        {
            get
            {
                GridStyleInfoStore store;
                return cells.TryGetValue(Key(row, column), out store) ? store : null;
            }
            set
            {
                if (value == null)
                {
                    cells.Remove(Key(row, column));
                }
                else
                {
                    cells[Key(row, column)] = value;
                }
            }
        }

        /// <summary>Number of cells holding values.</summary>
        public int Count
        {
            get { return cells.Count; }
        }

        /// <summary>
        /// The cells holding values, as (row, column).
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> Keys
        {
            get
            {
                foreach (long key in new List<long>(cells.Keys))
                {
                    yield return new KeyValuePair<int, int>((int)(key >> 32), (int)(key & 0xFFFFFFFF));
                }
            }
        }

        /// <summary>Clears every cell.</summary>
        public void Clear()
        {
            cells.Clear();
        }

        /// <summary>
        /// Moves the cells of the rows (or columns) from index on by delta; with delta negative,
        /// the -delta lines at index are dropped first.
        /// </summary>
        public void ShiftLines(bool columns, int index, int delta)
        {
            Dictionary<long, GridStyleInfoStore> moved = new Dictionary<long, GridStyleInfoStore>();
            foreach (KeyValuePair<long, GridStyleInfoStore> pair in cells)
            {
                int row = (int)(pair.Key >> 32);
                int column = (int)(pair.Key & 0xFFFFFFFF);
                int line = columns ? column : row;
                if (line < index)
                {
                    moved[pair.Key] = pair.Value;
                    continue;
                }
                if (delta < 0 && line < index - delta)
                {
                    continue;
                }
                if (columns)
                {
                    column += delta;
                }
                else
                {
                    row += delta;
                }
                moved[Key(row, column)] = pair.Value;
            }
            cells = moved;
        }
    }
}
