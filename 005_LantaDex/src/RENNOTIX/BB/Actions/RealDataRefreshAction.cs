/*
 * Keeps cells of an NPOI workbook filled with live values of variables tagged in report template
 * cells, driven by a System.Threading.Timer whose callbacks run on thread-pool threads. Initialize
 * builds one SheetContext per template model, and each context parses its tagged cells into
 * CellTagInfo entries and subscribes their variables. In mode 1, SetMainVariable or
 * SetTotalRowCount is called while the timer is stopped; each tick then writes a new row at every
 * tag's CurrentRow, wrapping to the template row after TotalCount writes. Otherwise the one-second
 * tick rewrites the template cells in place, and OnRefreshUIEvent follows each tick.
 */
using LantaDex.HMI.DataSources.Interface;
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LantaDex.RENNOTIX.BB.Actions
{
    internal class RealDataRefreshAction
    {
        /// <summary>
        /// Raised after every successful tick with null sender and arguments, on the timer's
        /// thread-pool thread rather than the UI thread.
        /// </summary>
        public event EventHandler OnRefreshUIEvent;
        /// <summary>
        /// Non-null while refreshing runs; SetMainVariable and SetTotalRowCount refuse to change
        /// settings while it exists.
        /// </summary>
        private System.Threading.Timer _timer;
        private IAppletService _service;
        /// <summary>
        /// Keyed by ModelObject.SheetId; Dictionary.Add throws if two models share a SheetId.
        /// </summary>
        private Dictionary<string, SheetContext> _sheetContextDic = new Dictionary<string, SheetContext>();
        /// <summary>
        /// Cache subscription of the main variable; 0 and -1 are treated as no subscription.
        /// </summary>
        private int _subscribeId;
        private string _mainVariable;
        /// <summary>
        /// 1 selects row-appending driven by the main variable; any other value makes RefreshData
        /// overwrite template cells in place.
        /// </summary>
        private int _mode;
        /// <summary>
        /// Copied to every SheetContext.IsClear only when SetMainVariable or SetTotalRowCount runs.
        /// </summary>
        private bool _isClearOld = true;
        /// <summary>
        /// Remembers which callback and period were started so LogicStart can recreate the same
        /// timer.
        /// </summary>
        private bool _isFixedPeriod;
        private int _period;
        /// <summary>
        /// Set only by LogicPause when a timer was actually running, so LogicStart restarts only
        /// what was paused.
        /// </summary>
        private bool _isStarted;

        public RealDataRefreshAction(IAppletService service)
        {
            _service = service;
        }

        /// <summary>
        /// Does nothing if a timer already exists; due time 0 fires the first tick at once, then
        /// every 1000 ms.
        /// </summary>
        public void StartTimer()
        {
            if (this._timer == null)
            {
                _isFixedPeriod = false;
                this._timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.RefreshData), null, 0, 1000);
            }
        }

        /// <summary>
        /// Period is in milliseconds and drives RefreshDataByTime, which appends a row per tick
        /// regardless of mode.
        /// </summary>
        public void StartTimer(int period)
        {
            if (this._timer == null)
            {
                _isFixedPeriod = true;
                this._timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.RefreshDataByTime), null, 0, period);
                _period = period;
            }
        }

        public void Initialize(List<ModelObject> modelObjects, IWorkbook workbook, string dateTimeFormat, int mode)
        {
            // Stopping first keeps a tick from iterating the dictionary while it is being rebuilt.
            StopTimer();

            // Requires one model per sheet, e.g. 3 models against 2 sheets leaves mode and
            // contexts unchanged with the timer stopped.
            if (modelObjects.Count != workbook.NumberOfSheets)
                return;

            _mode = mode;
            _sheetContextDic.Clear();
            foreach (var modelObject in modelObjects)
            {
                // The sheet is looked up by the model's SheetName, not by position.
                var context = new SheetContext(modelObject, workbook.GetSheet(modelObject.SheetName), _service, dateTimeFormat);
                context.InitSheetContext(mode, workbook);
                _sheetContextDic.Add(modelObject.SheetId, context);
            }
        }

        public void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                this._timer = null;
            }
        }

        /// <summary>
        ///  从Report MainWindow打开AlarmQuery工具后，定时订阅取消，所以当AlarmQuery工具关闭时,再次激活定时订阅功能。
        /// </summary>
        public void LogicPause()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                this._timer = null;
                _isStarted = true;
            }
        }

        /// <summary>
        /// 资源释放后，重新启动定时订阅。
        /// </summary>
        public void LogicStart()
        {
            // Recreates the timer with the callback and period last chosen by StartTimer, then
            // clears the flag so a second call does nothing.
            if (_isStarted && _timer == null)
            {
                if (_isFixedPeriod)
                {
                    this._timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.RefreshDataByTime), null, 0, _period);
                }
                else
                {
                    this._timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.RefreshData), null, 0, 1000);
                }
                _isStarted = false;
            }
        }

        public void Dispose()
        {
            StopTimer();
            // Only a real subscription id is handed back to the service.
            if (_subscribeId != 0 && _subscribeId != -1)
                _service.RemoveCacheSubscribe(_subscribeId);
        }

        public bool SetMainVariable(string valuePath, int totalRowCount)
        {
            // Only allowed in mode 1 with the timer stopped, so contexts are never reconfigured
            // mid-tick.
            if (_timer != null || _mode != 1)
                return false;

            if (totalRowCount <= 0)
            {
                HMI.Core.Common.CoreLogger.Error("totalRowCount error");
                return false;
            }

            // Subscribes only when the path changes; the previous subscription is removed first,
            // and a repeated path reuses the existing id.
            if (_mainVariable != valuePath)
            {
                if (_mainVariable != null)
                    _service.RemoveCacheSubscribe(_subscribeId);

                var id = _service.AddCacheSubscribe(valuePath);
                if (id == 0 || id == -1)
                {
                    HMI.Core.Common.CoreLogger.Error("Suscribe main variable error");
                    return false;
                }

                _subscribeId = id;
                _mainVariable = valuePath;
            }

            // Each context is updated even when the path is unchanged, which re-picks the main tag
            // and resets the row count.
            foreach (var context in _sheetContextDic.Values)
            {
                context.SetMainVariable(valuePath, totalRowCount);
                context.IsClear = _isClearOld;
            }

            return true;
        }

        /// <summary>
        /// Switches every sheet to row-appending without a main variable: passing null matches no
        /// tag, so any earlier main tag returns to the ordinary tags.
        /// </summary>
        public bool SetTotalRowCount(int totalRowCount)
        {
            if (_timer != null || _mode != 1)
                return false;

            if (totalRowCount <= 0)
            {
                HMI.Core.Common.CoreLogger.Error("totalRowCount error");
                return false;
            }

            foreach (var context in _sheetContextDic.Values)
            {
                context.SetMainVariable(null, totalRowCount);
                context.IsClear = _isClearOld;
            }

            // Only the local id and path are reset; the service is not asked to drop the
            // subscription here.
            _subscribeId = 0;
            _mainVariable = null;
            return true;
        }

        public void SetClearOldDataFlag(int clearOld)
        {
            // Any positive value enables clearing; it reaches the contexts on the next
            // SetMainVariable or SetTotalRowCount.
            _isClearOld = clearOld > 0 ? true : false;
        }

        private void RefreshData(object sender)
        {
            try
            {
                ProcessValue value = null;
                // The main variable is sampled once per tick and the same sample is shared by
                // every sheet.
                if (_mode == 1)
                {
                    value = GetProcessData();
                }

                foreach (var sheetContext in _sheetContextDic.Values)
                {
                    if (_mode == 1)
                        sheetContext.UpdateMultiCellsByMainVariable(value);
                    else
                        sheetContext.UpdateSingleCell();
                }

                //刷新界面
                OnRefreshUIEvent?.Invoke(null, null);
            }
            catch (Exception e)
            {
                // Exceptions are logged so a failing tick does not escape the thread-pool
                // callback; the UI event is then skipped for that tick.
                LantaDex.HMI.Core.Common.CoreLogger.Error(e.Message);
            }
        }

        /// <summary>
        /// 定时刷新
        /// </summary>
        /// <param name="sender"></param>
        private void RefreshDataByTime(object sender)
        {
            try
            {
                // Mode and main variable are ignored here: every tick writes a new row with
                // DateTime.Now as the trigger time.
                foreach (var sheetContext in _sheetContextDic.Values)
                {
                     sheetContext.UpdateMultiCellsByTime();
                }
                //刷新界面
                OnRefreshUIEvent?.Invoke(null, null);
            }
            catch (Exception e)
            {
                LantaDex.HMI.Core.Common.CoreLogger.Error(e.Message);
            }
        }

        private ProcessValue GetProcessData()
        {
            // The realtime table for the main subscription; only its last row is used as the
            // sample.
            var dt = _service.GetVarRealtimeDt(_subscribeId);
            if (dt == null || dt.Rows.Count == 0)
                return null;

            DataRow dataRow = dt.Rows.Cast<System.Data.DataRow>().Last();
            try
            {
                var value = dataRow["Value"];
                // Convert.ToDateTime throws on a DBNull or unparsable TriggerTime, which is logged
                // and yields null, so that tick writes nothing in mode 1.
                var time = Convert.ToDateTime(dataRow["TriggerTime"]);
                if (value == null)
                    return null;

                return new ProcessValue()
                {
                    Time = time,
                    Value = value
                };
            }
            catch (Exception e)
            {
                LantaDex.HMI.Core.Common.CoreLogger.Error(e.Message);
            }
            return null;
        }
    }

    /// <summary>
    /// Holds the tagged cells of one worksheet and writes values into them; the main-variable tag
    /// is kept apart from the ordinary tags.
    /// </summary>
    class SheetContext
    {
        private IAppletService _service;
        private List<CellTagInfo> _tagVariables = new List<CellTagInfo>();
        private ModelObject _modelObject;
        private ISheet _sheet;
        private CellTagInfo _mainVariable;
        private readonly string _dateTimeFormat;
        /// <summary>
        /// Ticks seen in the current clearing cycle; starts at 1 and drives when ClearData runs.
        /// </summary>
        private int _count = 1;
        private int _totalCount;
        private bool _isClear;

        public SheetContext(ModelObject modelObject, ISheet sheet, IAppletService service, string dateTimeFormat)
        {
            _service = service;
            _modelObject = modelObject;
            _sheet = sheet;
            _dateTimeFormat = dateTimeFormat;
        }

        public bool IsClear { get => _isClear; set => _isClear = value; }

        /// <summary>
        /// Template cell indices are 1-based and are shifted to NPOI's 0-based rows and columns;
        /// cells without a variable tag are skipped.
        /// </summary>
        public void InitSheetContext(int mode, IWorkbook workbook)
        {
            _tagVariables.Clear();
            foreach (var cell in _modelObject.Cells)
            {
                var tagVar = ParseHistoryVariableUtil.GetVariablePathFromTag(cell.Value);
                if (string.IsNullOrEmpty(tagVar))
                    continue;

                MergeInfo mergeInfo = null;
                // GetCell creates the row and cell if absent, so the captured style exists for
                // each tagged position.
                ICell templateCell = GetCell(cell.RowIndex - 1, cell.ColumnIndex - 1);
                // Merged ranges are tracked only in mode 1, where each appended row repeats the
                // merge below the previous one.
                if (mode == 1 && cell.IsMerge)
                {
                    mergeInfo = new MergeInfo(cell.Top - 1, cell.Bottom - 1, cell.Left - 1, cell.Right - 1);
                }

                // The trigger-time cell gets a date format built from the configured format
                // string, which SetValue later reads back from the cell style.
                if (tagVar == "TriggerTime" && workbook != null)
                {
                    LantaDex.RENNOTIX.BB.ExportUtil.CreateOldCellFormat(templateCell, workbook, _dateTimeFormat);
                }
                _tagVariables.Add(new CellTagInfo(cell.RowIndex - 1, cell.ColumnIndex - 1, tagVar, mergeInfo, templateCell.CellStyle));
            }
            // Trigger time is produced locally, so only real variable paths are subscribed.
            List<string> variablePaths = _tagVariables.Where(x => x.Variable != "TriggerTime").Select(n => n.Variable).ToList();
            if ((variablePaths?.Count ?? 0) > 0)
            {
                HMI.Core.Core.HmiManager.GetInstance().DataManager.IProjectApplet.UpdateSubscribe(variablePaths);
            }
        }

        public void SetMainVariable(string mainVar, int totalCount)
        {
            // Any earlier main tag goes back to the ordinary list first, so choosing a new main
            // variable never loses a cell.
            if (_mainVariable != null)
            {
                _tagVariables.Add(_mainVariable);
                _mainVariable = null;
            }

            // Only the first tag with that path becomes the main tag; it is removed from the list
            // so it is written from the sampled value instead of GetCurrentData.
            var mainTag = _tagVariables.Find(x => x.Variable == mainVar);
            if (mainTag != null)
            {
                mainTag.TotalCount = totalCount;
                _mainVariable = mainTag;
                _tagVariables.Remove(mainTag);
            }

            this.SetTotalRowCount(totalCount);
        }

        public void SetTotalRowCount(int totalCount)
        {
            foreach (var tag in _tagVariables)
            {
                tag.TotalCount = totalCount;
            }
            _totalCount = totalCount;
        }

        /// <summary>
        /// Blanks every row position of a full cycle, at row Span*i + RowIndex; e.g. a tag at row 4
        /// with span 2 and total 3 clears rows 4, 6 and 8.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < _totalCount; i++)
            {
                foreach (var tag in _tagVariables)
                {
                    SetCellValue(tag.Span * i + tag.RowIndex, tag.ColumnIndex, null);
                }

                if (_mainVariable != null)
                {
                    SetCellValue(_mainVariable.Span * i + _mainVariable.RowIndex, _mainVariable.ColumnIndex, null);
                }
            }
        }

        public void UpdateMultiCellsByMainVariable(ProcessValue data)
        {
            if (data == null)
                return;

            // With total 3, ticks 1 to 3 raise the counter to 4; tick 4 finds 4 > 3, clears the
            // block and resets to 2, while the tags wrap back to their template rows for that
            // write.
            if (_isClear)
            {
                if (_count <= _totalCount)
                {
                    _count++;
                }
                else
                {
                    ClearData();
                    _count = 2;
                }
            }

            // The main cell shows the sampled value itself, while other tags are read fresh from
            // the service at the same moment.
            if (_mainVariable != null)
            {
                SetCellValue(_mainVariable.CurrentRow, _mainVariable.ColumnIndex, data.Value, _mainVariable.Merge, _mainVariable.CellStyle);
                _mainVariable.AddCurrentRow();
            }

            foreach (var tag in _tagVariables)
            {
                object value = null;
                if (tag.Variable.Equals("TriggerTime"))
                {
                    value = data.Time;
                }
                else
                {
                    value = _service.GetCurrentData(tag.Variable);
                }

                SetCellValue(tag.CurrentRow, tag.ColumnIndex, value, tag.Merge, tag.CellStyle);
                tag.AddCurrentRow();
            }
        }

        public void UpdateMultiCellsByTime()
        {
            if (_isClear)
            {
                if (_count <= _totalCount)
                {
                    _count++;
                }
                else
                {
                    ClearData();
                    _count = 2;
                }
            }

            // A tag picked as main variable is not in this list, so timed refresh never writes it,
            // though ClearData still blanks it.
            foreach (var tag in _tagVariables)
            {
                object value = null;
                if (tag.Variable.Equals("TriggerTime"))
                {
                    value = DateTime.Now;
                }
                else
                {
                    value = _service.GetCurrentData(tag.Variable);
                }

                SetCellValue(tag.CurrentRow, tag.ColumnIndex, value, tag.Merge, tag.CellStyle);
                tag.AddCurrentRow();
            }
        }

        public void UpdateSingleCell()
        {
            foreach (var tag in _tagVariables)
            {
                //确保在YYYY-MM-dd HH：MM：ss 时间间隔下可以刷新，所以默认实时获取值
                if (tag.Variable.Equals("TriggerTime"))
                {
                    SetCellValue(tag.RowIndex, tag.ColumnIndex, DateTime.Now/*需要前台界面自行做相应刷新*/);
                }
                else
                {
                    // A null reading leaves the previous cell content in place instead of blanking
                    // it.
                    var value = _service.GetCurrentData(tag.Variable);
                    if (value != null)
                        SetCellValue(tag.RowIndex, tag.ColumnIndex, value);
                }
            }
        }

        /// <summary>
        /// Negative indices are ignored; missing rows and cells are created on demand.
        /// </summary>
        private void SetCellValue(int rowIndex, int columnIndex, object value, MergeInfo merge = null, ICellStyle cellStyle = null)
        {
            if (rowIndex < 0 || columnIndex < 0)
                return;

            var irow = _sheet.GetRow(rowIndex);
            if (irow == null)
                irow = _sheet.CreateRow(rowIndex);

            var icell = irow.GetCell(columnIndex);
            if (icell == null)
                icell = irow.CreateCell(columnIndex);

            //设置样式
            if (cellStyle != null)
            {
                icell.CellStyle = cellStyle;
            }

            //设置合并单元格样式
            if (merge != null)
            {
                // A merge for the current row block is added only if an identical region is not
                // already present, scanning all merged regions on each write.
                var area = new NPOI.SS.Util.CellRangeAddress(merge.CurrentTop, merge.CurrentBottom, merge.Left, merge.Right);
                bool exists = false;
                for (int i = 0; i < _sheet.NumMergedRegions; i++)
                {
                    var region = _sheet.GetMergedRegion(i);
                    if (region != null && region.FirstRow == area.FirstRow && region.LastRow == area.LastRow
                        && region.FirstColumn == area.FirstColumn && region.LastColumn == area.LastColumn)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                    _sheet.AddMergedRegion(area);
            }

            SetValue(icell, value);
        }

        private ICell GetCell(int rowIndex, int colIndex)
        {
            if (rowIndex < 0 || colIndex < 0)
                return null;

            var irow = _sheet.GetRow(rowIndex);
            if (irow == null)
                irow = _sheet.CreateRow(rowIndex);

            var icell = irow.GetCell(colIndex);
            if (icell == null)
                icell = irow.CreateCell(colIndex);
            return icell;
        }

        private void SetValue(ICell cell, object value)
        {
            if (cell != null)
            {
                if (value == null)
                {
                    // Null becomes an empty string, which is how ClearData blanks cells.
                    cell.SetCellValue(string.Empty);
                    return;
                }

                var cellType = Type.GetTypeCode(value.GetType());
                switch (cellType)
                {
                    case TypeCode.Boolean:
                        cell.SetCellValue(Convert.ToBoolean(value));
                        break;
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                    case TypeCode.Single:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        // All listed numeric types are stored as doubles.
                        cell.SetCellValue(Convert.ToDouble(value));
                        break;
                    case TypeCode.DateTime:
                        {
                            // Dates are stored as formatted text using the cell's data format, not
                            // as numeric date values.
                            cell.SetCellValue(LantaDex.IOC.BB.CellDataFormat.CellDataFormatter.Format(Convert.ToDateTime(value), cell.CellStyle.GetDataFormatString()));
                            break;
                        }
                    case TypeCode.String:
                        cell.SetCellValue(Convert.ToString(value));
                        break;
                    // Any other type, such as char, SByte or DBNull, is written as an empty
                    // string.
                    default:
                        cell.SetCellValue(string.Empty);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// One tagged cell and its moving write position: CurrentRow steps down by the merge height
    /// until TotalCount writes, then returns to RowIndex.
    /// </summary>
    class CellTagInfo
    {
        /// <summary>
        /// Position of the next write within the current cycle, 1-based.
        /// </summary>
        private int _count =1;
        private int _totalCount =1;
        /// <summary>
        /// Rows per write: the merged range's height, or 1 for an unmerged cell.
        /// </summary>
        private int _span =1;

        public CellTagInfo(int rowIndex, int colIndex, string variable, MergeInfo merge, ICellStyle cellStyle)
        {
            RowIndex = rowIndex;
            ColumnIndex = colIndex;
            Variable = variable;
            CurrentRow = rowIndex;
            if (merge != null)
            {
                Merge = merge;
                _span = merge.Bottom - merge.Top + 1;
            }

            CellStyle = cellStyle;
        }

        public int RowIndex { get; }
        public int ColumnIndex { get; }
        public MergeInfo Merge { get; }
        public string Variable { get; set; }
        public int CurrentRow { get; set; }
        public int TotalCount { get => _totalCount; set => _totalCount = value; }
        public int Span { get => _span; }

        public ICellStyle CellStyle { get; set; }

        /// <summary>
        /// E.g. RowIndex 4, span 2 and total 3 write at rows 4, 6, 8, then 4 again; the merge range
        /// moves in step and is reset on wrap.
        /// </summary>
        public void AddCurrentRow()
        {
            if (_count < _totalCount)
            {
                CurrentRow += _span;
                Merge?.UpdateMerge();
                _count++;
            }
            else
            {
                _count = 1;
                Merge?.ResumeMerge();
                CurrentRow = RowIndex;
            }
        }
    }

    /// <summary>
    /// A merged range in 0-based sheet coordinates; the Current bounds are shifted down by its own
    /// height per appended row.
    /// </summary>
    class MergeInfo
    {
        private int _span;

        public MergeInfo(int top, int bottom, int left, int right)
        {
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
            CurrentTop = top;
            CurrentBottom = bottom;
            _span = bottom - top + 1;
        }

        public int Top { get; }
        public int Bottom { get; }
        public int Left { get; }
        public int Right { get; }
        public int CurrentTop { get; set; }
        public int CurrentBottom { get; set; }

        /// <summary>
        /// E.g. rows 4 to 5 become 6 to 7, then 8 to 9.
        /// </summary>
        public void UpdateMerge()
        {
            CurrentTop += _span;
            CurrentBottom += _span;
        }

        public void ResumeMerge()
        {
            CurrentTop = Top;
            CurrentBottom = Bottom;
        }
    }

    /// <summary>
    /// One sample of the main variable, with Time taken from its TriggerTime column.
    /// </summary>
    class ProcessValue
    {
        public DateTime Time { get; set; }
        public object Value { get; set; }
    }
}
