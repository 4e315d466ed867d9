using System;
using System.Collections.Generic;
using System.Windows;

namespace LantaDex.ReportComponent.GridControl.GraphicCell
{
    /// <summary>
    /// A picture (or other graphic) placed on the grid: its top-left cell, its size in pixels and
    /// its offset inside that cell.
    /// </summary>
    [Serializable]
    public class GraphicCellSpanInfo
    {
        public GraphicCellSpanInfo(int rowIndex, int columnIndex, double width, double height)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
            Width = width;
            Height = height;
            CellSpanIndex = -1;
        }

        /// <summary>Row of the top-left cell.</summary>
        public int RowIndex { get; set; }

        /// <summary>Column of the top-left cell.</summary>
        public int ColumnIndex { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>Horizontal offset inside the top-left cell.</summary>
        public double OffsetX { get; set; }

        /// <summary>Vertical offset inside the top-left cell.</summary>
        public double OffsetY { get; set; }

        /// <summary>The key of the graphic's style in the graphic model; set when added.</summary>
        public int CellSpanIndex { get; set; }

        /// <summary>The name of the graphic; set when added.</summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// The graphics of a grid. Adding one gives it a key (CellSpanIndex) and a name.
    /// </summary>
    [Serializable]
    public class GraphicCellSpanInfoCollection : List<GraphicCellSpanInfo>
    {
        private int nextIndex;

        public new void Add(GraphicCellSpanInfo info)
        {
            if (info.CellSpanIndex < 0)
            {
                info.CellSpanIndex = nextIndex;
            }
            nextIndex = Math.Max(nextIndex, info.CellSpanIndex + 1);
            if (string.IsNullOrEmpty(info.Name))
            {
                info.Name = "Picture" + (info.CellSpanIndex + 1);
            }
            base.Add(info);
        }

        /// <summary>
        /// The position in the list of the graphic whose top-left cell is given, or -1.
        /// </summary>
        public int FindIndex(int rowIndex, int columnIndex)
        {
            return FindIndex(info => info.RowIndex == rowIndex && info.ColumnIndex == columnIndex);
        }
    }

    /// <summary>
    /// What a graphic shows and how.
    /// </summary>
    [Serializable]
    public class GraphicStyleInfo
    {
        public GraphicStyleInfo()
        {
            BorderThickness = new Thickness(0);
        }

        /// <summary>The kind of graphic, e.g. "ImageCell".</summary>
        public string CellType { get; set; }

        /// <summary>The name of the graphic.</summary>
        public string CellName { get; set; }

        /// <summary>The content, e.g. the image.</summary>
        public object CellValue { get; set; }

        public Thickness BorderThickness { get; set; }
        /// <summary>False when the graphic can't be selected or moved (placed at run time).</summary>
        public bool Enabled { get; set; } = true;
    }

    /// <summary>
    /// The graphics of a grid and their styles.
    /// </summary>
    [Serializable]
    public class GridGraphicModel
    {
        private readonly Dictionary<int, GraphicStyleInfo> styles = new Dictionary<int, GraphicStyleInfo>();

        public GridGraphicModel()
        {
            GraphicCells = new GraphicCellSpanInfoCollection();
        }

        /// <summary>The graphics placed.</summary>
        public GraphicCellSpanInfoCollection GraphicCells { get; private set; }

        /// <summary>The style of the graphic with that key, created on first use.</summary>
        public GraphicStyleInfo this[int cellSpanIndex]
        {
            get
            {
                GraphicStyleInfo style;
                if (!styles.TryGetValue(cellSpanIndex, out style))
                {
                    style = new GraphicStyleInfo();
                    styles[cellSpanIndex] = style;
                }
                return style;
            }
        }

        /// <summary>
        /// Moves the graphics for inserted (delta above 0) or removed lines at index; a graphic
        /// whose top-left line is removed is dropped.
        /// </summary>
        internal void ShiftLines(bool columns, int index, int delta)
        {
            for (int i = GraphicCells.Count - 1; i >= 0; i--)
            {
                GraphicCellSpanInfo info = GraphicCells[i];
                int line = columns ? info.ColumnIndex : info.RowIndex;
                if (line < index)
                {
                    continue;
                }
                if (delta < 0 && line < index - delta)
                {
                    styles.Remove(info.CellSpanIndex);
                    GraphicCells.RemoveAt(i);
                    continue;
                }
                if (columns)
                {
                    info.ColumnIndex += delta;
                }
                else
                {
                    info.RowIndex += delta;
                }
            }
        }
    }
}
