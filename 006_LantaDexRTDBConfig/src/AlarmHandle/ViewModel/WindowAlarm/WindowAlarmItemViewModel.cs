/*
 * Edits one WindowAlarmItem: it copies the item's interval, comma-joined alarm groups, window path
 * and model flag into fields, and expands its type, priority and record-status flags into three
 * selector collections chosen from AlarmHandleResource. The scalar property setters ignore
 * unchanged or rejected values, write the whole item back through Save and then persist through
 * the owning WindowAlarmHandleViewModel. Edits to a selector collection go through IsChanged,
 * which writes the item but skips the handle save. The three string properties join the selected
 * display names with hyphens.
 */
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using System.Collections.ObjectModel;
using System.Linq;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.WindowAlarm
{
    public class WindowAlarmItemViewModel : NotificationObject
    {
        /// <summary>
        /// Backing values loaded by Init; WindowAlarmItem is only updated from them in Save.
        /// </summary>
        private string _windowPath;
        private string _alarmGroup;
        private bool _isModel;
        private int _alarmInterval;
        private ObservableCollection<AlarmSelector<AlarmTypeFlags>> _selectedTypes;
        private ObservableCollection<AlarmSelector<AlarmStatusFlags>> _selectedRecords;
        private ObservableCollection<AlarmSelector<AlarmPriority>> _selectedLevels;
        public WindowAlarmItemViewModel(WindowAlarmHandleViewModel handle, WindowAlarmItem item)
        {
            this.WindowAlarmItem = item;
            this.Handle = handle;
            Init();
        }
        public WindowAlarmItem WindowAlarmItem { get; set; }
        public WindowAlarmHandleViewModel Handle { get; set; }
        public string AlarmGroup
        {
            get => _alarmGroup;
            set
            {
                if (_alarmGroup != value)
                {
                    _alarmGroup = value;
                    // "A,B" becomes ["A","B"], while null or "" yields a list holding one empty
                    // string; Init joins the list back with commas.
                    WindowAlarmItem.AlarmZoom = (value??string.Empty).Split(',').ToList();
                    this.Save();
                    RaisePropertyChanged("AlarmGroup");
                }
            }
        }
        public int AlarmInterval
        {
            get => _alarmInterval;
            set
            {
                // Accepts 0 or a value from 60 to 3600 inclusive; anything else, such as 30 or
                // 4000, is ignored without saving or notification.
                if (_alarmInterval != value && ((value <= 3600 && value >= 60)||value==0))
                {
                    _alarmInterval = value;
                    Save();
                    RaisePropertyChanged("AlarmInterval");
                }
            }
        }
        public bool IsModel
        {
            get => _isModel;
            set
            {
                if (_isModel != value)
                {
                    _isModel = value;
                    this.Save();
                    RaisePropertyChanged("IsModel");
                }
            }
        }
        public string WindowPath
        {
            get => _windowPath;
            set
            {
                if (_windowPath != value)
                {
                    // Rejects a non-empty path already used by another item of the same handle,
                    // keeping window paths unique; empty paths may repeat.
                    if (Handle.WindowAlarmViewModel.Where(p => p != this && p.WindowPath == value && !string.IsNullOrEmpty(value)).Count() != 0)
                    {
                        return;
                    }
                    _windowPath = value;
                    this.Save();
                    RaisePropertyChanged("WindowPath");
                }
            }
        }
        public ObservableCollection<AlarmSelector<AlarmTypeFlags>> SelectedTypes
        {
            get => _selectedTypes ?? (_selectedTypes = new ObservableCollection<AlarmSelector<AlarmTypeFlags>>());
            set
            {
                _selectedTypes = value;
                // Writes the item back without saving the handle.
                this.IsChanged();
            }
        }
        public string TypeString
        {
            get
            {
                // Empty when nothing is selected; no change notification is raised for this or the
                // other two joined strings.
                return string.Join("-", from item in this.SelectedTypes
                                        select item.DisplayName);
            }
        }
        public ObservableCollection<AlarmSelector<AlarmPriority>> SelectedLevels
        {
            get => _selectedLevels ?? (_selectedLevels = new ObservableCollection<AlarmSelector<AlarmPriority>>());
            set
            {
                _selectedLevels = value;
            }
        }
        public string LevelString
        {
            get
            {
                return string.Join("-", from item in this.SelectedLevels
                                        select item.DisplayName);
            }
        }
        public ObservableCollection<AlarmSelector<AlarmStatusFlags>> SelectedRecords
        {
            get => _selectedRecords ?? (_selectedRecords = new ObservableCollection<AlarmSelector<AlarmStatusFlags>>());
            set
            {
                _selectedRecords = value;
            }
        }
        public string RecordString
        {
            get
            {
                return string.Join("-", from item in this.SelectedRecords
                                        select item.DisplayName);
            }
        }
        private void Init()
        {
            EnumToList();
            // Fields are assigned directly so loading does not run the setters and their saves.
            _alarmInterval = this.WindowAlarmItem.AlarmInterval;
            // A null AlarmZoom shows as an empty group string.
            _alarmGroup = this.WindowAlarmItem.AlarmZoom != null ? string.Join(",", this.WindowAlarmItem.AlarmZoom.ToArray()) : string.Empty;
            _windowPath = this.WindowAlarmItem.WindowPath;
            _isModel = this.WindowAlarmItem.IsModel;
        }

        /// <summary>
        /// Updates WindowAlarmItem only; the handle's list and the applet's OnSave are left
        /// untouched.
        /// </summary>
        internal void IsChanged()
        {
            this.Save(false);
        }

        private void EnumToList()
        {
            foreach (var type in AlarmHandleResource.Type)
            {
                // An entry is preselected when any of its bits is set in the stored flags; e.g.
                // stored flags 5 select entries whose Name is 1 or 4.
                if ((this.WindowAlarmItem.AlarmType & type.Name) > 0)
                {
                    this.SelectedTypes.Add(type);
                }
            }

            foreach (var level in AlarmHandleResource.Level)
            {
                if ((this.WindowAlarmItem.Priority & level.Name) > 0)
                {
                    this.SelectedLevels.Add(level);
                }
            }

            foreach (var record in AlarmHandleResource.Record)
            {
                if ((this.WindowAlarmItem.RecordStatus & record.Name) > 0)
                {
                    this.SelectedRecords.Add(record);
                }
            }
            // Handlers are attached only after the initial fill, so loading does not write back to
            // the item.
            SelectedLevels.CollectionChanged += Selected_CollectionChanged;
            SelectedRecords.CollectionChanged += Selected_CollectionChanged;
            this.SelectedTypes.CollectionChanged += Selected_CollectionChanged;
        }

        private void Selected_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.IsChanged();
        }

        public void Save(bool saveApplet = true)
        {
            this.WindowAlarmItem.AlarmInterval = this.AlarmInterval;
            // Each flag set is rebuilt by OR-ing the selected Names, e.g. 1 and 4 give 5; an empty
            // selection maps to None because Aggregate without a seed throws on an empty list.
            var types = (from item in this.SelectedTypes
                         select item.Name).ToList();
            this.WindowAlarmItem.AlarmType = types.Count == 0 ? AlarmTypeFlags.None : types.Aggregate((x, y) => x | y);

            var alevel = (from item in this.SelectedLevels
                          select item.Name).ToList();
            this.WindowAlarmItem.Priority = alevel.Count == 0 ? AlarmPriority.None : alevel.Aggregate((x, y) => x | y);

            var records = (from item in this.SelectedRecords
                           select item.Name).ToList();
            this.WindowAlarmItem.RecordStatus = records.Count == 0 ? AlarmStatusFlags.None : records.Aggregate((x, y) => x | y);
            this.WindowAlarmItem.WindowPath = this.WindowPath;
            this.WindowAlarmItem.IsModel = this.IsModel;
            // IsChanged passes false, so only setter-driven saves reach the handle, which rebuilds
            // the applet's list and calls OnSave.
            if(saveApplet)
                this.Handle.Save();
        }
    }
}
