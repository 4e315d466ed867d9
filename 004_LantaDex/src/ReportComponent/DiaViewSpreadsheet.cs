/*
 * Grid control set up to look and act like a spreadsheet. The constructor fixes default sizes,
 * borders and Excel-like selection and editing options. The overrides treat row 0 and column 0 as
 * headers: they label them when queried and tint them while a selected range crosses their column
 * or row. They also redraw them when the selection changes so the tint follows it. After an edit,
 * a wrapping cell's row grows to fit its text without that resize going on the undo stack. The
 * file also holds an event-args class carrying a worksheet index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.MouseControler;
using LantaDex.ReportComponent.Interfaces;
using System.Windows.Interactivity;

namespace LantaDex.ReportComponent
{
    public class DiaViewSpreadsheet : GridControlBase
    {
        public DiaViewSpreadsheet()
        {
            // The grid starts at 50 rows of height 20 and 20 columns of width 65; column 0 is then
            // narrowed to 35 because it only shows row numbers.
            this.RowHeights.DefaultLineSize = 20;
            this.RowHeights.LineCount = 50;
            this.ColumnWidths.DefaultLineSize = 65;
            this.ColumnWidths.LineCount = 20;

            this.Model.TableStyle.Borders = new CellBordersInfo() { All = new Pen(System.Windows.Media.Brushes.Black, CommandHelper.LineStartWeight) };
            this.Model.ColumnWidths[0] = 35;


            this.Model.Options.ExcelLikeSelectionFrame = true;
            this.Model.Options.ExcelLikeSelection = true;
            this.Model.Options.ExcelLikeCurrentCell = true;
            this.Model.Options.ExcelLikeFreezePane = true;
            this.Model.Options.EnterKeyBehaviour = EnterKeyBehaviour.MouseDown;
            this.Model.TableStyle.VerticalAlignment = VerticalAlignment.Center;
            this.Model.Options.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
        }

        /// <summary>
        /// 为单个格子设值
        /// </summary>
        /// <param name="e"></param>
        protected override void OnQueryCellInfo(GridQueryCellInfoEventArgs e)
        {
            base.OnQueryCellInfo(e);

            // The corner cell only gets the header background; row 0 shows the letter label of its
            // column index and column 0 shows its row index, so data cells are addressed from 1 in
            // both directions.
            if (e.Style.RowIndex == 0 && e.Style.ColumnIndex == 0)
            {
                e.Style.Background = HeaderBackgroundBrush;
            }
            else if (e.Style.RowIndex == 0)
            {
                e.Style.CellValue = GridRangeInfo.GetAlphaLabel(e.Cell.ColumnIndex);
                e.Style.Background = HeaderBackgroundBrush;
                e.Style.Foreground = Brushes.Black;
                e.Style.HorizontalAlignment = HorizontalAlignment.Center;
                e.Style.VerticalAlignment = VerticalAlignment.Center;
            }
            else if (e.Style.ColumnIndex == 0)
            {
                e.Style.CellValue = e.Style.RowIndex;
                e.Style.Background = HeaderBackgroundBrush;
                e.Style.Foreground = Brushes.Black;
                e.Style.HorizontalAlignment = HorizontalAlignment.Center;
                e.Style.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        protected override void OnPrepareRenderCell(GridPrepareRenderCellEventArgs e)
        {
            base.OnPrepareRenderCell(e);


            // Tint is applied at render time only. The return keeps a tinted row-0 cell from being
            // tested again as column 0, so the corner cell is tinted if either test matches.
            if (e.Cell.RowIndex == 0)
            {
                if (this.Model.SelectedRanges.AnyRangeIntersects(GridRangeInfo.Col(e.Cell.ColumnIndex)))
                {
                    e.Style.Background = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F7D594"));
                    return;
                }
            }
            if (e.Cell.ColumnIndex == 0)
            {
                if (this.Model.SelectedRanges.AnyRangeIntersects(GridRangeInfo.Row(e.Cell.RowIndex)))
                {
                    e.Style.Background = new SolidColorBrush(GridUtil.GetXamlConvertedValue<Color>("#F7D594"));
                }
            }
        }

        protected override void OnSelectionChanged(GridSelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

             //以下各种情况需要刷新
             if (e.Reason == GridSelectionReason.MouseDown ||
                 e.Reason == GridSelectionReason.SetCurrentCell ||
                 e.Reason == GridSelectionReason.MouseMove ||
                 e.Reason == GridSelectionReason.IncreaseCurrentCell ||
                 e.Reason == GridSelectionReason.MouseUp)
             {

                 // The header tint is worked out only while rendering, so both header lines must
                 // be invalidated for the highlight to move with mouse and keyboard selection;
                 // other selection reasons leave the headers as drawn.
                 InvalidateCell(GridRangeInfo.Row(0));
                 InvalidateCell(GridRangeInfo.Col(0));
             }
        }


        protected override void OnCurrentCellEditingComplete(DeltaRoutedEventArgs e)
        {
            base.OnCurrentCellEditingComplete(e);

            GridRenderStyleInfo styleInfo = RenderStyles.GetRenderStyleInfo(this.CurrentCell.RowIndex, this.CurrentCell.ColumnIndex);
            // Only wrapping, untrimmed cells are resized, and NoShrinkSize means the row can grow
            // but never get smaller. Undo is suspended around the resize so it does not become a
            // separate undo step after the edit.
            if (styleInfo.TextWrapping == TextWrapping.Wrap && styleInfo.TextTrimming == TextTrimming.None)
            {
                this.Model.CommandStack.SuspendUndo = true;
                this.Model.ResizeRowsToFit(GridRangeInfo.Row(this.CurrentCell.RowIndex), GridResizeToFitOptions.NoShrinkSize);
                this.Model.CommandStack.SuspendUndo = false;
            }
        }
    }

    /// <summary>
    /// 工作表索引事件参数
    /// </summary>
    public class SheetIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the index of a worksheet to handlers of sheet-related events.
        /// </summary>
        public SheetIndexEventArgs(int sheetIndex)
        {
            SheetIndex = sheetIndex;
        }

        public int SheetIndex { get; set; }
    }
}
