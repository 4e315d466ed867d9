using System.Collections.Generic;
using LantaDex.IOC.BB.Commands.Helpers;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace LantaDex.ReportComponent.ExcelExtension
{
    /// <summary>
    /// A picture of a sheet: the cells its anchor spans (0-based; the last row and column are
    /// those holding its bottom-right corner) and its bytes.
    /// </summary>
    public class PictureInfo
    {
        public PictureInfo(int minRow, int maxRow, int minCol, int maxCol, byte[] pictureData)
        {
            MinRow = minRow;
            MaxRow = maxRow;
            MinCol = minCol;
            MaxCol = maxCol;
            PictureData = pictureData;
        }

        public int MinRow { get; private set; }

        public int MaxRow { get; private set; }

        public int MinCol { get; private set; }

        public int MaxCol { get; private set; }

        public byte[] PictureData { get; private set; }
    }

    /// <summary>
    /// Row, column and picture helpers of NPOI sheets.
    /// </summary>
    public static class SheetExtend
    {
        /// <summary>
        /// The pictures of the sheet (.xls and .xlsx); empty when it has none.
        /// </summary>
        public static List<PictureInfo> GetAllPictureInfos(this ISheet sheet)
        {
            List<PictureInfo> result = new List<PictureInfo>();
            HSSFSheet hssf = sheet as HSSFSheet;
            if (hssf != null)
            {
                HSSFPatriarch patriarch = hssf.DrawingPatriarch as HSSFPatriarch;
                if (patriarch != null)
                {
                    foreach (HSSFShape shape in patriarch.Children)
                    {
                        HSSFPicture picture = shape as HSSFPicture;
                        HSSFClientAnchor anchor = picture != null ? picture.Anchor as HSSFClientAnchor : null;
                        if (anchor != null && picture.PictureData != null)
                        {
                            result.Add(new PictureInfo(anchor.Row1, anchor.Row2, anchor.Col1, anchor.Col2, picture.PictureData.Data));
                        }
                    }
                }
                return result;
            }
            XSSFSheet xssf = sheet as XSSFSheet;
            if (xssf != null)
            {
                XSSFDrawing drawing = xssf.GetDrawingPatriarch();
                if (drawing != null)
                {
                    foreach (XSSFShape shape in drawing.GetShapes())
                    {
                        XSSFPicture picture = shape as XSSFPicture;
                        IClientAnchor anchor = picture != null ? picture.ClientAnchor : null;
                        if (anchor != null && picture.PictureData != null)
                        {
                            result.Add(new PictureInfo(anchor.Row1, anchor.Row2, anchor.Col1, anchor.Col2, picture.PictureData.Data));
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts count empty rows at index; the rows from index move down.
        /// </summary>
        public static void InsertRows(ISheet sheet, int index, int count)
        {
            if (count > 0 && index <= sheet.LastRowNum)
            {
                sheet.ShiftRows(index, sheet.LastRowNum, count, true, false);
            }
        }

        /// <summary>
        /// Removes the rows from..to; the rows below move up.
        /// </summary>
        public static void RemoveRows(ISheet sheet, int from, int to)
        {
            if (to < from)
            {
                return;
            }
            for (int i = from; i <= to; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row != null)
                {
                    sheet.RemoveRow(row);
                }
            }
            if (to < sheet.LastRowNum)
            {
                sheet.ShiftRows(to + 1, sheet.LastRowNum, -(to - from + 1), true, false);
            }
        }

        /// <summary>
        /// Inserts count empty columns at index; the columns from index move right.
        /// </summary>
        public static void InsertColumn(ISheet sheet, int index, int count)
        {
            sheet.ShiftColumns(index, sheet.GetColumnNumber(), count);
        }

        /// <summary>
        /// Removes the column; the columns right of it move left.
        /// </summary>
        public static void RemoveColumn(ISheet sheet, int index)
        {
            int last = sheet.GetColumnNumber();
            foreach (IRow row in sheet)
            {
                ICell cell = row.GetCell(index);
                if (cell != null)
                {
                    row.RemoveCell(cell);
                }
            }
            sheet.ShiftColumns(index + 1, last, -1);
        }
    }
}
