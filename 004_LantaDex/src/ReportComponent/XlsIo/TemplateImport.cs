/*
 * Loads report templates into the designer's spreadsheet grid by reading the serialized template
 * config, making sure a sibling .xls workbook exists, and then building one GridModel per sheet
 * model. If the workbook file is missing, UpgradeOldToNew first builds it from each sheet model's
 * serialized grid string or cell list and writes it to disk. The open methods then read the
 * workbook with NPOI into view.Workbook. They copy counts, header visibility, frozen panes and
 * protection from each sheet model into a fresh grid, and ImportExcelToGrid fills in the sheet
 * content. The Smodels field holds the sheet models of the last open and ends up in
 * view.ModelObject. UpgradeCellContent rewrites formula cells that use history or real-time
 * functions into '#'-prefixed text and records them as cell info.
 */
#region namespace

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using FontFamily = System.Windows.Media.FontFamily;
using LantaDex.HMI.Core.Common;

using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.Interfaces;
using DIAView.Common.Helpers;
using LantaDex.IOC.BB.Model;
#endregion

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Turns a template path plus its .xls workbook into grid models and view state; the private
    /// helpers copy row heights, column widths, images, merges and styles from serialized CellInfo
    /// records into a GridModel.
    /// </summary>
    internal class TemplateImport
    {
        /// <summary>
        /// Sheet models of the template opened most recently; each OpenReportTemplate overload
        /// replaces it, and the single-sheet overload narrows it to a one-element list before
        /// handing it to the view.
        /// </summary>
        public List<ModelObject> Smodels = new List<ModelObject>();

        #region for new template

        /// <summary>
        /// Opens every sheet of a template into view.Workbook and builds a grid per sheet, but
        /// collects the grids nowhere; unlike the overload that fills a list, it applies PDF margin
        /// and size unconditionally and skips the design-time cell locking.
        /// </summary>
        public void OpenReportTemplate(DiaViewMainControl view, string path)
        {
			ReportTemplate reportTemplate = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
			// The loop below walks this list, so the deserialized template must carry a non-null
			// SheetModelObjects.
			Smodels = reportTemplate.SheetModelObjects;
			string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            // The workbook sits next to the template with the same base name; for a template named
            // Daily in folder D this is D\Daily followed by ConstStatic.Xls.
            string newExcelFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), fileName + ConstStatic.Xls);
            // The workbook is generated only when absent, so an existing .xls is reused as is on
            // every later open.
            if (!System.IO.File.Exists(newExcelFile))
            {
                UpgradeOldToNew(Smodels, new HSSFWorkbook(), path, newExcelFile);
            }

            // Opened read-only and parsed completely inside the using block, so the file handle is
            // released before any grid work starts.
            using (FileStream stream = new FileStream(newExcelFile, FileMode.Open, FileAccess.Read))
            {
                view.Workbook = WorkbookFactory.Create(stream);
            }

            foreach (ModelObject smodel in Smodels)
            {
                GridModel model = new GridModel();
                // InitModel runs before the sizes are set, so the counts and hidden flags below
                // are not overwritten by its defaults.
                ImportExcelToGrid.InitModel(model);
                model.RowHeights.LineCount = smodel.RowCount;
                model.RowHeights.SetHidden(0, 0, smodel.IsShowRCHeader);

                model.ColumnWidths.LineCount = smodel.ColumCount;

                model.ColumnWidths.SetHidden(0, 0, smodel.IsShowRCHeader);
                model.SheetName = smodel.SheetName;
                model.PdfMargin = smodel.PdfSizeMargin;
                model.PdfSize = new System.Drawing.SizeF(smodel.PdfSizeWidth, smodel.PdfSizeHeight);
                // Frozen counts are copied only when positive, so zero leaves the model's default
                // of no frozen lines.
                if (smodel.FrozeRows > 0) model.FrozenRows = smodel.FrozeRows;
                if (smodel.FrozeColumns > 0) model.FrozenColumns = smodel.FrozeColumns;
                // A protected sheet makes the whole table read-only in the grid.
                model.TableStyle.ReadOnly = smodel.IsProtectSheet;
                // The sheet is looked up by name, so the sheet model's SheetName has to match a
                // sheet in the workbook.
                ImportExcelToGrid.ImportBaseToGrid(model, view.Workbook.GetSheet(smodel.SheetName));
            }
            // The view gets the shared list only after every sheet is imported.
            view.ModelObject = Smodels;
            view.Config = reportTemplate;
        }

        /// <summary>
        /// Builds and saves the .xls workbook from sheet models in list order, one new sheet per
        /// model named after it. A model with a stored grid string is deserialized and then patched
        /// with sizes, images and merge values. A model without one is rebuilt from its CellInfo
        /// list. The running index i is passed to the exporter as the sheet position.
        /// </summary>
        public void UpgradeOldToNew(List<ModelObject> smodels, IWorkbook workbook, string path, string newExcelFile)
        {
            int i = 0;
            foreach (ModelObject smodel in smodels)
            {
                GridModel model = null;
                if (!string.IsNullOrEmpty(smodel.GridModel))
                {
                    // Row and column counts, header hiding, line sizes, images and merge values
                    // from the sheet model are reapplied on top of whatever the deserialized grid
                    // carried.
                    model = SerializationUnit.DeserializeFromStringModel(smodel.GridModel);

                    model.RowHeights.LineCount = smodel.RowCount;
                    model.RowHeights.SetHidden(0, 0, smodel.IsShowRCHeader);

                    model.ColumnWidths.LineCount = smodel.ColumCount;
                    model.ColumnWidths.SetHidden(0, 0, smodel.IsShowRCHeader);
                    SetModelRowHeight(model, smodel);
                    SetModelColumnWidth(model, smodel);
                    SetCellImage(model, smodel);
                    // Only the top-left cell of each merge gets its value, because the grid shows
                    // a merged block through that cell.
                    SetMergeCellValue(model, smodel);
                }
                else
                {
                    // Without a stored grid string, the grid is rebuilt cell by cell from the
                    // CellInfo records, and SetCellInfo applies style, merges, wrap and values.
                    model = new GridModel();
                    model.RowHeights.LineCount = smodel.RowCount;
                    model.RowHeights.SetHidden(0, 0, smodel.IsShowRCHeader);

                    model.ColumnWidths.LineCount = smodel.ColumCount;
                    model.ColumnWidths.SetHidden(0, 0, smodel.IsShowRCHeader);
                    model.SheetName = smodel.SheetName;
                    SetModelRowHeight(model, smodel);
                    SetModelColumnWidth(model, smodel);

                    SetCellInfo(model, smodel);
                    SetCellImage(model, smodel);
                    // Here InitModel runs after the cell data is applied; the frozen counts follow
                    // it, and only positive values are copied.
                    ImportExcelToGrid.InitModel(model);
                    if (smodel.FrozeRows > 0) model.FrozenRows = smodel.FrozeRows;
                    if (smodel.FrozeColumns > 0) model.FrozenColumns = smodel.FrozeColumns;
                }

                // Clearing the stored grid string changes the caller's sheet models, which are the
                // same objects as Smodels, so the saved workbook becomes their only grid content.
                smodel.GridModel = "";
                // A new exporter is made per sheet around the same workbook, so all sheets land in
                // one file.
                GridModelExport ge = new GridModelExport(workbook);
                ge.ExportToExcel(model, GridRangeInfo.Table(), workbook.CreateSheet(smodel.SheetName), i);
                i++;
            }
            // FileMode.Create truncates an existing file, so a rerun overwrites the previous
            // workbook.
            FileStream fsWrite = new FileStream(newExcelFile, FileMode.Create);
            // The MD5 code is added to the workbook before it is written, so it is part of the
            // saved file.
            ImportExportExcelNew.AddMD5Code(workbook);
            workbook.Write(fsWrite);
            fsWrite.Close();
        }

        /// <summary>
        /// Pairs workbook sheets with sheet models by index and skips sheets without a matching
        /// model. For each matched model it clears the stored grid string and the whole cell list,
        /// then rebuilds cell info only for cells whose text starts with '=' or '#'. Formulas that
        /// use history or real-time functions are also rewritten in the workbook as '#' text.
        /// </summary>
        public void UpgradeCellContent(IWorkbook workbook, List<ModelObject> smodels)
        {
            int sheetCount = workbook.NumberOfSheets;
            for (int i = 0; i < sheetCount; i++)
            {
                ISheet itSheet = workbook.GetSheetAt(i);
                if (itSheet == null)
                    continue;
                // With 3 sheets and 2 models, sheet index 2 is skipped and left untouched.
                if (i > smodels.Count - 1)
                    continue;

                ModelObject smodel = smodels[i];
                smodel.GridModel = "";
                // Every previous CellInfo is dropped, so after this loop the model holds only the
                // dynamic cells found below.
                smodel.Cells.Clear();
                foreach (IRow row in itSheet)
                {
                    foreach (ICell cell in row.Cells)
                    {
                        // Numeric, boolean, blank and error cells can never hold a function
                        // marker, so they are skipped.
                        if (cell.CellType != CellType.String && cell.CellType != CellType.Formula)
                            continue;
                        string cellValue = "";
                        if (cell.CellType == CellType.String)
                            cellValue = cell.StringCellValue;
                        else if (cell.CellType == CellType.Formula)
                            cellValue = "=" + cell.CellFormula;
                        if (string.IsNullOrEmpty(cellValue))
                            continue;
                        // Only text that starts with '=' or '#' can hold a report function; other
                        // text cells stay out of the cell list.
                        if (!cellValue.StartsWith("=") && !cellValue.StartsWith("#"))
                            continue;

                        // Substring(1) strips the marker: a formula cell holding SUM(A1) becomes
                        // "=SUM(A1)" and the engines check "SUM(A1)".
                        bool hasHistoryFunc = HistoryFunctionEngine.GetInstance().IsContainFunc(cellValue.Substring(1));
                        bool hasRealTimeFunc = RTVFunctionEngine.GetInstance().IsContainFuncs(cellValue.Substring(1));
                        if (hasHistoryFunc || hasRealTimeFunc)
                        {
                            // NPOI indices are 0-based and CellInfo positions are 1-based, so a
                            // cell at NPOI row 4, column 2 is recorded at (5, 3) with the '='
                            // swapped for '#'.
                            TemplateExport.SetStyleToCellInfo(workbook, itSheet, cell, smodel, cell.RowIndex + 1, cell.ColumnIndex + 1, "#" + cellValue.Substring(1));
                            if (hasHistoryFunc)
                                smodel.FirstDataIndex = cell.RowIndex + 1;
                            // Storing the function as '#' text keeps Excel from evaluating it as a
                            // formula while the marker still identifies it.
                            cell.SetCellType(CellType.String);
                            cell.SetCellValue("#" + cellValue.Substring(1));
                        }
                        else if (cellValue.StartsWith("#"))
                        {
                            // Text that already starts with '#' is recorded with its style but
                            // left unchanged in the sheet.
                            TemplateExport.SetStyleToCellInfo(workbook, itSheet, cell, smodel, cell.RowIndex + 1, cell.ColumnIndex + 1, cellValue);
                        }
                    }
                }
            }
        }

        #endregion

        #region for old template

        /// <summary>
        /// Opens a single sheet of a template. It returns without changes when there are no sheet
        /// models or the index is past the end. The chosen sheet is copied into its own workbook,
        /// so view.Workbook and the config hold just that sheet, and the finished grid is added to
        /// gms.
        /// </summary>
        public void OpenReportTemplate(DiaViewMainControl view, int sheetIndex, string path, List<GridModel> gms)
        {
            ReportTemplate reportTemplate = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
            List<ModelObject> sModelObjects = reportTemplate.SheetModelObjects;

            if (sModelObjects == null || sModelObjects.Count == 0 || sheetIndex > sModelObjects.Count - 1)
                return;

            string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            ModelObject smodel = sModelObjects[sheetIndex];
            // Smodels is narrowed to the chosen sheet, and the template config is given the same
            // one-item list further down.
            Smodels = new List<ModelObject>();
            Smodels.Add(smodel);
            string newExcelFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), fileName + ConstStatic.Xls);
            if (!System.IO.File.Exists(newExcelFile))
            {
                // Only the selected model is upgraded here, so a workbook created by this call
                // contains a single sheet.
                UpgradeOldToNew(Smodels, new HSSFWorkbook(), path, newExcelFile);
            }

            using (FileStream stream = new FileStream(newExcelFile, FileMode.Open, FileAccess.Read))
            {
                IWorkbook workbook = WorkbookFactory.Create(stream);
                int dataSheet = 0;
                // A single-sheet workbook uses sheet 0 whatever the index; otherwise index 2 of a
                // three-sheet workbook reads sheet 2.
                if (workbook.NumberOfSheets > 1) dataSheet = sheetIndex;
                // The cast needs the file to be in HSSF (.xls) format, because CopyTo is called on
                // the HSSF sheet type.
                HSSFSheet sheet = (HSSFSheet)workbook.GetSheetAt(dataSheet);
                HSSFWorkbook newWorkbook = new HSSFWorkbook();
                // The sheet is copied with styles and formulas into a fresh workbook, so the view
                // holds only this sheet and the import below reads sheet 0.
                sheet.CopyTo(newWorkbook, sheet.SheetName, true, true);
                view.Workbook = newWorkbook;
            }


            GridModel model = new GridModel();
            ImportExcelToGrid.InitModel(model);
            model.RowHeights.LineCount = smodel.RowCount;
            model.RowHeights.SetHidden(0, 0, smodel.IsShowRCHeader);

            model.ColumnWidths.LineCount = smodel.ColumCount;
            model.ColumnWidths.SetHidden(0, 0, smodel.IsShowRCHeader);

            model.SheetName = smodel.SheetName;
            if (smodel.FrozeRows > 0) model.FrozenRows = smodel.FrozeRows;
            if (smodel.FrozeColumns > 0) model.FrozenColumns = smodel.FrozeColumns;
            model.TableStyle.ReadOnly = smodel.IsProtectSheet;
            ImportExcelToGrid.ImportBaseToGrid(model, view.Workbook.GetSheetAt(0));

            // Sub-report areas are locked only at design time; at run time the grid stays as
            // imported.
            if (!CommonHelper.IsRunTime)
            {
                SetSubReportCell(model, smodel);
            }
            // The caller's list receives exactly one grid for this sheet.
            gms.Add(model);
            view.ModelObject = Smodels;
            reportTemplate.SheetModelObjects = Smodels;
            view.Config = reportTemplate;
        }

        /// <summary>
        /// Opens every sheet of a template, builds a grid per sheet and appends it to gms. A sheet
        /// model whose name has no matching workbook sheet is skipped entirely, so gms can be
        /// shorter than Smodels and its positions need not match the model indices. At design time,
        /// OEE and sub-report cells are locked and PDF settings applied.
        /// </summary>
        public void OpenReportTemplate(DiaViewMainControl view, string path, List<GridModel> gms)
        {
            ReportTemplate reportTemplate = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
            Smodels = reportTemplate.SheetModelObjects;

            string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            string newExcelFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), fileName + ConstStatic.Xls);
            if (!System.IO.File.Exists(newExcelFile))
            {
                UpgradeOldToNew(Smodels, new HSSFWorkbook(), path, newExcelFile);
            }

            using (FileStream stream = new FileStream(newExcelFile, FileMode.Open, FileAccess.Read))
            {
                view.Workbook = WorkbookFactory.Create(stream);
            }

            foreach (ModelObject smodel in Smodels)
            {
                GridModel model = new GridModel();
                ImportExcelToGrid.InitModel(model);
                // This flag belongs to the whole view but is set once per sheet, so the last sheet
                // model decides it.
                view.ViewModel.IsRowColumnHeadersVisible = !smodel.IsShowRCHeader;
                model.RowHeights.LineCount = smodel.RowCount;
                model.RowHeights.SetHidden(0, 0, smodel.IsShowRCHeader);

                model.ColumnWidths.LineCount = smodel.ColumCount;
                model.ColumnWidths.SetHidden(0, 0, smodel.IsShowRCHeader);

                model.SheetName = smodel.SheetName;
                if (smodel.FrozeRows > 0) model.FrozenRows = smodel.FrozeRows;
                if (smodel.FrozeColumns > 0) model.FrozenColumns = smodel.FrozeColumns;
                model.TableStyle.ReadOnly = smodel.IsProtectSheet;
                // Import errors are swallowed and the grid is still added, possibly half filled; a
                // missing sheet, however, leaves this loop iteration before gms.Add.
                try
                {
                    ISheet sheet = view.Workbook.GetSheet(model.SheetName);
                    if (sheet == null) continue;
                    ImportExcelToGrid.ImportBaseToGrid(model, sheet);
                }
                catch { }

                if (!CommonHelper.IsRunTime)
                {
                    SetOeeReportCell(model, smodel);
                    SetSubReportCell(model, smodel);

                    // A PdfColumnCount of -1 means no PDF layout is stored; otherwise a sheet with
                    // RowCount 40 and PdfColumnCount 8 gets PdfRange (1,1)-(40,8).
                    if (smodel.PdfColumnCount != -1)
                    {
                        model.PdfMargin = smodel.PdfSizeMargin;
                        model.PdfSize = new System.Drawing.SizeF(smodel.PdfSizeWidth, smodel.PdfSizeHeight);
                        model.IshowPdfBorder = smodel.IsShowPdfBorder;
                        model.PdfColumnCount = smodel.PdfColumnCount;
                        model.PdfRange = new GridRangeInfo(1, 1, smodel.RowCount, smodel.PdfColumnCount);
                    }
                }

                gms.Add(model);
            }
            view.ModelObject = Smodels;
            view.Config = reportTemplate;
        }

        #endregion

        /// <summary>
        /// Runs only when the OeeReport bit is set in the sheet type flags, and then needs
        /// ReportWizardModel to be an OeeReportModel for the cast. Ten base columns are counted,
        /// plus one per planned or unplanned item with HasPlan, plus one per enabled rate display.
        /// Rows 0 to 5 of that many columns become read-only. For example, two planned items, one
        /// unplanned item and yield shown gives 14 columns, 0 to 13.
        /// </summary>
        private void SetOeeReportCell(GridModel grid, ModelObject model)
        {
            if ((model.Type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
            {
                int rowColumnNum = 10;
                OeeReportModel oee = (OeeReportModel)model.ReportWizardModel;
                foreach (PlanItem plan in oee.PlanList)
                {
                    if (plan.HasPlan)
                    {
                        rowColumnNum++;
                    }
                }
                foreach (PlanItem plan in oee.UnPlanList)
                {
                    if (plan.HasPlan)
                    {
                        rowColumnNum++;
                    }
                }
                if (oee.DisplayYieldRate) rowColumnNum++;
                if (oee.DisplayPerformanceVibrationRate) rowColumnNum++;
                if (oee.DisplayTimeVibrationRate) rowColumnNum++;
                // The six locked lines start at index 0, so they include the header line.
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < rowColumnNum; j++)
                    {
                        grid[i, j].ReadOnly = true;
                    }
                }
            }
        }

        #region SubReport

        /// <summary>
        /// Locks each sub-report's area so it cannot be edited in the designer. A sub-report's
        /// 1-based cell (1,1) maps to its origin cell, and its last row and column are left out.
        /// With origin (5,3), RowCount 4 and ColumCount 3, rows 5 to 7 and columns 3 to 4 become
        /// read-only.
        /// </summary>
        private void SetSubReportCell(GridModel grid, ModelObject model)
        {
            foreach (ModelObject sub in model.SubReportTemplates)
            {
                for (int i = 1; i <= sub.RowCount - 1; i++)
                {
                    for (int j = 1; j <= sub.ColumCount - 1; j++)
                    {
                        grid[i + sub.OriginCellRow - 1, j + sub.OriginCellColumn - 1].ReadOnly = true;
                    }
                }
            }
        }
        #endregion

        #region new

        /// <summary>
        /// Copies a merge's value only for the record that is the merge's own top-left cell;
        /// records for the other cells of the block are skipped.
        /// </summary>
        private void SetMergeCellValue(GridModel model, ModelObject ww)
        {
            List<CellInfo> lInfo = ww.Cells.FindAll(w => w.IsMerge);
            if (lInfo != null && lInfo.Count > 0)
            {
                foreach (CellInfo cell in lInfo)
                {
                    if (cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
                    {
                        model[cell.RowIndex, cell.ColumnIndex].CellValue = cell.Value;
                    }
                }
            }
        }



        /// <summary>
        /// Adds an image span for each image cell that has bytes. The image is sized by the cell's
        /// Width and Height, and a span already in the collection is not added a second time. The
        /// bytes are decoded into a borderless BitmapImage set as the span's value.
        /// </summary>
        private void SetCellImage(GridModel model, ModelObject smodel)
        {
            List<CellInfo> lInfo = smodel.Cells.FindAll(w => w.IsImage);
            if (lInfo != null && lInfo.Count > 0)
            {
                foreach (CellInfo cell in lInfo)
                {
                    if (cell.ImageBinary != null)
                    {
                        GraphicCellSpanInfo info = new GraphicCellSpanInfo(cell.RowIndex, cell.ColumnIndex, cell.Width, cell.Height);
                        if (!model.GraphicModel.GraphicCells.Contains(info))
                        {
                            model.GraphicModel.GraphicCells.Add(info);
                            // The span index is read after Add, so the GraphicModel indexer
                            // returns the style entry for the span just registered.
                            int spanIndex = info.CellSpanIndex;
                            GraphicStyleInfo gInfo = model.GraphicModel[spanIndex];
                            gInfo.CellType = "ImageCell";
                            gInfo.CellName = info.Name;
                            BitmapImage bt = new BitmapImage();
                            bt.BeginInit();
                            // The MemoryStream stays assigned as the bitmap's source and is not
                            // disposed here.
                            System.IO.MemoryStream ms = new System.IO.MemoryStream(cell.ImageBinary);
                            bt.StreamSource = ms;
                            bt.EndInit();
                            gInfo.CellValue = bt;
                            gInfo.BorderThickness = new Thickness(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each stored row height through the editable line-size interface; an empty list or
        /// a null argument returns without changes.
        /// </summary>
        private void SetModelRowHeight(GridModel model, ModelObject smodel)
        {
            if (model == null || smodel == null || smodel.RowHeight.Count == 0) return;
            foreach (RowHeightInfo rowinfo in smodel.RowHeight)
            {
                ((IEditableLineSizeHost)model.RowHeights)[rowinfo.RowIndex] = rowinfo.Height;
            }
        }

        /// <summary>
        /// Writes each stored column width in pixels and also its character count for that single
        /// column, so both size measures match the template.
        /// </summary>
        private void SetModelColumnWidth(GridModel model, ModelObject smodel)
        {
            if (model == null || smodel == null || smodel.ColumnWidth.Count == 0) return;
            foreach (ColumnWidthInfo colinfo in smodel.ColumnWidth)
            {
                ((IEditableLineSizeHost)model.ColumnWidths)[colinfo.ColumnIndex] = colinfo.Width;
                model.ColumnWidths.SetCharCount(colinfo.ColumnIndex, colinfo.ColumnIndex, colinfo.CharWidth);
            }
        }
        #endregion

        #region old

        /// <summary>
        /// Removes the covered-cell entry found at each position of the range, so the merge added
        /// next does not overlap older ones; a 3 by 4 range makes 12 lookups.
        /// </summary>
        private void RemoveCoveredRange(GridRangeInfo range, GridCoveredCellInfoCollection coversRange)
        {
            for (int i = range.Top; i <= range.Bottom; i++)
            {
                for (int j = range.Left; j <= range.Right; j++)
                {
                    CoveredCellInfo cc = coversRange.GetCoveredCell(i, j);
                    coversRange.Remove(cc);
                }
            }
        }

        /// <summary>
        /// Applies every CellInfo through the public four-argument SetSingleCell with wrapping
        /// enabled; that method logs its own failures, so one bad cell does not stop the loop.
        /// </summary>
        private void SetCellInfo(GridModel model, ModelObject smodel)
        {
            if (model == null || smodel == null) return;
            try
            {
                foreach (CellInfo cell in smodel.Cells)
                {
                    SetSingleCell(model, cell, cell.Value, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Styles a cell in the grid and, when flag is true, also builds a matching NPOI cell
        /// style, writes the value into sheetCell and merges the range in the sheet. With flag
        /// false, only the grid side changes. Font, border and merge work read cell.Cell, so it
        /// must not be null here.
        /// </summary>
        private void SetSingleCell(GridModel model, CellInfo cell, ICell sheetCell, ISheet sheet, string value, bool flag)
        {
            GridStyleInfo glsi = model[cell.RowIndex, cell.ColumnIndex];
            // The exporter is created only to map colours to the sheet's palette through
            // GetXLColour.
            GridModelExport ge = new GridModelExport();
            CellStyleClone c = new CellStyleClone();
            if (cell.Cell.Font != null && flag)
            {
                IFont font = null;
                glsi.Font.FontFamily = new FontFamily(cell.Cell.Font.FontName);
                glsi.Font.FontSize = cell.Cell.Font.FontHeight;
                glsi.Font.FontWeight = System.Windows.FontWeight.FromOpenTypeWeight(cell.Cell.Font.Boldweight);
                glsi.Font.FontStyle = cell.Cell.Font.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                if (cell.Cell.Font.Underline == 1) glsi.Font.TextDecorations = TextDecorations.Underline;

                if (cell.Cell.Font.IsFontColor)
                    glsi.Foreground = new SolidColorBrush(Color.FromArgb(255, cell.Cell.Font.FontColorR, cell.Cell.Font.FontColorG, cell.Cell.Font.FontColorB));
                glsi.HorizontalAlignment = cell.Cell.Font.HorizontalAlignment;
                glsi.VerticalAlignment = cell.Cell.Font.VerticalAlignment;

                // Bold is decided by comparing the stored weight with WPF's Bold open-type weight,
                // so any other weight is exported as not bold.
                bool bold = cell.Cell.Font.Boldweight == FontWeights.Bold.ToOpenTypeWeight();
                bool italic = cell.Cell.Font.IsItalic;
                byte underline = cell.Cell.Font.Underline;
                short fontHeightInPoints = cell.Cell.Font.FontHeight;
                string fontName = cell.Cell.Font.FontName;
                // This colour comes from the stored RGB even when IsFontColor is false, so the
                // exported font always gets a colour index.
                SolidColorBrush forecolor = new SolidColorBrush(Color.FromArgb(255, cell.Cell.Font.FontColorR, cell.Cell.Font.FontColorG, cell.Cell.Font.FontColorB));
                short color = ge.GetXLColour(forecolor.Color, sheet);
                FontClone f = new FontClone()
                {
                    IsBold = bold,
                    IsItalic = italic,
                    Underline = (FontUnderlineType)underline,
                    FontHeightInPoints = fontHeightInPoints,
                    Color = color,
                    FontName = fontName
                };
                font = cellStyleInstance.CreateFont(f);
                c.Font = font;
                // Any horizontal alignment other than Center or Left, such as Stretch, is exported
                // as Right.
                if (cell.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
                {
                    c.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                }
                else if (cell.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                {
                    c.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                }
                else
                {
                    c.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
                }

                // Any vertical alignment other than Center or Top, such as Stretch, is exported as
                // Bottom.
                if (cell.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Center)
                {
                    c.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                }
                else if (cell.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Top)
                {
                    c.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Top;
                }
                else
                {
                    c.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Bottom;
                }
            }
            // The grid background is set whatever the flag; the solid fill in the exported style
            // only when flag is true.
            if (cell.Cell.IsFill)
            {
                SolidColorBrush forecolor = new SolidColorBrush(Color.FromArgb(255, cell.Cell.ForegroundColorR, cell.Cell.ForegroundColorG, cell.Cell.ForegroundColorB));
                glsi.Background = forecolor;
                if (flag)
                {
                    c.FillForegroundColor = ge.GetXLColour(forecolor.Color, sheet);
                    c.FillPattern = FillPattern.SolidForeground;
                    c.FillBackgroundColor = ge.GetXLColour(forecolor.Color, sheet);
                }
            }
            // In the grid, thin borders are drawn as 1.5-wide black pens and thick ones as 2-wide;
            // the exported style uses Thin or Thick accordingly.
            if (cell.Cell.BottomBorder != SCellBorderType.None)
            {
                if (flag)
                    c.BorderBottom = cell.Cell.BottomBorder == SCellBorderType.THICK ? BorderStyle.Thick : BorderStyle.Thin;
                CellBordersInfo cb = glsi.Borders;
                Pen pen = cell.Cell.BottomBorder != SCellBorderType.THICK ? new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 1.5, DashStyle = System.Windows.Media.DashStyles.Solid } :
                    new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 2, DashStyle = System.Windows.Media.DashStyles.Solid };
                cb.Bottom = pen;
            }

            if (cell.Cell.TopBorder != SCellBorderType.None)
            {
                if (flag)
                    c.BorderTop = cell.Cell.TopBorder == SCellBorderType.THICK ? BorderStyle.Thick : BorderStyle.Thin;
                CellBordersInfo cb = glsi.Borders;
                Pen pen = cell.Cell.TopBorder != SCellBorderType.THICK ? new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 1.5, DashStyle = System.Windows.Media.DashStyles.Solid } :
                    new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 2, DashStyle = System.Windows.Media.DashStyles.Solid };
                cb.Top = pen;
            }
            if (cell.Cell.LeftBorder != SCellBorderType.None)
            {
                if (flag)
                    c.BorderLeft = cell.Cell.LeftBorder == SCellBorderType.THICK ? BorderStyle.Thick : BorderStyle.Thin;
                CellBordersInfo cb = glsi.Borders;
                Pen pen = cell.Cell.LeftBorder != SCellBorderType.THICK ? new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 1.5, DashStyle = System.Windows.Media.DashStyles.Solid } :
                    new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 2, DashStyle = System.Windows.Media.DashStyles.Solid };
                cb.Left = pen;
            }
            if (cell.Cell.RightBorder != SCellBorderType.None)
            {
                if (flag)
                    c.BorderRight = cell.Cell.RightBorder == SCellBorderType.THICK ? BorderStyle.Thick : BorderStyle.Thin;
                CellBordersInfo cb = glsi.Borders;
                Pen pen = cell.Cell.RightBorder != SCellBorderType.THICK ? new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 1.5, DashStyle = System.Windows.Media.DashStyles.Solid } :
                    new Pen { Brush = new SolidColorBrush(Colors.Black), Thickness = 2, DashStyle = System.Windows.Media.DashStyles.Solid };
                cb.Right = pen;
            }


            // A merge is applied only from its top-left record, so each block is registered once.
            if (cell.IsMerge && cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
            {
                GridRangeInfo oldRangeInfo = GridRangeInfo.Cells(cell.Top, cell.Left, cell.Bottom, cell.Right);
                RemoveCoveredRange(oldRangeInfo, model.CoveredCells);
                model.CoveredCells.Add(new CoveredCellInfo(cell.Top, cell.Left, cell.Bottom, cell.Right));
                if (flag)
                {
                    // Grid positions are 1-based and NPOI's are 0-based: a merge from (2,3) to
                    // (4,5) becomes rows 1 to 3, columns 2 to 4.
                    CellRangeAddress cra = new CellRangeAddress(cell.Top - 1, cell.Bottom - 1, cell.Left - 1, cell.Right - 1);
                    sheet.AddMergedRegion(cra);
                }
            }
            if (cell.IsWrap)
            {
                glsi.TextWrapping = TextWrapping.Wrap;
                model.SetWrapText(GridRangeInfo.Cell(cell.RowIndex, cell.ColumnIndex), true);
            }
            if (flag)
            {
                // The NPOI style is built once all parts of the clone are set, and it is assigned
                // after the value is written.
                ICellStyle cs = cellStyleInstance.CreateCellStyle(c);
                sheetCell.SetCellValue(value);
                sheetCell.CellStyle = cs;
            }
            // The value argument is written only when the stored cell value is non-empty, so a
            // value passed for an empty record is ignored.
            if (!string.IsNullOrEmpty(cell.Value))
                glsi.CellValue = value;
        }

        //有的时候格式会被之后单元格格式化覆盖掉，不会加边框
        private void SetSingleCellNoBorder(GridModel model, CellInfo cell, string value, bool flag)
        {
            // Applies font, fill, merge and wrap to the grid but never borders. It touches no
            // workbook, and flag here only controls wrapping.
            GridStyleInfo glsi = model[cell.RowIndex, cell.ColumnIndex];
            if (cell.Cell != null)
            {
                if (cell.Cell.Font != null && !string.IsNullOrEmpty(cell.Cell.Font.FontName))
                {
                    glsi.Font.FontFamily = new FontFamily(cell.Cell.Font.FontName);
                    glsi.Font.FontSize = cell.Cell.Font.FontHeight;
                    glsi.Font.FontWeight = System.Windows.FontWeight.FromOpenTypeWeight(cell.Cell.Font.Boldweight);
                    glsi.Font.FontStyle = cell.Cell.Font.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                    if (cell.Cell.Font.Underline == 1) glsi.Font.TextDecorations = TextDecorations.Underline;

                    if (cell.Cell.Font.IsFontColor)
                        glsi.Foreground = new SolidColorBrush(Color.FromArgb(255, cell.Cell.Font.FontColorR, cell.Cell.Font.FontColorG, cell.Cell.Font.FontColorB));
                    glsi.HorizontalAlignment = cell.Cell.Font.HorizontalAlignment;
                    glsi.VerticalAlignment = cell.Cell.Font.VerticalAlignment;
                }
                if (cell.Cell.IsFill)
                {
                    SolidColorBrush forecolor = new SolidColorBrush(Color.FromArgb(255, cell.Cell.ForegroundColorR, cell.Cell.ForegroundColorG, cell.Cell.ForegroundColorB));
                    glsi.Background = forecolor;
                }

            }

            if (cell.IsMerge && cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
            {
                GridRangeInfo oldRangeInfo = GridRangeInfo.Cells(cell.Top, cell.Left, cell.Bottom, cell.Right);
                RemoveCoveredRange(oldRangeInfo, model.CoveredCells);
                model.CoveredCells.Add(new CoveredCellInfo(cell.Top, cell.Left, cell.Bottom, cell.Right));
            }
            if (cell.IsWrap && flag)
            {
                glsi.TextWrapping = TextWrapping.Wrap;
                model.SetWrapText(GridRangeInfo.Cell(cell.RowIndex, cell.ColumnIndex), true);
            }
            if (!string.IsNullOrEmpty(cell.Value))
                glsi.CellValue = value;
        }

        /// <summary>
        /// Turns on text wrapping for every wrap-flagged record in the list and changes nothing
        /// else.
        /// </summary>
        private void SetCellWrap(GridModel model, List<CellInfo> lInfo)
        {
            List<CellInfo> cells = lInfo.FindAll(w => w.IsWrap);
            if (cells != null && cells.Count > 0)
            {
                foreach (CellInfo cell in cells)
                {
                    model.SetWrapText(GridRangeInfo.Cell(cell.RowIndex, cell.ColumnIndex), true);
                }
            }
        }

        #endregion




        /// <summary>
        /// NPOI font and cell-style factory used by the six-argument SetSingleCell for CreateFont
        /// and CreateCellStyle.
        /// </summary>
        CellStyleInstancecs cellStyleInstance;

        private CellStyleInstancecs CellStyleInstance
        {
            get { return cellStyleInstance; }
            set { cellStyleInstance = value; }
        }

        #region 
        
        /// <summary>
        /// Applies one stored cell to the grid only. Font settings need a font name, border
        /// thickness comes from CommandHelper's thin or thick weight strings, and a merge is
        /// registered only from its top-left record. Wrapping is applied when flag is true. Any
        /// exception is logged, so the caller continues with the next cell.
        /// </summary>
        public void SetSingleCell(GridModel model, LantaDex.ReportComponent.SerializeTemplate.CellInfo cell, string value, bool flag)
        {
            try
            {
                // Row and column come straight from the CellInfo, so they are the grid's 1-based
                // positions.
                GridStyleInfo glsi = model[cell.RowIndex, cell.ColumnIndex];
                if (cell.Cell != null)
                {
                    if (cell.Cell.Font != null && !string.IsNullOrEmpty(cell.Cell.Font.FontName))
                    {
                        glsi.Font.FontFamily = new FontFamily(cell.Cell.Font.FontName);
                        glsi.Font.FontSize = cell.Cell.Font.FontHeight;
                        glsi.Font.FontWeight = System.Windows.FontWeight.FromOpenTypeWeight(cell.Cell.Font.Boldweight);
                        glsi.Font.FontStyle = cell.Cell.Font.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                        if (cell.Cell.Font.Underline == 1) glsi.Font.TextDecorations = TextDecorations.Underline;

                        if (cell.Cell.Font.IsFontColor)
                            glsi.Foreground = new SolidColorBrush(Color.FromArgb(255, cell.Cell.Font.FontColorR, cell.Cell.Font.FontColorG, cell.Cell.Font.FontColorB));
                        glsi.HorizontalAlignment = cell.Cell.Font.HorizontalAlignment;
                        glsi.VerticalAlignment = cell.Cell.Font.VerticalAlignment;
                    }
                    if (cell.Cell.IsFill)
                    {
                        SolidColorBrush forecolor = new SolidColorBrush(Color.FromArgb(255, cell.Cell.ForegroundColorR, cell.Cell.ForegroundColorG, cell.Cell.ForegroundColorB));
                        glsi.Background = forecolor;
                    }
                    // Only the border thickness is set here, from the type's thick or thin weight;
                    // border colour and dash keep the grid's defaults.
                    if (cell.Cell.BottomBorder != SCellBorderType.None)
                    {
                        if (cell.Cell.BottomBorder == SCellBorderType.THICK)
                            glsi.Borders.BottomThickness = CommandHelper.ThickWeight.ToString();
                        else
                            glsi.Borders.BottomThickness = CommandHelper.ThinWeight.ToString();
                    }

                    if (cell.Cell.TopBorder != SCellBorderType.None)
                    {
                        if (cell.Cell.TopBorder == SCellBorderType.THICK)
                            glsi.Borders.TopThickness = CommandHelper.ThickWeight.ToString();
                        else
                            glsi.Borders.TopThickness = CommandHelper.ThinWeight.ToString();
                    }
                    if (cell.Cell.LeftBorder != SCellBorderType.None)
                    {
                        if (cell.Cell.LeftBorder == SCellBorderType.THICK)
                            glsi.Borders.LeftThickness = CommandHelper.ThickWeight.ToString();
                        else
                            glsi.Borders.LeftThickness = CommandHelper.ThinWeight.ToString();
                    }
                    if (cell.Cell.RightBorder != SCellBorderType.None)
                    {
                        if (cell.Cell.RightBorder == SCellBorderType.THICK)
                            glsi.Borders.RightThickness = CommandHelper.ThickWeight.ToString();
                        else
                            glsi.Borders.RightThickness = CommandHelper.ThinWeight.ToString();
                    }
                }

                if (cell.IsMerge && cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
                {
                    GridRangeInfo oldRangeInfo = GridRangeInfo.Cells(cell.Top, cell.Left, cell.Bottom, cell.Right);
                    RemoveCoveredRange(oldRangeInfo, model.CoveredCells);
                    model.CoveredCells.Add(new CoveredCellInfo(cell.Top, cell.Left, cell.Bottom, cell.Right));
                }
                if (cell.IsWrap && flag)
                {
                    glsi.TextWrapping = TextWrapping.Wrap;
                    model.SetWrapText(GridRangeInfo.Cell(cell.RowIndex, cell.ColumnIndex), true);
                }
                // As in the other overloads, the value argument is written only when the stored
                // cell value is non-empty.
                if (!string.IsNullOrEmpty(cell.Value))
                    glsi.CellValue = value;
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }

        }
        #endregion

    }
}
