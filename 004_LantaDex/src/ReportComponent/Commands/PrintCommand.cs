/*
 * Shows a print preview for the active sheet, seeded from the NPOI sheet's print settings, and
 * writes the user's confirmed choices back to the sheet. The print range comes from the workbook
 * print area, or else from the whole grid. Margins go from inches to pixels for the dialog and
 * back to inches afterwards. Headers and footers are kept on the sheet as a regular part and a
 * first-page part joined by a carriage return; they are split on load and rejoined on save. When a
 * template path is set, the workbook is rewritten to that file with an MD5 code added.
 */
using System;
using System.Linq;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridPrint;
using LantaDex.ReportComponent.XlsIo;
using System.Windows.Controls;
using System.Printing;
using System.Windows;
using NPOI.SS.UserModel;
using System.IO;
using DIAView.Common.Helpers;
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Helper;

namespace LantaDex.ReportComponent.Commands
{
    public class PrintCommand : CommandBase<DiaViewMainControl>
    {
        public PrintCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {

        }

        /// <summary>
        /// Maps a scaling name to ScalingOptions; any unrecognised string, null included, yields
        /// NoScaling.
        /// </summary>
        private static ScalingOptions GetScaling(string selectedItem)
        {
            ScalingOptions options = ScalingOptions.NoScaling;
            switch (selectedItem)
            {
                case "NoScaling":
                    options = ScalingOptions.NoScaling;
                    break;

                case "FitAllColumnsonOnePage":
                    options = ScalingOptions.FitAllColumnsonOnePage;
                    break;

                case "FitAllRowsonOnePage":
                    options = ScalingOptions.FitAllRowsonOnePage;
                    break;

                case "FitGridonOnePage":
                    options = ScalingOptions.FitGridonOnePage;
                    break;
            }
            return options;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteCommand(object parameter)
        {
            // The sheet's position among the tabs is used as the workbook sheet index for the
            // print area lookup.
            int tabIndex = this.AssociatedControl.TabItems.IndexOf(this.AssociatedControl.ActiveModel);
            string area = null;
            // A failure to read the print area is logged and reported, and the command ends before
            // any preview opens.
            try
            {
                area = this.AssociatedControl.Workbook.GetPrintArea(tabIndex);
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
                MessageBox.Show(LantaDex.IOC.BB.Resources.Resource.Print_Area_Error);
                return;
            }

            // An empty area, or one containing $A$1:$A$1, counts as no print area. Otherwise the
            // sheet prefix up to '!' is dropped so only the cell reference is converted:
            // "Sheet1!$B$2:$D$9" becomes "$B$2:$D$9".
            if (!string.IsNullOrEmpty(area) && !area.Contains("$A$1:$A$1"))
            {
                string range = area.Substring(area.IndexOf('!')+1);
                this.AssociatedControl.ActiveGrid.PrintRange = GridExcelHelper.ConvertExcelRangeToGridRange(range);
            }
            else
            {
                this.AssociatedControl.ActiveGrid.PrintRange = null;
            }
            // The fallback range runs from cell (1,1) to RowCount-1 and ColumnCount-1 of the grid
            // model.
            if (this.AssociatedControl.ActiveGrid.PrintRange == null)
            {
                this.AssociatedControl.ActiveGrid.PrintRange= GridRangeInfo.Cells(1, 1, this.AssociatedControl.ActiveGrid.Model.RowCount-1, this.AssociatedControl.ActiveGrid.Model.ColumnCount-1);
            }
            ISheet sheet = this.AssociatedControl.ActiveModel.Sheet;
            // The grid prints $[UserName] with the current user, as PrintWithoutPreviewCommand
            // hands it.
            this.AssociatedControl.ActiveGrid.UserName = AssociatedControl.CurrentUser;
            // If the preview model cannot be built, the error is logged and the command ends.
            PrintPreviewViewModel viewModel = null;
            try
            {
               viewModel = new PrintPreviewViewModel(this.AssociatedControl.ActiveGrid, DataSourceTypeDefine.Control);
            }
            catch (Exception)
            {
                CoreLogger.Error("Print initialization error!");
                return;
            }
            
            // A PageStart of 1 means the first page shares the regular header and footer, and any
            // other value marks it as different. After the dialog this flag is written back as 2
            // or 1.
            viewModel.FirstIsDifferent = (sheet.PrintSetup.PageStart == 1)?false:true;
            // Margins are stored on the sheet in inches and shown in pixels through the control's
            // unit converter.
            viewModel.LeftMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.LeftMargin), PdfGraphicsUnit.Inch);
            viewModel.RightMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.RightMargin), PdfGraphicsUnit.Inch);
            viewModel.TopMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.TopMargin), PdfGraphicsUnit.Inch);
            viewModel.BottomMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.BottomMargin), PdfGraphicsUnit.Inch);
            // Any margin that converts to 500 pixels or more is replaced by 20 pixels before the
            // dialog shows it.
            if (viewModel.LeftMargin >= 500.0)
            {
                viewModel.LeftMargin = 20.0;
            }
            if (viewModel.RightMargin >= 500.0)
            {
                viewModel.RightMargin = 20.0;
            }
            if (viewModel.TopMargin >= 500.0)
            {
                viewModel.TopMargin = 20.0;
            }
            if (viewModel.BottomMargin >= 500.0)
            {
                viewModel.BottomMargin = 20.0;
            }
            // Text before the first '\r' is the regular header and text after it is the first-page
            // header. Text without '\r' fills only the regular part, and parts after a second '\r'
            // are not read.
            string[] ls = sheet.Header.Left.Split('\r');
            if (ls.Length > 0)
            {
                viewModel.Header.Left = ls[0];
                if (ls.Length > 1)
                {
                    viewModel.FirstHeader.Left = ls[1];
                }
            }
            string[] cs = sheet.Header.Center.Split('\r');
            if (cs.Length > 0)
            {
                viewModel.Header.Center = cs[0];
                if (cs.Length > 1)
                {
                    viewModel.FirstHeader.Center = cs[1];
                }
            }
            string[] rs = sheet.Header.Right.Split('\r');
            if (rs.Length > 0)
            {
                viewModel.Header.Right = rs[0];
                if (rs.Length > 1)
                {
                    viewModel.FirstHeader.Right = rs[1];
                }
            }
            // Footers are split the same way as headers.
            string[] lf = sheet.Footer.Left.Split('\r');
            if (lf.Length > 0)
            {
                viewModel.Footer.Left = lf[0];
                if (lf.Length > 1)
                {
                    viewModel.FirstFooter.Left = lf[1];
                }
            }
            string[] cf = sheet.Footer.Center.Split('\r');
            if (cf.Length > 0)
            {
                viewModel.Footer.Center = cf[0];
                if (cf.Length > 1)
                {
                    viewModel.FirstFooter.Center = cf[1];
                }
            }
            string[] rf = sheet.Footer.Right.Split('\r');
            if (rf.Length > 0)
            {
                viewModel.Footer.Right = rf[0];
                if (rf.Length > 1)
                {
                    viewModel.FirstFooter.Right = rf[1];
                }
            }
            viewModel.PageOrientation = sheet.PrintSetup.Landscape ? System.Printing.PageOrientation.Landscape : System.Printing.PageOrientation.Portrait;
            viewModel.IsShowBorder = sheet.IsPrintGridlines;
            // The sheet's paper size code minus one is taken as a PageMediaSizeName value, so a
            // code of 5 looks up value 4. Only a nonzero result replaces the dialog's default page
            // size, matched against the view model's size list.
            var name = (PageMediaSizeName?)Enum.ToObject(typeof(PageMediaSizeName), sheet.PrintSetup.PaperSize-1);
            if ((int)name != 0)
            {
                viewModel.PageSize = viewModel.PageMediaSizes.FirstOrDefault(w => w.PageMediaSizeName == name);
            }
            viewModel.ScaleCheck = sheet.FitToPage;
            viewModel.PageWidth = sheet.PrintSetup.FitWidth;
            viewModel.PageHeight = sheet.PrintSetup.FitHeight;
            viewModel.CurrentZoom = sheet.PrintSetup.Scale;
            viewModel.IsHorizontalCenter = sheet.HorizontallyCenter;
            viewModel.IsVerticalCenter = sheet.VerticallyCenter;
            // The runtime and design-time preview windows edit the same view model. A false dialog
            // result from either ends the command with the sheet untouched.
            if (CommonHelper.IsRunTime)
            {
                if (new PrintPreviewWindow(viewModel) { Owner = Application.Current.MainWindow }.ShowDialog() == false)
                    return;
            }
            else
            {
                if (new PrintPreviewWindowDev(viewModel) { Owner = Application.Current.MainWindow }.ShowDialog()==false)
                    return;
            }

            // Confirmed margins are converted back from pixels to inches before they are stored on
            // the sheet.
            float rightMargin = this.AssociatedControl.univconv.ConvertFromPixels((float)viewModel.RightMargin, PdfGraphicsUnit.Inch);
            float leftMargin = this.AssociatedControl.univconv.ConvertFromPixels((float)viewModel.LeftMargin, PdfGraphicsUnit.Inch);
            float topMargin = this.AssociatedControl.univconv.ConvertFromPixels((float)viewModel.TopMargin, PdfGraphicsUnit.Inch);
            float bottomMargin = this.AssociatedControl.univconv.ConvertFromPixels((float)viewModel.BottomMargin, PdfGraphicsUnit.Inch);

            sheet.SetMargin(MarginType.RightMargin, rightMargin);
            sheet.SetMargin(MarginType.TopMargin, topMargin);
            sheet.SetMargin(MarginType.LeftMargin, leftMargin);
            sheet.SetMargin(MarginType.BottomMargin, bottomMargin);

            // Regular and first-page texts are rejoined with '\r' in the form the split above
            // reads.
            sheet.Header.Left = viewModel.Header.Left + "\r" + viewModel.FirstHeader.Left;
            sheet.Header.Center = viewModel.Header.Center + "\r" + viewModel.FirstHeader.Center;
            sheet.Header.Right = viewModel.Header.Right + "\r" + viewModel.FirstHeader.Right;
            sheet.Footer.Left = viewModel.Footer.Left + "\r" + viewModel.FirstFooter.Left;
            sheet.Footer.Center = viewModel.Footer.Center + "\r" + viewModel.FirstFooter.Center;
            sheet.Footer.Right = viewModel.Footer.Right + "\r" + viewModel.FirstFooter.Right;
            sheet.PrintSetup.PageStart = viewModel.FirstIsDifferent ? (short)2 :(short) 1;
            // The grid receives the combined strings, with both parts still joined by '\r'.
            AssociatedControl.ActiveGrid.Header = new HeaderWrapper()
                {
                    HeaderCenter = sheet.Header.Center,
                    HeaderLeft = sheet.Header.Left,
                    HeaderRight = sheet.Header.Right,
                };
            AssociatedControl.ActiveGrid.Footer = new FooterWrapper()
            {
                FooterCenter = sheet.Footer.Center,
                FooterLeft = sheet.Footer.Left,
                FooterRight = sheet.Footer.Right,
            };
            // Copies and colour are not taken from the dialog: the sheet is set to one copy and no
            // colour on every confirm.
            sheet.PrintSetup.Copies = 1;
            sheet.PrintSetup.NoColor = true;
            sheet.PrintSetup.Landscape = viewModel.PageOrientation == System.Printing.PageOrientation.Landscape ? true : false;
            // This is the inverse of the paper size mapping above: the enum value plus one.
            sheet.PrintSetup.PaperSize = (short)(viewModel.PageSize.PageMediaSizeName + 1);
            sheet.HorizontallyCenter = viewModel.IsHorizontalCenter;
            sheet.VerticallyCenter = viewModel.IsVerticalCenter;
            sheet.FitToPage = viewModel.ScaleCheck;
            sheet.PrintSetup.Scale = viewModel.CurrentZoom;
            sheet.PrintSetup.FitHeight = viewModel.PageHeight;
            sheet.PrintSetup.FitWidth = viewModel.PageWidth;

            if (viewModel.IsShowBorder)
            {
                sheet.IsPrintGridlines = true;
            }
            else
            {
                sheet.IsPrintGridlines = false;
            }
            // A print range chosen in the preview, if any, is stored as the sheet's print area in
            // Excel notation.
            int sheetIndex = AssociatedControl.Workbook.GetSheetIndex(sheet);

            if (AssociatedControl.ActiveGrid.PrintRangeSetting!=null)
            {
                string rangeString = GridExcelHelper.ConvertGridRangeToExcelRangeNew(AssociatedControl.ActiveGrid.PrintRangeSetting, AssociatedControl.ActiveModel.Model);
                AssociatedControl.Workbook.SetPrintArea(sheetIndex, rangeString);
            }

            // The workbook is written over the template file, and FileMode.Create truncates any
            // existing content. The MD5 code is added just before writing so that it is part of
            // the saved file.
            if (!string.IsNullOrEmpty(AssociatedControl.CurrentExcelTemplatePath))
            {
                FileStream fileStream = new FileStream(AssociatedControl.CurrentExcelTemplatePath, FileMode.Create);
                ImportExportExcelNew.AddMD5Code(AssociatedControl.Workbook);
                this.AssociatedControl.Workbook.Write(fileStream);
                fileStream.Close();
            }
            // The control is marked as changed whether or not the template file was rewritten.
            AssociatedControl.IsChange = true;
        }
    }
}
