/*
 * Fills NPOI workbooks from report models and data tables, then saves them as Excel or PDF or
 * leaves them in memory. The public entry points either load a template workbook from disk or take
 * the workbook of a view, and store it with a matching style factory in shared fields. All fills
 * pass through a few private helpers: SetModelByTemplate and the DataTableToXls overloads build
 * per-column CellFormatter objects and hand them to a TableFormatter, while SetReplaceSingleCell
 * and SetSingleCell write one styled cell at a time. Model coordinates are 1-based and NPOI's are
 * 0-based, so the code subtracts 1 before every sheet access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using LantaDex.IOC.BB;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Resources;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.PdfCvs;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using CellStyleInstancecs = LantaDex.ReportComponent.XlsIo.CellStyleInstancecs;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Commands;

namespace LantaDex.ReportComponent
{
	/// <summary>
	/// Holds the workbook being filled and its style factory. Every method that loads or receives a
	/// workbook replaces both fields, so styles and fonts are always created in the workbook being
	/// written.
	/// </summary>
	public class ReportExcelWorksheet
	{
		/// <summary>
		/// Creates fonts and cell styles for the current workbook. SetCellStyle depends on it, so
		/// it must be set before any styled write, either by the view constructor or by a loading
		/// method.
		/// </summary>
		private CellStyleInstancecs cellStyleInstance;

		/// <summary>
		/// Default number format for date cells; it is copied onto each TableFormatter and into the
		/// date cell styles.
		/// </summary>
		private string _dateFormat = "yyyy/MM/dd HH:mm:ss";

		/// <summary>
		/// The workbook the last call loaded or received. SetSingleCell, LoadImage and the PDF
		/// export all read it.
		/// </summary>
		private IWorkbook workBook;

		/// <summary>
		/// Leaves both fields null, so a workbook-loading method must run before SetSingleCell or
		/// any styled write.
		/// </summary>
		public ReportExcelWorksheet()
		{
		}

		/// <summary>
		/// Binds to the view's live workbook so later edits change what the view shows.
		/// </summary>
		public ReportExcelWorksheet(DiaViewMainControl view)
		{
			this.cellStyleInstance = new CellStyleInstancecs(view.Workbook);
			this.workBook = view.Workbook;
		}

		/// <summary>
		/// Loads the template in excelFile, writes each model's cells into the sheet with the same
		/// name, then saves the result to filePath. The extension of filePath selects .xlsx, .xls
		/// or PDF output.
		/// </summary>
		public void SaveToWorkSheet(List<ModelObject> models, string filePath, string excelFile)
		{
			if (!string.IsNullOrEmpty(filePath))
			{
				if (!string.IsNullOrEmpty(excelFile))
				{
					IWorkbook workbook = null;
					// A missing template leaves workbook null and the method returns without
					// writing anything.
					if (System.IO.File.Exists(excelFile))
					{
						// The read stream is closed once WorkbookFactory has parsed it, so
						// filePath may be the same file as the template.
						using (FileStream fileStream = new FileStream(excelFile, FileMode.Open, FileAccess.Read))
						{
							workbook = WorkbookFactory.Create(fileStream);
						}
					}
					if (workbook == null)
					{
						return;
					}
					this.workBook = workbook;
					this.cellStyleInstance = new CellStyleInstancecs(workbook);
					foreach (ModelObject item in models)
					{
						// GetSheet returns null for an unknown name; SetNewCellInfo skips null
						// sheets, so such models are ignored.
						ISheet sheet = workbook.GetSheet(item.SheetName);
						this.SetNewCellInfo(sheet, workbook, item);
					}
					// The extension is compared in lower case, so "Report.XLSX" is matched as
					// well.
					if (filePath.ToLower().EndsWith(ConstStatic.Xlsx) || filePath.ToLower().EndsWith(ConstStatic.Xls))
					{
						if (filePath.ToLower().EndsWith(ConstStatic.Xlsx))
						{
							// Converts the workbook to the 2007 format when .xlsx is asked for;
							// for .xls the loaded workbook is written as it is.
							workbook = CommandHelper.ConvertXlsToXlsx(workbook, ExcelVersion.Excel2007);
						}
						FileStream outputStream = new FileStream(filePath, FileMode.Create);
						workbook.Write(outputStream);
						outputStream.Close();
					}
					else if (filePath.ToLower().EndsWith(ConstStatic.Pdf))
					{
						// PDF output prints only the first sheet, using the page size, margin and
						// column count of the first model. The last column passed is ColumCount -
						// 1.
						SheetPdfExportExtension.ExportExcelToPdf(this.workBook, this.workBook.GetSheetAt(0), models[0].PdfSizeWidth, models[0].PdfSizeHeight, models[0].PdfSizeMargin, models[0].ColumCount - 1, filePath, false);
					}
				}
			}
		}

		/// <summary>
		/// Writes the models straight into the view's workbook without saving, copying row heights
		/// and column widths before the cell values and styles.
		/// </summary>
		public void SaveToWorkSheet(List<ModelObject> models, DiaViewMainControl view)
		{
			// A new style factory is made for the view's workbook, but this.workBook is not
			// replaced here.
			this.cellStyleInstance = new CellStyleInstancecs(view.Workbook);
			foreach (ModelObject item in models)
			{
				ISheet sheet = view.Workbook.GetSheet(item.SheetName);
				this.CopyRowHeightToSheet(item, sheet);
				this.CopyColumnWidthToSheet(item, sheet);
				this.SetCellInfo(sheet, item);
			}
		}

		/// <summary>
		/// Writes one cell into the sheet at sheetIndex of the stored workbook. value overrides the
		/// CellInfo's own value when it is not empty.
		/// </summary>
		public void SetSingleCell(int sheetIndex, CellInfo info, string value)
		{
			ISheet workSheet = this.workBook.GetSheetAt(sheetIndex);
			this.SetSingleCell(workSheet, info, value);
		}

		/// <summary>
		/// Fills sheet from dt using the model's template rows. A null or empty table still
		/// replaces the stored workbook and style factory but writes nothing.
		/// </summary>
		public void ConvertToSheet(IWorkbook book, ISheet sheet, ModelObject model, DataTable dt, bool _isReportTemplate = true)
		{
			this.workBook = book;
			this.cellStyleInstance = new CellStyleInstancecs(this.workBook);
			if (dt != null && dt.Rows.Count != 0)
			{
				this.SetModelByTemplate(sheet, model, dt, book, _isReportTemplate);
			}
		}

		public string DateFormat
		{
			get
			{
				return this._dateFormat;
			}
			set
			{
				this._dateFormat = value;
			}
		}

		/// <summary>
		/// Writes dt as a table at a 1-based startRowIndex and startColumnIndex. conditons gives
		/// the DataTable column to read for each sheet column, and types marks which of them hold
		/// times.
		/// </summary>
		public void DataTableToXls(DiaViewMainControl view, int sheetIndex, DataTable dt, bool isShowHeader, int startRowIndex, int startColumnIndex, List<string> conditons, List<string> types, bool isTemplate)
		{
			List<EmbeddedFormatter<DataRow>> formatters = new List<EmbeddedFormatter<DataRow>>();
			ISheet sheet = view.TabItems[sheetIndex].Sheet;
			// Keeps the original start row as the header row; with a header shown, data begins one
			// row lower.
			int headerRowIndex = startRowIndex;
			if (isShowHeader)
			{
				startRowIndex++;
			}
			// After that shift, the first data row must be at least row 1, else nothing is
			// written.
			if (startRowIndex - 1 >= 0)
			{
				List<string> headers = new List<string>();
				for (int i = 0; i < conditons.Count; i++)
				{
					ICell cell = null;
					// The cell in the first data row acts as the template cell for its column; its
					// style is passed to the formatter.
					IRow row = sheet.GetRow(startRowIndex - 1);
					if (row != null)
					{
						cell = row.GetCell(i + startColumnIndex - 1);
					}
					string columnName = conditons[i];
					// Time-typed conditions read from ConstStatic.TimeColumn instead of the
					// condition's own name.
					if (types[i].ToLower() == ConstStatic.TimeColumn.ToLower() || types[i] == ConstStatic.TimeType || types[i].ToLower() == ConstStatic.TimeColumn.ToLower())
					{
						columnName = ConstStatic.TimeColumn;
						if (cell == null)
						{
							// Creates the template cell when it is missing so a date style can be
							// attached to it.
							cell = (row ?? sheet.CreateRow(startRowIndex - 1)).CreateCell(i + startColumnIndex - 1);
						}
						// Clones the existing style rather than changing it, so other cells that
						// share that style keep their format.
						ICellStyle cellStyle = view.Workbook.CreateCellStyle();
						cellStyle.CloneStyleFrom(cell.CellStyle);
						IDataFormat dataFormat = view.Workbook.CreateDataFormat();
						cellStyle.DataFormat = dataFormat.GetFormat(this.DateFormat);
						cell.CellStyle = cellStyle;
					}
					headers.Add(columnName);
					// Columns missing from dt get no formatter, so their sheet column is left as
					// it is, while the header list still has an entry for them.
					if (dt.Columns.Contains(columnName))
					{
						formatters.Add(new CellFormatter<DataRow>(new Parameter
						{
							RowIndex = startRowIndex - 1,
							ColumnIndex = i + startColumnIndex - 1
						}, (DataRow w) => (!dt.Columns.Contains(columnName)) ? "" : w[columnName], cell));
					}
				}
				if (isShowHeader)
				{
					// Header text is written on the original start row, converted to 0-based.
					sheet.SetValues(headerRowIndex - 1, startColumnIndex - 1, headers.ToArray());
				}
				List<DataRow> dataRows = (from w in dt.AsEnumerable()
				select w).ToList();
				// Caps the written rows so the last index stays within 65535; for example, a
				// header row of 10 and 70000 data rows keeps the first 65525 rows.
				if (headerRowIndex + dt.Rows.Count > 65535)
				{
					dataRows = (from w in dt.AsEnumerable()
					select w).Take(65535 - headerRowIndex).ToList();
				}
				TableFormatter<DataRow> tableFormatter = new TableFormatter<DataRow>(new Parameter
				{
					RowIndex = startRowIndex - 1
				}, dataRows, isTemplate, conditons.Count + startColumnIndex - 2, startColumnIndex - 1, view.Workbook, formatters.ToArray())
				{
					DateFormat = this.DateFormat
				};
				SheetAdapter adapter = new SheetAdapter(sheet);
				tableFormatter.Format(adapter);
			}
		}

		/// <summary>
		/// Writes every column of dt in its own order, using its column names as header text.
		/// </summary>
		public void DataTableToXls(DiaViewMainControl view, int sheetIndex, DataTable dt, bool isShowHeader, int startRowIndex, int startColumnIndex, bool isTemplate)
		{
			List<EmbeddedFormatter<DataRow>> formatters = new List<EmbeddedFormatter<DataRow>>();
			ISheet sheet = view.TabItems[sheetIndex].Sheet;
			int headerRowIndex = startRowIndex;
			if (isShowHeader)
			{
				startRowIndex++;
			}
			if (startRowIndex - 1 >= 0)
			{
				List<string> headers = new List<string>();
				for (int i = 0; i < dt.Columns.Count; i++)
				{
					headers.Add(dt.Columns[i].ColumnName);
				}
				// The header is written before the template cells are read, so with isShowHeader
				// the first data row is the row below the header.
				if (isShowHeader)
				{
					sheet.SetValues(headerRowIndex - 1, startColumnIndex - 1, headers.ToArray());
				}
				for (int j = 0; j < headers.Count; j++)
				{
					ICell cell = null;
					IRow row = sheet.GetRow(startRowIndex - 1);
					if (row != null)
					{
						cell = row.GetCell(j + startColumnIndex - 1);
					}
					string columnName = headers[j];
					// A column is treated as a date when the first row's value is a DateTime; this
					// check runs only when dt has at least one row.
					if (dt.Rows.Count > 0 && dt.Rows[0][columnName].GetType() == typeof(DateTime))
					{
						ICellStyle cellStyle = view.Workbook.CreateCellStyle();
						cellStyle.CloneStyleFrom(cell.CellStyle);
						IDataFormat dataFormat = view.Workbook.CreateDataFormat();
						cellStyle.DataFormat = dataFormat.GetFormat(this.DateFormat);
						cell.CellStyle = cellStyle;
					}
					formatters.Add(new CellFormatter<DataRow>(new Parameter
					{
						RowIndex = startRowIndex - 1,
						ColumnIndex = j + startColumnIndex - 1
					}, (DataRow w) => (!dt.Columns.Contains(columnName)) ? "" : w[columnName], cell));
				}
				List<DataRow> dataRows = (from w in dt.AsEnumerable()
				select w).ToList();
				// Same 65535 row cap as the overload above.
				if (headerRowIndex + dt.Rows.Count > 65535)
				{
					dataRows = (from w in dt.AsEnumerable()
					select w).Take(65535 - headerRowIndex).ToList();
				}
				TableFormatter<DataRow> tableFormatter = new TableFormatter<DataRow>(new Parameter
				{
					RowIndex = startRowIndex - 1
				}, dataRows, isTemplate, headers.Count + startColumnIndex - 2, startColumnIndex - 1, view.Workbook, formatters.ToArray())
				{
					DateFormat = this.DateFormat
				};
				SheetAdapter adapter = new SheetAdapter(sheet);
				tableFormatter.Format(adapter);
			}
		}

		/// <summary>
		/// Loads the template, fills the sheet named in the model from dt, places images into image
		/// cells, then saves to filePath. Nothing happens when the template file or the named sheet
		/// is missing.
		/// </summary>
		public void SaveToWorkSheet(string filePath, ModelObject model, DataTable dt, byte[][] imageBytes, string excelFilePath)
		{
			IWorkbook workbook = null;
			if (System.IO.File.Exists(excelFilePath))
			{
				using (FileStream fileStream = new FileStream(excelFilePath, FileMode.Open, FileAccess.Read))
				{
					workbook = WorkbookFactory.Create(fileStream);
				}
			}
			if (workbook != null)
			{
				this.workBook = workbook;
				this.cellStyleInstance = new CellStyleInstancecs(workbook);
				ISheet sheet = workbook.GetSheet(model.SheetName);
				if (sheet != null)
				{
					this.SetModelByTemplate(sheet, model, dt, this.workBook);
					// Images are placed after the data fill, and SetCellIsImage clears the text in
					// each image cell before drawing.
					this.SetCellIsImage(sheet, model.Cells, dt, imageBytes);
					if (filePath.ToLower().EndsWith(ConstStatic.Xlsx) || filePath.ToLower().EndsWith(ConstStatic.Xls))
					{
						if (filePath.ToLower().EndsWith(ConstStatic.Xlsx))
						{
							workbook = CommandHelper.ConvertXlsToXlsx(workbook, ExcelVersion.Excel2007);
						}
						FileStream outputStream = new FileStream(filePath, FileMode.Create);
						workbook.Write(outputStream);
						outputStream.Close();
					}
					else if (filePath.ToLower().EndsWith(ConstStatic.Pdf))
					{
						// Default last PDF column is ColumCount - 1; a PdfColumnCount other than
						// -1 replaces it.
						int pdfColumnIndex = model.ColumCount - 1;
						if (model.PdfColumnCount != -1)
						{
							pdfColumnIndex = model.PdfColumnCount;
						}
						SheetPdfExportExtension.ExportExcelToPdf(this.workBook, this.workBook.GetSheetAt(0), model.PdfSizeWidth, model.PdfSizeHeight, model.PdfSizeMargin, pdfColumnIndex, filePath, model.IsShowPdfBorder);
					}
				}
			}
		}

		/// <summary>
		/// Releases the style factory and drops the workbook reference.
		/// </summary>
		public void Dispose()
		{
			this.cellStyleInstance.Dispose();
			this.workBook = null;
		}

		/// <summary>
		/// Fills several sheets from a DataSet and saves as Excel. Tables are matched to models by
		/// position.
		/// </summary>
		public void SaveToWorkSheet(string filePath, List<ModelObject> models, DataSet ds, string excelFilePath)
		{
			IWorkbook workbook = null;
			if (System.IO.File.Exists(excelFilePath))
			{
				using (FileStream fileStream = new FileStream(excelFilePath, FileMode.Open, FileAccess.Read))
				{
					workbook = WorkbookFactory.Create(fileStream);
				}
			}
			if (workbook != null)
			{
				this.workBook = workbook;
				this.cellStyleInstance = new CellStyleInstancecs(workbook);
				int tableIndex = 0;
				foreach (ModelObject item in models)
				{
					ISheet sheet = workbook.GetSheet(item.SheetName);
					if (sheet != null)
					{
						this.SetModelByTemplate(sheet, item, ds.Tables[tableIndex], this.workBook);
					}
					// The index advances even when a sheet is missing, so each later model still
					// gets the table at its own position.
					tableIndex++;
				}
				// Only .xlsx triggers a conversion; any other path gets the workbook written in
				// its loaded format.
				if (filePath.ToLower().EndsWith(ConstStatic.Xlsx))
				{
					workbook = CommandHelper.ConvertXlsToXlsx(workbook, ExcelVersion.Excel2007);
				}
				FileStream outputStream = new FileStream(filePath, FileMode.Create);
				workbook.Write(outputStream);
				outputStream.Close();
			}
		}

		/// <summary>
		/// Fills the template sheets from ds without saving; the result is left in the stored
		/// workbook for the caller.
		/// </summary>
		public void SaveToWorkSheet(List<ModelObject> models, DataSet ds, string excelFilePath)
		{
			IWorkbook workbook = null;
			if (System.IO.File.Exists(excelFilePath))
			{
				using (FileStream fileStream = new FileStream(excelFilePath, FileMode.Open, FileAccess.Read))
				{
					workbook = WorkbookFactory.Create(fileStream);
				}
			}
			if (workbook != null)
			{
				this.workBook = workbook;
				this.cellStyleInstance = new CellStyleInstancecs(workbook);
				for (int i = 0; i < models.Count; i++)
				{
					ISheet sheet = workbook.GetSheet(models[i].SheetName);
					// Models beyond the number of tables, and models whose sheet is not found, are
					// skipped.
					if (sheet != null && i <= ds.Tables.Count - 1)
					{
						this.SetModelByTemplate(sheet, models[i], ds.Tables[i], this.workBook);
					}
				}
			}
		}

		public void DataTableToXls(DiaViewMainControl view, int sheetIndex, DataTable dt, bool isShowHeader, int startRowIndex, int startColumnIndex, List<string> conditons, List<string> types, List<string> columnNames, bool isTemplate)
		{
			List<EmbeddedFormatter<DataRow>> formatters = new List<EmbeddedFormatter<DataRow>>();
			ISheet sheet = view.TabItems[sheetIndex].Sheet;
			int headerRowIndex = startRowIndex;
			if (isShowHeader)
			{
				startRowIndex++;
			}
			if (startRowIndex - 1 >= 0)
			{
				if (isShowHeader)
				{
					sheet.SetValues(headerRowIndex - 1, startColumnIndex - 1, columnNames.ToArray());
				}
				for (int i = 0; i < conditons.Count; i++)
				{
					ICell cell = null;
					IRow row = sheet.GetRow(startRowIndex - 1);
					if (row != null)
					{
						cell = row.GetCell(i + startColumnIndex - 1);
					}
					string columnName = conditons[i];
					if (types[i].ToLower() == ConstStatic.TimeColumn.ToLower() || types[i] == ConstStatic.TimeType || types[i].ToLower() == ConstStatic.TimeColumn.ToLower())
					{
						columnName = ConstStatic.TimeColumn;
					}
					if (dt.Columns.Contains(columnName))
					{
						formatters.Add(new CellFormatter<DataRow>(new Parameter
						{
							RowIndex = startRowIndex - 1,
							ColumnIndex = i + startColumnIndex - 1
						}, (DataRow w) => (!dt.Columns.Contains(columnName)) ? "" : w[columnName], cell));
					}
				}
				List<DataRow> dataRows = (from w in dt.AsEnumerable()
				select w).ToList();
				if (headerRowIndex + dt.Rows.Count > 65535)
				{
					dataRows = (from w in dt.AsEnumerable()
					select w).Take(65535 - headerRowIndex).ToList();
				}
				TableFormatter<DataRow> tableFormatter = new TableFormatter<DataRow>(new Parameter
				{
					RowIndex = startRowIndex - 1
				}, dataRows, isTemplate, conditons.Count + startColumnIndex - 2, startColumnIndex - 1, view.Workbook, formatters.ToArray())
				{
					DateFormat = this.DateFormat
				};
				SheetAdapter adapter = new SheetAdapter(sheet);
				tableFormatter.Format(adapter);
			}
		}

		/// <summary>
		/// Fills template rows from dt. Model rows FirstDataIndex through 49 are visited, and each
		/// row whose cells hold "=" or "#" field functions becomes one TableFormatter run that
		/// writes dt's rows downward from that row.
		/// </summary>
		private void SetModelByTemplate(ISheet sheet, ModelObject model, DataTable dt, IWorkbook book, bool _isReportTemplate = true)
		{
			if (dt != null && dt.Rows.Count != 0)
			{
				SheetAdapter sheetAdapter = new SheetAdapter(sheet);
				// This counter starts at sheet row 1 on every visit, whatever FirstDataIndex is:
				// with FirstDataIndex 3, i = 3 scans row 1, i = 4 scans row 2, and so on.
				int templateRowIndex = 1;
				for (int i = model.FirstDataIndex; i < 50; i++)
				{
					IRow row = sheet.GetRow(templateRowIndex++);
					if (row != null)
					{
						// Scans columns 1 to 19 of that row and stops at the first missing, empty,
						// "-", blank, formula or boolean cell.
						for (int j = 1; j < 20; j++)
						{
							ICell cell = row.GetCell(j);
							if (cell == null)
							{
								break;
							}
							if (cell.CellType != CellType.Numeric)
							{
								if ((cell.CellType == CellType.String && (cell.StringCellValue == string.Empty || cell.StringCellValue == "-")) || cell.CellType == CellType.Blank || cell.CellType == CellType.Formula || cell.CellType == CellType.Boolean)
								{
									break;
								}
								double result;
								// Text that parses as a number is stored as a number, so "12.5"
								// typed as text becomes numeric 12.5.
								if (double.TryParse(cell.StringCellValue, out result))
								{
									cell.SetCellValue(result);
								}
							}
						}
					}
					// Picks the model cells that sit on row i; a row without any is skipped.
					List<CellInfo> rowCells = model.Cells.FindAll((CellInfo wde) => wde.RowIndex == i);
					if (rowCells.Count == 0)
					{
						continue;
					}
					List<EmbeddedFormatter<DataRow>> formatters = new List<EmbeddedFormatter<DataRow>>();
					foreach (CellInfo item in rowCells)
					{
						// Only values that begin with "=" or "#" are field functions; Substring(1)
						// removes that marker before the engine parses them.
						if (string.IsNullOrEmpty(item.Value) || (!item.Value.StartsWith("=") && !item.Value.StartsWith("#")))
						{
							continue;
						}
						string cinfo = HistoryFunctionEngine.GetInstance().GetField(item.Value.Substring(1));
						string fieldType = HistoryFunctionEngine.GetInstance().GetFieldType(item.Value.Substring(1));
						ICell targetCell = null;
						IRow targetRow = sheet.GetRow(i - 1);
						if (targetRow != null)
						{
							targetCell = targetRow.GetCell(item.ColumnIndex - 1);
						}
						// Resource lookup for the fallback time column name; it is used when dt
						// has no ConstStatic.TimeColumn.
						string keyName = GetResource("IOC_BB_HistoryTime");
						// Functions the history engine does not recognise get no formatter.
						if (!HistoryFunctionEngine.GetInstance().IsContainFunc(item.Value.Substring(1)))
						{
							continue;
						}
						if (fieldType.ToLower() == ConstStatic.TimeColumn.ToLower())
						{
							if (targetCell == null)
							{
								targetCell = (targetRow ?? sheet.CreateRow(i - 1)).CreateCell(item.ColumnIndex - 1);
							}
							ICellStyle cellStyle = targetCell.CellStyle;
							// Adds a date style only when the cell's current number format is not
							// already a date-time one, so a date format set in the template stays.
							if (IOC.BB.CellDataFormat.CellDataFormatter.GetDataFormatType(cellStyle.GetDataFormatString()) != IOC.BB.Model.MenuConfig.CellFormatEnum.DateTimeType)
							{
								ICellStyle dateStyle = book.CreateCellStyle();
								dateStyle.CloneStyleFrom(cellStyle);
								IDataFormat dataFormat = book.CreateDataFormat();
								dateStyle.DataFormat = dataFormat.GetFormat(this.DateFormat);
								targetCell.CellStyle = dateStyle;
							}
							// The value comes from the time column, else from the localized
							// column, else from the current time, and is always converted to
							// DateTime.
							formatters.Add(new CellFormatter<DataRow>(new Parameter
							{
								RowIndex = i - 1,
								ColumnIndex = item.ColumnIndex - 1
							}, (DataRow w) => Convert.ToDateTime(dt.Columns.Contains(ConstStatic.TimeColumn) ? w[ConstStatic.TimeColumn] : ((keyName != null && dt.Columns.Contains(keyName)) ? w[keyName] : DateTime.Now)), targetCell));
						}
						else
						{
							// For a field written as "prefix:name" only the part after the first
							// colon is used as the column name.
							if (cinfo.Contains(":"))
							{
								cinfo = cinfo.Split(':')[1];
							}
							if (dt.Columns.Contains(cinfo))
							{
								formatters.Add(new CellFormatter<DataRow>(new Parameter
								{
									RowIndex = i - 1,
									ColumnIndex = item.ColumnIndex - 1
								}, (DataRow w) => (!dt.Columns.Contains(cinfo)) ? "" : w[cinfo], targetCell));
							}
						}
					}
					List<DataRow> dataRows = (from w in dt.AsEnumerable()
					select w).ToList();
					// Row cap relative to row i: with i = 100 and 70000 rows, 65435 rows are
					// taken.
					if (i + dt.Rows.Count > 65535)
					{
						dataRows = (from w in dt.AsEnumerable()
						select w).Take(65535 - i).ToList();
					}
					// The formatter's column span runs from the leftmost to the rightmost model
					// cell of that row, converted to 0-based.
					new TableFormatter<DataRow>(new Parameter
					{
						RowIndex = i - 1
					}, dataRows, _isReportTemplate, rowCells.Max((CellInfo w) => w.ColumnIndex) - 1, rowCells.Min((CellInfo w) => w.ColumnIndex) - 1, book, formatters.ToArray())
					{
						DateFormat = this.DateFormat
					}.Format(sheetAdapter);
				}
			}
		}

		/// <summary>
		/// Assigns the images in order to cells whose function's object field is "Image"; the first
		/// such cell gets imageBytes[0], the next imageBytes[1], and so on, until the array runs
		/// out.
		/// </summary>
		private void SetCellIsImage(ISheet sheet, List<CellInfo> cells, DataTable dt, byte[][] imageBytes)
		{
			if (cells != null && cells.Count != 0 && imageBytes != null && imageBytes.Length != 0)
			{
				int imageIndex = 0;
				foreach (CellInfo cell in cells)
				{
					if (cell == null)
					{
						continue;
					}
					string cellValue = cell.Value;
					if (!string.IsNullOrEmpty(cellValue) && cellValue.Length >= 1)
					{
						string objectField = RTVFunctionEngine.GetInstance().GetObjectField(cellValue.Substring(1));
						if (!(objectField != "Image") && imageIndex <= imageBytes.Length - 1)
						{
							// The cell's text is cleared even when no picture is drawn for it.
							this.ClearContentForCell(cell, sheet);
							// Only the top-left cell of a range gets the picture; other cells of
							// the range still use up an image slot.
							if (cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
							{
								this.SetImageForCell(imageBytes[imageIndex], sheet, cell);
							}
							imageIndex++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the picture over the cell's range, from Left/Top down to Right/Bottom. Anchor end
		/// indices are not decremented, so the picture covers the whole last row and column.
		/// </summary>
		private void SetImageForCell(byte[] imageBytes, ISheet sheet, CellInfo cellInfo)
		{
			if (cellInfo != null)
			{
				if (sheet != null)
				{
					if (imageBytes != null)
					{
						if (imageBytes.Length != 0)
						{
							if (sheet is HSSFSheet)
							{
								HSSFPatriarch hSSFPatriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
								// HSSF anchor with a 50-unit offset from the top-left corner and
								// no offset at the far corner.
								HSSFClientAnchor hSSFClientAnchor = new HSSFClientAnchor(50, 50, 0, 0, cellInfo.Left - 1, cellInfo.Top - 1, cellInfo.Right, cellInfo.Bottom);
								hSSFClientAnchor.AnchorType = AnchorType.MoveAndResize;
								HSSFPicture hSSFPicture = (HSSFPicture)hSSFPatriarch.CreatePicture(hSSFClientAnchor, this.LoadImage(imageBytes, this.workBook));
								hSSFPicture.LineStyle = LineStyle.DashDotGel;
							}
							else
							{
								IDrawing iDrawing = sheet.CreateDrawingPatriarch();
								// XSSF anchor inset by 5 pixels on every side, converted to EMUs.
								XSSFClientAnchor xSSFClientAnchor = new XSSFClientAnchor
								{
									Dx1 = XSSFShape.EMU_PER_PIXEL * 5,
									Dy1 = XSSFShape.EMU_PER_PIXEL * 5,
									Dx2 = -XSSFShape.EMU_PER_PIXEL * 5,
									Dy2 = -XSSFShape.EMU_PER_PIXEL * 5,
									Row1 = cellInfo.Top - 1,
									Col1 = cellInfo.Left - 1,
									Row2 = cellInfo.Bottom,
									Col2 = cellInfo.Right
								};
								xSSFClientAnchor.AnchorType = AnchorType.MoveAndResize;
								XSSFPicture xSSFPicture = (XSSFPicture)iDrawing.CreatePicture(xSSFClientAnchor, this.LoadImage(imageBytes, this.workBook));
								xSSFPicture.LineStyle = LineStyle.DashDotGel;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Makes sure the cell exists and sets it to an empty string.
		/// </summary>
		private void ClearContentForCell(CellInfo cellInfo, ISheet sheet)
		{
			if (cellInfo != null)
			{
				if (sheet != null)
				{
					IRow row = sheet.GetRow(cellInfo.RowIndex - 1);
					if (row == null)
					{
						row = sheet.CreateRow(cellInfo.RowIndex - 1);
					}
					ICell cell = row.GetCell(cellInfo.ColumnIndex - 1);
					if (cell == null)
					{
						cell = row.CreateCell(cellInfo.ColumnIndex - 1);
					}
					cell.SetCellValue("");
				}
			}
		}

		/// <summary>
		/// Writes each model cell into the sheet: images for image cells, typed values for the
		/// rest, with no style changes. Rows and cells are created when missing.
		/// </summary>
		private void SetNewCellInfo(ISheet workSheet, IWorkbook book, ModelObject smodel)
		{
			if (workSheet != null && smodel != null)
			{
				// An exception from any cell stops the loop without being reported, so later cells
				// are not written.
				try
				{
					foreach (CellInfo cell in smodel.Cells)
					{
						string value = cell.Value;
						IRow row = workSheet.GetRow(cell.RowIndex - 1);
						if (row == null)
						{
							row = workSheet.CreateRow(cell.RowIndex - 1);
						}
						ICell targetCell = row.GetCell(cell.ColumnIndex - 1);
						if (targetCell == null)
						{
							targetCell = row.CreateCell(cell.ColumnIndex - 1);
						}
						if (cell.IsImage)
						{
							this.SetImageForCell(cell.ImageBinary, workSheet, cell);
						}
						else
						{
							this.SetCellValue(targetCell, value);
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Writes, styles and merges every model cell. As in SetNewCellInfo, the first error stops
		/// the loop silently.
		/// </summary>
		private void SetCellInfo(ISheet sheet, ModelObject smodel)
		{
			if (sheet != null)
			{
				if (smodel != null)
				{
					try
					{
						foreach (CellInfo cell in smodel.Cells)
						{
							this.SetReplaceSingleCell(sheet, cell);
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Sets sheet row i from RowHeight[i + 1], so the height list is 1-based and entry 0 is
		/// never read. Rows without an entry keep their height.
		/// </summary>
		private void CopyRowHeightToSheet(ModelObject smodel, ISheet workSheet)
		{
			if (smodel == null)
			{
				throw new ArgumentNullException("grid");
			}
			if (workSheet == null)
			{
				throw new ArgumentNullException("sheet");
			}
			for (int i = 0; i < smodel.RowCount; i++)
			{
				if (i + 1 < smodel.RowHeight.Count)
				{
					(workSheet.GetRow(i) ?? workSheet.CreateRow(i)).HeightInPoints = (float)smodel.RowHeight[i + 1].Height;
				}
			}
		}

		/// <summary>
		/// Turns pixel widths into Excel character widths in units of 1/256 of a character; the
		/// width list is also read from index 1.
		/// </summary>
		private void CopyColumnWidthToSheet(ModelObject smodel, ISheet workSheet)
		{
			if (smodel == null)
			{
				throw new ArgumentNullException("grid");
			}
			if (workSheet == null)
			{
				throw new ArgumentNullException("sheet");
			}
			for (int i = 0; i < smodel.ColumCount; i++)
			{
				if (i + 1 < smodel.ColumnWidth.Count)
				{
					// For 75 pixels: (75 - 5) / 7 * 100 = 1000, rounded to 10.00 characters.
					double width = (smodel.ColumnWidth[i + 1].Width - 5.0) / 7.0 * 100.0;
					width = (Math.Truncate(width + 0.5) / 100.0);
					if (width > 255.0)
					{
						width = 255.0;
					}
					// The int cast applies before the multiply, so 10.71 characters becomes 10 *
					// 256 = 2560.
					workSheet.SetColumnWidth(i, (int)width * 256);
				}
			}
		}

		/// <summary>
		/// Adds the bytes to the workbook as a JPEG picture and returns the index that picture
		/// anchors use.
		/// </summary>
		private int LoadImage(byte[] bytes, IWorkbook wb)
		{
			return wb.AddPicture(bytes, PictureType.JPEG);
		}

		/// <summary>
		/// Writes one model cell: field functions are resolved through the history engine with the
		/// cell's DtIndex, and other values are written as they are. Style is applied before the
		/// value or image.
		/// </summary>
		private void SetReplaceSingleCell(ISheet workSheet, CellInfo cellInfo)
		{
			string value = cellInfo.Value;
			string cellValue = null;
			IRow row = workSheet.GetRow(cellInfo.RowIndex - 1);
			if (row == null)
			{
				row = workSheet.CreateRow(cellInfo.RowIndex - 1);
			}
			ICell cell = row.GetCell(cellInfo.ColumnIndex - 1);
			if (cell == null)
			{
				cell = row.CreateCell(cellInfo.ColumnIndex - 1);
			}
			// Values with "GetDataAccess" are not parsed and end up written as null, which
			// SetCellValue treats as empty.
			if (!string.IsNullOrEmpty(value) && (value.StartsWith("=") || value.StartsWith("#")) && !value.Contains("GetDataAccess"))
			{
				cellValue = HistoryFunctionEngine.GetInstance().ParseDtFunction(0, cellInfo.DtIndex, value.Substring(1));
				if (cellInfo.IsCommonFunc && cellValue != null)
				{
					// For common functions the parsed text, trimmed and without its first
					// character, becomes the cell formula.
					cell.CellFormula = cellValue.ToString().Trim().Substring(1);
				}
			}
			else
			{
				cellValue = cellInfo.Value;
			}
			this.SetCellStyle(cellInfo, workSheet, cell);
			if (cellInfo.IsImage)
			{
				this.SetImageForCell(cellInfo.ImageBinary, workSheet, cellInfo);
				return;
			}
			this.SetCellValue(cell, cellValue);
		}

		/// <summary>
		/// Builds one style from the model cell's font, alignment, fill and borders, and applies it
		/// to the cell or to its whole merged range.
		/// </summary>
		private void SetCellStyle(CellInfo cellInfo, ISheet workSheet, ICell cell)
		{
			GridModelExport gridModelExport = new GridModelExport();
			CellStyleClone cellStyleClone = new CellStyleClone();
			if (cellInfo.Cell != null && cellInfo.Cell.Font != null)
			{
				// Bold means the stored weight equals the WPF Bold weight, 700.
				bool isBold = cellInfo.Cell.Font.Boldweight == FontWeights.Bold.ToOpenTypeWeight();
				bool isItalic = cellInfo.Cell.Font.IsItalic;
				byte underline = cellInfo.Cell.Font.Underline;
				short fontHeight = cellInfo.Cell.Font.FontHeight;
				string fontName = cellInfo.Cell.Font.FontName;
				SolidColorBrush solidColorBrush = new SolidColorBrush(Color.FromArgb((byte)255, cellInfo.Cell.Font.FontColorR, cellInfo.Cell.Font.FontColorG, cellInfo.Cell.Font.FontColorB));
				short color = gridModelExport.GetXLColour(solidColorBrush.Color, workSheet);
				FontClone fontClone = new FontClone
				{
					IsBold = isBold,
					IsItalic = isItalic,
					Underline = (FontUnderlineType)underline,
					FontHeightInPoints = fontHeight,
					Color = color,
					FontName = fontName
				};
				IFont font = this.cellStyleInstance.CreateFont(fontClone);
				// Any horizontal alignment other than Center or Left becomes Right, and any
				// vertical alignment other than Center or Top becomes Bottom.
				if (cellInfo.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
				{
					cellStyleClone.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
				}
				else if (cellInfo.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
				{
					cellStyleClone.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
				}
				else
				{
					cellStyleClone.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
				}
				if (cellInfo.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Center)
				{
					cellStyleClone.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
				}
				else if (cellInfo.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Top)
				{
					cellStyleClone.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Top;
				}
				else
				{
					cellStyleClone.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Bottom;
				}
				cellStyleClone.Font = font;
			}
			if (cellInfo.Cell != null && cellInfo.Cell.IsFill)
			{
				SolidColorBrush fillBrush = new SolidColorBrush(Color.FromArgb((byte)255, cellInfo.Cell.ForegroundColorR, cellInfo.Cell.ForegroundColorG, cellInfo.Cell.ForegroundColorB));
				// Foreground and background get the same palette colour with a solid pattern, so
				// the fill shows as one colour.
				cellStyleClone.FillForegroundColor = gridModelExport.GetXLColour(fillBrush.Color, workSheet);
				cellStyleClone.FillPattern = FillPattern.SolidForeground;
				cellStyleClone.FillBackgroundColor = gridModelExport.GetXLColour(fillBrush.Color, workSheet);
			}
			if (cellInfo.Cell != null)
			{
				// A nonzero border type becomes a thick border for THICK and a thin border for
				// every other type.
				if (cellInfo.Cell.BottomBorder != 0)
				{
					cellStyleClone.BorderBottom = ((cellInfo.Cell.BottomBorder != SCellBorderType.THICK) ? BorderStyle.Thin : BorderStyle.Thick);
				}
				if (cellInfo.Cell.TopBorder != 0)
				{
					cellStyleClone.BorderTop = ((cellInfo.Cell.TopBorder != SCellBorderType.THICK) ? BorderStyle.Thin : BorderStyle.Thick);
				}
				if (cellInfo.Cell.LeftBorder != 0)
				{
					cellStyleClone.BorderLeft = ((cellInfo.Cell.LeftBorder != SCellBorderType.THICK) ? BorderStyle.Thin : BorderStyle.Thick);
				}
				if (cellInfo.Cell.RightBorder != 0)
				{
					cellStyleClone.BorderRight = ((cellInfo.Cell.RightBorder != SCellBorderType.THICK) ? BorderStyle.Thin : BorderStyle.Thick);
				}
			}
			ICellStyle cellStyle = this.cellStyleInstance.CreateCellStyle(cellStyleClone);
			// The merged region is added only when this cell is the range's top-left corner, so
			// each range is merged once.
			if (cellInfo.IsMerge && cellInfo.Top - 1 == cell.RowIndex && cellInfo.Left - 1 == cell.ColumnIndex)
			{
				CellRangeAddress region = new CellRangeAddress(cellInfo.Top - 1, cellInfo.Bottom - 1, cellInfo.Left - 1, cellInfo.Right - 1);
				workSheet.AddMergedRegion(region);
				for (int i = cellInfo.Top; i <= cellInfo.Bottom; i++)
				{
					// Rows in the range that do not exist yet are skipped, so their cells do not
					// get the style.
					IRow row = workSheet.GetRow(i - 1);
					if (row == null)
					{
						continue;
					}
					for (int j = cellInfo.Left; j <= cellInfo.Right; j++)
					{
						ICell mergedCell = row.GetCell(j - 1);
						if (mergedCell == null)
						{
							mergedCell = row.CreateCell(j - 1);
						}
						mergedCell.CellStyle = cellStyle;
					}
				}
			}
			else
			{
				cell.CellStyle = cellStyle;
			}
		}

		/// <summary>
		/// Stores the text in the first type it parses as, in this order: int, double, bool, date,
		/// text. "42" becomes 42.0, "3.5" becomes 3.5, "true" becomes a boolean, and null or empty
		/// writes nothing.
		/// </summary>
		private void SetCellValue(ICell cell, string value)
		{
			string text = value;
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			int intValue;
			if (int.TryParse(text, out intValue))
			{
				cell.SetCellValue((double)intValue);
				return;
			}
			double doubleValue;
			if (double.TryParse(text, out doubleValue))
			{
				cell.SetCellValue(doubleValue);
				return;
			}
			bool boolValue;
			if (bool.TryParse(text, out boolValue))
			{
				cell.SetCellValue(boolValue);
				return;
			}
			DateTime dateValue;
			if (DateTime.TryParse(text, out dateValue))
			{
				// Dates are stored as text formatted with the cell's own number format, not as
				// date serials.
				cell.SetCellValue(IOC.BB.CellDataFormat.CellDataFormatter.Format(dateValue, cell.CellStyle.GetDataFormatString()));
			}
			else
			{
				cell.SetCellValue(text);
			}
		}

		/// <summary>
		/// Like SetReplaceSingleCell, but text is written without any function parsing, and common
		/// functions use the text itself as the formula.
		/// </summary>
		private void SetSingleCell(ISheet workSheet, CellInfo cellInfo, string value1 = "")
		{
			string text = string.IsNullOrEmpty(value1) ? cellInfo.Value : value1;
			IRow row = workSheet.GetRow(cellInfo.RowIndex - 1);
			if (row == null)
			{
				row = workSheet.CreateRow(cellInfo.RowIndex - 1);
			}
			ICell cell = row.GetCell(cellInfo.ColumnIndex - 1);
			if (cell == null)
			{
				cell = row.CreateCell(cellInfo.ColumnIndex - 1);
			}
			if (cellInfo.IsCommonFunc)
			{
				// Trims the text and drops its first character to get the formula; the typed value
				// is still written afterwards.
				cell.CellFormula = text.Trim().Substring(1);
			}
			this.SetCellStyle(cellInfo, workSheet, cell);
			if (cellInfo.IsImage)
			{
				this.SetImageForCell(cellInfo.ImageBinary, workSheet, cellInfo);
				return;
			}
			this.SetCellValue(cell, text);
		}

		/// <summary>
		/// Looks the key up in the application resources first and falls back to the assembly's
		/// resource manager.
		/// </summary>
		internal string GetResource(string keyName)
		{
			if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
			{
				return Application.Current.Resources[keyName].ToString();
			}
			return Resource.ResourceManager.GetString(keyName);
		}
	}
}
