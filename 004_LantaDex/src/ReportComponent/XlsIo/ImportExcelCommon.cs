/*
 * Turns sheets of an Excel workbook, read with NPOI, into ADO.NET DataTables gathered in a
 * DataSet. The path-based OpenExcelToDataSet overloads open the file, build the workbook and hand
 * each chosen sheet to one of two ExportToDataTable overloads; the IWorkbook overloads do the same
 * for a workbook the caller already holds. One ExportToDataTable infers a column type from the
 * first data cells. The other makes every column a string and trims trailing empty rows and
 * auto-named empty columns. Sheets without a header row are left out of the DataSet, so it can
 * hold fewer tables than the workbook has sheets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.Util;
using System.Windows;

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state.
    /// </summary>
    class ImportExcelCommon
    {
        /// <summary>
        /// 讀取檔案匯入資料表中
        /// </summary>
        /// <param name="sheet">Excel物件</param>
        /// <param name="rowHeaderIndex">標題列行號</param>
        /// <param name="startRowIndex">從第幾行開始的"行號"(索引由0開始)</param>
        public static DataTable ExportToDataTable(ISheet sheet, IWorkbook workbook, int rowHeaderIndex, int startRowIndex, int endRowIndex, bool isInferType = true)
        {
            //宣告DataTable
            var dataTable = new DataTable();
            // Any negative rowHeaderIndex, not only -1, falls back to sheet row 0 as the header.
            IRow headerRow = null;

            if (rowHeaderIndex > -1)
                headerRow = sheet.GetRow(rowHeaderIndex); //取得指定行為欄位名稱 
            else
                headerRow = sheet.GetRow(0); //取得第一行為欄位名稱 

            // The enumerator yields only rows that exist in the sheet, so gaps between physical
            // rows are skipped during type inference.
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            // Keyed by sheet cell index, not by table column index, because columns under blank
            // headers are left out of the table later.
            Dictionary<int, Type> TmpDictionaryType = new Dictionary<int, Type>();
            // A missing header row (an empty sheet, or an index past the last row) makes the
            // method return null, and the callers then leave the sheet out.
            if (headerRow != null)
            {
                while (rows.MoveNext())
                {
                    var row = (IRow)rows.Current;

                    // Only rows below the header row take part in type inference; with
                    // rowHeaderIndex -1 the header is row 0.
                    if (row.RowNum > headerRow.RowNum)
                    {
                        // Inference starts from the header row, not from startRowIndex, but it
                        // stops at endRowIndex, so rows past the read range never set a type.
                        if (endRowIndex > -1 && row.RowNum > endRowIndex)
                            break;
                        // NPOI's LastCellNum is one past the last cell, so it is an exclusive
                        // bound: header cells 0..3 give FirstCellNum 0, LastCellNum 4 and i =
                        // 0..3.
                        for (int i = headerRow.FirstCellNum, j = headerRow.LastCellNum; i < j; i++)
                        {
                            var cell = row.GetCell(i); //行物件

                            // Only the first non-null cell that is not "--" in each column decides
                            // its type; later rows never change it.
                            if (cell != null && cell.ToString() != "--" && !TmpDictionaryType.ContainsKey(i))
                            {
                                Type columnType = null;
                                // With isInferType false, every column that gets a type becomes
                                // string. Boolean, string and formula cells also give string.
                                if (cell.CellType == CellType.Numeric & isInferType)
                                {
                                    //Excel類型無法區分是日期還是數值 只能用IsCellDateFormatted判斷
                                    if (DateUtil.IsCellDateFormatted(cell))
                                        columnType = typeof(DateTime);
                                    else
                                        columnType = typeof(double);
                                }
                                else
                                    columnType = typeof(string);

                                TmpDictionaryType.Add(i, columnType);
                            }

                            // Once every header position is typed (4 entries for cells 0..3), the
                            // scan of this row stops; later rows add nothing new.
                            if (TmpDictionaryType.Count == headerRow.LastCellNum - headerRow.FirstCellNum) break;
                        }
                    }
                }
            }
            else
                return null;


            //以第一列的標題內容為欄位名稱
            for (int i = headerRow.FirstCellNum, j = headerRow.LastCellNum; i < j; i++)
            {
                // A header cell that is missing or blank creates no table column, and its data is
                // skipped below.
                if (!string.IsNullOrEmpty(Convert.ToString(headerRow.GetCell(i))))
                {
                    var columnName = Convert.ToString(headerRow.GetCell(i));
                    var column = new DataColumn();

                    //判斷欄位是否重複
                    if (dataTable.Columns.Contains(columnName))
                    {
                        // A repeated header gets its cell index appended: "Qty" at cells 1 and 4
                        // gives columns "Qty" and "Qty4".
                        column.ColumnName = columnName + i.ToString();
                    }
                    else
                    {
                        column.ColumnName = columnName;
                    }
                    // A column with no typing cell below the header keeps DataColumn's default
                    // string type and a DBNull default.
                    if (TmpDictionaryType.ContainsKey(i))
                    {
                        column.DataType = TmpDictionaryType[i];
                        // The defaults are what a row shows for a null cell, because NewRow fills
                        // each column with its DefaultValue.
                        if (TmpDictionaryType[i] == typeof(DateTime))
                        {
                            column.DefaultValue = DateTime.MinValue;
                        }
                        else if (TmpDictionaryType[i] == typeof(double))
                        {
                            column.DefaultValue = 0;
                        }
                        else
                        {
                            column.DefaultValue = string.Empty;
                        }
                    }

                    dataTable.Columns.Add(column);
                }
            }

            // endRowIndex is inclusive, and -1 means the sheet's last row: startRowIndex 1,
            // endRowIndex -1 and LastRowNum 10 read rows 1 to 10. The header row is read as data
            // if startRowIndex does not pass it.
            for (var i = startRowIndex; i < (endRowIndex > -1 ? endRowIndex : sheet.LastRowNum) + 1; i++)
            {
                // Any exception drops only this row, and reading goes on. That covers a missing
                // sheet row (GetRow returns null).
                try
                {
                    var row = sheet.GetRow(i);

                    // A fresh row holds each column's default, so any cell left unassigned below
                    // keeps that default.
                    var dataRow = dataTable.NewRow();
                    var dataRowIndex = 0;
                    // Cells are placed by header column: a cell goes into the table column of the
                    // header above it. Cells under a blank header (no column) or past it are dropped.
                    for (int j = headerRow.FirstCellNum, max = headerRow.LastCellNum; j < max && dataRowIndex < dataTable.Columns.Count; j++)
                    {
                        // Skipping blank headers here, as the column loop did, keeps dataRowIndex
                        // in step with the table columns.
                        if (string.IsNullOrEmpty(Convert.ToString(headerRow.GetCell(j)))) continue;
                        var cell = row.GetCell(j); //行物件

                        if (cell != null)
                        {
                            try
                            {
                                switch (cell.CellType)
                                {
                                    case CellType.String:
                                        // The "--" placeholder and empty text are stored as empty
                                        // strings in a string column, as null in any other.
                                        if (cell.ToString() == "--" || string.IsNullOrEmpty(cell.StringCellValue))
                                            dataRow[dataRowIndex] = dataTable.Columns[dataRowIndex].DataType == typeof(string) ? (object)string.Empty : DBNull.Value;
                                        else
                                            dataRow[dataRowIndex] = cell.StringCellValue;
                                        break;
                                    case CellType.Numeric:
                                        // Date-formatted numbers become DateTime values, matching
                                        // the DateTime type inferred for such columns.
                                        if (DateUtil.IsCellDateFormatted(cell))
                                            dataRow[dataRowIndex] = cell.DateCellValue;
                                        else
                                            dataRow[dataRowIndex] = cell.NumericCellValue;
                                        break;
                                    case CellType.Boolean:
                                        dataRow[dataRowIndex] = cell.BooleanCellValue;
                                        break;
                                    case CellType.Formula:
                                        // A formula is read first as a rich-text result; if that
                                        // read throws, the cached numeric result is tried, and if
                                        // that fails as well the default stays.
                                        try
                                        {
                                            dataRow[dataRowIndex] = cell.RichStringCellValue;
                                        }
                                        catch
                                        {
                                            //Excute Formula When it's numberic
                                            try
                                            {
                                                dataRow[dataRowIndex] = cell.NumericCellValue;
                                            }
                                            catch { }
                                        }
                                        break;
                                }
                            }
                            // A value the column's inferred type cannot hold, such as text in a
                            // numeric column, is left null and the row is kept.
                            catch
                            {
                                dataRow[dataRowIndex] = DBNull.Value;
                            }
                        }
                        // Advances for null cells too, so a missing cell leaves its column at the
                        // default rather than shifting later values left.
                        dataRowIndex++;
                    }
                    // Rows that reach this point are kept even when every cell holds only
                    // defaults.
                    dataTable.Rows.Add(dataRow);
                }
                catch
                {
                }
            }


            return dataTable;
        }
        /// <summary>
        ///  讀取Excel到DataSet中
        /// </summary>
        /// <param name="path">檔案路徑</param>
        public static DataSet OpenExcelToDataSet(string path, int sheetIndex, int rowHeaderIndex, int startRowIndex, int endRowIndex, bool isInferType = true)
        {
            // Any failure, including an unreadable file or a negative sheetIndex, ends in a null
            // return with no message.
            try
            {
                var tempFileInfo = new FileInfo(path);
                // A missing file gives null rather than an empty DataSet.
                if (!tempFileInfo.Exists) return null;
                IWorkbook workbook;

                // The workbook is built while the file is open; after the using block it is read
                // from memory, so the file is not locked.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // An .xlsx workbook is read as it is: its 97-2003 copy would pad the sheet
                    // with blank rows.
                    workbook = WorkbookFactory.Create(fs);
                }
                var sheetCount = workbook.NumberOfSheets;

                //宣告DataSet
                var dataSet = new DataSet();

                // A sheetIndex past the last sheet gives null, not an empty DataSet.
                if (sheetIndex > sheetCount - 1) return null;

                // Passing isInferType binds this call to the type-inferring ExportToDataTable.
                var dataTable = ExportToDataTable(
                        workbook.GetSheetAt(sheetIndex),
                        workbook,
                        rowHeaderIndex: rowHeaderIndex,
                        startRowIndex: startRowIndex,
                        endRowIndex: endRowIndex, isInferType: isInferType);

                // When the sheet has no header row the DataSet comes back with no tables.
                if (dataTable != null) dataSet.Tables.Add(dataTable);

                return dataSet;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Reads every sheet with the same header, start and end rows. Unlike the single-sheet
        /// overload it shows the error in a message box before returning null.
        /// </summary>
        public static DataSet OpenExcelToDataSet(string path, int rowHeaderIndex, int startRowIndex, int endRowIndex, bool isInferType = true)
        {
            try
            {
                var tempFileInfo = new FileInfo(path);
                if (!tempFileInfo.Exists) return null;

                IWorkbook workbook;

                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fs);
                }
                var sheetCount = workbook.NumberOfSheets;

                //宣告DataSet
                var dataSet = new DataSet();
                // Table order follows sheet order, minus any sheet that had no header row.
                for (var s = 0; s < sheetCount; s++)
                {
                    //讀取Excel
                    //取得之後轉換為DataTable
                    var dataTable = ExportToDataTable(
                        workbook.GetSheetAt(s),
                        workbook,
                        rowHeaderIndex: rowHeaderIndex,
                        startRowIndex: startRowIndex,
                        endRowIndex: endRowIndex,
                        isInferType: isInferType);

                    if (dataTable != null) dataSet.Tables.Add(dataTable);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        ///取得Excel Sheet的Name
        /// </summary>
        /// <param name="path">檔案路徑</param>
        public static List<string> OpenExcelSheetNames(string path)
        {
            // Returns the sheet names in workbook order, or null when the file is missing or
            // cannot be read.
            try
            {
                var tempFileInfo = new FileInfo(path);

                if (!tempFileInfo.Exists) return null;

                IWorkbook workbook;

                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fs);
                }
                var sheetCount = workbook.NumberOfSheets;

                var sheetNames = new List<string>();
                for (var s = 0; s < sheetCount; s++)
                {
                    sheetNames.Add(workbook.GetSheetAt(s).SheetName);
                }
                return sheetNames;

            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 載入DataSet 由使用者選擇是否有SheetNames到List裡面，有的話加入到DataSet
        /// </summary>
        public static DataSet OpenExcelToDataSet(string path, List<string> sheetNames, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {
            // Reads only the sheets whose names are in sheetNames. The match is exact and
            // case-sensitive, and names the workbook lacks are ignored. A null list throws inside
            // the try and gives null.
            try
            {
                var tempFileInfo = new FileInfo(path);
                if (!tempFileInfo.Exists) return null;

                IWorkbook workbook;
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fs);
                }

                var sheetCount = workbook.NumberOfSheets;

                //宣告DataSet
                var dataSet = new DataSet();

                for (var s = 0; s < sheetCount; s++)
                {
                    //讀取Excel
                    //取得之後轉換為DataTable
                    var tempSheet = workbook.GetSheetAt(s);
                    if (sheetNames.Contains(tempSheet.SheetName))
                    {
                        // With no isInferType argument, C# overload rules bind this call to the
                        // all-string ExportToDataTable.
                        var dataTable = ExportToDataTable(
                          tempSheet,
                          workbook,
                          rowHeaderIndex: rowHeaderIndex,
                          startRowIndex: startRowIndex,
                          endRowIndex: endRowIndex);

                        if (dataTable != null) dataSet.Tables.Add(dataTable);
                    }
                }

                return dataSet;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 載入DataSet
        /// </summary>
        public static DataSet OpenExcelToDataSet(IWorkbook book, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {

            // No try block here, so exceptions from reading the caller's workbook reach the
            // caller.
            var sheetCount = book.NumberOfSheets;

            //宣告DataSet
            var dataSet = new DataSet();
            for (var s = 0; s < sheetCount; s++)
            {
                //讀取Excel
                //取得之後轉換為DataTable
                var dataTable = ExportToDataTable(
                    book.GetSheetAt(s),
                    book,
                    rowHeaderIndex: rowHeaderIndex,
                    startRowIndex: startRowIndex,
                    endRowIndex: endRowIndex);

                // The call above omits isInferType, so every table here has string columns and
                // trimmed empty rows and columns.
                if (dataTable != null) dataSet.Tables.Add(dataTable);
            }
            return dataSet;
        }
        /// <summary>
        /// 讀取檔案匯入資料表中(3.1.7.1 另存格式直接覆蓋到基本資訊用，只存在這個函式)
        /// </summary>
        /// <param name="sheet">Excel物件</param>
        /// <param name="rowHeaderIndex">標題列行號</param>
        /// <param name="startRowIndex">從第幾行開始的"行號"(索引由0開始)</param>
        public static DataTable ExportToDataTable(ISheet sheet, IWorkbook workbook, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {
            //宣告DataTable
            var dataTable = new DataTable();
            IRow headerRow = null;

            // Same header choice as the inferring overload: any negative index means row 0.
            if (rowHeaderIndex > -1)
                headerRow = sheet.GetRow(rowHeaderIndex); //取得指定行為欄位名稱 
            else
                headerRow = sheet.GetRow(0); //取得第一行為欄位名稱 

            var rows = sheet.GetRowEnumerator();

            // Without a header row there is no column set, so null is returned.
            if (headerRow == null) return null;

            //以第一列的標題內容為欄位名稱
            for (int i = headerRow.FirstCellNum, j = headerRow.LastCellNum; i < j; i++)
            {
                var column = new DataColumn();
                // Every column is a string column with no default, so unset cells stay DBNull; the
                // trimming below relies on this.
                column.DataType = typeof(string);

                // Unlike the inferring overload, a blank header still adds a column. It is left
                // nameless, so DataTable gives it an automatic "ColumnN" name.
                if (!string.IsNullOrEmpty(Convert.ToString(headerRow.GetCell(i))))
                {
                    var columnName = Convert.ToString(headerRow.GetCell(i));

                    //判斷欄位是否重複
                    if (dataTable.Columns.Contains(columnName))
                    {
                        column.ColumnName = columnName + i.ToString();
                    }
                    else
                    {
                        column.ColumnName = columnName;
                    }
                }
                // One table column per header position keeps column k lined up with cell
                // FirstCellNum + k.
                dataTable.Columns.Add(column);
            }

            // Same inclusive range as the inferring overload; endRowIndex -1 reads through the
            // sheet's last row.
            for (var i = startRowIndex; i < (endRowIndex > -1 ? endRowIndex : sheet.LastRowNum) + 1; i++)
            {
                var row = sheet.GetRow(i);

                // Missing sheet rows are skipped, so no table row is added for them.
                if (row == null) continue;

                var dataRow = dataTable.NewRow();

                int dataRowIndex = 0;
                // Table column 0 is the header's first cell, so a row whose leading cells are empty
                // still fills the columns under its cells.
                for (int j = headerRow.FirstCellNum, max = row.LastCellNum; j < max && dataRowIndex < dataTable.Columns.Count; j++, dataRowIndex++)
                {

                    var cell = row.GetCell(j); //行物件

                    if (cell != null)
                    {
                        switch (cell.CellType)
                        {
                            case CellType.String:
                                // The "--" placeholder is left unassigned, so it stays DBNull and
                                // counts as empty when trimming.
                                if (!(cell.ToString() == "--"))
                                    dataRow[dataRowIndex] = cell.StringCellValue;
                                break;
                            case CellType.Numeric:
                                if (DateUtil.IsCellDateFormatted(cell))
                                    dataRow[dataRowIndex] = cell.DateCellValue;
                                else
                                    dataRow[dataRowIndex] = cell.NumericCellValue;
                                break;
                            case CellType.Boolean:
                                dataRow[dataRowIndex] = cell.BooleanCellValue;
                                break;
                            case CellType.Formula:
                                try
                                {
                                    dataRow[dataRowIndex] = cell.RichStringCellValue;
                                }
                                catch
                                {
                                    //Excute Formula When it's numberic
                                    try
                                    {
                                        dataRow[dataRowIndex] = cell.NumericCellValue;
                                    }
                                    catch { }
                                }
                                break;
                        }
                    }
                }

                dataTable.Rows.Add(dataRow);
            }
            // Walks columns from the last one back. A column whose name contains "Column" is
            // removed when it has no data, and the walk stops at the first such column that has
            // data. Columns with other names are passed over.
            for (int i = dataTable.Columns.Count - 1; i >= 0; i--)
            {
                if (dataTable.Columns[i].ColumnName.Contains("Column"))
                    if (!CheckColumnIfHasData(dataTable, i))
                        dataTable.Columns.RemoveAt(i);
                    else
                        break;
            }
            // Removes trailing rows that are all DBNull and stops at the last row holding any
            // value; empty rows between data rows stay.
            for (int i = dataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (!CheckRowIfHasData(dataTable, i))
                    dataTable.Rows.RemoveAt(i);
                else
                    break;
            }
            return dataTable;
        }

        /// <summary>
        /// True when any row has a non-DBNull value in the column; with zero rows it is false.
        /// </summary>
        private static bool CheckColumnIfHasData(DataTable dt, int columnIndex)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i][columnIndex] != DBNull.Value)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// True when any column of the row holds a non-DBNull value; a row whose cells are all
        /// unset or "--" is false.
        /// </summary>
        private static bool CheckRowIfHasData(DataTable dt, int rowIndex)
        {
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Rows[rowIndex][i] != DBNull.Value)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 載入DataSet
        /// </summary>
        public static DataSet OpenExcelToDataSet(IWorkbook book, int rowHeaderIndex, int startRowIndex, int endRowIndex, bool isInferType = true)
        {
            // Same as the workbook overload above, but passing isInferType selects the
            // type-inferring ExportToDataTable. With no exception handling, errors reach the
            // caller.
            var sheetCount = book.NumberOfSheets;

            //宣告DataSet
            var dataSet = new DataSet();

            for (var s = 0; s < sheetCount; s++)
            {
                var dataTable = ExportToDataTable(
                    book.GetSheetAt(s),
                    book,
                    rowHeaderIndex: rowHeaderIndex,
                    startRowIndex: startRowIndex,
                    endRowIndex: endRowIndex, isInferType: isInferType);

                if (dataTable != null) dataSet.Tables.Add(dataTable);
            }
            return dataSet;
        }

        /// <summary>
        /// 讀取Excel到DataSet中
        /// </summary>
        /// <param name="path">檔案路徑</param>
        public static DataSet OpenExcelToDataSet(string path, int sheetIndex, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {
            // Single-sheet read with all-string columns and trimming, as the call below omits
            // isInferType. Any failure returns null silently.
            try
            {
                var tempFileInfo = new FileInfo(path);

                if (!tempFileInfo.Exists) return null;

                IWorkbook workbook;

                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fs);
                }

                var sheetCount = workbook.NumberOfSheets;

                //宣告DataSet
                var dataSet = new DataSet();

                // Sheet indexes start at 0; one past the last sheet returns null.
                if (sheetIndex > sheetCount - 1) return null;

                // No isInferType here, so the all-string overload builds the table.
                var dataTable = ExportToDataTable(
                        workbook.GetSheetAt(sheetIndex),
                        workbook,
                        rowHeaderIndex: rowHeaderIndex,
                        startRowIndex: startRowIndex,
                        endRowIndex: endRowIndex);

                if (dataTable != null) dataSet.Tables.Add(dataTable);

                return dataSet;
            }
            catch
            {
                return null;
            }
        }
        public static DataSet OpenExcelToDataSet(string path, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {
            try
            {
                // A null or empty path returns null before FileInfo is built.
                if (string.IsNullOrEmpty(path)) return null;

                var tempFileInfo = new FileInfo(path);

                if (!tempFileInfo.Exists) return null;

                IWorkbook workbook;

                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fs);
                }

                var sheetCount = workbook.NumberOfSheets;

                //宣告DataSet
                var dataSet = new DataSet();
                // Each sheet is read with the same header and row range. Sheets without a header
                // row are left out.
                for (var s = 0; s < sheetCount; s++)
                {
                    //讀取Excel
                    //取得之後轉換為DataTable
                    var dataTable = ExportToDataTable(
                            workbook.GetSheetAt(s),
                            workbook,
                            rowHeaderIndex: rowHeaderIndex,
                            startRowIndex: startRowIndex,
                            endRowIndex: endRowIndex);

                    if (dataTable != null) dataSet.Tables.Add(dataTable);
                }

                return dataSet;
            }
            catch (Exception ex)
            {
                // The error is shown in a message box and the caller gets null, the same result as
                // a missing file.
                MessageBox.Show(ex.Message);
                return null;
            }
        }
    }
}
