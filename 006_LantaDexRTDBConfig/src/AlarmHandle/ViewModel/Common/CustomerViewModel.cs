/*
 * Wraps one alarm recipient record so the UI can edit it. Init copies the record's fields into
 * local fields and fills three selector collections from its flag values. The property setters
 * check and store edits, then mark the parent view model as changed and ask it to save. SaveChange
 * writes everything back to the record and folds each selector collection into one flag value.
 * Only the constructor that takes a record loads it; with no parent view model, name uniqueness is
 * not checked and Save and IsChanged do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using LantaDex.RTDB.Config.Common;
using SCADA.RTDB.Model;
using DIAView.Common.Helpers;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common
{
    /// <summary>
    /// Represents an alarm notification recipient at the UI level.
    /// This class connects the CustomerInfo to the UI level so changes made in the UI can be written back to the CustomerInfo.
    /// </summary>
    [Serializable]
    public class CustomerViewModel : NotificationObject
    {
        /// <summary>
        /// The wrapped record; it is read by Init and EnumToList and written back only by
        /// SaveChange.
        /// </summary>
        private CustomerInfo _customer;
        /// <summary>
        /// Parent view model that owns the recipient lists; it may be null, in which case saving
        /// and change tracking are skipped.
        /// </summary>
        private AlarmHandleViewModel _alarmHandleViewModel;
        private string _userName = "";
        private string _email = "";
        private string _userId = "";
        private string _eventName = "";
        private string _iFTTTKey = "";
        private string _alarmGroup = "";
        private string _alarmPriority = "";
        private string _recordTypes = "";
        private AlarmContentFormat _alarmContentFormat;
        private AlarmTypeFlags _alarmTypeFlags;
        private AlarmPriority _alarmPriorityFlags;
        private List<string> _alarmTypeItems;
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerViewModel"/> class.
        /// </summary>
        public CustomerViewModel(CustomerInfo customer, AlarmHandleViewModel alarmHandleViewModel)
        {
            _customer = customer;
            _alarmHandleViewModel = alarmHandleViewModel;
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerViewModel"/> class.
        /// </summary>
        public CustomerViewModel()
        {
        }

        /// <summary>
        /// Detaches the handler that EnumToList attached to the three selector collections; the
        /// getters create empty collections if none exist yet.
        /// </summary>
        ~CustomerViewModel()
        {
            SelectedLevels.CollectionChanged -= Selected_CollectionChanged;
            SelectedRecords.CollectionChanged -= Selected_CollectionChanged;
            SelectedTypes.CollectionChanged -= Selected_CollectionChanged;
        }
        /// <summary>
        /// Loads the values from the customer
        /// </summary>
        public void Init()
        {
            // Fields are written directly rather than through the setters, so loading runs no
            // validation, sets no change flag and triggers no save; this needs _customer to be set
            // first.
            _userName = _customer.UserName;
            _email = _customer.EmailAddress;
            // AlarmZoom entries are joined into one string here; SaveChange splits that string on
            // commas to rebuild the list.
            _alarmGroup = CommonHelper.ListToString(_customer.AlarmZoom);
            _alarmContentFormat = _customer.AlarmContentFormat;
            _phoneNumber = _customer.PhoneNumber;
            _userId = _customer.UserId;
            _eventName = _customer.EventName;
            _iFTTTKey = _customer.IFTTTKey;
            EnumToList();
        }
        /// <summary>
        /// Gets or sets the CustomerInfo
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public CustomerInfo Customer
        {
            get { return _customer; }
            set
            {
                // Only the reference is replaced; the cached fields keep the old record's values
                // until Init is called again.
                _customer = value;
                RaisePropertyChanged("Customer");
            }
        }
        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                // A rejected name keeps the old value, but the notification below still fires, so
                // bound controls read the stored name back.
                if (_userName != value && IsValidName(value))
                {
                    _userName = value;
                    IsChanged();
                }
                RaisePropertyChanged("UserName");
                Save();
            }
        }
        public Boolean IsValidName(string value)
        {
            // && binds tighter than ||, so with a parent present the name must be unused in each
            // of the four recipient lists that contains this object. In every case it must also
            // not be a keyword and must be a valid identifier. For example, with "Alice" already
            // in Customers and this object also in Customers, "Alice" is rejected.
            return (_alarmHandleViewModel == null || (!_alarmHandleViewModel.Customers.Contains(this) || !_alarmHandleViewModel.Customers.Any(p => p.UserName == value))
                    && (!_alarmHandleViewModel.PhoneAlarmUsers.Contains(this) || !_alarmHandleViewModel.PhoneAlarmUsers.Any(p => p.UserName == value))
                    && (!_alarmHandleViewModel.WeChatAlarmUsers.Contains(this) || !_alarmHandleViewModel.WeChatAlarmUsers.Any(p => p.UserName == value))
                    && (!_alarmHandleViewModel.IFTTTAlarmUsers.Contains(this) || !_alarmHandleViewModel.IFTTTAlarmUsers.Any(p => p.UserName == value)))
                    && (!NameValidationHelper.CheckIsKeyword(value) && NameValidationHelper.IsValidIdentifierName(value));
        }
        /// <summary>
        /// Gets or sets the user email address.
        /// </summary>
        public string EmailAddress
        {
            get { return _email; }
            set
            {
                // Null or empty clears the address; any other value must pass the email check, or
                // the old address is kept.
                if (_email != value && ((string.IsNullOrEmpty(value) || CommonHelper.ValidateString(value, CommonHelper.ValidataType.Email))))
                {
                    _email = value;
                    IsChanged();
                }
                RaisePropertyChanged("EmailAddress");
                Save();
            }
        }
        /// <summary>
        /// Gets or sets the user PhoneNumber.
        /// </summary>
        private string _phoneNumber;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                if (_phoneNumber != value)
                {
                    // Null, or a string with no digit, returns before notifying or saving. The
                    // pattern matches a digit anywhere, so "ext 5" is accepted.
                    if (value == null) return;
                    if (!Regex.IsMatch(value, @"\d+")) return;
                    _phoneNumber = value;
                    IsChanged();
                }
                RaisePropertyChanged("PhoneNumber");
                Save();
            }
        }

        /// <summary>
        /// Gets or sets the user WeChatAccount.
        /// </summary>
        public string UserId
        {
            get { return _userId; }
            set
            {
                if (_userId != value)
                {
                    // Null returns early without a notification or save; the same holds for
                    // EventName and IFTTTKey below.
                    if (value == null) return;
                    _userId = value;
                    IsChanged();
                }
                RaisePropertyChanged("UserId");
                Save();
            }
        }
        /// <summary>
        /// Gets or sets the IFTTT event name.
        /// </summary>
        public string EventName
        {
            get { return _eventName; }
            set
            {
                if (_eventName != value)
                {
                    if (value == null) return;
                    _eventName = value;
                    IsChanged();
                }
                RaisePropertyChanged("EventName");
                Save();
            }
        }
        /// <summary>
        /// Gets or sets the IFTTT key.
        /// </summary>
        public string IFTTTKey
        {
            get { return _iFTTTKey; }
            set
            {
                if (_iFTTTKey != value)
                {
                    if (value == null) return;
                    _iFTTTKey = value;
                    IsChanged();
                }
                RaisePropertyChanged("IFTTTKey");
                Save();
            }
        }
        /// <summary>
        /// Gets or sets the user AlarmZoom.
        /// </summary>
        public string AlarmGroup
        {
            get { return _alarmGroup; }
            set
            {
                if (_alarmGroup != value)
                {
                    // A comma-separated group list; it is not validated here.
                    _alarmGroup = value;
                    IsChanged();
                }
                RaisePropertyChanged("AlarmGroup");
            }
        }
        public string AlarmContentFormatStr
        {
            get
            {
                // Joins the names of the visible property formats, using the lazily created
                // default format when none was set.
                return CommonHelper.ListToString(AlarmContentFormat.AlarmPropertyFormats.Where(n => n.IsVisiable).Select(n => n.Name).ToList());
            }
            set
            {
                // The assigned value is ignored; assigning anything only raises the notification
                // so views recompute the getter.
                RaisePropertyChanged("AlarmContentFormatStr");
            }
        }
        /// <summary>
        /// Gets or sets the alarm content format.
        /// </summary>
        public AlarmContentFormat AlarmContentFormat
        {
            // Creates a format holding the default property formats the first time it is read
            // while unset, so callers never get null.
            get { return _alarmContentFormat ?? (_alarmContentFormat = new AlarmContentFormat() { AlarmPropertyFormats = AlarmContentFormat.GetDefaultAlarmPropertyFormats() }); }
            set
            {
                _alarmContentFormat = value;
            }
        }

        /// <summary>
        /// Saves the change to the user to the CustomerInfo object.
        /// This method should be called every time the user is changed to keep both objects in sync.
        /// </summary>
        public void SaveChange()
        {
            // Without a record there is nothing to write to, so the call does nothing.
            if (Customer == null) return;
            Customer.EmailAddress = EmailAddress;
            Customer.UserName = UserName;
            var strs = AlarmGroup.Split(',');
            // The zone list is rebuilt from the string, and empty pieces are dropped without
            // trimming: "A,,B" gives A and B, while "A, B" gives "A" and " B".
            Customer.AlarmZoom.Clear();
            foreach (var str in strs.Where(n => n != ""))
            {
                Customer.AlarmZoom.Add(str);
            }
            Customer.AlarmContentFormat = AlarmContentFormat;
            Customer.PhoneNumber = PhoneNumber;
            Customer.UserId = UserId;
            Customer.EventName = EventName;
            Customer.IFTTTKey = IFTTTKey;
            // Selector collections are turned into flags last, once the scalar fields are written.
            SaveAlarmType();
        }

        public void Save()
        {
            // Persistence belongs to the parent; a detached object does not save.
            if (_alarmHandleViewModel == null) return;
            _alarmHandleViewModel.Save();
        }
        internal void IsChanged()
        {
            if (_alarmHandleViewModel != null) _alarmHandleViewModel.IsChanged = true;
        }
        private ObservableCollection<AlarmSelector<AlarmTypeFlags>> _selectedTypes;

        public ObservableCollection<AlarmSelector<AlarmTypeFlags>> SelectedTypes
        {
            get { return _selectedTypes ?? (_selectedTypes = new ObservableCollection<AlarmSelector<AlarmTypeFlags>>()); }
            set
            {
                // Marks the parent as changed; a new collection does not carry over the
                // CollectionChanged handler that EnumToList attached to the earlier one.
                _selectedTypes = value;
                IsChanged();
            }
        }

        public string TypeString
        {
            get
            {
                // Joins display names with "-", so selectors shown as "High" and "Low" give
                // "High-Low", and an empty selection gives "".
                return string.Join("-", SelectedTypes.Select(item => item.DisplayName));
            }
        }

        private ObservableCollection<AlarmSelector<AlarmPriority>> _selectedLevels;

        public ObservableCollection<AlarmSelector<AlarmPriority>> SelectedLevels
        {
            get { return _selectedLevels ?? (_selectedLevels = new ObservableCollection<AlarmSelector<AlarmPriority>>()); }
            set
            {
                _selectedLevels = value;
            }
        }

        public string LevelString
        {
            get
            {
                return string.Join("-", SelectedLevels.Select(item => item.DisplayName));
            }
        }

        private ObservableCollection<AlarmSelector<AlarmStatusFlags>> _selectedRecords;

        public ObservableCollection<AlarmSelector<AlarmStatusFlags>> SelectedRecords
        {
            get { return _selectedRecords ?? (_selectedRecords = new ObservableCollection<AlarmSelector<AlarmStatusFlags>>()); }
            set
            {
                _selectedRecords = value;
            }
        }

        public string RecordString
        {
            get
            {
                return string.Join("-", SelectedRecords.Select(item => item.DisplayName));
            }
        }

        private void EnumToList()
        {
            foreach (var originType in AlarmHandleResource.Type)
            {
                // A resource entry is selected when any of its bits is set in the record's flags;
                // an entry whose value is zero is never selected.
                if ((_customer.AlarmType & originType.Name) > 0)
                {
                    SelectedTypes.Add(originType);
                }
            }
            foreach (var originLevel in AlarmHandleResource.Level)
            {
                if ((_customer.Priority & originLevel.Name) > 0)
                {
                    SelectedLevels.Add(originLevel);
                }
            }

            foreach (var originRecord in AlarmHandleResource.Record)
            {
                if ((_customer.RecordStatus & originRecord.Name) > 0)
                {
                    SelectedRecords.Add(originRecord);
                }
            }
            // Handlers are attached only after the initial fill, so loading does not mark the
            // parent as changed, while later user edits do.
            SelectedLevels.CollectionChanged += Selected_CollectionChanged;
            SelectedRecords.CollectionChanged += Selected_CollectionChanged;
            SelectedTypes.CollectionChanged += Selected_CollectionChanged;
        }

        void Selected_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            IsChanged();
        }

        private void SaveAlarmType()
        {
            var types = SelectedTypes.Select(item => item.Name).ToList();
            // Aggregate without a seed throws on an empty list, so an empty selection stores the
            // zero value instead. Selected values 1 and 4 would combine to 5.
            Customer.AlarmType = types.Count == 0 ? default(AlarmTypeFlags) : types.Aggregate((x, y) => x | y);

            var priority = SelectedLevels.Select(item => item.Name).ToList();
            // Priority and record status below are combined the same way as the alarm types.
            Customer.Priority = priority.Count == 0 ? default(AlarmPriority) : priority.Aggregate((x, y) => x | y);

            var records = SelectedRecords.Select(item => item.Name).ToList();
            Customer.RecordStatus = records.Count == 0 ? default(AlarmStatusFlags) : records.Aggregate((x, y) => x | y);
        }
    }
}
