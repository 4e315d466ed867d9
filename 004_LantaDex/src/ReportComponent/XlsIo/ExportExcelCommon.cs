/*
 * Builds an NPOI workbook from a DataSet, one sheet per table named after the table, then saves it
 * as an Excel file, renders one of its sheets to PDF through the GridCellToPdf extensions, or
 * returns it. The constructor picks HSSF for Xls and XSSF otherwise, and that one workbook and its
 * style helper live as long as the instance, so every export call adds its sheets to the same
 * workbook. Two private writers fill a sheet: a plain one with white bold headers and a fixed date
 * format, and an image one with blue-grey headers, the caller's date format, padding rows and a
 * JPEG picture beside the data.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.ReportComponent.PdfCvs;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Application = System.Windows.Application;
using DateTime = System.DateTime;
using FileStream = System.IO.FileStream;
using IWorkbook = NPOI.SS.UserModel.IWorkbook;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment;

namespace LantaDex.ReportComponent.XlsIo
{
    public class ExportExcelCommon
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so an instance reused for a second
        /// export writes the earlier call's sheets into the new file as well.
        /// </summary>
        private IWorkbook Workbook;
        /// <summary>
        /// Header styles are made through this helper from a CellStyleClone description; data
        /// styles are created on the workbook directly.
        /// </summary>
        private CellStyleInstancecs cellStyleInstance = null;
        private ExcelVersion _version;
        /// <summary>
        /// False by default, which makes the plain writer put "--" in null or DBNull cells; true
        /// sends those cells on to the type-based branches instead.
        /// </summary>
        private bool _isDefaultNull;
        /// <summary>
        /// ExcelVersion.Xls selects HSSF (.xls); every other value selects XSSF (.xlsx).
        /// </summary>
        public ExportExcelCommon(ExcelVersion version)
        {
            if (version == ExcelVersion.Xls)
            {
                Workbook = new HSSFWorkbook();
            }
            else
            {
                Workbook = new XSSFWorkbook();
            }
            _version = version;
            cellStyleInstance = new CellStyleInstancecs(Workbook);
        }

        /// <summary>
        /// Writes one sheet per table, named after the table, using the plain layout. An
        /// IOException, such as the target being open elsewhere, shows a message; any other failure
        /// reaches the caller.
        /// </summary>
        public void ExportToXls(string fileName, DataSet ds)
        {
            try
            {
                // A null or table-less DataSet or an empty file name returns silently, writing
                // nothing and showing no message.
                if (ds == null || ds.Tables.Count == 0 || string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                if (Workbook == null || cellStyleInstance == null)
                {
                    return;
                }

                bool isExport = true;
                // Only for Xls: if any one table has more than 65533 rows, the whole export is
                // skipped without a message, so the other tables are not written either; tables of
                // 10 and 70000 rows produce no file.
                if (_version == ExcelVersion.Xls)
                {
                    foreach (DataTable dt in ds.Tables)
                    {
                        //如果数据超出sheet的记录数量，则不进行导出
                        if (dt.Rows.Count > 65533)
                        {
                            isExport = false;
                            break;
                        }
                    }
                }

                if (isExport)
                {
                    // Sheets are created before the writer checks the table, so an empty table
                    // still leaves an empty sheet named after it.
                    foreach (DataTable dt in ds.Tables)
                    {
                        ISheet sheet = Workbook.CreateSheet(dt.TableName);
                        ExportExcelSheetFromDataTable(dt, sheet);
                    }

                    // Deleting an existing target first means a file locked by another program
                    // raises IOException here, which the catch below turns into a message.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    using (FileStream stream = new FileStream(fileName, FileMode.Create))
                    {
                        DIAView.Common.Helpers.ImportExportExcelNew.AddMD5Code(Workbook);
                        Workbook.Write(stream);
                        stream.Close();
                    }
                }
            }
            catch (IOException)
            {
                MessageBox.Show(GetResource("IOC_BB_CurrentFileHasOpened"));
            }
        }

        /// <summary>
        /// Same flow as the plain overload but with the image layout and without the 65533-row
        /// check. imagePath holds the picture bytes added to every sheet, and dateTimeFormat is the
        /// Excel format code for DateTime columns.
        /// </summary>
        public void ExportToXls(string fileName, DataSet ds, byte[] imagePath,
                                string dateTimeFormat = "yyyy-MM-dd HH:mm:ss")
        {
            try
            {
                if (ds == null || ds.Tables.Count == 0 || string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                if (Workbook == null || cellStyleInstance == null)
                {
                    return;
                }

                foreach (DataTable dt in ds.Tables)
                {
                    ISheet sheet = Workbook.CreateSheet(dt.TableName);
                    ExportExcelSheetFromDataTable(dt, sheet, imagePath, dateTimeFormat);
                }

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    DIAView.Common.Helpers.ImportExportExcelNew.AddMD5Code(Workbook);
                    Workbook.Write(stream);
                    stream.Close();
                }
            }
            catch (IOException)
            {
                MessageBox.Show(GetResource("IOC_BB_CurrentFileHasOpened"));
            }
        }

        /// <summary>
        /// Builds every table's sheet with the plain layout, then renders only the sheet at
        /// sheetIndex to fileName as PDF; no Excel file is written.
        /// </summary>
        public void ExportToPdf(DataSet ds, string fileName, int sheetIndex, string pageSize, int columnCount,
                                float margin)
        {
            try
            {
                if (ds == null || ds.Tables.Count == 0 || string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                if (Workbook == null || cellStyleInstance == null)
                {
                    return;
                }

                bool isExport = true;
                if (_version == ExcelVersion.Xls)
                {
                    foreach (DataTable dt in ds.Tables)
                    {
                        //如果数据超出sheet的记录数量，则不进行导出
                        if (dt.Rows.Count > 65533)
                        {
                            isExport = false;
                            break;
                        }
                    }
                }

                if (isExport)
                {
                    foreach (DataTable dt in ds.Tables)
                    {
                        ISheet sheet = Workbook.CreateSheet(dt.TableName);
                        ExportExcelSheetFromDataTable(dt, sheet);
                    }

                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    // sheetIndex addresses both ds.Tables and the workbook's sheets, which match
                    // only while this instance's workbook held no sheets before the call; after an
                    // earlier two-table export, index 0 would be an old sheet while the column
                    // count comes from the new table.
                    int columnCount1 = ds.Tables[sheetIndex].Columns.Count;
                    // pageSize must name a public static field of PdfPageSize, for example "A4".
                    // Any other name makes this lookup throw to the caller.
                    var pageHeight = (SizeF)typeof(PdfPageSize).GetField(pageSize).GetValue(null);
                    // The page width and height from the looked-up size, the margin and the
                    // table's column count are passed to the renderer along with fileName.
                    Workbook.GridCellToPdf(Workbook.GetSheetAt(sheetIndex), pageHeight.Width, pageHeight.Height, margin, columnCount1, fileName);
                }
            }
            catch (IOException)
            {
                MessageBox.Show(GetResource("IOC_BB_CurrentFileHasOpened"));
            }
        }

        /// <summary>
        /// PDF counterpart of the image-layout Excel export: no row-count check, and the renderer
        /// used is GridCellToPdfWithoutTemplate.
        /// </summary>
        public void ExportToPdf(DataSet ds, string fileName, int sheetIndex, string pageSize, int columnCount,
                                float margin, byte[] imagePath, string dateTimeFormat = "yyyy-MM-dd HH:mm:ss")
        {
            try
            {
                if (ds == null || ds.Tables.Count == 0 || string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                if (Workbook == null || cellStyleInstance == null)
                {
                    return;
                }

                foreach (DataTable dt in ds.Tables)
                {
                    ISheet sheet = Workbook.CreateSheet(dt.TableName);
                    ExportExcelSheetFromDataTable(dt, sheet, imagePath, dateTimeFormat);
                }

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                var pageHeight = (SizeF)typeof(PdfPageSize).GetField(pageSize).GetValue(null);
                // The renderer receives the column count plus one, so a 5-column table passes 6.
                Workbook.GridCellToPdfWithoutTemplate(Workbook.GetSheetAt(sheetIndex), pageHeight.Width, pageHeight.Height, margin,ds.Tables[sheetIndex].Columns.Count+1, fileName);
            }
            catch (IOException)
            {
                MessageBox.Show(GetResource("IOC_BB_CurrentFileHasOpened"));
            }
        }

        /// <summary>
        /// 导出Sheet
        /// </summary>
        /// <returns></returns>
        public IWorkbook GetDataWorkBook(DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0)
            {
                return null;
            }
            if (Workbook == null || cellStyleInstance == null)
            {
                return null;
            }
            foreach (DataTable dt in ds.Tables)
            {
                ISheet sheet = Workbook.CreateSheet(dt.TableName);
                ExportExcelSheetFromDataTable(dt, sheet);
            }
            return Workbook;
        }
        /// 从DataTable导出到SHEET
        private bool ExportExcelSheetFromDataTable(DataTable dt, ISheet sheet, byte[] imagePath,
                                                   string dateTimeFormat)
        {
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                return false;
            }
            IRow headRow = sheet.CreateRow(0);
            int columnIndex = 0;

            //设置表头
            foreach (DataColumn column in dt.Columns)
            {
                ICell cell = headRow.CreateCell(columnIndex);
                sheet.AutoSizeColumn(columnIndex);
                //表头样式
                var cellStyle = new CellStyleClone();
                cellStyle.Alignment = HorizontalAlignment.Center;
                cellStyle.VerticalAlignment = VerticalAlignment.Center;
                cellStyle.BorderBottom = BorderStyle.Thin;
                cellStyle.BorderLeft = BorderStyle.Thin;
                cellStyle.BorderRight = BorderStyle.Thin;
                cellStyle.BorderTop = BorderStyle.Thin;
                cellStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.BlueGrey.Index;
                cellStyle.FillPattern = FillPattern.SolidForeground;
                cellStyle.FillBackgroundColor = NPOI.SS.UserModel.IndexedColors.BlueGrey.Index;
                var newcellStyle = cellStyleInstance.CreateCellStyle(cellStyle);
                var font1 = Workbook.CreateFont();
                font1.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
                newcellStyle.SetFont(font1);
                cell.SetCellValue(column.ColumnName);
                cell.CellStyle = newcellStyle;
                columnIndex++;
            }

            int rowIndex = 1;
            //创建时间格式
            ICellStyle style1 = Workbook.CreateCellStyle();
            style1.Alignment = HorizontalAlignment.Left;
            style1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style1.BorderBottom = BorderStyle.Thin;
            style1.BorderLeft = BorderStyle.Thin;
            style1.BorderRight = BorderStyle.Thin;
            style1.BorderTop = BorderStyle.Thin;
            var dataformat = Workbook.CreateDataFormat();
            style1.DataFormat = dataformat.GetFormat(dateTimeFormat);

            // Shared bordered style for every non-date cell, including the "--" placeholder.
            ICellStyle style2 = Workbook.CreateCellStyle();
            style2.BorderBottom = BorderStyle.Thin;
            style2.BorderLeft = BorderStyle.Thin;
            style2.BorderRight = BorderStyle.Thin;
            style2.BorderTop = BorderStyle.Thin;

            foreach (DataRow dr in dt.Rows)
            {
                // Caps the sheet at data rows 1 to 65535 for both formats; a 70000-row table keeps
                // its first 65535 rows and drops the rest.
                if (rowIndex > 65535)
                {
                    break;
                }
                IRow dataRow = sheet.CreateRow(rowIndex);

                int j = 0;
                foreach (DataColumn column in dt.Columns)
                {
                    ICell cell = dataRow.CreateCell(j);
                    // Nulls always become "--" in this writer; SetDefaultNull is not consulted.
                    if (dr[column] == null || dr[column] == DBNull.Value)
                    {
                        cell.SetCellValue("--");
                        cell.CellStyle = style2;
                    }
                    else if (column.DataType == typeof(double))
                    {
                        // The value is turned into text and parsed back, so the cell stores a
                        // number.
                        cell.SetCellValue(double.Parse(dr[column].ToString()));
                        cell.CellStyle = style2;
                    }
                    else if (column.DataType == typeof(DateTime))
                    {
                        // The style goes on before the value because the format code passed to
                        // CellDataFormatter is read back from this cell's style.
                        cell.CellStyle = style1;
                        cell.SetCellValue(CellDataFormatter.Format(Convert.ToDateTime(dr[column]), cell.CellStyle.GetDataFormatString()));                
                    }
                    else
                    {
                        cell.SetCellValue(dr[column].ToString());
                        cell.CellStyle = style2;
                    }
                    j++;
                }
                rowIndex++;
            }
            // Tables with fewer than 20 rows get empty rows after the data up to row index 20;
            // with 5 data rows (rows 1 to 5), rows 6 to 20 are added.
            int dataCount = dt.Rows.Count;
            //对表格后20行创建空数据行，如果不填充，则会导致P&ID表格添加的图片不能每一页打印出来
            while (dataCount < 20)
            {
                dataCount++;
                IRow dataRow = sheet.CreateRow(dataCount);
            }
            if (_version == ExcelVersion.Xls)
            {
                //添加图片
                HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
                // The picture covers rows 0 to 10 and runs from the first column right of the data
                // for four columns; with 3 data columns it spans column indexes 3 to 7.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 0, 0, dt.Columns.Count, 0, dt.Columns.Count + 4, 10);
                anchor.AnchorType = AnchorType.MoveAndResize;
                HSSFPicture picture = (HSSFPicture)patriarch.CreatePicture(anchor, LoadImage(imagePath, Workbook));
                picture.LineStyle = LineStyle.DashDotGel;
            }
            else
            {
                //添加图片
                IDrawing patriarch = sheet.CreateDrawingPatriarch();
                XSSFClientAnchor anchor = new XSSFClientAnchor { Row1 = 0, Col1 = dt.Columns.Count, Row2 = 10, Col2 = dt.Columns.Count + 4 };
                anchor.AnchorType = AnchorType.MoveAndResize;
                XSSFPicture picture = (XSSFPicture)patriarch.CreatePicture(anchor, LoadImage(imagePath, Workbook));
                picture.LineStyle = LineStyle.DashDotGel;
            }
            // Autosizes the data columns plus the three columns after them, so 3 data columns size
            // indexes 0 to 5.
            for (int i = 0; i < dt.Columns.Count + 3; i++)
            {
                sheet.AutoSizeColumn(i);
            }
            return true;
        }

        /// <summary>
        /// Adds the bytes to the workbook as a JPEG picture and returns the index that
        /// CreatePicture takes.
        /// </summary>
        public int LoadImage(byte[] bytes, IWorkbook wb)
        {
            //对excel文件添加图片
            return wb.AddPicture(bytes, PictureType.JPEG);
        }


        /// <summary>
        /// Only the plain writer reads this flag, at write time, so it must be set before the
        /// export call it should affect.
        /// </summary>
        public void SetDefaultNull(bool isDefaultNull)
        {
            _isDefaultNull = isDefaultNull;
        }
        /// 从DataTable导出到SHEET
        private bool ExportExcelSheetFromDataTable(DataTable dt, ISheet sheet)
        {
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                return false;
            }
            IRow headRow = sheet.CreateRow(0);
            int columnIndex = 0;

            //设置表头
            foreach (DataColumn column in dt.Columns)
            {
                ICell cell = headRow.CreateCell(columnIndex);
                sheet.AutoSizeColumn(columnIndex);
                //表头样式
                var cellStyle = new CellStyleClone();
                cellStyle.Alignment = HorizontalAlignment.Center;
                cellStyle.VerticalAlignment = VerticalAlignment.Center;
                cellStyle.BorderBottom = BorderStyle.Thin;
                cellStyle.BorderLeft = BorderStyle.Thin;
                cellStyle.BorderRight = BorderStyle.Thin;
                cellStyle.BorderTop = BorderStyle.Thin;
                cellStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
                cellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
                cellStyle.FillBackgroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
                var newcellStyle = cellStyleInstance.CreateCellStyle(cellStyle);
                var font1 = Workbook.CreateFont();
                font1.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
                newcellStyle.SetFont(font1);
                cell.SetCellValue(column.ColumnName);
                cell.CellStyle = newcellStyle;
                columnIndex++;
            }

            int rowIndex = 1;
            //创建时间格式
            ICellStyle style1 = Workbook.CreateCellStyle();
            style1.Alignment = HorizontalAlignment.Center;
            style1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            style1.BorderBottom = BorderStyle.Thin;
            style1.BorderLeft = BorderStyle.Thin;
            style1.BorderRight = BorderStyle.Thin;
            style1.BorderTop = BorderStyle.Thin;
            var dataformat = Workbook.CreateDataFormat();
            style1.DataFormat = dataformat.GetFormat("yyyy-MM-dd HH:mm:ss");

            ICellStyle style2 = Workbook.CreateCellStyle();
            style2.Alignment = HorizontalAlignment.Center;
            style2.BorderBottom = BorderStyle.Thin;
            style2.BorderLeft = BorderStyle.Thin;
            style2.BorderRight = BorderStyle.Thin;
            style2.BorderTop = BorderStyle.Thin;
            foreach (DataRow dr in dt.Rows)
            {
                IRow dataRow = sheet.CreateRow(rowIndex);

                int j = 0;
                foreach (DataColumn column in dt.Columns)
                {
                    ICell cell = dataRow.CreateCell(j);
                    // With the flag false a null or DBNull cell gets "--" and skips to the next
                    // column; with it true, nulls go on to the type branches below.
                    if (!_isDefaultNull)
                    {
                        if (dr[column] == null || dr[column] == DBNull.Value)
                        {
                            cell.SetCellValue("--");
                            cell.CellStyle = style2;
                            j++;
                            continue;
                        }
                    }
                    if (column.DataType == typeof(double))
                    {
                        cell.SetCellValue(double.Parse(dr[column].ToString()));
                        cell.CellStyle = style2;
                    }
                    else if (column.DataType == typeof(DateTime))
                    {
                        // Dates are read back through their string form with the current culture
                        // before being checked.
                        DateTime aTime = DateTime.Parse(dr[column].ToString());
                        // 1 January 1753, at any time of day, leaves the cell without a value;
                        // other dates are stored as date values shown with the fixed format.
                        if (aTime.Year == 1753 && aTime.Month == 1 && aTime.Day == 1)
                        {
                            cell.CellStyle = style2;
                        }
                        else
                        {
                            cell.SetCellValue(aTime);
                            cell.CellStyle = style1;
                        }                        
                    }
                    else
                    {
                        cell.SetCellValue(dr[column].ToString());
                        cell.CellStyle = style2;
                    }
                    j++;
                }
                rowIndex++;
            }
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                sheet.AutoSizeColumn(i);
            }
            return true;
        }

        /// <summary>
        /// Prefers a matching key in the running WPF application's resources, otherwise takes the
        /// string from the resource manager; Application.Current must be set.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
        }
    }
}
