/*
 * Prints the active sheet directly, without a preview window, using the print settings saved on
 * the NPOI sheet. It sets the grid's print range, header and footer templates, heights and texts.
 * It then builds a print preview view model from the grid, copies the sheet's margins, page setup
 * and scaling into it, loads its paginator and prints all pages. Header and footer texts are split
 * on '\r' into regular and first-page parts, and the same split arrays feed both the grid and the
 * view model. Nothing is written back to the sheet or workbook.
 */
using System;
using System.Linq;
using System.Text;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridPrint;
using LantaDex.ReportComponent.XlsIo;
using System.Windows.Controls;
using System.Printing;
using System.Windows;
using NPOI.SS.UserModel;
using LantaDex.IOC.BB.Resources;
using LantaDex.HMI.Core.Common;
using DIAView.Common.Helpers;
using System.Globalization;
using LantaDex.IOC.BB.Helper;

namespace LantaDex.ReportComponent.Commands
{
    public class PrintWithoutPreviewCommand : CommandBase<DiaViewMainControl>
    {
        public PrintWithoutPreviewCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// Maps a scaling name to ScalingOptions; any unrecognised string yields NoScaling.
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
            // A failure to read the print area is logged and shown with the message text for the
            // current UI culture, and nothing is printed.
            int tabIndex = this.AssociatedControl.TabItems.IndexOf(this.AssociatedControl.ActiveModel);
            string area = null;
            try
            {
                area = this.AssociatedControl.Workbook.GetPrintArea(tabIndex);
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
                MessageBox.Show(LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString("Print_Area_Error",System.Globalization.CultureInfo.CurrentUICulture));
                return;
            }

            // An empty area, or one containing $A$1:$A$1, counts as unset. Otherwise the text
            // after '!' is converted, so "Sheet1!$B$2:$D$9" becomes "$B$2:$D$9".
            if (!string.IsNullOrEmpty(area) && !area.Contains("$A$1:$A$1"))
            {
                string range = area.Substring(area.IndexOf('!') + 1);
                this.AssociatedControl.ActiveGrid.PrintRange = GridExcelHelper.ConvertExcelRangeToGridRange(range);
            }
            else
            {
                this.AssociatedControl.ActiveGrid.PrintRange = null;
            }
            // The fallback range covers rows 1 to RowCount and columns 1 to ColumnCount of the
            // grid model.
            if (this.AssociatedControl.ActiveGrid.PrintRange == null)
            {
                this.AssociatedControl.ActiveGrid.PrintRange = GridRangeInfo.Cells(1, 1, this.AssociatedControl.ActiveGrid.Model.RowCount, this.AssociatedControl.ActiveGrid.Model.ColumnCount);
            }
            // Loads the print themes dictionary from this assembly by a relative pack URI. Each
            // template is read by key, and the 'as' cast yields null if the entry is not a
            // DataTemplate.
            ResourceDictionary dict = new ResourceDictionary { Source = new Uri("/LantaDex.ReportComponent;component/GridPrint/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) };
            ISheet sheet = this.AssociatedControl.ActiveModel.Sheet;
            // A PageStart of 1 means the first page uses the regular header and footer; any other
            // value makes it different.
            this.AssociatedControl.ActiveGrid.FirstPageIsDifferent=sheet.PrintSetup.PageStart == 1 ? false:true;

            this.AssociatedControl.ActiveGrid.PrintHeaderTemplate = dict["GDCHeaderTemplate"] as DataTemplate;
            this.AssociatedControl.ActiveGrid.PrintFooterTemplate = dict["GDCFooterTemplate"] as DataTemplate;
            // Header and footer heights take the top and bottom margins as the sheet stores them,
            // in inches; the pages take them again from the margins in pixels.
            this.AssociatedControl.ActiveGrid.PrintHeaderHeight = sheet.GetMargin(MarginType.TopMargin);
            this.AssociatedControl.ActiveGrid.PrintFooterHeight = sheet.GetMargin(MarginType.BottomMargin);

            // header holds the regular-page texts and firstHeader the first-page texts. Text
            // before the first '\r' goes to the regular wrapper and text after it to the
            // first-page wrapper. A part the text lacks keeps the wrapper's default.
            HeaderWrapper firstHeader = new HeaderWrapper();
            HeaderWrapper header = new HeaderWrapper();

            string[] ls = sheet.Header.Left.Split('\r');
            if (ls.Length > 0)
            {
                header.HeaderLeft = ls[0];
                if (ls.Length > 1)
                {
                    firstHeader.HeaderLeft = ls[1];
                }
            }
            string[] cs = sheet.Header.Center.Split('\r');
            if (cs.Length > 0)
            {
                header.HeaderCenter = cs[0];
                if (cs.Length > 1)
                {
                    firstHeader.HeaderCenter = cs[1];
                }
            }
            string[] rs = sheet.Header.Right.Split('\r');
            if (rs.Length > 0)
            {
                header.HeaderRight = rs[0];
                if (rs.Length > 1)
                {
                    firstHeader.HeaderRight = rs[1];
                }
            }
            this.AssociatedControl.ActiveGrid.Header = header;
            this.AssociatedControl.ActiveGrid.FirstHeader = firstHeader;


            // Footers are split into regular and first-page wrappers the same way.
            FooterWrapper firstFooter = new FooterWrapper();
            FooterWrapper footer = new FooterWrapper();
            string[] lf = sheet.Footer.Left.Split('\r');
            if (lf.Length > 0)
            {
                footer.FooterLeft = lf[0];
                if (lf.Length > 1)
                {
                    firstFooter.FooterLeft = lf[1];
                }
            }
            string[] cf = sheet.Footer.Center.Split('\r');
            if (cf.Length > 0)
            {
                footer.FooterCenter = cf[0];
                if (cf.Length > 1)
                {
                    firstFooter.FooterCenter = cf[1];
                }
            }
            string[] rf = sheet.Footer.Right.Split('\r');
            if (rf.Length > 0)
            {
                footer.FooterRight = rf[0];
                if (rf.Length > 1)
                {
                    firstFooter.FooterRight = rf[1];
                }
            }
            this.AssociatedControl.ActiveGrid.Footer = footer;
            this.AssociatedControl.ActiveGrid.FirstFooter = firstFooter;

            this.AssociatedControl.ActiveGrid.UserName = AssociatedControl.CurrentUser;
            // If the view model cannot be built, the error is logged and nothing is printed.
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
            // Sheet margins in inches are converted to pixels for the view model.
            viewModel.LeftMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.LeftMargin), PdfGraphicsUnit.Inch);
            viewModel.RightMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.RightMargin), PdfGraphicsUnit.Inch);
            viewModel.TopMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.TopMargin), PdfGraphicsUnit.Inch);
            viewModel.BottomMargin = (float)this.AssociatedControl.univconv.ConvertToPixels((float)sheet.GetMargin(MarginType.BottomMargin), PdfGraphicsUnit.Inch);

            // Any margin that converts to 500 pixels or more falls back to 20 pixels.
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
            // The view model gets the same first-page flag and texts as the grid, taken from the
            // split arrays above.
            viewModel.FirstIsDifferent = (sheet.PrintSetup.PageStart == 1) ? false : true;
            if (ls.Length > 0)
            {
                viewModel.Header.Left = ls[0];
                if (ls.Length>1)
                {
                    viewModel.FirstHeader.Left = ls[1];
                }
            }
            if (cs.Length > 0)
            {
                viewModel.Header.Center = cs[0];
                if (cs.Length > 1)
                {
                    viewModel.FirstHeader.Center = cs[1];
                }
            }
            if (rs.Length > 0)
            {
                viewModel.Header.Right = rs[0];
                if (rs.Length > 1)
                {
                    viewModel.FirstHeader.Right = rs[1];
                }
            }
            if (lf.Length > 0)
            {
                viewModel.Footer.Left = lf[0];
                if (lf.Length > 1)
                {
                    viewModel.FirstFooter.Left = lf[1];
                }
            }
            if (cf.Length > 0)
            {
                viewModel.Footer.Center = cf[0];
                if (cf.Length > 1)
                {
                    viewModel.FirstFooter.Center = cf[1];
                }
            }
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
            // The sheet's paper size code minus one is read as a PageMediaSizeName value. A
            // nonzero result is matched in the view model's size list; otherwise the default size
            // stays.
            var name = (PageMediaSizeName?)Enum.ToObject(typeof(PageMediaSizeName), sheet.PrintSetup.PaperSize-1);
            if ((int)name != 0)
            {
                viewModel.PageSize = viewModel.PageMediaSizes.FirstOrDefault(w => w.PageMediaSizeName == name);
            }
            viewModel.PageWidth = sheet.PrintSetup.FitWidth;
            viewModel.PageHeight = sheet.PrintSetup.FitHeight;
            viewModel.CurrentZoom = sheet.PrintSetup.Scale;
            viewModel.ScaleCheck = sheet.FitToPage;
            viewModel.IsHorizontalCenter = sheet.HorizontallyCenter;
            viewModel.IsVerticalCenter = sheet.VerticallyCenter;

            // The paginator has to be built from the view model's settings before PrintAll sends
            // every page to the printer.
            viewModel.LoadPaginator();            
            viewModel.PrintAll();
        }
    }
}
