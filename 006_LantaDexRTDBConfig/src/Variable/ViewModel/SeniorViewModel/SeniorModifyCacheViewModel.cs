/*
 * Keeps an alarm, variable, history-variable and operation-variable snapshot so that an advanced
 * edit can be previewed and then committed or undone. SaveAlarmCache takes alarms out of their
 * groups and records each alarm's position in the cache, and CancelAlarmModify uses that cache to
 * put them back. The Get methods return new view models built from Clone() of the cached ones. The
 * editor works on those copies, and SaveVariableViewModel and SaveHistoryVariableViewModel then
 * copy selected fields back onto the cached instances.
 */
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.Config.Operation.ViewModel;

namespace LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel
{
    /// <summary>
    /// Plain pair of a display name and an image string, filled in once by the constructor.
    /// </summary>
    public class ItemWithImage
    {
        public string Name { get; set; }
        public string Image { get; set; }

        public ItemWithImage(string name, string image)
        {
            Name = name;
            Image = image;
        }
    }

    public class SeniorModifyCache
    {
        #region members
        /// <summary>
        /// Maps each removed alarm to its index in its group's Children at the moment it was
        /// removed; CancelAlarmModify uses this index to reinsert it.
        /// </summary>
        Dictionary<AlarmViewModel, int> _alarmViewModelsCache;
        public Dictionary<AlarmViewModel, int> AlarmViewModelsCache
        {
            // Created on first access, so callers never get null.
            get { return _alarmViewModelsCache ??
                       (_alarmViewModelsCache = new Dictionary<AlarmViewModel, int>()); }
        }
        public VariableViewModel VariableViewModel { get; set; }
        public HistoryVariableViewModel HistoryVariableViewModel { get; set; }
        public OperationVariableViewModel OperationVariableViewModel { get; set; }
        #endregion

        #region public method

        public OperationVariableViewModel GetOperationVariableViewModel()
        {
            // Returns null when no operation variable is cached; otherwise a new view model over
            // the clone, in the same group and with the cached Name.
            return OperationVariableViewModel != null ? new OperationVariableViewModel(OperationVariableViewModel.Clone(), OperationVariableViewModel.OperationVariableGroupViewModel) { Name = OperationVariableViewModel.Name } : null;
        }

        public HistoryVariableViewModel GetHistoryViewModel()
        {
            return HistoryVariableViewModel != null ? new HistoryVariableViewModel(HistoryVariableViewModel.Clone(), HistoryVariableViewModel.HistoryVariableGroupViewModel) { Name = HistoryVariableViewModel.Name } : null;
        }

        public List<AlarmViewModel> GetCloneAlarmList()
        {
            // Builds one new clone for every cached alarm key, so each call returns fresh
            // instances.
            return AlarmViewModelsCache.Keys.Select(GetCloneAlarm).ToList();
        }

        private AlarmViewModel GetCloneAlarm(AlarmViewModel alarmViewModel)
        {
            return new AlarmViewModel(alarmViewModel.Clone(), alarmViewModel.AlarmGroupViewModel) { Name = alarmViewModel.Name };
        }

        /// <summary>
        /// Dictionary.Add throws if the same alarm is passed again while it is still cached, and in
        /// that case that alarm is not removed from its group.
        /// </summary>
        public void SaveAlarmCache(List<AlarmViewModel> list)
        {
            foreach (var alarmViewModel in list)
            {
                // The index is taken before the removal below, and after any earlier removals in
                // the same list. For example, if A sits at 1 and B at 3 in the same group, A
                // records 1 and B then records 2.
                AlarmViewModelsCache.Add(alarmViewModel, alarmViewModel.AlarmGroupViewModel.Children.IndexOf(alarmViewModel));
                // The name lookup is removed only if present, so an alarm missing from the lookup
                // does not fail the loop.
                if (alarmViewModel.AlarmGroupViewModel.AlarmViewModels.ContainsKey(alarmViewModel.Name))
                {
                    alarmViewModel.AlarmGroupViewModel.AlarmViewModels.Remove(alarmViewModel.Name);
                }
                alarmViewModel.AlarmGroupViewModel.Children.Remove(alarmViewModel);
                alarmViewModel.AlarmGroupViewModel.Children.Flush();
                // Save is called only when the group was not already marked changed; an
                // already-changed group is left as it is.
                if (!alarmViewModel.AlarmGroupViewModel.IsChanged)
                {
                    alarmViewModel.AlarmGroupViewModel.IsChanged = true;
                    alarmViewModel.AlarmGroupViewModel.Save();
                }
            }
        }

        public void CancelAlarmModify()
        {
            // Replaying in reverse makes each Insert see the list as it was when that index was
            // recorded. With the example above, B goes back at 2 and then A at 1, which pushes B
            // back to 3.
            foreach (var item in AlarmViewModelsCache.Reverse())
            {
                // The name entry is re-added only if missing, which avoids a duplicate-key failure
                // on the lookup.
                if (!item.Key.AlarmGroupViewModel.AlarmViewModels.ContainsKey(item.Key.Name))
                {
                    item.Key.AlarmGroupViewModel.AlarmViewModels.Add(item.Key.Name, item.Key);
                }
                item.Key.AlarmGroupViewModel.Children.Insert(item.Value, item.Key);
                item.Key.AlarmGroupViewModel.Children.Flush();
                if (!item.Key.AlarmGroupViewModel.IsChanged)
                {
                    item.Key.AlarmGroupViewModel.IsChanged = true;
                    item.Key.AlarmGroupViewModel.Save();
                }
            }
        }
        #endregion

        #region 获得当前缓存的执行变量跟历史变量对象

        public VariableViewModel GetVariableViewModel()
        {
            // Returns null when nothing is cached; otherwise a separate instance the caller can
            // edit without touching the cached one until SaveVariableViewModel.
            return VariableViewModel != null
                ? new VariableViewModel(VariableViewModel.Clone(), VariableViewModel.VariableGroupViewModel) { Name = VariableViewModel.Name }
                : null;
        }

        #endregion

        #region 保存执行变量和历史变量的内容

        /// <summary>
        /// Does nothing unless both the edited and the cached variable are present; only the fields
        /// listed below, Name included, are copied onto the cached instance.
        /// </summary>
        public void SaveVariableViewModel(VariableViewModel variableViewModel)
        {
            if (variableViewModel != null && VariableViewModel != null)
            {
                VariableViewModel.Name = variableViewModel.Name;
                VariableViewModel.DisplayVariableType = variableViewModel.DisplayVariableType;
                VariableViewModel.DeadBand = variableViewModel.DeadBand;
                VariableViewModel.DecimalPlaces = variableViewModel.DecimalPlaces;
                VariableViewModel.Description = variableViewModel.Description;
                VariableViewModel.EngineeringUnit = variableViewModel.EngineeringUnit;
                VariableViewModel.ExtendedDomain = variableViewModel.ExtendedDomain;
                VariableViewModel.InitValue = variableViewModel.InitValue;
                VariableViewModel.IsInitValueSaved = variableViewModel.IsInitValueSaved;
                VariableViewModel.MaxValue = variableViewModel.MaxValue;
                VariableViewModel.MinValue = variableViewModel.MinValue;
            }
        }
        /// <summary>
        /// Same rule as SaveVariableViewModel: both sides must be non-null, and only the storage
        /// mode, interval, dead band and description are copied.
        /// </summary>
        public void SaveHistoryVariableViewModel(HistoryVariableViewModel historyVariableViewModel)
        {
            if (HistoryVariableViewModel != null && historyVariableViewModel != null)
            {
                HistoryVariableViewModel.VariableRecordItemStorageMode = historyVariableViewModel.VariableRecordItemStorageMode;//日志记录模式
                HistoryVariableViewModel.IntervalTime = historyVariableViewModel.IntervalTime;//记录周期
                HistoryVariableViewModel.DeadBand = historyVariableViewModel.DeadBand;//死区
                HistoryVariableViewModel.Description = historyVariableViewModel.Description;//描述
            }
        }
        #endregion
    }
}
