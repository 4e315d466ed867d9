/*
 * Holds the editable state of the audio alarm settings: which alarm properties are spoken and in
 * what order, the audio alarm groups, priorities, types and variables, and the loop switches. The
 * constructor takes an AlarmHandleViewModel, keeps its AlarmAudioFormat and fills each collection
 * from the handle's Applet.AlarmHandleGroup.AudioAlarmHandle units. Edits to groups and variables
 * flush their buffered collections and set the handle's IsAlarmGroupChanged flag through
 * IsChanged. Save copies every collection back onto the handle, calls its Save(true) and clears
 * that flag, and each loop switch setter calls Save straight away.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Delta.Windows.ControlCommon;
using System.Collections.ObjectModel;
using System.Windows;
using SCADA.RTDB.Model.AlarmHandle;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Alarm;
using LantaDex.RTDB.Config.VariableBrowser;
using LantaDex.RTDB.Config.VariableBrowser.View;
using LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using System.Windows.Forms;
using System.Windows.Interop;
using MessageBox = System.Windows.Forms.MessageBox;
namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    /// <summary>
    /// The speech flags here have no backing fields. They read and write the IsSpeech value of
    /// entries in the format model's property list, and they raise no change notification.
    /// </summary>
    public class AudioFormatViewModel : NotificationObject
    {
        #region field
        /// <summary>
        /// Taken from the handle at construction. AlarmPropertyFormats and every Is* speech flag
        /// read through this object, so replacing it through AlarmAudioFormat changes which list
        /// they act on.
        /// </summary>
        private AlarmAudioFormat _alarmAudioFormat;
        /// <summary>
        /// Built lazily by the SystemSoundTypes getter the first time it is read.
        /// </summary>
        private Dictionary<string, SystemSoundType> _systemSoundTypes;
        /// <summary>
        /// The source that every Init method reads from, and the target that Save, IsChanged and
        /// the resource members write to.
        /// </summary>
        private readonly AlarmHandleViewModel _audioAlarmHandle;
        /// <summary>
        /// A buffered collection, so Create and Delete call Flush after editing it.
        /// </summary>
        private BufferedObservableCollection<AudioAlarmGroupViewModel> _audioAlarmGroupViewModels;
        private ObservableCollection<AlarmPriorityViewModel> _alarmPriorityViewModels;
        private ObservableCollection<AlarmTypeViewModel> _alarmTypeViewModels;
        private BufferedObservableCollection<AlarmVariableViewModel> _alarmVariableViewModels;

        #endregion field

        #region ctor
        /// <summary>
        /// Both fields are assigned before the Init calls, because AlarmPropertyFormatsInit reads
        /// through _alarmAudioFormat and the other four Init methods read through
        /// _audioAlarmHandle.
        /// </summary>
        public AudioFormatViewModel(AlarmHandleViewModel alarmHandle)
        {
            _alarmAudioFormat = alarmHandle.AlarmAudioFormat;
            _audioAlarmHandle = alarmHandle;
            AlarmPropertyFormatsInit();
            AlarmGroupsInit();
            AlarmPriorityInit();
            AlarmTypeInit();
            AlarmVariableInit();
        }
        #endregion ctor

        #region method
        /// <summary>
        /// Completes the property list in place. An empty list is replaced by the defaults, a
        /// "UserCustom" entry is appended if none exists, and then every default whose PropertyName
        /// is missing is appended. Existing entries keep their order and settings, so afterwards
        /// the list holds at least the default names plus UserCustom.
        /// </summary>
        private void AlarmPropertyFormatsInit()
        {
            if(this.AlarmPropertyFormats.Count == 0)
            {
                // This assigns through the AlarmPropertyFormats setter, so the default list is
                // stored on the model's AlarmContentFormat and is not only held by this view
                // model.
                this.AlarmPropertyFormats = AlarmContentFormat.GetDefaultAlarmPropertyFormats();
            }
            if(null == this.AlarmPropertyFormats.Find(n => n.PropertyName == "UserCustom"))
            {
                this.AlarmPropertyFormats.Add(new UserCustomAlarmFormat());
            }
            var defaultAlarmPropertyFormats = AlarmContentFormat.GetDefaultAlarmPropertyFormats();
            foreach (var alarmPropertyFormat in defaultAlarmPropertyFormats)
            {
                if (null == this.AlarmPropertyFormats.Find(n =>n.PropertyName == alarmPropertyFormat.PropertyName))
                {
                    this.AlarmPropertyFormats.Add(alarmPropertyFormat);
                }
            } 
        }

        /// <summary>
        /// 获取发言内容
        /// </summary>
        public string GetSpeechContent()
        {
            // Walks the list in its stored order, so reordering with Move changes the spoken
            // order. For each entry marked IsSpeech, it appends Content or, when Content is null
            // or empty, Name, followed by a space. For example, Content "Pump" and then an entry
            // with empty Content and Name "Level" give "Pump Level ". With no speech entries the
            // result is an empty string.
            var properties = this.AlarmPropertyFormats.Where(n => n.IsSpeech == true);
            string speechContent = string.Empty;
            foreach(var item in properties)
            {
                if (false == string.IsNullOrEmpty(item.Content))
                {
                    speechContent += item.Content + " ";
                }
                else
                {
                    speechContent += item.Name + " ";
                }
            }

            return speechContent;
        }

        /// <summary>
        /// //判断列表中，是上移还是下移
        /// </summary>
        /// <param name="item">要上移还是下移的实例</param>
        /// <param name="isup">true为上移，false为下移</param>
        /// <returns>移动后的对象</returns>
        public AlarmPropertyFormat Move(AlarmPropertyFormat item, bool isup)
        {
            // The target index is computed against the list before removal. For example, moving
            // the item at index 2 up gives index 1, so it trades places with its predecessor. The
            // caller must not move the first item up or the last item down, because the index
            // would then fall outside the list.
            int index= AlarmPropertyFormats.IndexOf(item);//显示的是从0开始，第几个位置。如果超出当前大小会报错
            if(isup)
                index--;//上移索引位置-1
            else
                index++;//下移索引位置+1
            // Removing first shifts later entries down by one. Moving index 2 down targets index
            // 3, the old neighbour at 3 slides to 2, and the item is inserted after it, so the two
            // swap.
            AlarmPropertyFormats.Remove(item);//移除以前位置
            AlarmPropertyFormats.Insert(index, item);//插入Index位置
            return item;
        }

        #endregion method
        #region prop

        #region property
        #region Speech

        /// <summary>
        /// Passes straight through to the model's list, with no copy and no change notification.
        /// </summary>
        public List<AlarmPropertyFormat> AlarmPropertyFormats
        {
            get { return _alarmAudioFormat.AlarmContentFormat.AlarmPropertyFormats; }
            set { _alarmAudioFormat.AlarmContentFormat.AlarmPropertyFormats = value; }
        }
        public bool IsUserCustom
        {
            get { return GetPropertyBool("UserCustom"); }
            set { SetPropertyBool("UserCustom", value); }
        }
        /// <summary>
        /// Reads and writes the Content of the UserCustom entry. The getter returns "" when that
        /// entry is absent, and the setter does nothing in that case.
        /// </summary>
        public string UserCustomContent
        {
            get
            {
                var property = AlarmPropertyFormats.Find(n => n.PropertyName == "UserCustom");
                if (property != null)
                    return property.Content;
                else
                    return "";
            }
            set
            {
                var property = AlarmPropertyFormats.Find(n => n.PropertyName == "UserCustom");
                if (property != null)
                    property.Content = value;
            }
        }

        public bool IsVariablePath
        {
            get { return GetPropertyBool("VariablePath"); }
            set { SetPropertyBool("VariablePath", value); }
        }
        public bool IsAlarmPath
        {
            get { return GetPropertyBool("AlarmPath"); }
            set { SetPropertyBool("AlarmPath", value); }
        }
        public bool IsAckTime
        {
            get { return GetPropertyBool("AckTime"); }
            set { SetPropertyBool("AckTime", value); }
        }
        public bool IsRecoverTime
        {
            get { return GetPropertyBool("RecoverTime"); }
            set { SetPropertyBool("RecoverTime", value); }
        }
        public bool IsRecordType
        {
            get { return GetPropertyBool("RecordType"); }
            set { SetPropertyBool("RecordType", value); }
        }
        public bool IsAlarmType
        {
            get { return GetPropertyBool("AlarmType"); }
            set { SetPropertyBool("AlarmType", value); }
        }
        public bool IsAlarmContent
        {
            get { return GetPropertyBool("AlarmContent"); }
            set { SetPropertyBool("AlarmContent", value); }
        }
        public bool IsTriggerTime
        {
            get { return GetPropertyBool("TriggerTime"); }
            set { SetPropertyBool("TriggerTime", value); }
        }
        public bool IsAlarmLevel
        {
            get { return GetPropertyBool("AlarmLevel"); }
            set { SetPropertyBool("AlarmLevel", value); }
        }
        /// <summary>
        /// This flag maps to the entry named "AlarmValue", not "CurrentValue".
        /// </summary>
        public bool IsCurrentValue
        {
            get { return GetPropertyBool("AlarmValue"); }
            set { SetPropertyBool("AlarmValue", value); }
        }
        public bool IsLimitValue
        {
            get { return GetPropertyBool("LimitValue"); }
            set { SetPropertyBool("LimitValue", value); }
        }
        public bool IsRecoverValue
        {
            get { return GetPropertyBool("RecoverValue"); }
            set { SetPropertyBool("RecoverValue", value); }
        }
        public bool IsDescription
        {
            get { return GetPropertyBool("Description"); }
            set { SetPropertyBool("Description", value); }
        }
        public bool IsAlarmSource
        {
            get { return GetPropertyBool("AlarmSource"); }
            set { SetPropertyBool("AlarmSource", value); }
        }
        public bool IsParentGroup
        {
            get { return GetPropertyBool("ParentGroup"); }
            set { SetPropertyBool("ParentGroup", value); }
        }
        public bool IsEngineeringUnit
        {
            get { return GetPropertyBool("EngineeringUnit"); }
            set { SetPropertyBool("EngineeringUnit", value); }
        }
        /// <summary>
        /// Find returns null when no entry has the name, and property.IsSpeech would then fail.
        /// These accessors rely on AlarmPropertyFormatsInit having added the default names and
        /// UserCustom.
        /// </summary>
        private bool GetPropertyBool(string propertyname)
        {
            var property = AlarmPropertyFormats.Find(n => n.PropertyName == propertyname);
            return property.IsSpeech;
        }
        private void SetPropertyBool(string propertyname,bool value)
        {
            var property = AlarmPropertyFormats.Find(n => n.PropertyName == propertyname);
            property.IsSpeech = value;
        }
        #endregion Speech



        #endregion property
        #region AlarmGroup
        /// <summary>
        /// Rebuilds the group list from the audio handle's AlarmGroupUnit, giving each wrapper a
        /// back-reference to this view model.
        /// </summary>
        private void AlarmGroupsInit()
        {
            AudioAlarmGroupViewModels.Clear();
            foreach (AlarmGroupItem alarmGroupItem in _audioAlarmHandle.Applet.AlarmHandleGroup.AudioAlarmHandle.AlarmGroupUnit.AlarmGroups)
            {
                AudioAlarmGroupViewModels.Add(new AudioAlarmGroupViewModel(alarmGroupItem, this));
            }
        }
        /// <summary>
        /// Created on first read, so the Init methods can call Clear before anything else has
        /// assigned it.
        /// </summary>
        public BufferedObservableCollection<AudioAlarmGroupViewModel> AudioAlarmGroupViewModels
        {
            get
            {
                return _audioAlarmGroupViewModels ?? (_audioAlarmGroupViewModels = new BufferedObservableCollection<AudioAlarmGroupViewModel>());
            }
            set
            {
                _audioAlarmGroupViewModels = value;
            }
        }

        /// <summary>
        /// 新建报警分组
        /// </summary>
        public AudioAlarmGroupViewModel CreateAudioAlarmGroupViewModel()
        {
            // Wraps a new, empty AlarmGroupItem and appends it. Flush publishes the addition and
            // IsChanged marks the handle dirty. The caller gets the new item, for example to
            // select it.
            var audioAlarmGroupViewModel = new AudioAlarmGroupViewModel(new AlarmGroupItem(), this);
            AudioAlarmGroupViewModels.Add(audioAlarmGroupViewModel);
            this.AudioAlarmGroupViewModels.Flush();
            this.IsChanged();
            return audioAlarmGroupViewModel;
        }
        /// <summary>
        /// 删除报警分组
        /// </summary>
        public AudioAlarmGroupViewModel DeleteAudioAlarmGroupViewModel(System.Collections.IList selectedModels)
        {
            // Consumes selectedModels in place until it is empty, taking one head entry at a time.
            var selectedAudioAlarmGroupViewModels = selectedModels;
            int index = -1;
            while (selectedAudioAlarmGroupViewModels.Count > 0)
            {
                var audioAlarmGroupViewModel = selectedAudioAlarmGroupViewModels[0] as AudioAlarmGroupViewModel;
                if (audioAlarmGroupViewModel != null)
                {
                    // index keeps the position of the most recent removal, and this position is
                    // used to pick the item to select afterwards.
                    index = this.AudioAlarmGroupViewModels.IndexOf(audioAlarmGroupViewModel);
                    if (index >= 0)
                    {
                        int count = selectedAudioAlarmGroupViewModels.Count;
                        this.AudioAlarmGroupViewModels.RemoveAt(index);
                        // The selection list may be the same list that shrinks when an item leaves
                        // the collection. The head is removed by hand only if the removal did not
                        // already shorten the selection.
                        if (count == selectedAudioAlarmGroupViewModels.Count)
                        {
                            selectedAudioAlarmGroupViewModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // An entry that is not in the collection is dropped from the selection so
                        // the loop can advance.
                        selectedAudioAlarmGroupViewModels.RemoveAt(0);
                    }
                }
            }
            this.AudioAlarmGroupViewModels.Flush();
            this.IsChanged();
            // Clamps the last removal position to the new end. For example, with five groups,
            // deleting those at 3 and 4 removes both at index 3. The count becomes 3, index 3 is
            // clamped to 2, and group 2 is returned. An emptied list gives -1 and the method
            // returns null.
            if (index >= this.AudioAlarmGroupViewModels.Count)
            {
                index = this.AudioAlarmGroupViewModels.Count - 1;
            }
            return index >= 0 ? this.AudioAlarmGroupViewModels[index] : null;
        }
        #endregion AlarmGroup

        #region AlarmPriority
        /// <summary>
        /// Uses the handle's priority items, or the defaults when that dictionary is empty. Keys
        /// whose integer value is above 22 get no view model.
        /// </summary>
        private void AlarmPriorityInit()
        {
            AlarmPriorityViewModels.Clear();
            var alarmPriorityItems = _audioAlarmHandle.Applet.AlarmHandleGroup.AudioAlarmHandle.AlarmPriorityUnit.AlarmPriorityItems;
            if (0 == alarmPriorityItems.Count)
                alarmPriorityItems = AlarmPriorityUnit.GetDefualtPriorityItems();
            foreach (var priority in alarmPriorityItems)
            {
                if ((int)priority.Key > 22)
                    continue;
                AlarmPriorityViewModels.Add(new AlarmPriorityViewModel(priority.Key, priority.Value));
            }
        }
        public ObservableCollection<AlarmPriorityViewModel> AlarmPriorityViewModels
        {
            get
            {
                return _alarmPriorityViewModels ?? (_alarmPriorityViewModels = new ObservableCollection<AlarmPriorityViewModel>());
            }
            set
            {
                _alarmPriorityViewModels = value;
            }
        }
        #endregion AlarmPriority

        #region AlarmType
        /// <summary>
        /// Uses the handle's type items, or the defaults when that dictionary is empty. Some flags
        /// are removed before the rest are wrapped.
        /// </summary>
        private void AlarmTypeInit()
        {
            AlarmTypeViewModels.Clear();
            var alarmTypeItems = _audioAlarmHandle.Applet.AlarmHandleGroup.AudioAlarmHandle.AlarmTypeUnit.AlarmTypeItems;
            if (0 == alarmTypeItems.Count)
                alarmTypeItems = AlarmTypeUnit.GetDefualtTypeItems();
            //不需要显示的报警类型 RecordMesasureMode, CommunicationAlarm
            if (alarmTypeItems.ContainsKey(AlarmTypeFlags.RecordMesasureMode)) alarmTypeItems.Remove(AlarmTypeFlags.RecordMesasureMode);
            // SkipMeasureMode and UnCommunicationAlarm are removed as well, so four flags in total
            // never reach the list.
            if (alarmTypeItems.ContainsKey(AlarmTypeFlags.SkipMeasureMode)) alarmTypeItems.Remove(AlarmTypeFlags.SkipMeasureMode);
            if (alarmTypeItems.ContainsKey(AlarmTypeFlags.CommunicationAlarm)) alarmTypeItems.Remove(AlarmTypeFlags.CommunicationAlarm);
            if (alarmTypeItems.ContainsKey(AlarmTypeFlags.UnCommunicationAlarm)) alarmTypeItems.Remove(AlarmTypeFlags.UnCommunicationAlarm);
            foreach (var type in alarmTypeItems)
            {
                AlarmTypeViewModels.Add(new AlarmTypeViewModel(type.Key, type.Value));
            }
        }
        public ObservableCollection<AlarmTypeViewModel> AlarmTypeViewModels
        {
            get
            {
                return _alarmTypeViewModels ?? (_alarmTypeViewModels = new ObservableCollection<AlarmTypeViewModel>());
            }
            set
            {
                _alarmTypeViewModels = value;
            }
        }
        #endregion AlarmType

        #region AlarmVariable
        /// <summary>
        /// Wraps every configured alarm variable. ClearBuffer is called once loading is done,
        /// whereas Create and Delete call Flush after their edits.
        /// </summary>
        private void AlarmVariableInit()
        {
            AlarmVariableViewModels.Clear();
            var alarmVariableCollection = _audioAlarmHandle.Applet.AlarmHandleGroup.AudioAlarmHandle.AlarmVariablesUnit.AlarmVariables;
            foreach (var alarmVariable in alarmVariableCollection)
            {
                AlarmVariableViewModels.Add(new  AlarmVariableViewModel(alarmVariable, this));
            }
            AlarmVariableViewModels.ClearBuffer();
        }

        public BufferedObservableCollection<AlarmVariableViewModel> AlarmVariableViewModels
        {
            get
            {
                return _alarmVariableViewModels ?? (_alarmVariableViewModels = new BufferedObservableCollection<AlarmVariableViewModel>());
            }
            set
            {
                _alarmVariableViewModels = value;
            }
        }

        /// <summary>
        /// Appends a wrapper around a new, empty AlarmVariable, flushes, marks the handle dirty and
        /// returns the new row.
        /// </summary>
        public AlarmVariableViewModel CreateAlarmVariableViewModel()
        {
            var alarmVariableViewModel = new AlarmVariableViewModel(new AlarmVariable(), this);
            AlarmVariableViewModels.Add(alarmVariableViewModel);
            this.AlarmVariableViewModels.Flush();
            this.IsChanged();
            return alarmVariableViewModel;
        }
        /// <summary>
        /// Uses the same consume-the-selection loop as DeleteAudioAlarmGroupViewModel, and returns
        /// the item now at the last removed position, clamped to the end, or null when no variables
        /// remain.
        /// </summary>
        public AlarmVariableViewModel DeleteAlarmVariableViewModel(System.Collections.IList selectedModels)
        {
            var selectedAlarmVariableViewModels = selectedModels;
            int index = -1;
            while (selectedAlarmVariableViewModels.Count > 0)
            {
                var alarmVariableViewModel = selectedAlarmVariableViewModels[0] as AlarmVariableViewModel;
                if (alarmVariableViewModel != null)
                {
                    index = this.AlarmVariableViewModels.IndexOf(alarmVariableViewModel);
                    if (index >= 0)
                    {
                        int count = selectedAlarmVariableViewModels.Count;
                        this.AlarmVariableViewModels.RemoveAt(index);
                        if (count == selectedAlarmVariableViewModels.Count)
                        {
                            selectedAlarmVariableViewModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        selectedAlarmVariableViewModels.RemoveAt(0);
                    }
                }
            }
            this.AlarmVariableViewModels.Flush();
            this.IsChanged();
            if (index >= this.AlarmVariableViewModels.Count)
            {
                index = this.AlarmVariableViewModels.Count - 1;
            }
            return index >= 0 ? this.AlarmVariableViewModels[index] : null;
        }
        /// <summary>
        /// 显示报警变量浏览器
        /// </summary>
        public void OpenAlarmVariableBrowser(AlarmVariableViewModel alarmVariable, AudioFormatView view)
        {
            // Returns without effect when no variable is given or no project is loaded.
            string alarmvar;
            if (alarmVariable == null || CommonInstance.Project == null) return;
            AlarmBrowser dlg = new AlarmBrowser(CommonInstance.Project.ProgramInterface, "Alarm");
            // Setting the dialog's Owner to the window handle that hosts the view keeps the modal
            // browser tied to that window.
            HwndSource source = PresentationSource.FromDependencyObject(view) as HwndSource;
            if (source != null)
            {
                new WindowInteropHelper(dlg).Owner = source.Handle;
            }
            dlg.ShowDialog();
            alarmvar = dlg.ResultExpression;
            // If the browser returns nothing, for example because it was cancelled, the variable
            // keeps its old path.
            if (string.IsNullOrEmpty(alarmvar)) return;
            // Collects every row already using the chosen path. The edited row is in this list too
            // when its path already equals the choice, and count then equals 1 so that it is not
            // counted against itself.
            List<AlarmVariableViewModel> list = AlarmVariableViewModels.Where(n => n.AlarmVariablePath == alarmvar).ToList();
            int count = alarmVariable.AlarmVariablePath == alarmvar ? 1 : 0;
            AlarmTypeFlags alarmTypeFlags = alarmVariable.AlarmTypeFlags;
            // The type check runs only if another row shares the path and this variable has type
            // flags. With no flags, the path is accepted regardless of duplicates.
            if (list.Count > count && alarmTypeFlags != 0)
            {
                List<string> alarmTypeStrList = AlarmTypeString.AlarmTypeToStrList(alarmVariable.AlarmTypeFlags);
                foreach (string i in alarmTypeStrList)
                {
                    // Maps each type string back to its flag by looking up the dictionary entry
                    // whose value matches.
                    AlarmTypeFlags tf = AlarmTypeString.AlarmTypeDictionary.First(n => n.Value == i).Key;
                    if (list.FirstOrDefault(n => (n.AlarmTypeFlags & tf) > AlarmTypeFlags.None) != null)
                    {
                        if ((alarmVariable.AlarmTypeFlags & tf) > AlarmTypeFlags.None)
                        {
                            // For example, if row A has type flag T and row B already uses path P
                            // with T, choosing P for A gives list [B] and count 0. One row has T,
                            // which is more than 0, so the message is shown and A's path stays
                            // unchanged.
                            if (list.Count(n => (n.AlarmTypeFlags & tf) > AlarmTypeFlags.None) > count)
                            {
                                MessageBox.Show(string.Format(Resource.AlarmVariableHadBeenConfig, alarmvar, i), Resource.MessageBoxTitle);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(string.Format(Resource.AlarmVariableHadBeenConfig, alarmvar, i), Resource.MessageBoxTitle);
                            return;
                        }
                    }

                }
            }

            // Reached only when no conflict was found. This step does not call IsChanged.
            alarmVariable.AlarmVariablePath = alarmvar;

        }
        #endregion AlarmVariable

        #region common
        /// <summary>
        /// Replacing the format raises a notification for this property only, although the speech
        /// flags and loop switches also read through it.
        /// </summary>
        public AlarmAudioFormat AlarmAudioFormat
        {
            get { return _alarmAudioFormat; }
            set 
            {
                _alarmAudioFormat = value;
                RaisePropertyChanged(() => this.AlarmAudioFormat);
            }
        }

        public AlarmHandleViewModel AlarmHandleViewModel
        {
            get
            {
                return _audioAlarmHandle;
            }
        }
        /// <summary>
        /// A lazily built map of five display names to SystemSoundType values.
        /// </summary>
        public Dictionary<string, SystemSoundType> SystemSoundTypes
        {
            get
            {
                return _systemSoundTypes ?? (_systemSoundTypes = new Dictionary<string, SystemSoundType>
                {
                    { "Asterisk", SystemSoundType.Asterisk },
                    { "Beep", SystemSoundType.Beep },
                    { "Exclamation", SystemSoundType.Exclamation },
                    { "Hand", SystemSoundType.Hand },
                    { "Question", SystemSoundType.Question }
                });
            }
            set
            {
                _systemSoundTypes = value;
            }
        }

        /// <summary>
        /// Stored on the handle, not here, so every view model that shares the handle sees the same
        /// collection.
        /// </summary>
        public AudioFileCollection ResourceFiles
        {
            get
            {
                return _audioAlarmHandle.ResourceFiles;
            }
            set
            {
                _audioAlarmHandle.ResourceFiles = value;
            }
        }

        /// <summary>
        /// Returns "" when the format has no AudioFile. The setter is ignored and raises no
        /// notification in that case.
        /// </summary>
        public string ResourceName
        {
            get
            {
                return (AlarmAudioFormat.AudioFile != null) ? AlarmAudioFormat.AudioFile.ResourceName : "";
            }
            set
            {
                if (AlarmAudioFormat.AudioFile != null)
                {
                    AlarmAudioFormat.AudioFile.ResourceName = value;
                    RaisePropertyChanged(() => this.ResourceName);
                }
            }
        }
        public string GetDefaultResourceName()
        {
            return _audioAlarmHandle.GetDefaultResourceName();
        }
        #endregion common

        #region common method
        /// <summary>
        /// Shared dirty flag on the handle, set by group and variable creation and deletion and
        /// cleared by Save.
        /// </summary>
        private void IsChanged()
        {
            _audioAlarmHandle.IsAlarmGroupChanged = true;
        }

        /// <summary>
        /// 保存声音配置
        /// </summary>
        public void Save()
        {
            // Each collection is handed over as a ToList snapshot, so later edits here do not
            // change what the handle received.
            _audioAlarmHandle.AudioAlarmGroupViewModels = AudioAlarmGroupViewModels.ToList();
            foreach (var item in AlarmVariableViewModels)
            {
                // SaveAlarmType runs on every variable before the list is copied, so the handle
                // receives rows whose type data has already been stored.
                item.SaveAlarmType();
            }
            _audioAlarmHandle.AlarmVariableViewModels = AlarmVariableViewModels.ToList();
            _audioAlarmHandle.AlarmAudioFormat = AlarmAudioFormat;
            _audioAlarmHandle.AlarmTypeViewModels = AlarmTypeViewModels.ToList();
            _audioAlarmHandle.AlarmPriorityViewModels = AlarmPriorityViewModels.ToList();
            // The dirty flag is cleared only after the handle's Save returns. If Save throws, the
            // flag stays set.
            _audioAlarmHandle.Save(true);
            _audioAlarmHandle.IsAlarmGroupChanged = false;
        }
        /// <summary>
        /// 比较两个报警变量是否相同
        /// </summary>
        internal void CheckRepeat(AlarmVariableViewModel alarmVariableViewModel)
        {
            // Finds the other rows with the same path, excluding this row itself by reference, and
            // the names of this row's selected types.
            var _List = AlarmVariableViewModels.Where(n => n.AlarmVariablePath == alarmVariableViewModel.AlarmVariablePath && n != alarmVariableViewModel).ToList();
            var _type = (from item in alarmVariableViewModel.SelectedTypes
                         select item.Name).ToList();
            if (_List.Count > 0)
            {
                foreach (var _t in _type)
                {
                    // A conflict exists when any other row with the same path has a selected type
                    // with the same name. The first conflicting type triggers the message and
                    // EnumToList on this row. The break means at most one message is shown per
                    // call.
                    if (_List.Select(value => value.SelectedTypes.Where(n => n.Name == _t).ToList()).Any(list => list.Count > 0))
                    {
                        MessageBox.Show(string.Format(Resource.AlarmVariableHadBeenConfig, alarmVariableViewModel.AlarmVariablePath, AlarmTypeString.AlarmTypeDictionary[_t]));
                        alarmVariableViewModel.EnumToList();
                        break;
                    }

                }
            }
        }

        #endregion common method

        #region allLoopSpeech
        /// <summary>
        /// Each loop switch writes to the format, notifies, and then calls Save. Every toggle
        /// therefore persists the whole audio configuration at once and clears the dirty flag.
        /// </summary>
        public bool IsAllLoopSpeech
        {
            get
            {
                return AlarmAudioFormat.IsLoopSpeech;
            }
            set
            {
                AlarmAudioFormat.IsLoopSpeech = value;
                this.RaisePropertyChanged(() => this.IsAllLoopSpeech);
                this.Save();
            }
        }

        public bool IsAllLoopSystemSound
        {
            get
            {
                return AlarmAudioFormat.IsLoopSystemSound;
            }
            set
            {
                AlarmAudioFormat.IsLoopSystemSound = value;
                this.RaisePropertyChanged(()=>this.IsAllLoopSystemSound);
                this.Save();
            }
        }

        public bool IsAllLoopBeep
        {
            get
            {
                return AlarmAudioFormat.IsLoopBeep;
            }
            set
            {
                AlarmAudioFormat.IsLoopBeep = value;
                this.RaisePropertyChanged(() => this.IsAllLoopBeep);
                this.Save();
            }
        }

        public bool IsAllLoopAudio
        {
            get
            {
                return AlarmAudioFormat.IsLoopAudioFile;
            }
            set
            {
                AlarmAudioFormat.IsLoopAudioFile = value;
                this.RaisePropertyChanged(()=>this.IsAllLoopAudio);
                this.Save();
            }
        }

        #endregion allLoopSpeech
        #endregion prop
    }
}
