/*
 * Keeps live values flowing into sub-report areas of an NPOI workbook while a report is being
 * viewed. AddRealTimeSubReport registers a sub-report's template cells either in record mode (mode
 * 1), where each new value of one main variable appends a band of rows, or in single-cell mode
 * (mode 0), where cells are overwritten with current values. A BackgroundWorker loop runs about
 * once a second: AddReportRowsByMainVariable takes the newest cached row for each record-mode
 * report and WriteContentToXls writes one band at RowIndex, then SingleCellChangeValue refreshes
 * the single cells. All of this state lives in the concurrent _subReportInfo dictionary, which
 * callers change while the worker reads it. Record mode writes nothing until
 * SetSubReportMainVariable has named the main variable, and when the worker stops every
 * subscription and registration is discarded, so sub-reports must be added again before
 * restarting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using LantaDex.ReportComponent;
using LantaDex.HMI.Report.Implement;
using LantaDex.ReportComponent.SerializeTemplate;
using System.IO;
using Helpers = DIAView.Common.Helpers;
using NPOI.SS.UserModel;
using System.Threading;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.HMI.DataSources;
using LantaDex.HMI.Core;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.DataSources.Interface;
using System.Data;
using DIAView.Common.Helpers;
using LantaDex.HMI.Report.Interface;
using System.ServiceModel;
using System.Windows.Threading;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Collections.Concurrent;
using NPOI.HSSF.UserModel;
using System.Xml.Serialization;

namespace LantaDex.HMI.Report.Implement
{
    /// <summary>
    /// Per-sub-report state. Row numbers are 1-based (SetCellValue subtracts 1). StartRow is the
    /// first template row, Span is the height of one band, RowIndex is the next row to write and
    /// EndIndex is the last row allowed before writing wraps back to StartRow.
    /// </summary>
    internal class SubReportInfo
    {
        public int Mode { get; set; }
        public int SheetIndex { get; set; }
        public int StartRow { get; set; }
        public int EndIndex { get; set; }
        public int Span { get; set; }
        public DataRow Data { get; set; }
        public int RowIndex { get; set; }
        public string Variable { get; set; }
        /// <summary>
        /// Template cells that are copied into every new band in record mode.
        /// </summary>
        List<CellInfo> cells = new List<CellInfo>();
        public List<CellInfo> Cells
        {
            get { return cells; }
            set { cells = value; }
        }

        /// <summary>
        /// Cache subscriptions made with AddCacheSubscribe. Their CachesId values are released when
        /// the worker completes.
        /// </summary>
        List<VaraibleChangeInfo> changeIds = new List<VaraibleChangeInfo>();
        public List<VaraibleChangeInfo> ChangeIds
        {
            get { return changeIds; }
            set { changeIds = value; }
        }

        /// <summary>
        /// Single-cell entries for modes other than 1. The list is locked because callers add to it
        /// while the worker takes snapshots of it.
        /// </summary>
        List<SubCellInfo> subCellInfos = new List<SubCellInfo>();
        public List<SubCellInfo> SubCellInfos
        {
            get { return subCellInfos; }
            set { subCellInfos = value; }
        }
    }

    /// <summary>
    /// Pairs a resolved variable path with the template cell it fills.
    /// </summary>
    internal class SubCellInfo
    {
        public string Path { get; set; }
        public CellInfo Cell { get; set; }
    }

    internal class SubReportRealTimeAction
    {
        #region 变量
        IAppletService _service;
        IWorkBookOperate _view;
        IWorkbook _workbook;

        /// <summary>
        /// Keyed by sub-report name. A concurrent dictionary is used because the worker enumerates
        /// it while callers add and remove entries.
        /// </summary>
        ConcurrentDictionary<string, SubReportInfo> _subReportInfo = new ConcurrentDictionary<string, SubReportInfo>();
        List<ModelObject> _mobjects;

        BackgroundWorker _updateWorker;
        /// <summary>
        /// When set, single-cell updates are skipped. The flag is also passed to every
        /// RefreshVisiableRow call.
        /// </summary>
        bool _isUpdatePause;
        /// <summary>
        /// Set by LogicPause only when it actually stopped a running worker, so LogicStart resumes
        /// only what LogicPause paused.
        /// </summary>
        private bool _isStarted = false;
        #endregion

        #region 构造
        public SubReportRealTimeAction(IAppletService service, IWorkBookOperate view, IWorkbook workbook)
        {
            this._service = service;
            this._view = view;
            this._workbook = workbook;
            this._mobjects = _view.Models;

            _updateWorker = new BackgroundWorker();
            _updateWorker.DoWork += _updateWorker_DoWork;
            _updateWorker.WorkerSupportsCancellation = true;
            _updateWorker.RunWorkerCompleted += _updateWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs after the loop exits on cancellation. It releases every cache subscription and
        /// clears all registrations, so after StopData or LogicPause the sub-reports must be
        /// registered again with AddRealTimeSubReport.
        /// </summary>
        void _updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            foreach (KeyValuePair<string, SubReportInfo> keyValPair in _subReportInfo)
            {
                List<VaraibleChangeInfo> varChangeInfos = keyValPair.Value.ChangeIds;
                if (varChangeInfos.Count > 0)
                {
                    foreach (VaraibleChangeInfo varChangeInfo in varChangeInfos)
                    {
                        if (_service != null)
                        {
                            _service.RemoveCacheSubscribe(varChangeInfo.CachesId);
                        }
                    }
                    varChangeInfos.Clear();
                }
            }
            _subReportInfo.Clear();
        }

        /// <summary>
        /// Runs until cancelled. The one-second pause is split into 20 sleeps of 50 ms so that a
        /// cancel request ends the loop within about 50 ms. An exception from SingleCellChangeValue
        /// is not caught here; it ends DoWork, and the library then raises RunWorkerCompleted with
        /// the error.
        /// </summary>
        void _updateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                //多变量
                AddReportRowsByMainVariable();
                //单变量
                SingleCellChangeValue();
                for (int i = 0; i < 20; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    if (_updateWorker.CancellationPending)
                    {
                        return;
                    }
                }
            }
        }
        #endregion
        #region 属性
        public bool IsUpdatePause { set { _isUpdatePause = value; } }

        /// <summary>
        /// Sub-report templates of the active sheet. It throws if ActiveSheet is outside _mobjects,
        /// which is why AddRealTimeSubReport checks the index first.
        /// </summary>
        public List<ModelObject> SubMobjects
        {
            get { return _mobjects[_view.ActiveSheet].SubReportTemplates; }
        }
        #endregion
        #region 开始
        /// <summary>
        /// Reloads the models from the view and returns when there are none. Calling it while the
        /// worker is busy does nothing.
        /// </summary>
        public void StartData()
        {
            _mobjects = _view.Models;
            if (_mobjects == null || _mobjects.Count == 0)
            {
                return;
            }
            if (!this._updateWorker.IsBusy)
            {
                this._updateWorker.RunWorkerAsync();
            }
        }
        #endregion

        #region 停止
        /// <summary>
        /// CancelAsync only requests a stop; the loop notices it at its next check, and cleanup
        /// then runs in RunWorkerCompleted.
        /// </summary>
        public void StopData()
        {
            if (this._updateWorker.IsBusy)
            {
                this._updateWorker.CancelAsync();
            }
        }
        #endregion

        #region LogicPause
        /// <summary>
        /// Same as StopData, but it also records that a running worker was stopped so LogicStart
        /// can resume it.
        /// </summary>
        public void LogicPause()
        {
            if (this._updateWorker.IsBusy)
            {
                this._updateWorker.CancelAsync();
                _isStarted = true;
            }
        }
        #endregion

        #region LogicStart
        /// <summary>
        /// Does nothing unless LogicPause stopped a running worker. If the worker is still
        /// finishing its cancellation, the restart is skipped and _isStarted stays true, so a later
        /// call can try again.
        /// </summary>
        public void LogicStart()
        {
            if (_isStarted)
            {
                _mobjects = _view.Models;
                if (_mobjects == null || _mobjects.Count == 0)
                {
                    return;
                }
                if (!this._updateWorker.IsBusy)
                {
                    this._updateWorker.RunWorkerAsync();
                    _isStarted = false;
                }
            }
        }
        #endregion

        #region 添加实时数据
        /// <summary>
        /// Returns the existing entry, or creates one tagged with the active sheet. The sheet index
        /// is fixed when the entry is first created.
        /// </summary>
        SubReportInfo GetSubDataTableTotal(string subReportName)
        {
            if (_subReportInfo.ContainsKey(subReportName))
            {
                return _subReportInfo[subReportName];
            }
            SubReportInfo tableTotal = new SubReportInfo();
            tableTotal.SheetIndex = _view.ActiveSheet;
            _subReportInfo.TryAdd(subReportName, tableTotal);
            return tableTotal;
        }

        /// <summary>
        /// 添加报表模板记录的变量cell
        /// </summary>
        /// <param name="subReportName"></param>
        public void AddRealTimeSubReport(string subReportName, int mode)
        {
            // Registers the variable cells of one sub-report of the active sheet. It returns early
            // when there are no models or when the active sheet index lies past the model list,
            // which would make SubMobjects index out of range.
            if (_mobjects == null || _mobjects.Count == 0 || _view.ActiveSheet > _mobjects.Count - 1)
            {
                return;
            }

            ModelObject subMobject = SubMobjects.Find(x => x.SubReportName == subReportName);
            if (subMobject == null)
            {
                return;
            }

            SubReportInfo subTable = GetSubDataTableTotal(subReportName);
            List<VaraibleChangeInfo> changeIds = subTable.ChangeIds;
            List<SubCellInfo> subCellInfos = subTable.SubCellInfos;
            for (int i = 0; i < subMobject.Cells.Count; i++)
            {
                CellInfo cell = subMobject.Cells[i];
                if (!string.IsNullOrEmpty(cell.Value) && cell.Value.Length >= 1)
                {
                    // The first character of the cell text is dropped before the rest is passed to
                    // GetObjectField. An empty result means the cell holds no variable and is
                    // skipped.
                    string path = RTVFunctionEngine.GetInstance().GetObjectField(cell.Value.Substring(1));
                    // Duplicates are filtered only against changeIds. Mode 0 never adds to
                    // changeIds here, so in that mode every variable cell is added, even when
                    // paths repeat.
                    if (!string.IsNullOrEmpty(path) && changeIds.Exists(w => w.VaraiblePath == path) == false)
                    {
                        if (mode == 1)
                        {
                            // TriggerTime gets no subscription because its value comes from each
                            // cached row. The cell is still recorded below, so it is written.
                            if (path != "TriggerTime")
                            {
                                changeIds.Add(new VaraibleChangeInfo()
                                {
                                    VaraiblePath = path,
                                    CachesId = _service.AddCacheSubscribe(path)
                                });
                            }
                            //记录行
                            if (subTable.StartRow == 0)
                            {
                                // StartRow 0 means the position is not set yet. The first variable
                                // cell fixes StartRow and takes Span from its height: for example,
                                // Top 5 and Bottom 6 give Span 2. SetSubReportMainVariable later
                                // resets RowIndex to StartRow.
                                subTable.StartRow = cell.RowIndex;
                                subTable.Span = cell.Bottom - cell.Top + 1;
                            }
                            else
                            {
                                if (cell.RowIndex < subTable.RowIndex)
                                {
                                    subTable.RowIndex = cell.RowIndex;
                                }
                            }
                            //记录cell
                            if (subTable.Cells == null)
                            {
                                subTable.Cells = new List<CellInfo>();
                            }
                            subTable.Cells.Add(cell);
                        }
                        else
                        {
                            // Locked because the worker copies this list in SingleCellChangeValue.
                            lock (subCellInfos)
                            {
                                subCellInfos.Add(new SubCellInfo() { Path = path, Cell = cell });
                            }
                        }
                    }
                }
            }

            // The mode is stored after the cells are collected, so the last call for a name
            // decides its mode.
            subTable.Mode = mode;
            //统一订阅变量（每次实时查看的时候）
            if (mode == 0)
            {
                // Each time a mode-0 report is added, the paths of every mode-0 report are
                // resubscribed, with one UpdateSubscribe call per report and TriggerTime left out.
                foreach (SubReportInfo info in _subReportInfo.Values.ToList().FindAll(w => w.Mode == 0))
                {
                    List<SubCellInfo> cInfos = info.SubCellInfos;
                    if (cInfos.Count > 0)
                    {
                        List<string> variablePaths = cInfos.Where(w => w.Path != "TriggerTime").Select(w => w.Path).ToList();
                        if (variablePaths.Count > 0)
                        {
                            HmiManager.GetInstance().DataManager.IProjectApplet.UpdateSubscribe(variablePaths);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 写入直接变量的实时数据
        /// </summary>
        /// <param name="subReportName"></param>
        /// <param name="valuePath"></param>
        /// <param name="totalRowCount"></param>
        public void SetSubReportMainVariable(string subReportName, string valuePath, int totalRowCount)
        {
            //操作权限变化 可能导致变量变化
            if (!_subReportInfo.ContainsKey(subReportName))
            {
                // Names that were never added with AddRealTimeSubReport are ignored.
                return;
            }

            // The existing subscription is looked up here ignoring case, while
            // AddReportRowsByMainVariable matches Variable against paths case-sensitively.
            var changeIds = _subReportInfo[subReportName].ChangeIds;
            //查订阅
            if (!changeIds.Exists(w => w.VaraiblePath.ToLower() == valuePath.ToLower()))
            {
                changeIds.Add(new VaraibleChangeInfo()
                {
                    VaraiblePath = valuePath,
                    CachesId = _service.AddCacheSubscribe(valuePath)
                });
            }

            // Resets writing to the first template row. For example, StartRow 3 and totalRowCount
            // 10 give EndIndex 12, so bands go to rows 3 through 12.
            SubReportInfo value = _subReportInfo[subReportName];
            //记录开始行
            value.RowIndex = value.StartRow;
            value.EndIndex = totalRowCount + value.StartRow - 1;
            value.Variable = valuePath;

            //需要处理少一行少一组数据
            if ((totalRowCount - value.RowIndex) % value.Span != 0)
            {
                return;
            }
            //扩大行
            _view.SetRowCount(totalRowCount);
        }
        #endregion

        #region 删除实时数据
        /// <summary>
        /// 删除订阅的订阅
        /// </summary>
        /// <param name="subReportName"></param>
        public void RemoveRealTimeSubReport(string subReportName)
        {
            // Removing the entry stops the worker from writing this sub-report from its next pass
            // on.
            if (_subReportInfo.ContainsKey(subReportName))
            {
                SubReportInfo tTable;
                _subReportInfo.TryRemove(subReportName, out tTable);
            }
        }
        #endregion
        /// <summary>
        /// For each report not in mode 1, it copies the cell list under the lock and writes each
        /// cell. TriggerTime cells get the local time in the default format, and other cells get
        /// the current value, which is written both to the view's sheet and to the NPOI workbook. A
        /// null value leaves the cell as it was, and -1 means no style is copied.
        /// </summary>
        private void SingleCellChangeValue()
        {
            if (_isUpdatePause)
            {
                return;
            }

            foreach (KeyValuePair<string, SubReportInfo> keyValuePair in _subReportInfo)
            {
                if (keyValuePair.Value.Mode != 1)
                {
                    List<SubCellInfo> subCellInfos;
                    lock (keyValuePair.Value.SubCellInfos)
                    {
                        subCellInfos = keyValuePair.Value.SubCellInfos.ToList();
                    }
                    foreach (SubCellInfo subCellInfo in subCellInfos)
                    {
                        if (_updateWorker.CancellationPending)
                        {
                            return;
                        }

                        if (subCellInfo.Path.Equals("TriggerTime"))
                        {
                            SetCellValue(keyValuePair.Value.SheetIndex, subCellInfo.Cell, DateTime.Now.ToString(), -1);
                        }
                        else
                        {
                            object value = _service.GetCurrentData(subCellInfo.Path);
                            if (value != null)
                            {
                                _view.Excelsheet.SetSingleCell(keyValuePair.Value.SheetIndex, subCellInfo.Cell, value.ToString());
                                SetCellValue(keyValuePair.Value.SheetIndex, subCellInfo.Cell, value.ToString(), -1);
                            }
                        }
                    }
                }
            }

            // After the pass, each distinct RowIndex of every report is refreshed, including
            // record-mode reports.
            IEnumerable<int> rowIndexes = _subReportInfo.Values.Select(x => x.RowIndex).Distinct();
            foreach (int rowIndex in rowIndexes)
            {
                _view.RefreshVisiableRow(rowIndex, _isUpdatePause);
            }
        }

        /// <summary>
        /// For each report whose mode is not 0 and that has a main variable and subscriptions, it
        /// reads the cached realtime table and writes its last row as a new band. Every exception
        /// is swallowed, so the loop keeps running, but an error in one report also skips the
        /// reports after it in that pass.
        /// </summary>
        private void AddReportRowsByMainVariable()
        {
            try
            {
                foreach (string subkey in _subReportInfo.Keys)
                {
                    SubReportInfo data;
                    if (_subReportInfo[subkey].Mode != 0)
                    {
                        var changeIds = _subReportInfo[subkey].ChangeIds;
                        if (changeIds.Count == 0)
                        {
                            continue;
                        }

                        data = _subReportInfo[subkey];
                        if (string.IsNullOrEmpty(data.Variable))
                        {
                            continue;
                        }
                        // Wraps once a write would pass EndIndex, so the oldest bands are
                        // overwritten. For example, StartRow 3, EndIndex 12 and Span 2 write at
                        // rows 3, 5, 7, 9 and 11; then RowIndex becomes 13 and goes back to 3.
                        if (data.RowIndex > data.EndIndex)
                        {
                            data.RowIndex = data.StartRow;
                        }

                        VaraibleChangeInfo changeId = changeIds.Find(w => w.VaraiblePath == data.Variable);
                        if (changeId != null)
                        {
                            DataTable dt = _service.GetVarRealtimeDt(changeId.CachesId);
                            if (dt != null && dt.Rows.Count != 0)
                            {
                                DataRow dr = dt.Rows.Cast<DataRow>().Last();
                                data.Data = dr;
                                GetValuesToDic(data);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads the Value and TriggerTime columns. If TriggerTime cannot be converted,
        /// Convert.ToDateTime throws and the caller's catch drops the row. A DBNull value is not
        /// null, but its ToString is empty, so it writes nothing.
        /// </summary>
        private void GetValuesToDic(SubReportInfo tableTotal)
        {
            DataRow dr = tableTotal.Data;
            object value = dr["Value"];
            DateTime triggerTime = Convert.ToDateTime(dr["TriggerTime"]);
            if (value == null)
            {
                return;
            }
            string fixedValue = value.ToString();
            if (string.IsNullOrEmpty(fixedValue))
            {
                return;
            }
            WriteContentToXls(tableTotal, fixedValue, triggerTime);
        }

        /// <summary>
        /// Writes only template cells at or above StartRow, which are the record row. Each one is
        /// cloned and moved to RowIndex, takes its style from the template row, and is filled. The
        /// visible row is then refreshed and RowIndex moves down by one Span.
        /// </summary>
        private void WriteContentToXls(SubReportInfo st, string dvalue, DateTime dtime)
        {
            List<CellInfo> cells = st.Cells;
            foreach (CellInfo cell in cells)
            {
                string content = string.Empty;
                //添加记录模式 只写入记录那行
                if (!string.IsNullOrEmpty(cell.Value) && cell.RowIndex <= st.StartRow)
                {
                    string path = RTVFunctionEngine.GetInstance().GetObjectField(cell.Value.Substring(1));
                    if (string.IsNullOrEmpty(path))
                    {
                        continue;
                    }
                    // The main variable's cell gets the value from the cached row, TriggerTime
                    // gets the row's time in the view's DateTimeFormat, and other variables get
                    // their current value, or an empty string when it is null.
                    if (st.Variable != path)
                    {
                        if (path.Equals("TriggerTime"))
                        {
                            content = dtime.ToString(_view.DateTimeFormat);
                        }
                        else
                        {
                            object value = _service.GetCurrentData(path);
                            if (value != null)
                            {
                                content = value.ToString();
                            }
                        }
                    }
                    else
                    {
                        content = dvalue;
                    }

                    var newCell = (CellInfo)cell.Clone();
                    int row = newCell.RowIndex;
                    newCell.RowIndex = st.RowIndex;
                    if (newCell.IsMerge)
                    {
                        newCell.Top = newCell.RowIndex;
                        // The merged range keeps its height: a template with Top 3 and Bottom 4
                        // written at RowIndex 7 becomes Top 7 and Bottom 8.
                        newCell.Bottom = newCell.Top + cell.Bottom - cell.Top;
                    }

                    // The template's 1-based row minus 1 is the 0-based row that SetCellValue
                    // reads the cell style from.
                    SetCellValue(st.SheetIndex, newCell, content, row - 1);
                }
            }
            _view.RefreshVisiableRow(st.RowIndex, _isUpdatePause);
            st.RowIndex = st.RowIndex + st.Span;
        }
        #region Dispose方法
        public void Dispose()
        {
            this.StopData();
        }
        #endregion

        #region SetCellValue
        /// <summary>
        /// Converts the 1-based row and column to 0-based, and creates the row and cell if they are
        /// missing. It copies the style of the same column in the 0-based row firstRowIndex unless
        /// that is -1, adds the merged region once, and always stores the value as a string.
        /// </summary>
        private void SetCellValue(int sheetIndex, CellInfo cellInfo, string value, int firstRowIndex)
        {
            if (cellInfo.RowIndex < 0 || cellInfo.ColumnIndex < 0)
            {
                return;
            }

            int rowIndex = cellInfo.RowIndex - 1;
            int cellIndex = cellInfo.ColumnIndex - 1;
            ISheet sheet = _workbook.GetSheetAt(sheetIndex);
            IRow row = sheet.GetRow(rowIndex);
            if (row == null)
            {
                row = sheet.CreateRow(rowIndex);
            }
            ICell newCell = row.GetCell(cellIndex);
            if (newCell == null)
            {
                newCell = row.CreateCell(cellIndex);
            }
            if (firstRowIndex != -1)
            {
                ICell headCell = null;
                IRow headRow = sheet.GetRow(firstRowIndex);
                if (headRow != null)
                {
                    headCell = headRow.GetCell(cellIndex);
                }
                if (headCell != null)
                {
                    newCell.CellStyle = headCell.CellStyle;
                }
            }
            if (cellInfo.IsMerge)
            {
                // CellRangeAddress takes first row, last row, first column and last column, all
                // 0-based.
                NPOI.SS.Util.CellRangeAddress cellrangeaddress = new NPOI.SS.Util.CellRangeAddress(cellInfo.Top - 1, cellInfo.Bottom - 1, cellInfo.Left - 1, cellInfo.Right - 1);
                if (!HasMergedRegion(sheet, cellrangeaddress))
                {
                    sheet.AddMergedRegion(cellrangeaddress);
                }
            }
            newCell.SetCellValue(value);
        }

        /// <summary>
        /// Scans the sheet's merged regions for one with exactly the same four bounds. A region
        /// that overlaps but has different bounds counts as absent.
        /// </summary>
        private static bool HasMergedRegion(ISheet sheet, NPOI.SS.Util.CellRangeAddress range)
        {
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                NPOI.SS.Util.CellRangeAddress r = sheet.GetMergedRegion(i);
                if (r != null && r.FirstRow == range.FirstRow && r.LastRow == range.LastRow && r.FirstColumn == range.FirstColumn && r.LastColumn == range.LastColumn)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion SetCellValue
    }
}
