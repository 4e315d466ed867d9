/*
 * Converts between grid ranges and Excel-style "A1:B2" range text. Grid row and column 0 are
 * headers, so grid column n is written with the letter label of n, and grid row n is written as n.
 * The two grid-to-text converters differ in how they write whole columns, whole rows and the whole
 * table. The two text-to-grid converters use the same regular expression and differ in whether
 * column numbers are moved down by one. An empty range gives an empty string, and text that does
 * not match gives null.
 */
using System;
using System.Text.RegularExpressions;
using LantaDex.ReportComponent.GridControl;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent
{
    public static class GridExcelHelper
    {
        /// <summary>
        ///选中区域，由GridRangeInfo转为EXCEL区域表达式
        /// </summary>
        /// <param name="gridRangeInfo"></param>
        /// <returns></returns>
        public static string ConvertGridRangeToExcelRange(this GridRangeInfo gridRangeInfo, GridModel gridModel)
        {
            if (!gridRangeInfo.IsEmpty)
            {
                string strColStart = string.Empty;
                string strColEnd = string.Empty;
                string excelRange = string.Empty;

                if (gridRangeInfo.IsCells) //选中单元格
                {
                    // A 0 on the left or top edge is a header index and is moved to 1. The end
                    // keeps Right and Bottom and drops the row part when Bottom is 0, e.g. Left 0,
                    // Top 2, Right 3, Bottom 5 gives label(1)+"2" and label(3)+"5".
                    strColStart = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Left == 0 ? gridRangeInfo.Left + 1 : gridRangeInfo.Left) + (gridRangeInfo.Top == 0 ? gridRangeInfo.Top + 1 : gridRangeInfo.Top).ToString();
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Right) + (gridRangeInfo.Bottom != 0 ? gridRangeInfo.Bottom.ToString() : string.Empty);
                }
                else if (gridRangeInfo.IsCols)
                {
                    // Whole columns span row 1 to the grid's RowCount, e.g. columns 2 to 3 with
                    // RowCount 50 give label(2)1:label(3)50.
                    strColStart = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Left) + 1.ToString();
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Right) + gridModel.RowCount.ToString();
                }
                else if (gridRangeInfo.IsRows)
                {
                    // Whole rows span from column 1 to the label of the grid's ColumnCount.
                    strColStart = GridRangeInfo.GetAlphaLabel(1) + gridRangeInfo.Top.ToString();
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridModel.ColumnCount) + gridRangeInfo.Bottom.ToString();
                }
                else if (gridRangeInfo.IsTable)
                {
                    // The whole table runs from label(1)1 to the label of ColumnCount followed by
                    // RowCount.
                    strColStart = GridRangeInfo.GetAlphaLabel(1) + 1.ToString();
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridModel.ColumnCount) + gridModel.RowCount.ToString();
                }

                // If no branch matched, both ends stay empty and the result is an empty string.
                if (!string.IsNullOrEmpty(strColStart) && !string.IsNullOrEmpty(strColEnd))
                {
                    excelRange = strColStart + ":" + strColEnd;
                }

                return excelRange;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        ///选中区域，由GridRangeInfo转为EXCEL区域表达式(控件自动修正error)
        /// </summary>
        /// <param name="gridRangeInfo"></param>
        /// <returns></returns>
        public static string ConvertGridRangeToExcelRangeNew(this GridRangeInfo gridRangeInfo, GridModel gridModel)
        {
            if (!gridRangeInfo.IsEmpty)
            {
                string strColStart = string.Empty;
                string strColEnd = string.Empty;
                string excelRange = string.Empty;

                if (gridRangeInfo.IsCells) //选中单元格
                {
                    strColStart = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Left == 0 ? gridRangeInfo.Left + 1 : gridRangeInfo.Left) + (gridRangeInfo.Top == 0 ? gridRangeInfo.Top + 1 : gridRangeInfo.Top).ToString();
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Right) + (gridRangeInfo.Bottom != 0 ? gridRangeInfo.Bottom.ToString() : string.Empty);
                }
                else if (gridRangeInfo.IsCols)
                {
                    // Unlike the first converter, whole columns are written as letters only and
                    // whole rows as numbers only, e.g. rows 2 to 5 give "2:5", which is Excel's
                    // own form for full columns and rows.
                    strColStart = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Left);
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridRangeInfo.Right);
                }
                else if (gridRangeInfo.IsRows)
                {
                    strColStart = gridRangeInfo.Top.ToString();
                    strColEnd = gridRangeInfo.Bottom.ToString();
                }
                else if (gridRangeInfo.IsTable)
                {
                    strColStart = GridRangeInfo.GetAlphaLabel(1) + 1.ToString();
                    // The table end uses ColumnCount - 1 and RowCount - 1, so 20 columns and 50
                    // rows end at label(19) and 49, one less than the first converter gives.
                    strColEnd = GridRangeInfo.GetAlphaLabel(gridModel.ColumnCount - 1) + (gridModel.RowCount - 1).ToString();
                }

                if (!string.IsNullOrEmpty(strColStart) && !string.IsNullOrEmpty(strColEnd))
                {
                    excelRange = strColStart + ":" + strColEnd;
                }

                return excelRange;
            }
            else
            {
                return string.Empty;
            }
        }



        /// <summary>
        /// 将EXCEL区域表达式,转为GridRnageInfo
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static GridRangeInfo ConvertExcelRangeToGridRange(string strText)
        {
            // Each end is an optional $, uppercase letters, another optional $ and optional
            // digits. Lowercase letters do not match, and Match finds the first hit anywhere in
            // the text, so text around the range is ignored.
            Match regMatch = new Regex(@"[$]?(?<fcol>[A-Z]+)[$]?(?<frow>[0-9]*):[$]?(?<lcol>[A-Z]+)[$]?(?<lrow>[0-9]*)").Match(strText);
            if (regMatch.Success)
            {
                string firstRow = regMatch.Groups["frow"].Value;
                string firstCol = regMatch.Groups["fcol"].Value;
                string lastRow = regMatch.Groups["lrow"].Value;
                string lastCol = regMatch.Groups["lcol"].Value;

                // If either end has no row number, the result is a column range. Otherwise the
                // digit strings are parsed with Int32.Parse, which throws on values beyond the int
                // range.
                if (string.IsNullOrEmpty(firstRow) || string.IsNullOrEmpty(lastRow))
                {
                    return GridRangeInfo.Cols(GridRangeInfo.GetAlphaColumnNumber(firstCol), GridRangeInfo.GetAlphaColumnNumber(lastCol));
                }
                else
                {
                    return GridRangeInfo.Cells(Int32.Parse(firstRow), GridRangeInfo.GetAlphaColumnNumber(firstCol), Int32.Parse(lastRow), GridRangeInfo.GetAlphaColumnNumber(lastCol));
                }
            }
            else
            {
                // Unmatched text gives null rather than an empty range, so callers have to test
                // for null.
                return null;
            }
        }

        /// <summary>
        /// 将EXCEL区域表达式,转为GridRnageInfo(2012/6/28)
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static GridRangeInfo ConvertExcelRangeToGridRangeNpOi(this string strText)
        {
            Match regMatch = new Regex(@"[$]?(?<fcol>[A-Z]+)[$]?(?<frow>[0-9]*):[$]?(?<lcol>[A-Z]+)[$]?(?<lrow>[0-9]*)").Match(strText);
            if (regMatch.Success)
            {
                string firstRow = regMatch.Groups["frow"].Value;
                string firstCol = regMatch.Groups["fcol"].Value;
                string lastRow = regMatch.Groups["lrow"].Value;
                string lastCol = regMatch.Groups["lcol"].Value;

                // This variant moves column numbers down by one, with anything at 0 or below
                // clamped to 0, but keeps row numbers as written. For example, a column number of
                // 3 becomes grid column 2.
                int columnStart = GridRangeInfo.GetAlphaColumnNumber(firstCol);
                int columnEnd = GridRangeInfo.GetAlphaColumnNumber(lastCol);

                if (string.IsNullOrEmpty(firstRow) || string.IsNullOrEmpty(lastRow))
                {
                    return GridRangeInfo.Cols(columnStart > 0 ? columnStart - 1 : 0, columnEnd > 0 ? columnEnd - 1 : 0);
                }
                else
                {
                    int rowStart = Int32.Parse(firstRow);
                    int rowEnd = Int32.Parse(lastRow);
                    return GridRangeInfo.Cells(rowStart, columnStart > 0 ? columnStart - 1 : 0, rowEnd, columnEnd > 0 ? columnEnd - 1 : 0);
                }
            }
            else
            {
                return null;
            }
        }
    }
}
