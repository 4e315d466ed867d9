using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using LantaDex.ReportComponent.Commands;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// Copies the selected cells of a model to the clipboard as tab-separated text (and keeps
    /// their styles), and pastes them back at the current cell. Cut clears the cells copied.
    /// </summary>
    public class GridModelCutPaste
    {
        private readonly GridModel model;
        private GridRangeInfo copiedRange;
        private GridStyleInfo[] copiedStyles;
        private string copiedText;

        public GridModelCutPaste(GridModel model)
        {
            this.model = model;
        }

        /// <summary>True when cells are selected.</summary>
        public bool CanCopy()
        {
            return !model.SelectedCells.IsEmpty;
        }

        /// <summary>True when cells are selected.</summary>
        public bool CanCut()
        {
            return CanCopy();
        }

        /// <summary>True when there is something to paste and a place to paste it.</summary>
        public bool CanPaste()
        {
            if (model.SelectedCells.IsEmpty)
            {
                return false;
            }
            try
            {
                return copiedStyles != null || Clipboard.ContainsText();
            }
            catch (Exception)
            {
                return copiedStyles != null;
            }
        }

        /// <summary>
        /// Copies the selected cells.
        /// </summary>
        public bool Copy()
        {
            GridRangeInfo range = model.SelectedCells.ExpandRange(model.RowCount - 1, model.ColumnCount - 1);
            if (range.IsEmpty)
            {
                return false;
            }
            copiedRange = range;
            copiedStyles = model.GetCellsInfo(range);
            StringBuilder text = new StringBuilder();
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++)
                {
                    if (c > range.Left)
                    {
                        text.Append('\t');
                    }
                    text.Append(model[r, c].Text);
                }
                text.Append("\r\n");
            }
            copiedText = text.ToString();
            try
            {
                Clipboard.SetText(copiedText);
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Copies the selected cells and clears them.
        /// </summary>
        public bool Cut()
        {
            if (!Copy())
            {
                return false;
            }
            model.CommandStack.BeginTrans("Cut");
            model.ClearCells(copiedRange);
            model.CommandStack.CommitTrans();
            return true;
        }

        /// <summary>
        /// Pastes at the top-left selected cell: the copied cells with their styles when the
        /// clipboard still holds what was copied here, else the clipboard text.
        /// </summary>
        public bool Paste()
        {
            GridRangeInfo target = model.SelectedCells.ExpandRange(model.RowCount - 1, model.ColumnCount - 1);
            if (target.IsEmpty)
            {
                return false;
            }
            string text = null;
            try
            {
                text = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            }
            catch (Exception)
            {
            }
            if (copiedStyles != null && (text == null || text == copiedText))
            {
                GridRangeInfo range = GridRangeInfo.Cells(target.Top, target.Left, target.Top + copiedRange.Height - 1, target.Left + copiedRange.Width - 1);
                new GridChangeCellsCommand(model, range, copiedStyles, StyleModifyType.Copy).Execute();
                return true;
            }
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            model.CommandStack.BeginTrans("Paste");
            for (int i = 0; i < lines.Length; i++)
            {
                string[] values = lines[i].Split('\t');
                for (int j = 0; j < values.Length; j++)
                {
                    model[target.Top + i, target.Left + j].CellValue = values[j];
                }
            }
            model.CommandStack.CommitTrans();
            model.InvalidateCell(target);
            return true;
        }
    }
}
