/*
 * Opens the PDF settings dialog for the active grid and, when the user confirms, stores the
 * margin, page size and border choice on the grid model. It then works out how many columns fit
 * across the page width less both margins. That count becomes a PDF range from row 1 to the last
 * row, the PDF border is drawn around it, and the model is flagged as changed.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Views;
using LantaDex.ReportComponent.XlsIo;
using System.Drawing;
using System.Printing;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    class PdfSettingCommand : CommandBase<DiaViewMainControl>
    {
        public PdfSettingCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteCommand(object parameter)
        {
            GridModel gridModel = this.AssociatedControl.ActiveGrid.Model;

            PdfSettingWindow dialog = new PdfSettingWindow(gridModel);
            dialog.Owner = Application.Current.MainWindow;
            bool? result = dialog.ShowDialog();

            if (result == true)
            {
                int columnCount = AssociatedControl.ActiveGrid.Model.ColumnCount;
                gridModel.PdfMargin = dialog.Margin.Value;
                gridModel.PdfSize = dialog.CurrentSizeF;
                gridModel.IshowPdfBorder = dialog.IsShowBorder;

                SizeF sizeF = dialog.CurrentSizeF;
                // Usable width is the page width minus the margin on both sides.
                float width = sizeF.Width - gridModel.PdfMargin * 2;
                float colWidth = 0;
                // Column 0 is skipped and widths add up from column 1. With a usable width of 500
                // and widths 200, 200, 200, the sum passes 500 at column 3, so the loop breaks
                // with i = 3 and two columns fit. Without a break, i ends at columnCount.
                int i = 1;
                for (; i < columnCount; i++)
                {
                    colWidth += (float)gridModel.ColumnWidths[i];
                    if (colWidth > width)
                        break;
                }
                gridModel.PdfColumnCount = i - 1;
                gridModel.PdfRange = new GridRangeInfo(1, 1, AssociatedControl.ActiveGrid.Model.RowCount, ((i - 1)));
                AssociatedControl.ActiveGrid.RenderPdfBorder(gridModel.PdfRange);
                AssociatedControl.ActiveGrid.Model.IsChangeStatus = true;
            }

            base.ExecuteCommand(parameter);
        }

    }
}
