/*
 * Places pictures on NPOI sheets, anchored to the cells they cover. SetImageToISheet draws one
 * picture per CellInfo on HSSF sheets and records each picture's index so that a later call can
 * replace it. SetImages walks every graphic cell of each SheetModel. It turns the cell's pixel
 * width and height into cell bounds with GetImageRowsColumns and creates any missing rows with
 * UpdateISheetRows. It then adds the image as JPEG on HSSF sheets or PNG on other sheets.
 * ClearImages and the start of SetImages both remove existing drawings, but only on HSSF sheets.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using DIAView.Common;

namespace LantaDex.IOC.BB.XlsIo.Export
{

    public class ImageExport
    {
        /// <summary>
        /// Only HSSF sheets are handled; other sheets are left unchanged. CellInfo positions are
        /// one-based. Row1 = Top - 1 and Col1 = Left - 1 give the zero-based start, while Row2 =
        /// Bottom and Col2 = Right end the picture at the edge of the next row and column. So Top 2
        /// and Bottom 4 cover one-based rows 2 to 4.
        /// </summary>
        public static void SetImageToISheet(List<CellInfo> cellInfos, ISheet sheet, IWorkbook book)
        {
            foreach (var cellInfo in cellInfos)
            {
                if (sheet is HSSFSheet)
                {
                    HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
                    // A PictureIndex of -1 means no picture has been placed for this cell yet.
                    // Otherwise the earlier picture with that index is removed first, so that only
                    // the new one remains.
                    if (cellInfo.PictureIndex != -1)
                    {
                        var shape = patriarch.GetShapes().Find(x => x is HSSFPicture && ((HSSFPicture)x).PictureIndex == cellInfo.PictureIndex);

                        patriarch.RemoveShape(shape);
                    }
                    HSSFClientAnchor anchor = new HSSFClientAnchor
                    {
                        Row1 = cellInfo.Top - 1,

                        Col1 = cellInfo.Left - 1,

                        Row2 = cellInfo.Bottom,

                        Col2 = cellInfo.Right,

                        AnchorType = AnchorType.DontMoveAndResize
                    };
                    int index = book.AddPicture(cellInfo.ImageBinary, NPOI.SS.UserModel.PictureType.JPEG);
                    var picture = (HSSFPicture)patriarch.CreatePicture(anchor, index);
                    // Storing the new index is what lets the next call find and remove this
                    // picture.
                    cellInfo.PictureIndex = index;
                    picture.LineStyle = LineStyle.DashDotGel;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the number of sheet models equals the workbook's sheet count, and
        /// sheets are then matched by name. A failure on one image is logged, and the loop goes on
        /// to the next one.
        /// </summary>
        public static void SetImages(List<SheetModel> sheetModels, IWorkbook workbook, Func<BitmapImage, byte[]> getImagefunc)
        {
            if (sheetModels.Count == workbook.NumberOfSheets)
            {
                foreach (var sheetModel in sheetModels)
                {
                    var sheetName = sheetModel.SheetName;
                    var gridModel = sheetModel.Model.GraphicModel;
                    var gphicCellInfoCollection = sheetModel.Model.GraphicModel.GraphicCells;
                    var sheet = workbook.GetSheet(sheetName);
                    // Existing pictures on HSSF sheets are cleared before redrawing; other sheets
                    // keep the pictures they already have.
                    if (sheet is HSSFSheet)
                    {
                        if (sheet.DrawingPatriarch != null)
                        {
                            (sheet.DrawingPatriarch as HSSFPatriarch).Clear();
                        }
                    }
                    foreach (var item in gphicCellInfoCollection)
                    {
                        var index = item.CellSpanIndex;
                        var style = gridModel[index];
                        // Graphic cell indices are one-based, so subtracting 1 gives the
                        // zero-based anchor start.
                        int rowIndex = item.RowIndex - 1;
                        int colIndex = item.ColumnIndex - 1;

                        GetImageRowsColumns(sheetModel.Model, item, out int right, out int bottom);

                        // Creates any rows missing up to the anchor's end row.
                        UpdateISheetRows(sheet, bottom);


                        // Only BitmapImage cell values are drawn; other graphic cells are skipped.
                        if (style.CellValue is BitmapImage)
                        {
                            try
                            {
                                if (sheet is HSSFSheet)
                                {
                                    HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();

                                    HSSFClientAnchor anchor = new HSSFClientAnchor
                                    {
                                        Row1 = rowIndex,

                                        Col1 = colIndex,

                                        Row2 = bottom,

                                        Col2 = right,

                                        AnchorType = AnchorType.DontMoveAndResize
                                    };
                                    // HSSF pictures are added as JPEG and those in the branch
                                    // below as PNG, with getImagefunc supplying the bytes in both
                                    // cases.
                                    int index1 = workbook.AddPicture(getImagefunc((BitmapImage)style.CellValue), NPOI.SS.UserModel.PictureType.JPEG);
                                    var picture = (HSSFPicture)patriarch.CreatePicture(anchor, index1);
                                    picture.LineStyle = LineStyle.DashDotGel;
                                }
                                else
                                {
                                    IDrawing drawping = sheet.CreateDrawingPatriarch();

                                    XSSFClientAnchor anchor = new XSSFClientAnchor
                                    {
                                        Row1 = rowIndex,

                                        Col1 = colIndex,

                                        Row2 = bottom,

                                        Col2 = right,

                                        AnchorType = AnchorType.DontMoveAndResize
                                    };
                                    int index2 = workbook.AddPicture(getImagefunc((BitmapImage)style.CellValue), NPOI.SS.UserModel.PictureType.PNG);
                                    var picture = (XSSFPicture)drawping.CreatePicture(anchor, index2);
                                    picture.LineStyle = LineStyle.DashDotGel;
                                }
                            }
                            catch (Exception ex)
                            {
                                DIAView.Common.Log.Logger.Error(ex.Message);
                            }


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes all drawings from every HSSF sheet. A null workbook and other sheet types are
        /// left alone.
        /// </summary>
        public static void ClearImages(IWorkbook workbook)
        {
            if (workbook == null)
            {
                return;
            }

            var sheetNum = workbook.NumberOfSheets;
            for (int i = 0; i < sheetNum; i++)
            {
                var sheet = workbook.GetSheetAt(i);
                if (sheet is HSSFSheet)
                {
                    if (sheet.DrawingPatriarch != null)
                    {
                        (sheet.DrawingPatriarch as HSSFPatriarch).Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Adds column widths (row heights) from the image's start until they reach its width
        /// (height). The loop ends one past the last cell used, and - 1 turns that into the
        /// zero-based index just past that last cell. ColumnIndex 3, widths 60 and 60 and an image width
        /// of 100 stop at col 5, giving right 4. A zero width gives right = ColumnIndex - 1.
        /// </summary>
        private static void GetImageRowsColumns(GridModel grid, GraphicCellSpanInfo cellInfo, out int right, out int bottom)
        {
            double width = 0;
            double totalWidth = cellInfo.Width;
            int col = cellInfo.ColumnIndex;
            IPaddedEditableLineSizeHost columnWidths = grid.ColumnWidths;
            while (width < totalWidth)
            {
                width += columnWidths[col];
                col++;
            }
            // The same sum runs over row heights. RowIndex 2, heights 20, 20 and 20, and an image
            // height of 45 stop at row 5, which gives bottom 4.
            double height = 0;
            double totalHeight = cellInfo.Height;
            int row = cellInfo.RowIndex;
            IPaddedEditableLineSizeHost rowHeights = grid.RowHeights;
            while (height < totalHeight)
            {
                height += rowHeights[row];
                row++;
            }

            right = col - 1;
            bottom = row - 1;
        }

        /// <summary>
        /// Creates each row after LastRowNum up to rowMax, so LastRowNum 2 and rowMax 5 add rows 3,
        /// 4 and 5. Nothing is created when rowMax is already within the sheet.
        /// </summary>
        private static void UpdateISheetRows(ISheet sheet, int rowMax)
        {
            int max = sheet.LastRowNum;
            while (max < rowMax)
            {
                max++;
                sheet.CreateRow(max);
            }
        }
    }
}
