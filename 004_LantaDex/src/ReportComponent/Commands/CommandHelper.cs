/*
 * Extension methods on the report control that move report content between the on-screen grid
 * models, the NPOI workbook the control holds, template files, CSV files and DataTables. They also
 * include helpers that rebuild a workbook in the .xls or .xlsx format. Opening a template or Excel
 * file disposes the current models and then appends to TabItems and GridModelList together, so
 * position i in one list matches position i in the other and the workbook sheet order. Format
 * conversion copies fonts and styles first, then rows, cells, merges, widths, pictures and print
 * setup, and it finds each copied style by shifting the source index by one. Other methods search
 * cell text for variable paths, rewrite the matching cells in both the workbook and the grid, and
 * build the OEE reference tree through MergeTreeHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using LantaDex.IOC.BB.Model;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.ResolveTag;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.XlsIo;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Log;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// Static holder for the extension methods; its public static fields are shared, writable state
    /// seen by every caller in the process.
    /// </summary>
    public static class CommandHelper
    {
        public static double ThickWeight = 2d;
        public static double ThinWeight = 1.5;
        public static double LineStartWeight = 0.15;
        public static string OpenPath = string.Empty;
        /// <summary>
        /// Built once when the type initialises, by appending the folder name directly to the
        /// application base directory, so any separator between them comes from that directory
        /// string.
        /// </summary>
        public static string Path = string.Concat(AppDomain.CurrentDomain.BaseDirectory, "Export");

        /// <summary>
        /// 保存为数据模板文件
        /// </summary>
        /// <param name="model"></param>
        /// <param name="path"></param>
        public static void SaveFileDataTemplate(this DiaViewMainControl model, string path)
        {
            // Hands the whole write to TemplateExport with the control's full grid model list, so
            // every sheet's grid is saved, not only the active one.
            TemplateExport.SaveExcel(model, path, model.GridModelList);
        }

        /// <summary>
        /// 打开数据模板,打开文件之前一定要设置Excel Version(2007/2003)
        /// 数据模板 后台Xml配置文件
        /// </summary>
        /// <param name="view"></param>
        /// <param name="path"></param>
        public static void OpenFileForDataTemplate(this DiaViewMainControl view, string path)
        {
            TemplateImport import = new TemplateImport();
            // The importer fills this list and its Smodels collection while reading, and the loop
            // below pairs them by position, so models must hold at least as many entries as
            // Smodels or models[i] throws.
            List<GridModel> models = new List<GridModel>();
            import.OpenReportTemplate(view, path, models);
            // A failed or empty import leaves the current sheets untouched, because the dispose
            // step runs only inside this check.
            if (import.Smodels != null && import.Smodels.Count > 0)
            {
                int i = 0;
                // Existing sheet models are released before the new tabs are appended, so TabItems
                // and GridModelList restart together and stay index-aligned.
                view.DisposeModel();
                foreach (var item in import.Smodels.ToList())
                {
                    // Each SheetModel gets its back reference to the control first; its default
                    // grid is then replaced by the imported model at the same position.
                    SheetModel sheetModel = new SheetModel() { Control = view };
                    sheetModel.SheetName = item.SheetName;
                    sheetModel.Model = models[i];
                    view.TabItems.Add(sheetModel);
                    view.GridModelList.Add(sheetModel.Model);
                    i++;
                }
                // Signals that the sheet list changed so the visible list is rebuilt; the ToModels
                // variants further down leave this step out.
                view.ListBoxChange();
            }
        }

        /// <summary>
        /// 获取符合条件的cross结构体
        /// </summary>
        /// <param name="control"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public static CrossRefModel GetOeeCross(this DiaViewMainControl control, string sheetName)
        {
            // Stays null when no sheet with this name carries the OEE flag; if several items
            // match, each one rebuilds cross and the last match is returned.
            CrossRefModel cross = null;
            foreach (var item in control.ListBoxItemsSource)
            {
                // Type is a bit set, so the OEE flag is tested with a mask rather than equality,
                // and a sheet can carry other type bits at the same time.
                if (item.SheetName.Equals(sheetName) && (item.ModelObject.Type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
                {
                    // The cast requires every sheet flagged as OEE to hold an OeeReportModel as
                    // its wizard model.
                    OeeReportModel model = (OeeReportModel)item.ModelObject.ReportWizardModel;
                    // Object node at the root; each leaf merged under it below is a formula entry
                    // whose Text is the model's expression or name for one measure.
                    cross = new CrossRefModel()
                    {
                        Name = "OEE",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayType = "OEE",
                                DisplayName = "OEE",
                            }
                        }
                    };
                    //加入TotalTime
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "TotalTime",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.TotalPlanWorkTime,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "TotalTime",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    // Container for planned time entries; it is attached to the root only when at
                    // least one entry is added to it.
                    CrossRefModel cross1 = new CrossRefModel()
                    {
                        Name = "PlanList",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = "PlanList",
                                DisplayType = "PlanList",
                            }
                        }
                    };
                    // j counts every entry, skipped ones included, so child names keep their list
                    // positions: with entries 0 and 2 planned and entry 1 not, the children are
                    // named "0" and "2".
                    int j = 0;
                    foreach (var item1 in model.PlanList)
                    {
                        if (item1.HasPlan)
                        {
                            MergeTreeHelper(new CrossRefModel()
                            {
                                Name = j.ToString(),
                                ModelInfo = new ModelInfo()
                                {
                                    Text = item1.PlanTime,
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Formula,
                                        DisplayName = item1.PlanTitle,
                                        DisplayType = "OEE"
                                    }//类型替换
                                }
                            }, cross1);
                        }
                        j++;
                    }
                    // Keeps a childless PlanList object node out of the tree; an empty list
                    // contributes nothing.
                    if (cross1.Children.Count > 0)
                    {
                        MergeTreeHelper(cross1, cross);
                    }
                    //除了PlanList项其他的PlanIndicator
                    CrossRefModel cross2 = new CrossRefModel()
                    {
                        Name = "UnPlanList",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = "UnPlanList",
                                DisplayType = "UnPlanList",
                            }
                        }
                    };
                    // Restarts the position counter so the unplanned names are positions within
                    // the unplanned list, starting again from "0".
                    j = 0;
                    foreach (var item1 in model.UnPlanList)
                    {
                        if (item1.HasPlan)
                        {
                            MergeTreeHelper(new CrossRefModel()
                            {
                                Name = j.ToString(),
                                ModelInfo = new ModelInfo()
                                {
                                    Text = item1.PlanTime,
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Formula,
                                        DisplayName = item1.PlanTitle,
                                        DisplayType = "OEE"
                                    }//类型替换
                                }
                            }, cross2);
                        }
                        j++;
                    }
                    if (cross2.Children.Count > 0)
                    {
                        MergeTreeHelper(cross2, cross);
                    }
                    //加入TaktTime
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "TaktTime",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.ProuctionCycle,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "TaktTime",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    //加入PassedNum
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "PassedNum",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.QuantityOfQualifiedProduct,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "PassedNum",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    //加入FailedNum
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "FailedNum",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.QuantityOfNonconformingProducts,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "FailedNum",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    //加入TimeUtilization
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "TimeUtilization",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.TimeVibrationRateName,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "TimeUtilization",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    // 加入PerformanceUtilization
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "PerformanceUtilization",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.PerformanceVibrationRateName,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "PerformanceUtilization",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    //加入PassedYield
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "PassedYield",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.YieldRateName,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "PassedYield",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                    //加入OEE
                    MergeTreeHelper(new CrossRefModel()
                    {
                        Name = "OEE",
                        ModelInfo = new ModelInfo()
                        {
                            Text = model.OeeName,
                            IsObj = false,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Formula,
                                DisplayName = "OEE",
                                DisplayType = "OEE"
                            }//类型替换
                        }
                    }, cross);
                }
            }
            // Null when nothing matched, so callers must check the result before walking its
            // Children.
            return cross;
        }

        /// <summary>
        /// 查找单元格含指定变量的ModelObject
        /// </summary>
        /// <param name="control"></param>
        /// <param name="variablePath"></param>
        /// <returns></returns>
        public static Dictionary<string, List<CellInfo>> HasOpenTemplateForVariable(this DiaViewMainControl control,
            string variablePath)
        {
            // Maps each sheet name to the cells whose text contains variablePath as a plain
            // substring. For example, the path "A.B" also matches a cell holding "=A.BC".
            Dictionary<string, List<CellInfo>> dict = new Dictionary<string, List<CellInfo>>();
            if (control.ModelObject.Count > 0)
            {
                foreach (var item in control.ModelObject)
                {
                    // Cells with null text are skipped; FindAll returns an empty list rather than
                    // null, so only sheets with at least one hit are added.
                    var cells = item.Cells.FindAll(w => w.Value != null ? w.Value.Contains(variablePath) : false);
                    if (cells != null && cells.Count > 0)
                    {
                        // Dictionary.Add throws if two ModelObject entries have the same sheet
                        // name.
                        dict.Add(item.SheetName, cells);
                    }
                }
            }
            return dict;
        }
        /// <summary>
        /// 查找单元格含指定变量的ModelObject
        /// </summary>
        /// <param name="control"></param>
        /// <param name="hisStorgeVarPath"></param>
        /// <returns></returns>
        public static Dictionary<string, List<CellInfo>> HasOpenTemplateForHisStorage(this DiaViewMainControl control,
            string hisStorgeVarPath)
        {
            // Same substring search as the variable overload, applied to a history storage path;
            // only sheets with at least one hit appear in the result.
            Dictionary<string, List<CellInfo>> dict = new Dictionary<string, List<CellInfo>>();
            if (control.ModelObject.Count > 0)
            {
                foreach (var item in control.ModelObject)
                {
                    var cells = item.Cells.FindAll(w => w.Value != null ? w.Value.Contains(hisStorgeVarPath) : false);
                    if (cells != null && cells.Count > 0)
                    {
                        dict.Add(item.SheetName, cells);
                    }
                }
            }
            return dict;
        }
        /// <summary>
        /// 合并树结构
        /// </summary>
        /// <param name="src"></param>
        /// <param name="des"></param>
        public static void MergeTreeHelper(CrossRefModel src, CrossRefModel des)
        {
            // If des already has a child with src's name, src itself is not added; each of src's
            // children is merged into that existing child instead, recursively. Example: merging
            // X{a,b} into a node that already has X{a} adds only b under the existing X, and a's
            // own children are merged into the existing a.
            CrossRefModel res1 = MergeTree(src, des);
            if (res1 != null)
            {
                // In this branch src's own ModelInfo is dropped; only its subtree is carried over
                // into the existing node.
                foreach (var item in src.Children)
                {
                    MergeTreeHelper(item, res1);
                }
            }
            else
            {
                // With no name clash, the whole src subtree is attached as it stands, by
                // reference.
                des.Children.Add(src);
            }
        }
        /// <summary>
        /// Searches only the direct children of des, comparing names ordinally, and returns the
        /// first match or null; deeper levels are not searched.
        /// </summary>
        static CrossRefModel MergeTree(CrossRefModel src, CrossRefModel des)
        {
            foreach (var item in des.Children)
            {
                if (String.Equals(item.Name, src.Name))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 查找单元格存在ST的变量
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static List<string> HasOpenTemplateForVariable(this DiaViewMainControl control)
        {
            // Collects one entry per formula-like cell across all sheets, in sheet order and then
            // cell order; repeated fields are kept as repeats.
            List<string> list = new List<string>();
            if (control.ModelObject.Count > 0)
            {
                foreach (var item in control.ModelObject)
                {
                    foreach (var cell in item.Cells)
                    {
                        if (!string.IsNullOrEmpty(cell.Value) && cell.Value.Length >= 1)
                        {
                            // 公式就是以等号开头的字符串
                            if (cell.Value.StartsWith("=") || cell.Value.StartsWith("#"))
                            {
                                // Drops the leading '=' or '#' and asks the real-time function
                                // engine for the object field named by the rest; whatever it
                                // returns, null included, is added.
                                list.Add(RTVFunctionEngine.GetInstance().GetObjectField(cell.Value.Substring((1))));
                            }
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 查找单元格存在histStorge的变量
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static List<string> HasOpenTemplateForHisStorage(this DiaViewMainControl control)
        {
            List<string> list = new List<string>();
            if (control.ModelObject.Count > 0)
            {
                foreach (var item in control.ModelObject)
                {
                    foreach (var cell in item.Cells)
                    {
                        if (!string.IsNullOrEmpty(cell.Value) && cell.Value.Length >= 1)
                        {
                            // 公式就是以等号开头的字符串
                            if (cell.Value.StartsWith("=") || cell.Value.StartsWith("#"))
                            {
                                // The marker character is removed before the lookup, so "=X" and
                                // "#X" resolve to the same field.
                                string newValue = cell.Value.Substring((1));
                                // Only cells for which the history engine finds a field
                                // contribute; the lookup runs again to fetch the value that is
                                // added.
                                if (HistoryFunctionEngine.GetInstance().GetField(newValue) != null)
                                {
                                    list.Add(HistoryFunctionEngine.GetInstance().GetField(newValue));
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }
        //替换ModelObject
        public static void ReplaceHasOpenForVariable(this DiaViewMainControl control,
              Dictionary<string, List<CellInfo>> cells,
              string oldVariablePath,
              string newVariablePath)
        {
            // One counter addresses ModelObject, the control's sheet indexer and the workbook's
            // sheets, so all three must list the sheets in the same order.
            if (control.ModelObject.Count > 0)
            {
                int sheetIndex = 0;
                foreach (var item in control.ModelObject)
                {
                    // Sheets without hits still advance the counter, so later sheets keep the
                    // right index.
                    if (!cells.ContainsKey(item.SheetName))
                    {
                        sheetIndex++;
                        continue;
                    }
                    DiaViewSpreadsheet model = control[sheetIndex];
                    foreach (CellInfo c in cells[item.SheetName])
                    {
                        // Rewrites the stored CellInfo itself, so the dictionary passed in also
                        // ends up holding the new text. Every occurrence of the old path in the
                        // cell is replaced.
                        c.Value = c.Value.Replace(oldVariablePath, newVariablePath);
                        // CellInfo rows and columns are 1-based; the workbook row, the workbook
                        // cell and the grid model here are all addressed with those indices minus
                        // one.
                        IRow row = control.Workbook.GetSheetAt(sheetIndex).GetRow(c.RowIndex - 1);
                        // A row or cell missing from the workbook is skipped, and the grid cell is
                        // then not updated either, so the two stay in step.
                        if (row != null)
                        {
                            ICell cell = row.GetCell(c.ColumnIndex - 1);
                            if (cell != null)
                            {
                                cell.SetCellValue(c.Value);
                                model.Model[c.RowIndex - 1, c.ColumnIndex - 1].CellValue = c.Value;
                            }
                        }
                    }
                    sheetIndex++;
                }
            }
        }
        public static void ReplaceHasOpenForVariable(this DiaViewMainControl control,
             Dictionary<string, List<CellInfo>> cells)
        {
            // Here the CellInfo values already hold the final text; nothing is searched or
            // replaced, the values are only written back.
            if (cells == null || cells.Count == 0)
            {
                return;
            }
            foreach (var keyValuePair in cells)
            {
                // The sheet is found by name, not position; the scan over ListBoxItemsSource does
                // not stop early, so the last item with that name wins.
                ISheet sheet = control.Workbook.GetSheet(keyValuePair.Key);
                SheetModel sheetModel = null;
                foreach (var item in control.ListBoxItemsSource)
                {
                    if (item.SheetName.Equals(keyValuePair.Key))
                    {
                        sheetModel = item;
                    }
                }
                foreach (CellInfo c in keyValuePair.Value)
                {
                    // The workbook is addressed with the indices minus one, while the grid model
                    // below uses the CellInfo indices as they stand.
                    IRow row = sheet.GetRow(c.RowIndex - 1);
                    if (row != null)
                    {
                        ICell cell = row.GetCell(c.ColumnIndex - 1);
                        if (cell != null)
                        {
                            // When no list item has this sheet name, only the workbook cell is
                            // written.
                            if (sheetModel != null)
                            {
                                sheetModel.Model[c.RowIndex, c.ColumnIndex].CellValue = c.Value;
                            }
                            cell.SetCellValue(c.Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// From each supplied model, only TotalPlanWorkTime is copied, onto every OEE-flagged sheet
        /// whose name matches the key; other OEE fields keep their values.
        /// </summary>
        public static void ReplaceHasOpenForOEE(this DiaViewMainControl control, Dictionary<string, OeeReportModel> oees)
        {
            if (oees == null || oees.Count == 0)
            {
                return;
            }
            foreach (var item in oees)
            {
                foreach (var item1 in control.ListBoxItemsSource)
                {
                    if (item1.SheetName.Equals(item.Key) && (item1.ModelObject.Type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
                    {
                        ((OeeReportModel)item1.ModelObject.ReportWizardModel).TotalPlanWorkTime = item.Value.TotalPlanWorkTime;
                    }
                }
            }
        }

        /// <summary>
        /// 保存Excel文件
        /// </summary>
        /// <param name="model"></param>
        /// <param name="path"></param>
        /// <param name="version"></param>
        /// <param name="isAddMD5">是否添加MD5权限，默认值：true。</param>
        public static void SaveFileXls(this DiaViewMainControl model, string path, ExcelVersion version, bool isAddMD5 = true)
        {
            // Conversion runs only when the workbook's format differs from the one requested: an
            // .xls workbook saved as 2007, or an .xlsx workbook saved as 97-2003. When the formats
            // match, GridModelExport writes the file instead.
            if ((model.Workbook is HSSFWorkbook && version == ExcelVersion.Excel2007) ||
                (model.Workbook is XSSFWorkbook && version == ExcelVersion.Excel97to2003))
            {
                // The conversion builds a new workbook, so the control's own Workbook keeps its
                // original format after the save.
                IWorkbook book = ConvertXlsToXlsx(model.Workbook, version);
                // FileMode.Create truncates an existing file at path before the write.
                var stream = new System.IO.FileStream(path, System.IO.FileMode.Create);
                if (isAddMD5)
                {
                    // The MD5 code goes into the converted copy before it is written, so with
                    // isAddMD5 true the saved file carries it.
                    ImportExportExcelNew.AddMD5Code(book);
                }
                book.Write(stream);
                stream.Close();
            }
            else
            {
                var exporter = new GridModelExport(version);
                exporter.SaveExcel(model, path, isAddMD5);
            }
        }

        #region Csv
        /// <summary>
        /// 读取csv文件
        /// </summary>
        /// <param name="view"></param>
        /// <param name="fileName"></param>
        public static void ReadCsv(this DiaViewMainControl view, string fileName)
        {
            // Loads the CSV into a DataTable and writes it into the active sheet at row 1, column
            // 1 with no header row. A CSV that yields no table or no rows leaves the sheet
            // unchanged, and then no refresh happens.
            var file = new ReportExcelWorksheet();
            DataTable csvDataDable = GridModelCvsExportExtension.ImportFromCSV(fileName);
            var sheet = view.ActiveModel;
            // The active sheet's position in TabItems is used as the sheet index; it is -1 if the
            // active model is not among the tabs.
            var sheetIndex = view.TabItems.IndexOf(sheet);
            if (csvDataDable != null && csvDataDable.Rows.Count > 0)
            {
                file.DataTableToXls(view, sheetIndex, csvDataDable, false, 1, 1, false);
                view.RefreshVisual();
            }
        }
        /// <summary>
        /// 另存为csv文件
        /// </summary>
        /// <param name="view"></param>
        /// <param name="fileName"></param>
        public static void SaveCsv(this DiaViewMainControl view, string fileName)
        {
            var file = new ReportExcelWorksheet();
            var sheet = view.ActiveModel;
            var sheetIndex = view.TabItems.IndexOf(sheet);
            // Reads the workbook into a DataSet, one table per sheet position; the table at the
            // active tab's index is the one written out.
            DataSet ds = LantaDex.ReportComponent.XlsIo.ImportExcelCommon.OpenExcelToDataSet(view.Workbook, 0, 1, -1);
            // If the active index has no matching table, no file is written and no error is
            // raised.
            if (ds != null && ds.Tables.Count > 0 && sheetIndex < ds.Tables.Count)
            {
                GridModelCvsExportExtension.ExportToCSV(ds.Tables[sheetIndex], fileName);
            }
        }
        #endregion


        /// <summary>
        /// convert HSSF to XSSF
        /// </summary>
        /// <param name="inputbook">source excel file</param>
        /// <param name="version">Excel2007/97to2003 </param>
        /// <returns></returns>
        public static IWorkbook ConvertXlsToXlsx(this IWorkbook inputbook, ExcelVersion version)
        {
            // For 2007 the work goes to the private XSSF converter. For any other version, the
            // sheets are rebuilt into a new HSSF workbook, with fonts and styles created through
            // CellStyleInstancecs.
            IWorkbook book = null;
            // 2007 to xlsx
            if (version == ExcelVersion.Excel2007)
            {
                // Overload resolution picks the private (IWorkbook, bool) method here, with image
                // copying on by default.
                book = ConvertXlsToXlsx(inputbook);
            }
            // 97to2003  to xls
            else
            {
                book = new HSSFWorkbook();
                CellStyleInstancecs instance = new CellStyleInstancecs(book);
                for (int k = 0, length = inputbook.NumberOfSheets; k < length; k++)
                {
                    ISheet sSheet = inputbook.GetSheetAt(k);
                    ISheet newSheet = book.CreateSheet(sSheet.SheetName);
                    System.Collections.IEnumerator rit = sSheet.GetRowEnumerator();
                    // The output has at least columns 0 to 19 and rows 0 to 49, both inclusive.
                    // Example: a sheet whose last row is 10 and whose widest row has LastCellNum 5
                    // yields rows 0..49 and columns 0..19, while a sheet with LastRowNum 80 yields
                    // rows 0..80.
                    int columnCount = 19;
                    int rowCount = 49;
                    if (sSheet.LastRowNum > 49)
                    {
                        rowCount = sSheet.LastRowNum;
                    }
                    while (rit.MoveNext())
                    {
                        IRow row = (IRow)rit.Current;
                        // LastCellNum is one past the last used cell index and the copy loop below
                        // is inclusive, so the widest row gets one extra column slot.
                        if (row.LastCellNum > columnCount)
                        {
                            columnCount = row.LastCellNum;
                        }
                    }
                    if (columnCount < 19)
                    {
                        columnCount = 19;
                    }
                    // A row is created for every index up to rowCount even when the source has
                    // none there; ChangeRowHeight later needs these rows to exist.
                    for (int i = 0; i <= rowCount; i++)
                    {
                        IRow sourceRow = sSheet.GetRow(i);
                        IRow cloneRow = newSheet.CreateRow(i);
                        for (int j = 0; j <= columnCount; j++)
                        {
                            // For an existing source row, only its existing cells are copied; a
                            // missing source row becomes a row of empty string cells across the
                            // full width.
                            if (sourceRow != null)
                            {
                                ICell sourceCell = sourceRow.GetCell(j);
                                if (sourceCell != null)
                                {
                                    ICell clonedCell = cloneRow.CreateCell(j, sourceCell.CellType);
                                    // Style, comment and value are all copied by ChangeStyleCell,
                                    // which also creates the cell's font and style in the new
                                    // book.
                                    ChangeStyleCell(sourceCell, clonedCell, inputbook, book, instance);
                                }
                            }
                            else
                            {
                                cloneRow.CreateCell(j, CellType.String).SetCellValue("");
                            }
                        }
                    }
                    // Heights are applied once all rows exist, and the widest LastCellNum it
                    // returns bounds the column widths copied next.
                    int maxcol = ChangeRowHeight(sSheet, newSheet);
                    ChangeColumnWidth(sSheet, newSheet, maxcol);
                    // Merges, pictures, margins and print settings are copied after the cells, so
                    // they refer to rows that already exist.
                    ChangeStyleMerge(sSheet, newSheet);
                    ChangeStyleImage(sSheet, newSheet, book);
                    newSheet.SetMargin(MarginType.BottomMargin, sSheet.GetMargin(MarginType.BottomMargin));
                    newSheet.SetMargin(MarginType.RightMargin, sSheet.GetMargin(MarginType.RightMargin));
                    newSheet.SetMargin(MarginType.LeftMargin, sSheet.GetMargin(MarginType.LeftMargin));
                    newSheet.SetMargin(MarginType.TopMargin, sSheet.GetMargin(MarginType.TopMargin));
                    newSheet.PrintSetup.Copies = sSheet.PrintSetup.Copies;
                    newSheet.PrintSetup.NoColor = sSheet.PrintSetup.NoColor;
                    newSheet.PrintSetup.Landscape = sSheet.PrintSetup.Landscape;
                    newSheet.PrintSetup.PaperSize = sSheet.PrintSetup.PaperSize;
                    newSheet.FitToPage = sSheet.FitToPage;
                    newSheet.PrintSetup.FitHeight = sSheet.PrintSetup.FitHeight;
                    // A scale of zero or less is not copied, and the new sheet keeps its default.
                    if (sSheet.PrintSetup.Scale > 0)
                    {
                        newSheet.PrintSetup.Scale = sSheet.PrintSetup.Scale;
                    }
                    newSheet.PrintSetup.FitWidth = sSheet.PrintSetup.FitWidth;
                    newSheet.IsPrintGridlines = sSheet.IsPrintGridlines;
                }
            }

            return book;
        }

        /// <summary>
        /// 将Excel文件中的数据导入到表格
        /// </summary>
        /// <param name="control"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="table">数据表</param>
        /// <param name="isFieldNameShow">是否显示字段名,false的话会以column+列号显示字段名</param>
        /// <param name="startRow">开始行</param>
        /// <param name="startCol">开始列</param>
        /// <param name="isRegister">是否添加到绑定服务</param>
        public static void ImportFromDataTable(this DiaViewMainControl control, int sheetIndex, DataTable table, bool isFieldNameShow, int startRow, int startCol, bool isRegister = true)
        {
            // Any exception during the import is swallowed, so the caller gets no signal of
            // failure.
            try
            {
                // A null table returns before undo recording is touched.
                if (table == null)
                {
                    return;
                }

                // 批数据导入，取消每次的命令状态切换
                control.GridModelList[sheetIndex].CommandStack.SuspendUndo = true;

                // isFieldNameShow decides whether the row at startRow holds the column names,
                // which pushes the data down by one row.
                if (isFieldNameShow)
                {
                    ImportDataTableFieldNameShow(control, sheetIndex, table, startRow, startCol, isRegister);
                }
                else
                {
                    ImportDataTableNoFieldNameShow(control, sheetIndex, table, startRow, startCol, isRegister);
                }
                control.GridModelList[sheetIndex].CommandStack.SuspendUndo = false;
            }
            catch
            {
            }
        }
        //新加OPENEXCEL
        public static void OpenFileXls(this DiaViewMainControl view, string path)
        {
            // ReadFileStream parses the file into NPOI sheets; if none come back, the current
            // sheets are kept as they are.
            List<ISheet> sheetLst= ImportExcelToGrid.ReadFileStream(view, path);
            if (sheetLst != null && sheetLst.Count > 0)
            {
                int i = 0;
                view.DisposeModel();
                foreach (var sheet in sheetLst)
                {
                    SheetModel sheetModel = new SheetModel() { Control = view };
                    sheetModel.SheetName = sheet.SheetName;
                    view.TabItems.Add(sheetModel);
                    // Each grid is added to the lists before its cells are filled from the sheet,
                    // so tab, grid and workbook sheet share one position.
                    view.GridModelList.Add(sheetModel.Model);
                    //表格导入excel数据
                    ImportExcelToGrid.ImportBaseToGrid(sheetModel.Model, sheet);
                    i++;
                }
                view.ListBoxChange();
            }
        }

        /// <summary>
        /// 打开数据模板(sheet)-不刷新界面
        /// </summary>
        /// <param name="view"></param>
        /// <param name="path"></param>
        public static List<LantaDex.ReportComponent.SerializeTemplate.ModelObject> OpenFileForDataTemplateToModels(this DiaViewMainControl view, string path)
        {
            // Rebuilds the sheets the same way as OpenFileForDataTemplate but skips the list
            // refresh and returns the imported sheet descriptions. The result can be null or
            // empty, and then the existing sheets are kept.
            TemplateImport import = new TemplateImport();
            List<GridModel> models = new List<GridModel>();
            import.OpenReportTemplate(view, path, models);
            if (import.Smodels != null && import.Smodels.Count > 0)
            {
                int i = 0;
                view.DisposeModel();
                foreach (var item in import.Smodels.ToList())
                {
                    SheetModel sheetModel = new SheetModel() { Control = view };
                    sheetModel.SheetName = item.SheetName;
                    sheetModel.Model = models[i];
                    view.TabItems.Add(sheetModel);
                    view.GridModelList.Add(sheetModel.Model);
                    i++;
                }
            }
            return import.Smodels;
        }

        /// <summary>
        /// 打开数据模板(sheet)-不刷新界面
        /// </summary>
        /// <param name="view"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="path"></param>
        public static List<LantaDex.ReportComponent.SerializeTemplate.ModelObject> OpenFileForDataTemplateToModels(this DiaViewMainControl view,int sheetIndex, string path)
        {
            // sheetIndex is passed through to the importer, but the rebuild below still runs the
            // same dispose step and appends every returned sheet.
            TemplateImport import = new TemplateImport();
            List<GridModel> models = new List<GridModel>();
            import.OpenReportTemplate(view,sheetIndex, path, models);
            if (import.Smodels != null && import.Smodels.Count > 0)
            {
                int i = 0;
                view.DisposeModel();
                foreach (var item in import.Smodels.ToList())
                {
                    SheetModel sheetModel = new SheetModel() { Control = view };
                    sheetModel.SheetName = item.SheetName;
                    sheetModel.Model = models[i];
                    view.TabItems.Add(sheetModel);
                    view.GridModelList.Add(sheetModel.Model);
                    i++;
                }
            }
            return import.Smodels;
        }  

        #region 创建新数据库
        /// <summary>
        /// 打开一个新的数据模板文件
        /// </summary>
        /// <param name="view"></param>
        public static void OpenNewDataTemplate(this DiaViewMainControl view)
        {
            // A null control is ignored.
            if (view == null)
            {
                return;
            }
            // The old workbook is closed and replaced by an empty .xls workbook before the models
            // are disposed, so a new template always starts in the 97-2003 format.
            view.Workbook.Close();
            view.Workbook = new HSSFWorkbook();
            view.DisposeModel();
            SheetModel sheetModel = new SheetModel() { Control = view };
            // The sheet name is the localised resource text with 0 appended.
            sheetModel.SheetName = GetResource("IOC_BB_Sheet") + 0.ToString();
            ModelObject modelObject = new ModelObject();
            modelObject.SheetName = sheetModel.SheetName;
            // The ModelObject records the new grid's default size, so the sheet can be saved as a
            // template without further setup.
            modelObject.RowCount = sheetModel.Model.RowCount;
            modelObject.ColumCount = sheetModel.Model.ColumnCount;
            view.ModelObject.Add(modelObject);
            view.TabItems.Add(sheetModel);
            view.GridModelList.Add(sheetModel.Model);
            view.ListBoxChange();
        }
        #endregion

        #region 将数据写到txt文件
        /// <summary>
        /// 将数据写到txt文件
        /// </summary>
        /// <param name="model"></param>
        internal static void SaveDataToTextFile(this DiaViewMainControl model, string path)
        {
            // Covers the active grid from row 1, column 1 to the last row and column, leaving out
            // row 0 and column 0.
            GridModel gridModel = model.ActiveGrid.Model;
            TemplateExport.SetOtherInfo(gridModel,
                GridRangeInfo.Cells(1, 1, gridModel.RowCount - 1, gridModel.ColumnCount - 1), path);
        }
        #endregion



        #region PrivateFunction
        /// <summary>
        /// 从资源文件获得值
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        internal static string GetResource(string keyName)
        {
            // Application resources come first; when the key is not there, the embedded resource
            // manager is asked, and it returns null for an unknown key.
            if (System.Windows.Application.Current.Resources != null
                && System.Windows.Application.Current.Resources.Contains(keyName))
            {
                return System.Windows.Application.Current.Resources[keyName].ToString();
            }
            else
            {
                return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
            }
        }
       

        /// <summary>
        /// HSSFWorkbook to XSSFWorkbook
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static IWorkbook ConvertXlsToXlsx(IWorkbook source, bool isCopyImages = true)
        {
            // Sheets are converted one at a time in source order; styles are copied before cells
            // because CopyCellStyle finds the target style by index.
            XSSFWorkbook target = new XSSFWorkbook();
            //循环所有的sheet
            for (int sheetNum = 0; sheetNum < source.NumberOfSheets; sheetNum++)
            {
                // The cast means this converter accepts only an HSSF source; the public caller
                // reaches it only when 2007 is requested.
                HSSFSheet oldSheet = (HSSFSheet)source.GetSheetAt(sheetNum);
                XSSFSheet newSheet = (XSSFSheet)target.CreateSheet(source.GetSheetAt(sheetNum).SheetName);
                //copy Style
                CopyStyles(oldSheet, newSheet);
                //copy sheet
                CopySheets(oldSheet, newSheet, target, isCopyImages);
                // Runs after CopySheets, so its print values overwrite the ones set there: copies
                // end up as 1, and Scale is copied even when it is zero.
                ClonePrintSetup(oldSheet, newSheet);
            }
            return target;
        }

        /// <summary>
        /// 复制老风格样式
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        private static void CopyStyles(HSSFSheet from, XSSFSheet to)
        {
            // Every source font and style is appended to the target in source order, once for each
            // sheet converted; the +1 index lookups elsewhere depend on each first copy sitting
            // one position after its source index.
            for (short j = 0; j < from.Workbook.NumberOfFonts; j++)
            {
                //字体
                CopyFont(to.Workbook.CreateFont(), from.Workbook.GetFontAt(j), from.Workbook);
            }
            for (short j = 0; j < from.Workbook.NumCellStyles; j++)
            {
                //单元样式
                CopyStyle(to.Workbook.CreateCellStyle(),
                    from.Workbook.GetCellStyleAt(j), to.Workbook, from.Workbook);
            }
        }

        /// <summary>
        /// 字体样式改变
        /// </summary>
        /// <param name="toFront"></param>
        /// <param name="fontFrom"></param>
        /// <param name="book"></param>
        private static void CopyFont(IFont toFront, IFont fontFrom, IWorkbook book)
        {
            // The colour is translated through the source book's palette to the nearest default
            // palette index.
            toFront.Boldweight = fontFrom.Boldweight;
            toFront.Color = ConvertColor(fontFrom.Color, book);
            toFront.FontHeightInPoints = fontFrom.FontHeightInPoints;
            toFront.FontName = fontFrom.FontName;
            toFront.IsBold = fontFrom.IsBold;
            toFront.IsItalic = fontFrom.IsItalic;
            // Underline is set only when the source has one, so otherwise the new font keeps its
            // default.
            if (fontFrom.Underline != FontUnderlineType.None)
            {
                toFront.Underline = fontFrom.Underline;
            }
        }
        /// <summary>
        /// 单元格样式
        /// </summary>
        /// <param name="toCellStyle"></param>
        /// <param name="fromCellStyle"></param>
        /// <param name="toWorkbook"></param>
        /// <param name="fromWorkbook"></param>
        private static void CopyStyle(ICellStyle toCellStyle, ICellStyle fromCellStyle, IWorkbook toWorkbook, IWorkbook fromWorkbook)
        {
            toCellStyle.Alignment = fromCellStyle.Alignment;
            //边框和边框颜色
            toCellStyle.BorderBottom = fromCellStyle.BorderBottom;
            toCellStyle.BorderLeft = fromCellStyle.BorderLeft;
            toCellStyle.BorderRight = fromCellStyle.BorderRight;
            toCellStyle.BorderTop = fromCellStyle.BorderTop;
            toCellStyle.TopBorderColor = fromCellStyle.TopBorderColor;
            toCellStyle.BottomBorderColor = fromCellStyle.BottomBorderColor;
            toCellStyle.RightBorderColor = fromCellStyle.RightBorderColor;
            toCellStyle.LeftBorderColor = fromCellStyle.LeftBorderColor;
            //数据格式
            string format = fromCellStyle.GetDataFormatString();
            // A custom format string is registered again in the target book, because data format
            // indices belong to each workbook.
            if (!string.IsNullOrEmpty(format))
            {
                var dformat = toWorkbook.CreateDataFormat();
                toCellStyle.DataFormat = dformat.GetFormat(format);
            }

            //单元格的背景
            toCellStyle.FillForegroundColor = ConvertColor(fromCellStyle.FillForegroundColor, fromWorkbook);
            toCellStyle.FillBackgroundColor = ConvertColor(fromCellStyle.FillBackgroundColor, fromWorkbook);
            toCellStyle.FillPattern = fromCellStyle.FillPattern;
            toCellStyle.IsHidden = fromCellStyle.IsHidden;
            //添加垂直方向
            toCellStyle.VerticalAlignment = fromCellStyle.VerticalAlignment;
            //设置自动换行
            toCellStyle.WrapText = fromCellStyle.WrapText;
            // If the style points past the last source font, fonts are added to both books up to
            // that index, so the +1 lookup below can find a target font.
            if (fromCellStyle.FontIndex >= fromWorkbook.NumberOfFonts)
            {
                for (short j = fromWorkbook.NumberOfFonts; j <= fromCellStyle.FontIndex; j++)
                {
                    CopyFont(fromWorkbook.CreateFont(), fromCellStyle.GetFont(fromWorkbook), fromWorkbook);
                    CopyFont(toWorkbook.CreateFont(), fromWorkbook.GetFontAt(j), fromWorkbook);
                }
            }
            try
            {
                // The target font is taken one position after the source font's index; an index
                // out of range throws and is only logged, and the style keeps its default font.
                var index = (short)(fromCellStyle.GetFont(fromWorkbook).Index + 1);
                toCellStyle.SetFont(toWorkbook.GetFontAt(index));
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
            }
        }

        /// <summary>
        /// 复制单元
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="workbook"></param>
        private static void CopySheets(HSSFSheet source, XSSFSheet destination, IWorkbook workbook, bool isCopyImages = true)
        {
            // Ends as the largest LastCellNum seen, which is one past the last cell index of the
            // widest row.
            var maxColumnNum = 0;
            // Shared by all rows of this sheet, so each merged range is added to the destination
            // only once.
            var mergedRegions = new List<CellRangeAddress>();
            var styleMap =
                 new Dictionary<int, HSSFCellStyle>();

            for (var i = source.FirstRowNum; i <= source.LastRowNum; i++)
            {
                var srcRow = (HSSFRow)source.GetRow(i);
                // A destination row is created for every index from the first row to the last,
                // even where the source has no row.
                var destRow = (XSSFRow)destination.CreateRow(i);
                if (srcRow != null)
                {
                    CopyRow(source, destination, srcRow, destRow, mergedRegions);
                    if (srcRow.LastCellNum > maxColumnNum)
                    {
                        maxColumnNum = srcRow.LastCellNum;
                    }
                }
            }
            // Widths are copied for columns 0 up to and including maxColumnNum.
            for (var i = 0; i <= maxColumnNum; i++)
            {
                destination.SetColumnWidth(i, source.GetColumnWidth(i));
            }
            if (isCopyImages)
            {
                ChangeStyleImage(source, destination, workbook);
            }

            // 页边距，添加对不同边距的支持。
            destination.SetMargin(MarginType.BottomMargin, source.GetMargin(MarginType.BottomMargin));
            destination.SetMargin(MarginType.RightMargin, source.GetMargin(MarginType.RightMargin));
            destination.SetMargin(MarginType.LeftMargin, source.GetMargin(MarginType.LeftMargin));
            destination.SetMargin(MarginType.TopMargin, source.GetMargin(MarginType.TopMargin));
            // 打印设置。
            destination.PrintSetup.Copies = source.PrintSetup.Copies;
            destination.PrintSetup.NoColor = source.PrintSetup.NoColor;
            destination.PrintSetup.Landscape = source.PrintSetup.Landscape;
            destination.PrintSetup.PaperSize = source.PrintSetup.PaperSize;
            destination.FitToPage = source.FitToPage;
            destination.PrintSetup.FitHeight = source.PrintSetup.FitHeight;
            if (source.PrintSetup.Scale > 0)
            {
                destination.PrintSetup.Scale = source.PrintSetup.Scale;
            }
            destination.PrintSetup.FitWidth = source.PrintSetup.FitWidth;
            destination.IsPrintGridlines = source.IsPrintGridlines;
        }
        /// <summary>
        /// 复制行
        /// </summary>
        /// <param name="srcSheet"></param>
        /// <param name="destSheet"></param>
        /// <param name="srcRow"></param>
        /// <param name="destRow"></param>
        /// <param name="mergedRegions"></param>
        private static void CopyRow(HSSFSheet srcSheet, XSSFSheet destSheet, HSSFRow srcRow, XSSFRow destRow, List<CellRangeAddress> mergedRegions)
        {
            destRow.Height = srcRow.Height;
            // LastCellNum is -1 for a row with no cells, and the guard uses that to skip such rows
            // entirely.
            for (var j = srcRow.FirstCellNum; srcRow.LastCellNum != -1 && j <= srcRow.LastCellNum; j++)
            {
                HSSFCell oldCell = (HSSFCell)srcRow.GetCell(j);
                // An existing destination cell is reused; otherwise one is created below.
                XSSFCell newCell = (XSSFCell)destRow.GetCell(j);
                if (oldCell != null)
                {
                    if (newCell == null)
                    {
                        newCell = (XSSFCell)destRow.CreateCell(j);
                    }
                    //单元格拷贝
                    CopyCell(oldCell, newCell, destSheet);
                    //合并单元格处理
                    CellRangeAddress mergedRegion = GetMergedRegion(srcSheet, srcRow.RowNum, (short)oldCell.ColumnIndex);
                    // Only the first merged region that covers this cell is considered. Example: a
                    // region A1:B2 is found from each of its four cells but added once, because
                    // IsNewMergedRegion rejects the repeats.
                    if (mergedRegion != null)
                    {
                        CellRangeAddress newMergedRegion = new CellRangeAddress(mergedRegion.FirstRow, mergedRegion.LastRow,
                            mergedRegion.FirstColumn, mergedRegion.LastColumn);
                        if (IsNewMergedRegion(newMergedRegion, mergedRegions))
                        {
                            mergedRegions.Add(newMergedRegion);
                            destSheet.AddMergedRegion(newMergedRegion);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 单元格复制
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="newCell"></param>
        private static void CopyCell(HSSFCell oldCell, XSSFCell newCell, XSSFSheet destSheet)
        {
            //拷贝单元格样式

            CopyCellStyle(oldCell, newCell);

            //拷贝值
            CopyCellValue(oldCell, newCell, destSheet);
        }
        /// <summary>
        /// 单元格值复制
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="destSheet"></param>
        /// <param name="newCell"></param>
        static void CopyCellValue(HSSFCell oldCell, XSSFCell newCell, XSSFSheet destSheet)
        {
            //判断单元格类型
            switch (oldCell.CellType)
            {
                case CellType.String:
                    //string类型，进行替换"\t"
                    string value = oldCell.StringCellValue;
                    // Example: "\r\tA\tB\r\n\r" loses its leading pair, then its remaining tab,
                    // then the stray carriage return, which gives "AB\r\n".
                    if (value.StartsWith("\r\t"))
                    {
                        value = value.Substring(2);
                    }
                    //替换nettab,和\r\t这一行是多余的行，以前的错误清洁使用，所以直接替换为空
                    value = value.Replace("\t", "");
                    value = value.Replace("\r\n\r", "\r\n");
                    newCell.SetCellValue(value);
                    break;
                case CellType.Numeric:
                    //日期
                    if (DateUtil.IsCellDateFormatted(oldCell))
                    {
                        // Date-formatted numbers are written as DateTime values, which the target
                        // stores as the date's serial number.
                        newCell.SetCellValue(oldCell.DateCellValue);
                    }
                    else
                    {
                        newCell.SetCellValue(oldCell.NumericCellValue);
                    }
                    //数值格式,单元格的数据格式
                    if (oldCell.CellStyle != null)
                    {
                        // The format is set on the cell's current style object, which NPOI shares
                        // among every cell using that style, so all of those cells get the format.
                        string format = oldCell.CellStyle.GetDataFormatString();
                        if (!string.IsNullOrEmpty(format))
                        {
                            var dformat = destSheet.Workbook.CreateDataFormat();
                            newCell.CellStyle.DataFormat = dformat.GetFormat(format);
                        }
                    }


                    break;
                case CellType.Boolean:
                    newCell.SetCellValue(oldCell.BooleanCellValue);
                    break;
                case CellType.Error:
                    newCell.SetCellValue(oldCell.ErrorCellValue);
                    break;
                case CellType.Formula:
                    newCell.SetCellFormula(oldCell.CellFormula);
                    break;
                // Blank cells and other types write nothing, and the destination cell keeps only
                // its style.
                default:
                    break;
            }
        }

        /// <summary>设置单元格样式
        /// 
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="newCell"></param>
        private static void CopyCellStyle(HSSFCell oldCell, XSSFCell newCell)
        {
            if (oldCell.CellStyle == null)
            {
                return;
            }
            // Takes the target style one position after the source style's index, which requires
            // the target to have held exactly one style before CopyStyles appended the source
            // styles in order.
            newCell.CellStyle = newCell.Sheet.Workbook.GetCellStyleAt((short)(oldCell.CellStyle.Index + 1));
        }
        /// <summary>
        /// 获得单元格范围
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowNum"></param>
        /// <param name="cellNum"></param>
        /// <returns></returns>
        private static CellRangeAddress GetMergedRegion(HSSFSheet sheet, int rowNum, short cellNum)
        {
            // Scans all merged regions for every cell and returns the first region covering the
            // cell, or null.
            for (var i = 0; i < sheet.NumMergedRegions; i++)
            {
                var merged = sheet.GetMergedRegion(i);
                if (merged.IsInRange(rowNum, cellNum))
                {
                    return merged;
                }
            }
            return null;
        }
        /// <summary>
        /// 判断是否单元格是新的
        /// </summary>
        /// <param name="newMergedRegion"></param>
        /// <param name="mergedRegions"></param>
        /// <returns></returns>
        private static bool IsNewMergedRegion(CellRangeAddress newMergedRegion, List<CellRangeAddress> mergedRegions)
        {
            // Compares all four bounds, so equal ranges count as seen even when they are different
            // CellRangeAddress objects.
            return !mergedRegions.Any(r => r.FirstColumn == newMergedRegion.FirstColumn && r.LastColumn == newMergedRegion.LastColumn
                && r.FirstRow == newMergedRegion.FirstRow && r.LastRow == newMergedRegion.LastRow);
        }

        /// <summary>
        /// 颜色变化
        /// </summary>
        /// <param name="color"></param>
        /// <param name="book"></param>
        /// <returns></returns>
        private static short ConvertColor(short color, IWorkbook book)
        {
            // Opaque black is the default, used when the palette has no entry for this index or
            // the book is not HSSF.
            var stylecolor = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            if (book is HSSFWorkbook)
            {
                var hssfColor = (book as HSSFWorkbook).GetCustomPalette().GetColor(color);
                if (hssfColor != null)
                {
                    var colorbytes = hssfColor.RGB;
                    stylecolor = new SolidColorBrush(Color.FromArgb(255, colorbytes[0], colorbytes[1], colorbytes[2]));
                }
            }
            // The RGB value is mapped back to an index in the default palette, so a custom palette
            // colour comes out as its nearest default entry.
            return GetXLColour(stylecolor.Color);


        }

        /// <summary>
        ///  复制无外观和内容的单元附属信息
        /// </summary>
        /// <param name="sSheet"></param>
        /// <param name="dSheet"></param>
        private static void ClonePrintSetup(ISheet sSheet, ISheet dSheet)
        {
            // The copy count is set to 1 instead of being taken from the source.
            dSheet.PrintSetup.Copies = 1;
            dSheet.PrintSetup.PaperSize = sSheet.PrintSetup.PaperSize;
            dSheet.PrintSetup.Landscape = sSheet.PrintSetup.Landscape;
            dSheet.PrintSetup.Scale = sSheet.PrintSetup.Scale;
            dSheet.PrintSetup.FitHeight = sSheet.PrintSetup.FitHeight;
            dSheet.PrintSetup.FitWidth = sSheet.PrintSetup.FitWidth;

            dSheet.PrintSetup.FooterMargin = sSheet.PrintSetup.FooterMargin;
            dSheet.PrintSetup.HeaderMargin = sSheet.PrintSetup.HeaderMargin;

            dSheet.SetMargin(MarginType.BottomMargin, sSheet.GetMargin(MarginType.BottomMargin));
            dSheet.SetMargin(MarginType.RightMargin, sSheet.GetMargin(MarginType.RightMargin));
            dSheet.SetMargin(MarginType.LeftMargin, sSheet.GetMargin(MarginType.LeftMargin));
            dSheet.SetMargin(MarginType.TopMargin, sSheet.GetMargin(MarginType.TopMargin));

            dSheet.SetMargin(MarginType.HeaderMargin, sSheet.GetMargin(MarginType.HeaderMargin));
            dSheet.SetMargin(MarginType.FooterMargin, sSheet.GetMargin(MarginType.FooterMargin));

            dSheet.Header.Left = sSheet.Header.Left;
            dSheet.Header.Center = sSheet.Header.Center;
            dSheet.Header.Right = sSheet.Header.Right;

            dSheet.Footer.Left = sSheet.Footer.Left;
            dSheet.Footer.Center = sSheet.Footer.Center;
            dSheet.Footer.Right = sSheet.Footer.Right;

            dSheet.IsPrintGridlines = sSheet.IsPrintGridlines;
            dSheet.FitToPage = sSheet.FitToPage;
            dSheet.HorizontallyCenter = sSheet.HorizontallyCenter;
            dSheet.VerticallyCenter = sSheet.VerticallyCenter;
            // Repeating title rows are carried over along with the header, footer and centring
            // settings.
            dSheet.RepeatingRows = sSheet.RepeatingRows;
        }

        /// <summary>
        /// Converts the system drawing colour given to an XL Colour, indexed from the default colour pallet
        /// </summary>
        /// <param name="SystemColour"></param>
        /// <returns></returns>
        private static short GetXLColour(Color SystemColour)
        {
            // A new HSSF workbook is created on every call only to get an unmodified default
            // palette to search.
            HSSFWorkbook workbook = new HSSFWorkbook();
            short value = 0;
            HSSFColor XLColour = null;
            HSSFPalette pallet = null;

            pallet = workbook.GetCustomPalette();
            // An exact RGB match is tried first; otherwise the closest palette colour is used, so
            // the result is always a palette index.
            XLColour = pallet.FindColor(SystemColour.R, SystemColour.G, SystemColour.B);
            if (XLColour == null)
            {
                XLColour = pallet.FindSimilarColor(SystemColour.R, SystemColour.G, SystemColour.B);
                value = XLColour.Indexed;
            }
            else
            {
                value = XLColour.Indexed;
            }
            return value;

        }


        /// <summary>
        /// Changes the style cell.
        /// </summary>
        /// <param name="cell">The source cell.</param>
        /// <param name="newCell">The target cell.</param>
        /// <param name="book">The book.</param>
        /// <param name="parentBook">The target book.</param>
        /// <param name="instance">The instance.</param>
        private static void ChangeStyleCell(ICell cell, ICell newCell, IWorkbook book, IWorkbook parentBook, CellStyleInstancecs instance)
        {
            // Builds a description of the style (alignment, fill, font, borders, format) and lets
            // CellStyleInstancecs create the actual style in the target book.
            ICellStyle oldstyle = cell.CellStyle;
            CellStyleClone style = new CellStyleClone();
            // Horizontal alignment is reduced to centre, right or left; every other setting, such
            // as justify or fill, becomes left.
            if (oldstyle.Alignment == HorizontalAlignment.Center)
            {
                style.Alignment = HorizontalAlignment.Center;
            }
            else if (oldstyle.Alignment == HorizontalAlignment.Right)
            {
                style.Alignment = HorizontalAlignment.Right;
            }
            else
            {
                style.Alignment = HorizontalAlignment.Left;
            }

            // Vertical alignment is likewise reduced to centre, top or bottom, and any other value
            // is treated as bottom.
            if (oldstyle.VerticalAlignment == VerticalAlignment.Center)
            {
                style.VerticalAlignment = VerticalAlignment.Center;
            }
            else if (oldstyle.VerticalAlignment == VerticalAlignment.Top)
            {
                style.VerticalAlignment = VerticalAlignment.Top;
            }
            else
            {
                style.VerticalAlignment = VerticalAlignment.Bottom;
            }
            IFont font = oldstyle.GetFont(book);
            var fbcolor = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            var bg = new SolidColorBrush();
            short color = 0;
            // An HSSF source resolves its colours through its palette; any other book is treated
            // as XSSF and its RGB bytes are read directly.
            if (book is HSSFWorkbook)
            {
                short cellbgcolor = oldstyle.FillForegroundColor;
                var ty = (book as HSSFWorkbook).GetCustomPalette();
                var hssfColorbg = ty.GetColor(cellbgcolor);
                if (hssfColorbg != null)
                {
                    var colorbytesbg = hssfColorbg.RGB;
                    // A fill is copied only for solid foreground patterns, and both foreground and
                    // background get that one colour; other patterns leave the cell unfilled.
                    if (oldstyle.FillPattern == FillPattern.SolidForeground)
                    {
                        bg = new SolidColorBrush(Color.FromArgb(255, colorbytesbg[0], colorbytesbg[1],
                           colorbytesbg[2]));
                        style.FillForegroundColor = GetXLColour(bg.Color);
                        style.FillPattern = FillPattern.SolidForeground;

                        style.FillBackgroundColor = GetXLColour(bg.Color);
                    }
                }

                short fontcolor = font.Color;
                var hssfColorfont = ty.GetColor(fontcolor);
                if (hssfColorfont != null)
                {
                    var colorbytesfont = hssfColorfont.RGB;
                    fbcolor = new SolidColorBrush(Color.FromArgb(255, colorbytesfont[0], colorbytesfont[1],
                        colorbytesfont[2]));
                }
            }
            else
            {
                // This cast requires the source style to be an XSSF style whenever the book is not
                // HSSF.
                XSSFColor g = (oldstyle as XSSFCellStyle).FillForegroundXSSFColor;
                if (g != null)
                {
                    var colorbytesbg = g.RGB;
                    // RGB arrays shorter than three bytes are ignored, which keeps the indexing
                    // below in range.
                    if (oldstyle.FillPattern == FillPattern.SolidForeground && colorbytesbg != null && colorbytesbg.Length > 2)
                    {
                        bg = new SolidColorBrush(Color.FromArgb(255, colorbytesbg[0], colorbytesbg[1],
                           colorbytesbg[2]));
                        style.FillForegroundColor = GetXLColour(bg.Color);
                        style.FillPattern = FillPattern.SolidForeground;

                        style.FillBackgroundColor = GetXLColour(bg.Color);
                    }
                }

                var fontexss = (font as XSSFFont).GetXSSFColor();
                if (fontexss != null)
                {
                    var colorbytesfont = fontexss.RGB;
                    if (colorbytesfont != null && colorbytesfont.Length > 2)
                    {
                        fbcolor = new SolidColorBrush(Color.FromArgb(255, colorbytesfont[0], colorbytesfont[1],
                            colorbytesfont[2]));
                    }
                }
            }

            // The font colour stays black when no source colour could be read.
            color = GetXLColour(fbcolor.Color);
            FontClone fc = new FontClone();
            fc.IsBold = font.IsBold;
            fc.IsItalic = font.IsItalic;
            fc.Underline = font.Underline;
            fc.FontHeightInPoints = font.FontHeightInPoints;
            fc.Color = color;
            fc.FontName = font.FontName;
            IFont f2 = instance.CreateFont(fc);

            ICellStyle cs2 = cell.CellStyle;
            //设置边框
            style.BorderBottom = oldstyle.BorderBottom;
            style.BorderTop = oldstyle.BorderTop;
            style.BorderLeft = oldstyle.BorderLeft;
            style.BorderRight = oldstyle.BorderRight;
            style.Font = f2;
            //设置数据格式
            style.DataFormat = cs2.DataFormat;

            // The data format is set in the description and again on the created style; numeric
            // cells may replace it below with a format registered in the target book.
            newCell.CellStyle = instance.CreateCellStyle(style);
            ICellStyle n = newCell.CellStyle;
            //新加，注释对象
            newCell.CellComment = cell.CellComment;
            n.DataFormat = cs2.DataFormat;
            switch (cell.CellType)
            {
                case CellType.Boolean:
                    newCell.SetCellValue(cell.BooleanCellValue);
                    break;
                case CellType.Error:
                    newCell.SetCellValue(cell.ErrorCellValue);
                    break;
                case CellType.Formula:
                    newCell.SetCellFormula(cell.CellFormula);
                    break;
                case CellType.Numeric:
                    //判断是否日期，拷贝时进行格式化
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        newCell.SetCellValue(cell.DateCellValue);
                    }
                    else
                    {
                        newCell.SetCellValue(cell.NumericCellValue);
                    }
                    //copy单元格格式
                    if (cell.CellStyle != null)
                    {
                        string format = cell.CellStyle.GetDataFormatString();
                        if (!string.IsNullOrEmpty(format))
                        {
                            var dformat = parentBook.CreateDataFormat();
                            newCell.CellStyle.DataFormat = dformat.GetFormat(format);
                        }
                    }
                    break;
                case CellType.String:
                    // Same clean-up as in CopyCellValue: the leading \r\t pair, every tab and the
                    // stray carriage return are removed.
                    string v = cell.StringCellValue;
                    //过滤掉模板产生的无用的TAB行等
                    if (v.StartsWith("\r\t"))
                    {
                        v = v.Substring(2);
                    }
                    //替换nettab,和\r\t这一行是多余的行，以前的错误清洁使用，所以直接替换为空
                    v = v.Replace("\t", "");
                    v = v.Replace("\r\n\r", "\r\n");
                    newCell.SetCellValue(v);
                    break;
                default:
                    break;
            }

            // Wrap text is applied last, on the style object now attached to the new cell.
            newCell.CellStyle.WrapText = oldstyle.WrapText;
        }

        /// <summary>
        /// 复制图片格式
        /// </summary>
        /// <param name="sIn"></param>
        /// <param name="sOut"></param>
        /// <param name="wbOut"></param>
        private static void ChangeStyleImage(ISheet sIn, ISheet sOut, IWorkbook wbOut)
        {
            // Each entry carries a picture's bytes and the cell bounds it is anchored to; a sheet
            // without pictures adds nothing.
            List<PictureInfo> pictures = sIn.GetAllPictureInfos();
            if (pictures == null || pictures.Count == 0)
            {
                return;
            }
            //新sheet
            for (int i = 0; i < pictures.Count; i++)
            {
                PictureInfo item = pictures[i];
                if (item != null)
                {
                    if (sOut is HSSFSheet)
                    {
                        //复制图片
                        HSSFPatriarch p = (HSSFPatriarch)sOut.CreateDrawingPatriarch();
                        // The HSSF anchor spans the source cell range with its top-left corner
                        // moved in by 50 units, and the picture is registered with the JPEG type.
                        HSSFClientAnchor anchor = new HSSFClientAnchor
                        {
                            Dx1 = 50,
                            Dy1 = 50,
                            Dx2 = 0,
                            Dy2 = 0,
                            Row1 = item.MinRow,
                            Col1 = item.MinCol,
                            Row2 = item.MaxRow,
                            Col2 = item.MaxCol
                        };
                        anchor.AnchorType = AnchorType.MoveAndResize;
                        int idx = wbOut.AddPicture(item.PictureData, PictureType.JPEG);
                        HSSFPicture pn = (HSSFPicture)p.CreatePicture(anchor, idx);
                        pn.LineStyle = LineStyle.DashDotGel;
                    }
                    else
                    {
                        IDrawing p = sOut.CreateDrawingPatriarch();
                        // XSSF offsets are in EMUs, so the picture is inset five pixels from each
                        // edge of its cell range; it is registered with the PNG type.
                        XSSFClientAnchor anchor = new XSSFClientAnchor
                        {
                            Dx1 = XSSFShape.EMU_PER_PIXEL * 5,
                            Dy1 = XSSFShape.EMU_PER_PIXEL * 5,
                            Dx2 = -XSSFShape.EMU_PER_PIXEL * 5,
                            Dy2 = -XSSFShape.EMU_PER_PIXEL * 5,
                            Row1 = item.MinRow,
                            Col1 = item.MinCol,
                            Row2 = item.MaxRow,
                            Col2 = item.MaxCol
                        };
                        anchor.AnchorType = AnchorType.MoveAndResize;
                        int idx = wbOut.AddPicture(item.PictureData, PictureType.PNG);
                        XSSFPicture pn = (XSSFPicture)p.CreatePicture(anchor, idx);
                        pn.LineStyle = LineStyle.DashDotGel;
                    }
                }
            }
        }
        /// <summary>
        /// 合并操作
        /// </summary>
        /// <param name="sIn"></param>
        /// <param name="sOut"></param>
        private static void ChangeStyleMerge(ISheet sIn, ISheet sOut)
        {
            // Regions already merged in the output are skipped; an exception on any region ends
            // the loop and is swallowed, so any later regions stay unmerged.
            int mergeNum = sIn.NumMergedRegions;
            try
            {
                for (int i = 0; i < mergeNum; i++)
                {
                    CellRangeAddress cra = sIn.GetMergedRegion(i);
                    if (!sOut.IsMergedRegion(cra))
                    {
                        CellRangeAddress newcra = new CellRangeAddress(cra.FirstRow, cra.LastRow, cra.FirstColumn, cra.LastColumn);
                        sOut.AddMergedRegion(newcra);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 设置行高
        /// </summary>
        /// <param name="sIn"></param>
        /// <param name="sOut"></param>
        private static int ChangeRowHeight(ISheet sIn, ISheet sOut)
        {
            System.Collections.IEnumerator rit = sIn.GetRowEnumerator();
            int maxcol = 0;
            while (rit.MoveNext())
            {
                IRow row = (IRow)rit.Current;
                // Every source row must already exist in sOut, because GetRow returns null for a
                // row that was never created.
                sOut.GetRow(row.RowNum).HeightInPoints = row.HeightInPoints;
                if (row.LastCellNum > maxcol)
                {
                    maxcol = row.LastCellNum;
                }
            }
            // Returns the largest LastCellNum, which ChangeColumnWidth uses as an inclusive upper
            // bound.
            return maxcol;

        }

        /// <summary>
        /// 设置列宽
        /// </summary>
        /// <param name="sIn"></param>
        /// <param name="sOut"></param>
        /// <param name="maxCol"></param>
        private static void ChangeColumnWidth(ISheet sIn, ISheet sOut, int maxCol)
        {
            for (int j = 0; j <= maxCol; j++)
            {
                int width = sIn.GetColumnWidth(j);
                sOut.SetColumnWidth(j, width);
            }
        }



        /// <summary>
        /// 导入表格，带字段名
        /// </summary>
        /// <param name="control"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="dataTable"></param>
        /// <param name="firstRow"></param>
        /// <param name="firstColumn"></param>
        private static void ImportDataTableFieldNameShow(DiaViewMainControl control, int sheetIndex,
            DataTable dataTable, int firstRow, int firstColumn, bool isRegister)
        {
            // Leaves room for a header row plus every data row. Example: firstRow 1 and 10 rows
            // give maxRow 12, covering rows 0 to 11, with the names in row 1 and the data in rows
            // 2 to 11.
            var maxRow = firstRow + dataTable.Rows.Count + 1;
            // Example: firstColumn 1 and 4 columns give maxColumn 5, so columns 1 to 4 can hold
            // values.
            var maxColumn = firstColumn + dataTable.Columns.Count;
            if (maxRow > control.GridModelList[sheetIndex].RowCount)
            {
                control.GridModelList[sheetIndex].RowCount = maxRow;
            }
            if (maxColumn > control[sheetIndex].Model.ColumnCount)
            {
                control.GridModelList[sheetIndex].ColumnCount = maxColumn;
            }
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                // The column names fill the header row from firstColumn to the right, in table
                // column order.
                control.SetCellValueInISheet(sheetIndex, dataTable.Columns[i].ColumnName, firstRow, firstColumn + i);

            }
            ImportDataTableForData(control, sheetIndex, dataTable, firstRow + 1, firstColumn, isRegister);
        }

        /// <summary>
        /// 导入表格,无字段名
        /// </summary>
        /// <param name="control"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="dataTable"></param>
        /// <param name="firstRow"></param>
        /// <param name="firstColumn"></param>
        private static void ImportDataTableNoFieldNameShow(DiaViewMainControl control, int sheetIndex,
            DataTable dataTable, int firstRow, int firstColumn, bool isRegister)
        {
            // Grows the grid the same way as the header variant, keeping one spare row even though
            // no header is written.
            var maxRow = firstRow + dataTable.Rows.Count + 1;
            var maxColumn = firstColumn + dataTable.Columns.Count;
            if (maxRow > control.GridModelList[sheetIndex].RowCount)
            {
                control.GridModelList[sheetIndex].RowCount = maxRow;
            }
            if (maxColumn > control.GridModelList[sheetIndex].ColumnCount)
            {
                control.GridModelList[sheetIndex].ColumnCount = maxColumn;
            }
            ImportDataTableForData(control, sheetIndex, dataTable, firstRow, firstColumn, isRegister);
        }

        /// <summary>
        ///填充表格数
        /// </summary>
        /// <param name="control"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="dataTable"></param>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        private static void ImportDataTableForData(DiaViewMainControl control, int sheetIndex,
                DataTable dataTable, int startRow, int startColumn, bool isRegister)
        {
            // RowCount is read after the callers have grown the grid, so the loop covers every
            // grid row from startRow on but writes only where a table row exists.
            var maxRow = control.GridModelList[sheetIndex].RowCount;
            if (isRegister)
            {
                // Registration happens before any cell is written and records where the table
                // starts.
                control.RegisterDataSource(sheetIndex, startRow, startColumn, dataTable);
            }
            for (int i = startRow; i < maxRow; i++)
            {
                DataRow dataRow = null;
                if (i - startRow < dataTable.Rows.Count)
                {
                    dataRow = dataTable.Rows[i - startRow];
                }
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    if (dataRow != null)
                    {
                        var value = dataRow[j];
                        var dest = new object();
                        // A DBNull value becomes an empty string; any other value is written as it
                        // is.
                        if (value != System.DBNull.Value)
                        {
                            dest = dataRow[j];
                        }
                        else
                        {
                            dest = "";
                        }
                        control.SetCellValueInISheet(sheetIndex, dest, i, startColumn + j);
                    }
                }
            }
        }


        #region Excel公共行操作，增加新行，或者复制行
        /// <summary>
        /// copy行 复制行行为
        /// </summary>
        /// <param name="model"></param>
        /// <param name="mode"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="formats"></param>
        private static void CopyRows(this DiaViewMainControl model, int mode, int sheetIndex, int columnIndex, int startIndex, int endIndex, List<ElementFormatter> formats, int clearCol)
        {
            // mode is the number of passes. Every pass but the last copies the rows between
            // startIndex and endIndex through the adapter and runs the clear-and-format callback;
            // the last pass clears and formats without copying. Example: mode 3 gives two copies
            // and one direct pass, and mode 0 or less does nothing.
            SheetAdapter adapter = new SheetAdapter(model.TabItems[sheetIndex].Sheet);
            for (int i = 0; i < mode; i++)
            {
                if (i < mode - 1)
                {
                    adapter.CopyContentRows(columnIndex, startIndex, endIndex, () =>
                    {
                        // Clears the content at the start row and end row for clearCol and applies
                        // each formatter in list order between the two.
                        adapter.ClearCellContent(startIndex, clearCol);
                        if (formats != null && formats.Count > 0)
                        {
                            foreach (var item in formats)
                            {
                                item.Format(adapter);
                            }
                        }
                        adapter.ClearCellContent(endIndex, clearCol);
                    });
                }
                else
                {
                    adapter.ClearCellContent(startIndex, clearCol);
                    if (formats != null && formats.Count > 0)
                    {
                        foreach (var item in formats)
                        {
                            item.Format(adapter);
                        }
                    }
                    adapter.ClearCellContent(endIndex, clearCol);
                }
            }
        }
        #endregion



        #region 数据导出
        /// <summary>
        /// 从报表中的派数据生成数据表
        /// </summary>
        /// <param name="control"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="fromRow"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toRow"></param>
        /// <param name="toColumn"></param>
        /// <returns></returns>
        private static DataTable ExportDataTable(this DiaViewMainControl control, int sheetIndex,
            int fromRow, int fromColumn, int toRow, int toColumn)
        {
            // Builds one column per grid column from fromColumn to toColumn, named by the
            // formatted text in row fromRow.
            DataTable dataTable = new DataTable();
            GridModel model = control[sheetIndex].Model;
            for (int i = fromColumn; i <= toColumn; i++)
            {
                DataColumn column = new DataColumn();
                string c = model[fromRow, i].GetFormattedText(model[fromRow, i].CellValue.ToString());
                if (!dataTable.Columns.Contains(c))
                {
                    column.ColumnName = c;
                }
                else
                {
                    // A repeated name gets its grid column index appended. Example: "Value" in
                    // columns 3 and 5 gives columns "Value" and "Value5".
                    column.ColumnName = c + i.ToString();
                }
                dataTable.Columns.Add(column);
            }
            // Starts at fromRow, so the header row also appears as the first data row; every value
            // is stored as formatted text.
            for (int i = fromRow; i <= toRow; i++)
            {
                var dataRow = dataTable.NewRow();
                for (int j = fromColumn; j <= toColumn; j++)
                {
                    dataRow[j - fromColumn] = ((model[i, j].GetFormattedText(model[i, j].CellValue.ToString())));
                }
                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }
        #endregion

        #region 加载方法

        /// <summary>
        /// 把数据导入表格，比如Export的时候，先导出到表格，或者从数据库，导入表格，
        /// </summary>
        /// <param name="control"></param>
        /// <param name="table"></param>
        private static void ImportFromDataTable(this DiaViewMainControl control, DataTable table)
        {
            // Null parts, a null control or an empty table all return without touching the grid.
            if (table == null || table.Rows == null || table.Columns == null)
            {
                return;
            }
            if (control == null || table.Rows.Count == 0 || table.Columns.Count == 0)
            {
                return;
            }
            // Imports into sheet 0 with the names in row 1 and the data from row 2, starting at
            // column 1, and registers the data source.
            ImportFromDataTable(control, 0, table, isFieldNameShow: true, startRow: 1, startCol: 1);
        }
        #endregion


        #region 回写数据到Excel

     
        /// <summary>
        /// 回写表格的数据到指定的Datatable
        /// </summary>
        /// <param name="view"></param>
        /// <param name="dt"></param>
        /// <param name="firstRow"></param>
        /// <param name="firstColumn"></param>
        private static void ExportReportToDataTable(this DiaViewMainControl view,DataTable dt, int firstRow, int firstColumn)
        {
            // Existing rows are dropped first, so dt ends up holding only what the grid contains.
            dt.Rows.Clear();
            // firstRow is taken as the header row, so the data starts one row below it.
            for (int row = firstRow + 1; row < view.ActiveGrid.Model.RowCount; row++)
            {
                DataRow dataRow = dt.NewRow();
                var index = 0;
                var breakIndex = 0;
                // Grid columns map to dt columns by position from firstColumn; grid columns beyond
                // dt's column count are ignored.
                for (int column = firstColumn; column < view.ActiveGrid.Model.ColumnCount; column++)
                {
                    if (index > dt.Columns.Count - 1)
                    {
                        break;
                    }
                        var type = dt.Columns[index].DataType;

                    try
                    {
                        if (view.ActiveGrid.Model[row, column].CellValue.ToString() == "")
                        {
                            breakIndex++;
                        }
                        // Each value is converted to the dt column's type; a failed conversion is
                        // swallowed and that column keeps its default.
                        dataRow[index] = Convert.ChangeType(view.ActiveGrid.Model[row, column].CellValue, type);
                    }
                    catch
                    {

                    }
                    index++;
                }
                // A row is dropped only when every mapped cell was empty. Example: with 3 columns
                // and 2 empty cells the row is kept, but with all 3 empty it is skipped.
                if (breakIndex < dt.Columns.Count)
                {
                    dt.Rows.Add(dataRow);
                }
            }
        }

        #endregion

        #region 加载模板数据，用于监测值替代模板的变量值，从报表的Excel文件中获得数据的DataTable
        /// <summary>
        /// 从报表获得数据表
        /// </summary>
        /// <param name="view"></param>
        /// <param name="isFieldColumn"></param>
        /// <param name="sheetIndex"></param>
        /// <returns></returns>
        private static DataTable GetReportDataTable(this DiaViewMainControl view, bool isFieldColumn, int sheetIndex)
        {
            DataTable dataTable = new DataTable();
            // An empty grid returns null rather than an empty table.
            if (view[sheetIndex].Model.RowCount == 0 || view[sheetIndex].Model.ColumnCount == 0)
            {
                return null;
            }
            var columnNums = 0;

            string fieldName = "column";  //默认字段名

            // Row 1 is the header row; each non-empty header cell from column 1 on counts as one
            // field, named by its text or as column0, column1 and so on.
            for (int i = 1; i < view[sheetIndex].Model.ColumnCount; i++)
            {
                if (view[sheetIndex].Model[1, i].CellValue != null
                    && !string.IsNullOrEmpty(view[sheetIndex].Model[1, i].CellValue.ToString()))
                {
                    var newColumnName = view[sheetIndex].Model[1, i].CellValue.ToString();
                    if (isFieldColumn)
                    {
                        if (!dataTable.Columns.Contains(newColumnName))
                        {
                            dataTable.Columns.Add(newColumnName);
                        }

                    }
                    if (!isFieldColumn)
                    {
                        dataTable.Columns.Add(fieldName + columnNums.ToString());
                    }
                    columnNums++;
                }
            }
            // Data rows start at row 1 when the header is not used for names, or at row 2 when it
            // is.
            var index = 1;
            if (isFieldColumn)
            {
                index = 2; //如果是获得字段列的话，那么真正的数据从第3行开始
            }
            // 获得实际数据
            for (int j = index; j < view[sheetIndex].Model.RowCount; j++)
            {
                DataRow dataRow = dataTable.NewRow();
                var breakIndex = 0;
                for (int k = 0; k < columnNums; k++)
                {
                    // Values come from consecutive grid columns 1 to columnNums, so the positions
                    // of header cells with gaps between them are not followed.
                    if (view[sheetIndex].Model[j, k + 1].CellValue == null
                        || string.IsNullOrEmpty(view[sheetIndex].Model[j, k + 1].CellValue.ToString()))
                    {
                        breakIndex++;
                    }
                    dataRow[k] = view[sheetIndex].Model[j, k + 1].GetFormattedText(view[sheetIndex].Model[j, k + 1].CellValue);
                }
                // Rows whose cells are all empty are left out of the table.
                if (breakIndex != columnNums)
                {
                    dataTable.Rows.Add(dataRow);
                }
            }

            return dataTable;
        }
        #endregion

        #region 读取公共模板数据没

        /// <summary>
        /// 读取配置文件 解析为ResolveChain，这样就可以同步解析了，在读取窗口的时候
        /// </summary>
        /// <param name="control"></param>
        /// <param name="path"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        private static ResolveChain ReadCommonReplaceValue(DiaViewMainControl control,string path, ExcelVersion version)
        {
            // Reads the sheet descriptions from the template configuration; when there is nothing
            // to resolve, it returns null.
            List<ModelObject> cells = ReportTemplateSerializer.DeserializeReportTemplateConfig(path).SheetModelObjects;
            if (cells == null || cells.Count == 0)
            {
                return null;
            }
            ResolveChain chain = ParseTemplate();
            foreach (var smodel in cells)
            {
                // Every cell of every sheet is queued first, and then the worker is started once
                // with the chain.
                control.TasksManagement.AddTasks(smodel.Cells);
            }
            control.TasksManagement.ParseWorkerThread(chain);

            return chain;
        }
        /// <summary>
        /// 解析所有的 这个是支持非变量替换
        /// </summary>
        /// <returns></returns>
        private static ResolveChain ParseTemplate()
        {
            // Each resolver is built over the chain's shared ModelData, so all four work on the
            // same data.
            ResolveChain chain = new ResolveChain();
            //类型顺序设置
            chain.AddResolveEngineer(new RealTimeVariableResolve(chain.ModelData))
                .AddResolveEngineer(new StaticTextResolve(chain.ModelData))
                .AddResolveEngineer(new CommonFunctionResolve(chain.ModelData))
                 .AddResolveEngineer(new DefineFunctionResolve(chain.ModelData));
            return chain;
        }

/// <summary>
/// 打开模板文件，直接替换数据
/// </summary>
/// <param name="control"></param>
/// <param name="path"></param>
/// <param name="version"></param>
public static ResolveChain OpenTemplateForDirectReplaceData(this DiaViewMainControl control, string path, ExcelVersion version = ExcelVersion.Excel97to2003)
        {
            //这个文件必须已经存在于内存，采用表格生成后解析的方法
            OpenFileForDataTemplate(control, path);
            // The grid must be built by the open step first; only then are the template's cells
            // queued for resolution against it.
            return ReadCommonReplaceValue(control, path, version);

        }
        #endregion

        /// <summary>
        /// 从报表中获得一个DataSet
        /// </summary>
        /// <param name="view"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private static DataSet GetDataFromReport(this DiaViewMainControl view,int model)
        {
            // A positive model reads sheet 0; any other value passes -1, and in both cases
            // sheetIndex plus one is the second argument.
            int sheetIndex = model > 0 ? 0 : -1;
            DataSet ds = ImportExcelCommon.OpenExcelToDataSet(view.Workbook, sheetIndex, sheetIndex + 1, -1);
            if (ds != null && ds.Tables.Count > 0)
            {
                // Returns null when the workbook yields no tables.
                return ds;
            }
            return null;
        }

        //点击打开模板数据了   运行时改变
        private static void OpenFileModelObjectNoFresh(this DiaViewMainControl view, string path)
        {
            // Reads the template through the importer only; no sheets are disposed or added and
            // the view is not refreshed.
            TemplateImport import = new TemplateImport();
            import.OpenReportTemplate(view, path);
        }

        #endregion
    }
}
