/*
 * Edits the alarm notification settings of an AlarmHandleApplet: email, phone, WeChat and IFTTT
 * subscriber lists, plus the sound alarm options. The constructor takes the handle objects from
 * the applet's AlarmHandleGroup. Init copies their values into private fields and into four
 * CustomerViewModel collections. Most property setters then call Save, which writes the fields
 * back into those same handle objects and ends with Applet.OnSave. Subscriber lists are copied
 * back only while IsChanged is true; collection changes, AddCustomer and DeleteCustomers set it,
 * and Save clears it. A shared instance per applet is kept in a static field, served by
 * GetInstance and released by Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.AlarmHandle;
using SCADA.RTDB.Model.AlarmHandle;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using SCADA.RTDB.Model.Alarm;
using LantaDex.RTDB.Config.AlarmHandle.View.Common;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using System.Text.RegularExpressions;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel
{
    [Serializable]
    public class AlarmHandleViewModel : NotificationObject
    {
        /// <summary>
        /// GetInstance compares this applet to decide whether the shared instance can be reused,
        /// and every Save finishes by calling its OnSave.
        /// </summary>
        private readonly AlarmHandleApplet _applet;

        /// <summary>
        /// Shared instance: the constructor sets it, GetInstance reads and replaces it, and Close
        /// sets it back to null.
        /// </summary>
        static AlarmHandleViewModel _instance;
        /// <summary>
        /// These handle references are fetched once in the constructor; Init reads from them and
        /// Save and SaveAudioAlarm write into them.
        /// </summary>
        private readonly EmailAlarmHandle _emailAlarmHandle;
        private readonly AudioAlarmHandle _audioAlarmHandle;
        private readonly PhoneAlarmHandle _phoneAlarmHandle;
        private readonly WeChatAlarmHandle _weChatAlarmHandle;
        private readonly IFTTTAlarmHandle _iFTTTAlarmHandle;
        private readonly WindowAlarmHandle _windowAlarmHandle;

        public AlarmHandleViewModel(AlarmHandleApplet applet)
        {
            _applet = applet;
            _emailAlarmHandle = _applet.AlarmHandleGroup.EmailAlarmHandle;
            _audioAlarmHandle = _applet.AlarmHandleGroup.AudioAlarmHandle;
            _phoneAlarmHandle = _applet.AlarmHandleGroup.PhoneAlarmHandle;
            _weChatAlarmHandle = _applet.AlarmHandleGroup.WeChatAlarmHandle;
            _iFTTTAlarmHandle = _applet.AlarmHandleGroup.IFTTTAlarmHandle;

            // Every construction replaces the shared instance, including one made by GetInstance
            // with isNewInstance set to true.
            _instance = this;
            // Init assigns the backing fields directly rather than going through the setters, so
            // loading does not trigger Save.
            Init();
            // The handlers are attached only after Init has filled the lists. From then on, any
            // change to one of the four lists marks the view model dirty.
            Customers.CollectionChanged += Customers_CollectionChanged;
            PhoneAlarmUsers.CollectionChanged += Customers_CollectionChanged;
            WeChatAlarmUsers.CollectionChanged += Customers_CollectionChanged;
            IFTTTAlarmUsers.CollectionChanged += Customers_CollectionChanged;
        }

        void Customers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // This only marks the view model dirty. The handle lists are rebuilt from the view
            // models later, when Save runs SaveCustomerInfos while this flag is still true.
            IsChanged = true;
        }

        /// <summary>
        /// Email警报客户信息
        /// </summary>
        public BufferedObservableCollection<CustomerViewModel> Customers
        {
            get
            {
                // The collection is created on first access, so Init can fill it before any other
                // code touches it.
                return _customerViewModels ?? (_customerViewModels = new BufferedObservableCollection<CustomerViewModel>());
            }
        }

        private string _serverEmailAddress;
        private bool _isEnableEmail;
        private BufferedObservableCollection<CustomerViewModel> _customerViewModels;
        private bool _isChanged;

        /// <summary>
        /// 服务器邮件地址
        /// </summary>
        public string ServerEmailAddress
        {
            // A null address is returned as an empty string.
            get { return _serverEmailAddress ?? ""; }
            set
            {
                // A value is stored only if it passes the email check or is null or whitespace;
                // anything else is dropped without raising PropertyChanged or saving.
                if (CommonHelper.ValidateString(value, CommonHelper.ValidataType.Email) || string.IsNullOrWhiteSpace(value))
                {
                    _serverEmailAddress = value;
                    RaisePropertyChanged("ServerEmailAddress");
                    Save();
                }
            }
        }

        /// <summary>
        /// 是否启用E-Mail警报
        /// </summary>
        public bool IsEnableEmail
        {
            get { return _isEnableEmail; }
            set
            {
                // There is no equality check here, so assigning the same value still raises
                // PropertyChanged and runs a full Save.
                _isEnableEmail = value;
                RaisePropertyChanged("IsEnableEmail");
                Save();
            }
        }

        private bool _isEnableSound;
        private AlarmAudioFormat _alarmAudioFormat;
        private Dictionary<string, SystemSoundType> _systemSoundTypes;
        private List<AudioAlarmGroupViewModel> _audioAlarmGroupViewModels;
        private List<AlarmVariableViewModel> _alarmVariableViewModels;
        private List<AlarmTypeViewModel> _alarmTypeViewModels;
        private List<AlarmPriorityViewModel> _alarmPriorityViewModels;
        private string _messageCenter;
        private string _deviceName;
        private bool _phoneAlarmIsEnabled;

        #region 手机报警

        public bool IsEnablePhoneAlarm
        {
            get { return _phoneAlarmIsEnabled; }
            set
            {
                _phoneAlarmIsEnabled = value;
                RaisePropertyChanged("IsEnablePhoneAlarm");
                Save();
            }
        }

        public string MessageCenter
        {
            get
            {
                return _messageCenter;
            }
            set
            {
                // The comparison uses the raw input before the plus sign is stripped. Setting
                // "+123" while "123" is stored therefore passes this check, stores "123" again and
                // saves again.
                if (_messageCenter != value)
                {
                    // A null value is ignored, so the number can be cleared only with an empty
                    // string.
                    if (value == null) return;
                    // Only one leading plus sign is removed: "+8613800" becomes "8613800", and "+"
                    // alone becomes an empty string, which is then stored.
                    if (value.StartsWith("+")) { value = value.Remove(0, 1); }
                    // The pattern is not anchored, so a non-empty value is accepted if it contains
                    // at least one digit anywhere; "abc" is dropped, but "a1" is stored.
                    if (!string.IsNullOrEmpty(value) && !Regex.IsMatch(value, @"\d+")) return;
                    _messageCenter = value;
                    RaisePropertyChanged("MessageCenter");
                    Save();
                }
            }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                if (_deviceName != value)
                {
                    _deviceName = value;
                    RaisePropertyChanged("DeviceName");
                    Save();
                }
            }
        }

        private BufferedObservableCollection<CustomerViewModel> _phoneAlarmUsers;

        public BufferedObservableCollection<CustomerViewModel> PhoneAlarmUsers
        {
            get
            {
                return _phoneAlarmUsers ?? (_phoneAlarmUsers = new BufferedObservableCollection<CustomerViewModel>());
            }
        }

        #endregion

        public bool IsEnableSound
        {
            get { return _isEnableSound; }
            set
            {
                _isEnableSound = value;
                RaisePropertyChanged("IsEnableSound");
                Save();
            }
        }
        public AlarmAudioFormat AlarmAudioFormat
        {
            get { return _alarmAudioFormat; }
            set
            {
                // Save without arguments does not copy this format into the audio handle; it
                // reaches the handle only through SaveAudioAlarm, which runs when Save(true) is
                // called.
                _alarmAudioFormat = value;
                RaisePropertyChanged("AlarmAudioFormat");
                Save();
            }
        }

        public AudioFileCollection ResourceFiles
        {
            get
            {
                // This is passed straight through to the audio handle; neither accessor raises
                // PropertyChanged or calls Save.
                return _audioAlarmHandle.ResourceFiles;
            }
            set
            {
                _audioAlarmHandle.ResourceFiles = value;
            }
        }
        public string GetDefaultResourceName()
        {
            return _audioAlarmHandle.GetDefaultResourceName();
        }

        #region 微信报警

        private BufferedObservableCollection<CustomerViewModel> _weChatAlarmUsers;
        public BufferedObservableCollection<CustomerViewModel> WeChatAlarmUsers
        {
            get
            {
                return _weChatAlarmUsers ?? (_weChatAlarmUsers = new BufferedObservableCollection<CustomerViewModel>());
            }
        }

        private bool _isEnableWeChatAlarm;
        public bool IsEnableWeChatAlarm
        {
            get { return _isEnableWeChatAlarm; }
            set
            {
                _isEnableWeChatAlarm = value;
                RaisePropertyChanged("IsEnableWeChatAlarm");
                Save();
            }
        }

        private string _corpId;
        public string CorpId
        {
            get { return _corpId; }
            set
            {
                if (_corpId != value)
                {
                    _corpId = value;
                    RaisePropertyChanged("CorpId");
                    Save();
                }
            }
        }

        private string _corpSecret;
        public string CorpSecret
        {
            get { return _corpSecret; }
            set
            {
                if (_corpSecret != value)
                {
                    _corpSecret = value;
                    RaisePropertyChanged("CorpSecret");
                    Save();
                }
            }
        }

        private string _agentId;
        public string AgentId
        {
            get { return _agentId; }
            set
            {
                if (_agentId != value)
                {
                    _agentId = value;
                    RaisePropertyChanged("AgentId");
                    Save();
                }
            }
        }
        #endregion

        #region IFTTT报警
        private BufferedObservableCollection<CustomerViewModel> _IFTTTAlarmUsers;

        public BufferedObservableCollection<CustomerViewModel> IFTTTAlarmUsers
        {
            get
            {
                return _IFTTTAlarmUsers ?? (_IFTTTAlarmUsers = new BufferedObservableCollection<CustomerViewModel>());
            }
        }

        private bool _isEnableIFTTTAlarm;

        /// <summary>
        /// 是否启用IFTTT警报
        /// </summary>
        public bool IsEnableIFTTTAlarm
        {
            get { return _isEnableIFTTTAlarm; }
            set
            {
                _isEnableIFTTTAlarm = value;
                RaisePropertyChanged("IsEnableIFTTTAlarm");
                Save();
            }
        }
        #endregion
        public AlarmHandleApplet Applet
        {
            get { return _applet; }
        }

        private static readonly object SynLockObject = new object();

        public static AlarmHandleViewModel GetInstance(AlarmHandleApplet applet, bool isNewInstance = false)
        {
            // This path skips the lock and the reuse check, but the constructor still makes the
            // new object the shared instance.
            if (isNewInstance) return new AlarmHandleViewModel(applet);
            lock (SynLockObject)
            {
                // The shared instance is rebuilt when none exists or when it was made for a
                // different applet, compared with the != operator.
                if (_instance == null || _instance.Applet != applet)
                    _instance = new AlarmHandleViewModel(applet);
                return _instance;
            }
        }



        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // This copies the handle values into the backing fields, which Save later writes back
            // in the other direction.
            _serverEmailAddress = _emailAlarmHandle.ServerEmailAddress;
            _isEnableEmail = _emailAlarmHandle.EnableEmail;

            //声音
            _isEnableSound = _audioAlarmHandle.EnableSound;
            _alarmAudioFormat = _audioAlarmHandle.AlarmAudioFormat;

            //手机报警
            _phoneAlarmIsEnabled = _phoneAlarmHandle.EnablePhone;
            _messageCenter = _phoneAlarmHandle.PhoneDevice.MessageCenter;
            _deviceName = _phoneAlarmHandle.PhoneDevice.Name;

            _isEnableWeChatAlarm = _weChatAlarmHandle.EnableAlarm;
            _corpId = _weChatAlarmHandle.WeChatConfig.CorpId;
            _corpSecret = _weChatAlarmHandle.WeChatConfig.CorpSecret;
            _agentId = _weChatAlarmHandle.WeChatConfig.AgentId;

            _isEnableIFTTTAlarm = _iFTTTAlarmHandle.EnableAlarm;

            //Email订户列表
            Customers.Clear();
            foreach (var customer in _emailAlarmHandle.CustomerInfos)
            {
                Customers.Add(new CustomerViewModel(customer, this));
            }
            // Here the buffered collection is finished with ClearBuffer, whereas AddCustomer and
            // DeleteCustomers call Flush after their changes.
            Customers.ClearBuffer();
            //手机订户列表
            PhoneAlarmUsers.Clear();
            foreach (var customer in _phoneAlarmHandle.CustomerInfos)
            {
                PhoneAlarmUsers.Add(new CustomerViewModel(customer, this));
            }
            PhoneAlarmUsers.ClearBuffer();
            //微信订户列表
            WeChatAlarmUsers.Clear();
            foreach (var customer in _weChatAlarmHandle.CustomerInfos)
            {
                WeChatAlarmUsers.Add(new CustomerViewModel(customer, this));
            }
            WeChatAlarmUsers.ClearBuffer();
            //IFTTT
            IFTTTAlarmUsers.Clear();
            foreach (var customer in _iFTTTAlarmHandle.CustomerInfos)
            {
                IFTTTAlarmUsers.Add(new CustomerViewModel(customer, this));
            }
            IFTTTAlarmUsers.ClearBuffer();


            // Filling the lists may have raised collection events, so the dirty flag is reset last
            // to mark the freshly loaded state as unchanged.
            IsChanged = false;
        }

        /// <summary>
        /// 添加
        /// </summary>
        internal CustomerInfo CreateCustomer(UserType userType)
        {
            // Each new subscriber gets its own list of default property formats, which is edited
            // before it is attached.
            List<AlarmPropertyFormat> alarmPropertyFormats = AlarmContentFormat.GetDefaultAlarmPropertyFormats();
            // Email subscribers keep the defaults exactly as returned. Every other user type gets
            // a reduced visible set.
            if (userType != UserType.EmailAlarmUser)
            {
                foreach (var alarmPropertyFormat in alarmPropertyFormats)
                {
                    // Only these six properties stay visible for phone, WeChat and IFTTT
                    // subscribers; every other default property is hidden.
                    if (alarmPropertyFormat.PropertyName == "AlarmPath" || alarmPropertyFormat.PropertyName == "TriggerTime"
                        || alarmPropertyFormat.PropertyName == "AckTime" || alarmPropertyFormat.PropertyName == "RecoverTime" ||
                        alarmPropertyFormat.PropertyName == "AlarmType" || alarmPropertyFormat.PropertyName == "AlarmValue") alarmPropertyFormat.IsVisiable = true;
                    else
                    {
                        alarmPropertyFormat.IsVisiable = false;
                    }
                }
            }
            // A new subscriber starts with a unique default name, all alarm types, priorities 1 to
            // 5, and the active, confirmed, disabled and operator-suppressed statuses recorded.
            var customerInfo = new CustomerInfo()
            {
                UserName = GenerateDefaultCustomerUniqueName(userType),
                AlarmType = AlarmTypeFlags.All,
                Priority = AlarmPriority.Priority1 | AlarmPriority.Priority2 | AlarmPriority.Priority3 | AlarmPriority.Priority4 | AlarmPriority.Priority5,
                RecordStatus = AlarmStatusFlags.AlarmActive | AlarmStatusFlags.AlarmConfirmed | AlarmStatusFlags.Disabled | AlarmStatusFlags.OperatorSuppress,
                AlarmContentFormat = new AlarmContentFormat()
                {
                    AlarmPropertyFormats = alarmPropertyFormats
                },
            };
            return customerInfo;
        }
        public CustomerViewModel AddCustomer(UserType userType)
        {
            // The nested condition picks Customers for email and PhoneAlarmUsers for phone; every
            // other type falls to WeChatAlarmUsers, and the next check redirects IFTTT to its own
            // list.
            var collection = (userType == UserType.EmailAlarmUser ? Customers : userType==UserType.PhoneAlarmUser? PhoneAlarmUsers:WeChatAlarmUsers);
            if (userType == UserType.IFTTTAlarmUser)
            {
                collection = IFTTTAlarmUsers;
            }
            // The unique-name search runs before the new subscriber is added, so it checks only
            // the existing entries of the chosen list.
            var customerInfo = CreateCustomer(userType);
            var customer = new CustomerViewModel(customerInfo, this);
            collection.Add(customer);
            collection.Flush();
            // Setting the flag explicitly makes sure the following Save rebuilds the handle's
            // subscriber lists. Save then clears the flag again.
            IsChanged = true;
            Save();
            return customer;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public CustomerViewModel DeleteCustomers(System.Collections.IList selectedModels, UserType userType)
        {
            // The collection is chosen the same way as in AddCustomer.
            var collection = (userType == UserType.EmailAlarmUser ? Customers : userType == UserType.PhoneAlarmUser ? PhoneAlarmUsers : WeChatAlarmUsers);
            if (userType == UserType.IFTTTAlarmUser)
            {
                collection = IFTTTAlarmUsers;
            }
            // After the loop, this holds the index where the last handled selection sat, or -1 if
            // that selection was not found.
            int selectIndex = -1;
            // The loop consumes the caller's selectedModels list, which is empty when the method
            // returns.
            while (selectedModels.Count > 0)
            {
                var deleteModel = selectedModels[0] as CustomerViewModel;
                if (deleteModel != null)
                {
                    selectIndex = collection.IndexOf(deleteModel);
                    if (selectIndex >= 0)
                    {
                        // If removing the item from the collection also shrank the selection list,
                        // its head has already gone. It is removed here only when the count is
                        // unchanged, so no other selected entry is dropped by mistake.
                        int count = selectedModels.Count;
                        collection.RemoveAt(selectIndex);
                        if (count == selectedModels.Count)
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // A selected model that is not in this collection is simply dropped from
                        // the selection.
                        selectedModels.RemoveAt(0);
                    }
                }
            }
            collection.Flush();
            IsChanged = true;

            // Example: deleting D from [A,B,C,D] leaves index 3 with a count of 3, so it is
            // clamped to 2 and C is returned. Deleting B and C leaves index 1, so D is returned.
            if (selectIndex >= collection.Count)
            {
                selectIndex = collection.Count - 1;
            }
            Save();
            // After every entry has been removed, the count is 0 and the index becomes -1, so null
            // is returned and nothing is selected.
            return selectIndex >= 0 ? collection[selectIndex] : null;
        }

        /// <summary>
        /// 报警组模型
        /// </summary>
        public List<AudioAlarmGroupViewModel> AudioAlarmGroupViewModels
        {
            get
            {
                return _audioAlarmGroupViewModels ?? (_audioAlarmGroupViewModels = new List<AudioAlarmGroupViewModel>());
            }
            set
            {
                _audioAlarmGroupViewModels = value;
            }
        }

        /// <summary>
        /// 报警变量模型
        /// </summary>
        public List<AlarmVariableViewModel> AlarmVariableViewModels
        {
            get
            {
                return _alarmVariableViewModels ?? (_alarmVariableViewModels = new List<AlarmVariableViewModel>());
            }
            set
            {
                _alarmVariableViewModels = value;
            }
        }

        /// <summary>
        /// 报警类型模型
        /// </summary>
        public List<AlarmTypeViewModel> AlarmTypeViewModels
        {
            get { return _alarmTypeViewModels ?? (_alarmTypeViewModels = new List<AlarmTypeViewModel>()); }
            set { _alarmTypeViewModels = value; }
        }

        /// <summary>
        /// 报警优先级模型
        /// </summary>
        public List<AlarmPriorityViewModel> AlarmPriorityViewModels
        {
            get { return _alarmPriorityViewModels ?? (_alarmPriorityViewModels = new List<AlarmPriorityViewModel>()); }
            set { _alarmPriorityViewModels = value; }
        }

        /// <summary>
        /// 报警设置是否改变
        /// </summary>
        public bool IsAlarmGroupChanged { get; set; }

        /// <summary>
        /// Only isSaveAudio decides whether the audio groups, priorities, types and variables are
        /// written. The plain Save calls made by the setters skip them.
        /// </summary>
        public void Save(bool isSaveAudio = false)
        {
            // base files
            _emailAlarmHandle.ServerEmailAddress = _serverEmailAddress;
            _emailAlarmHandle.EnableEmail = _isEnableEmail;
            _phoneAlarmHandle.PhoneDevice.Name = _deviceName;
            _phoneAlarmHandle.PhoneDevice.MessageCenter = _messageCenter;
            _phoneAlarmHandle.EnablePhone = IsEnablePhoneAlarm;
            _audioAlarmHandle.EnableSound = IsEnableSound;
            _weChatAlarmHandle.EnableAlarm = IsEnableWeChatAlarm;
            _weChatAlarmHandle.WeChatConfig.CorpId = CorpId;
            _weChatAlarmHandle.WeChatConfig.CorpSecret = CorpSecret;
            _weChatAlarmHandle.WeChatConfig.AgentId = AgentId;

            _iFTTTAlarmHandle.EnableAlarm = IsEnableIFTTTAlarm;
            // This does nothing unless IsChanged is true, so an unchanged subscriber set is not
            // rebuilt on every setting change.
            SaveCustomerInfos();
            
            if (isSaveAudio)
            {
                SaveAudioAlarm();
            }
            // The flag is cleared only after the applet's OnSave call has returned.
            Applet.OnSave();
            IsChanged = false;
        }

        private void SaveAudioAlarm()
        {
            // audio files
            _audioAlarmHandle.EnableSound = _isEnableSound;
            _audioAlarmHandle.AlarmAudioFormat = AlarmAudioFormat;

            // Groups are replaced wholesale: the handle's list is cleared and refilled from the
            // view models in order.
            _audioAlarmHandle.AlarmGroupUnit.AlarmGroups.Clear();
            //保存报警组信息至app文件
            foreach (var alarmGroup in AudioAlarmGroupViewModels)
            {
                _audioAlarmHandle.AlarmGroupUnit.AlarmGroups.Add(alarmGroup.AlarmGroupItem);
            }

            //保存报警优先级信息至app文件
            foreach (var alarmPriority in AlarmPriorityViewModels)
            {
                // Priority and type formats are assigned by key, so only keys present in the
                // view-model lists are written; other entries keep their previous values.
                _audioAlarmHandle.AlarmPriorityUnit.AlarmPriorityItems[alarmPriority.AlarmPriority]
                    = alarmPriority.AlarmAudioFormat;
            }

            //保存报警类型信息至app文件
            foreach (var alarmType in AlarmTypeViewModels)
            {
                _audioAlarmHandle.AlarmTypeUnit.AlarmTypeItems[alarmType.AlarmType] = alarmType.AlarmAudioFormat;
            }

            // The alarm variables are replaced wholesale, like the groups.
            _audioAlarmHandle.AlarmVariablesUnit.AlarmVariables.Clear();

            foreach (var alarmVariable in AlarmVariableViewModels)
            {
                _audioAlarmHandle.AlarmVariablesUnit.AlarmVariables.Add(alarmVariable.AlarmVariable);
            }
        }

        private void SaveCustomerInfos()
        {
            // Each handle list is cleared and refilled from its view-model collection, so the
            // order of subscribers in the handle matches the UI order.
            if (IsChanged)
            {
                _emailAlarmHandle.CustomerInfos.Clear();
                foreach (var customer in Customers)
                {
                    // Entries with no underlying CustomerInfo are left out. The others first push
                    // their edits into it through SaveChange.
                    if (customer.Customer != null)
                    {
                        customer.SaveChange();
                        _emailAlarmHandle.CustomerInfos.Add(customer.Customer);
                    }
                }
                // 手机报警设置文件                
                _phoneAlarmHandle.CustomerInfos.Clear();
                foreach (var customer in PhoneAlarmUsers)
                {
                    if (customer.Customer != null)
                    {
                        customer.SaveChange();
                        _phoneAlarmHandle.CustomerInfos.Add(customer.Customer);
                    }
                }
                //微信报警设置文件
                _weChatAlarmHandle.CustomerInfos.Clear();
                foreach (var customer in WeChatAlarmUsers)
                {
                    if (customer.Customer != null)
                    {
                        customer.SaveChange();
                        _weChatAlarmHandle.CustomerInfos.Add(customer.Customer);
                    }
                }
                _iFTTTAlarmHandle.CustomerInfos.Clear();
                foreach (var customer in IFTTTAlarmUsers)
                {
                    if (customer.Customer != null)
                    {
                        customer.SaveChange();
                        _iFTTTAlarmHandle.CustomerInfos.Add(customer.Customer);
                    }
                }
            }
        }

        internal string GenerateDefaultCustomerUniqueName(UserType userType,string basename="")
        {
            // An empty basename falls back to the resource default name; the result of SpiltName
            // is what the search starts from.
            if (basename == "") basename = Resource.UserName3;
            basename = ConverHelper.SpiltName(basename);
            return GenerateChildDefaultUniqueName(basename, userType);
        }

        /// <summary>
        /// This tries the base name first, then the base name with 1, 2 and so on appended. For
        /// example, if N and N1 are taken, N2 is returned.
        /// </summary>
        private string GenerateChildDefaultUniqueName(string basename, UserType userType)
        {
            string result = basename;
            int i = 1;
            while (true)
            {
                if (IsUniqueCustomerName(result, userType))
                {
                    return result;
                }
                result =string.Format("{0}{1}",basename,i);
                i++;
            }
        }

        private bool IsUniqueCustomerName(string name, UserType userType)
        {
            // Uniqueness is checked only within the list for the given user type, using an exact
            // string comparison.
            if(userType==UserType.EmailAlarmUser)
            {
                return Customers.FirstOrDefault(n => n.UserName == name) == null;
            }
            else if(userType==UserType.PhoneAlarmUser)
                return PhoneAlarmUsers.FirstOrDefault(n => n.UserName == name) == null;
            else if(userType == UserType.WechatAlarmUser)
                return WeChatAlarmUsers.FirstOrDefault(n => n.UserName == name) == null;
            else
                return IFTTTAlarmUsers.FirstOrDefault(n => n.UserName == name) == null;
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // PropertyChanged is raised on every assignment, even when the value is the same.
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        public void Close()
        {
            // Unsubscribing from the four lists stops further collection changes from marking this
            // instance dirty.
            Customers.CollectionChanged -= Customers_CollectionChanged;
            PhoneAlarmUsers.CollectionChanged -= Customers_CollectionChanged;
            WeChatAlarmUsers.CollectionChanged -= Customers_CollectionChanged;
            IFTTTAlarmUsers.CollectionChanged -= Customers_CollectionChanged;
            // Clearing the shared instance makes the next GetInstance call build a fresh view
            // model from the handles.
            _instance = null;
        }
    }



}
