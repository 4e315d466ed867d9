/*
 * Lets the user edit one alarm's sound settings without touching the saved settings until they are
 * accepted. The constructor deep-copies the given AlarmAudioFormat into a working copy. It then
 * pads the copy's property list with any missing default entries and a UserCustom entry. Every
 * bound property, including the loop flags, the per-property Is… flags, the resource name and
 * Move, reads and writes only that copy. Save writes the copy back into the source object,
 * matching entries by position, and then calls the parent AlarmHandleViewModel's Save. The parent
 * also supplies the shared resource files and the default resource name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public class AlarmAudioFormatViewModel : NotificationObject
    {
        /// <summary>
        /// Working copy that every binding edits; it is built by CloneAlarmAudioFormat and reaches
        /// the source only through Save.
        /// </summary>
        private AlarmAudioFormat _alarmAudioFormat;
        /// <summary>
        /// The format passed in, which stays as it was until Save copies the edited values into it,
        /// so dropping this view model without calling Save drops the edits.
        /// </summary>
        readonly private AlarmAudioFormat _alarmSourceAudioFormat;
        /// <summary>
        /// Parent view model, which supplies ResourceFiles and the default resource name and
        /// performs the final Save(false).
        /// </summary>
        readonly private AlarmHandleViewModel _alarmHandle;
        /// <summary>
        /// Filled on first read of SystemSoundTypes.
        /// </summary>
        private Dictionary<string, SystemSoundType> _systemSoundTypes;
        public AlarmAudioFormatViewModel(AlarmAudioFormat alarmAudioFormat, AlarmHandleViewModel alarmHandle)
        {
            // The source must be stored before CloneAlarmAudioFormat reads it.
            // AlarmPropertyFormatsInit runs after the clone because it pads the copy's list, not
            // the source's list; the padded entries reach the source only through the append
            // branch in Save.
            _alarmSourceAudioFormat = alarmAudioFormat;
            CloneAlarmAudioFormat();
            _alarmHandle = alarmHandle;
            AlarmPropertyFormatsInit();
        }

        private void CloneAlarmAudioFormat()
        {
            // Flags and sound choices are copied by value, while the content format and audio file
            // get new objects, so list and file edits on the copy leave the source's objects
            // alone.
            _alarmAudioFormat = new AlarmAudioFormat
            {
                AlarmContentFormat = CloneAlarmContentFormat(_alarmSourceAudioFormat.AlarmContentFormat),
                AudioFile = CloneAudioFile(_alarmSourceAudioFormat.AudioFile),
                IsLoopAudioFile = _alarmSourceAudioFormat.IsLoopAudioFile,
                IsLoopBeep = _alarmSourceAudioFormat.IsLoopBeep,
                IsLoopSpeech = _alarmSourceAudioFormat.IsLoopSpeech,
                IsLoopSystemSound = _alarmSourceAudioFormat.IsLoopSystemSound,
                SoundAlarmType = _alarmSourceAudioFormat.SoundAlarmType,
                SystemSound = _alarmSourceAudioFormat.SystemSound
            }; 
        }

        private AudioFile CloneAudioFile(AudioFile audioFile)
        {
            // The copy gets its own AudioFile, so renaming it before Save leaves the source's file
            // as it was. A format with no file keeps none.
            if (audioFile == null)
            {
                return null;
            }
            return new AudioFile
            {
                ResourceName = audioFile.ResourceName,
                FileName = audioFile.FileName,
                FilePath = audioFile.FilePath,
                Size = audioFile.Size,
                ModifyTime = audioFile.ModifyTime
            };
        }

        /// <summary>
        /// Only the property-format list is carried into the new AlarmContentFormat, one new object
        /// per entry in the same order; Save depends on that order because it matches entries by
        /// index. The source must have a non-null AlarmContentFormat.
        /// </summary>
        private AlarmContentFormat CloneAlarmContentFormat(AlarmContentFormat alarmContentFormat)
        {
            AlarmContentFormat contentFormat = new AlarmContentFormat();
            foreach (var item in alarmContentFormat.AlarmPropertyFormats)
            {
                contentFormat.AlarmPropertyFormats.Add(CloneAlarmPropertyFormat(item));
            }
            return contentFormat;
        }

        private AlarmPropertyFormat CloneAlarmPropertyFormat(AlarmPropertyFormat alarmPropertyFormat)
        {
            // The copy keeps the runtime type of the entry, so a UserCustomAlarmFormat stays a
            // UserCustomAlarmFormat and lookups and type checks on the copy see the same kind of
            // entry as in the source.
            if (alarmPropertyFormat is UserCustomAlarmFormat)
            {
                UserCustomAlarmFormat userCustomAlarmFormat = new UserCustomAlarmFormat
                {
                    Content = alarmPropertyFormat.Content,
                    IsSpeech = alarmPropertyFormat.IsSpeech,
                    IsVisiable = alarmPropertyFormat.IsVisiable,
                    Name = alarmPropertyFormat.Name,
                    NickName = alarmPropertyFormat.NickName,
                    PropertyName = alarmPropertyFormat.PropertyName
                };
                return userCustomAlarmFormat;
            }
            else
            {
                return new AlarmPropertyFormat
                {
                    Content = alarmPropertyFormat.Content,
                    IsSpeech = alarmPropertyFormat.IsSpeech,
                    IsVisiable = alarmPropertyFormat.IsVisiable,
                    Name = alarmPropertyFormat.Name,
                    NickName = alarmPropertyFormat.NickName,
                    PropertyName = alarmPropertyFormat.PropertyName
                };
            }
        }

        public AlarmHandleViewModel AlarmHandleViewModel
        {
            get
            {
                return _alarmHandle;
            }
        }

        public AlarmAudioFormat AlarmAudioFormat
        {
            get { return _alarmAudioFormat; }
        }

        #region 循环设置
        /// <summary>
        /// Each loop flag reads and writes the working copy and raises a change notification under
        /// the view model's own property name (IsLoopAudio, not IsLoopAudioFile); the source sees
        /// the value only after Save.
        /// </summary>
        public bool IsLoopSpeech
        {
            get
            {
                return AlarmAudioFormat.IsLoopSpeech;
            }
            set
            {
                AlarmAudioFormat.IsLoopSpeech = value;
                RaisePropertyChanged("IsLoopSpeech");
            }
        }

        public bool IsLoopSystemSound
        {
            get
            {
                return AlarmAudioFormat.IsLoopSystemSound;
            }
            set
            {
                AlarmAudioFormat.IsLoopSystemSound = value;
                RaisePropertyChanged("IsLoopSystemSound");
            }
        }

        public bool IsLoopBeep
        {
            get
            {
                return AlarmAudioFormat.IsLoopBeep;
            }
            set
            {
                AlarmAudioFormat.IsLoopBeep = value;
                RaisePropertyChanged("IsLoopBeep");
            }
        }

        public bool IsLoopAudio
        {
            get
            {
                return AlarmAudioFormat.IsLoopAudioFile;
            }
            set
            {
                AlarmAudioFormat.IsLoopAudioFile = value;
                RaisePropertyChanged("IsLoopAudio");
            }
        }
        #endregion

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Entries are matched by position. Copy entry i overwrites the fields of source entry
            // i, and copy entries beyond the source's count are appended as the very same objects.
            // Example: a source with 3 entries and a copy padded to 5 gets 3 entries updated and 2
            // appended. Source entries beyond the copy's count are left as they were.
            for (int i = 0; i < _alarmAudioFormat.AlarmContentFormat.AlarmPropertyFormats.Count; i++)
            {
                AlarmPropertyFormat item = _alarmAudioFormat.AlarmContentFormat.AlarmPropertyFormats[i];
                if (i < _alarmSourceAudioFormat.AlarmContentFormat.AlarmPropertyFormats.Count)
                {
                    AlarmPropertyFormat old = _alarmSourceAudioFormat.AlarmContentFormat.AlarmPropertyFormats[i];
                    old.IsSpeech = item.IsSpeech;
                    old.IsVisiable = item.IsVisiable;
                    old.Name = item.Name;
                    old.NickName = item.NickName;
                    old.PropertyName = item.PropertyName;
                    // A UserCustomAlarmFormat target has its Content written through its own type;
                    // every other entry is written through the base type.
                    if (old is UserCustomAlarmFormat)
                    {
                        (old as UserCustomAlarmFormat).Content = item.Content;
                    }
                    else
                    {
                        old.Content = item.Content;
                    }
                }
                else
                {
                    _alarmSourceAudioFormat.AlarmContentFormat.AlarmPropertyFormats.Add(item);
                }
            }
            // After this the source holds the copy's AudioFile object itself, or null, so later
            // ResourceName edits through this view model change the saved file's object too.
            _alarmSourceAudioFormat.AudioFile = _alarmAudioFormat.AudioFile;
            _alarmSourceAudioFormat.IsLoopAudioFile = _alarmAudioFormat.IsLoopAudioFile;
            _alarmSourceAudioFormat.IsLoopBeep = _alarmAudioFormat.IsLoopBeep;
            _alarmSourceAudioFormat.IsLoopSpeech = _alarmAudioFormat.IsLoopSpeech;
            _alarmSourceAudioFormat.IsLoopSystemSound = _alarmAudioFormat.IsLoopSystemSound;
            _alarmSourceAudioFormat.SoundAlarmType = _alarmAudioFormat.SoundAlarmType;
            _alarmSourceAudioFormat.SystemSound = _alarmAudioFormat.SystemSound;

            // The parent is asked to save only after every field has been copied into the source.
            _alarmHandle.Save(false);
        }
        /// <summary>
        /// 报警属性集合
        /// </summary>
        public List<AlarmPropertyFormat> AlarmPropertyFormats
        {
            // Returns the copy's own list, so Add, Remove and Insert on it change the working copy
            // directly; the setter replaces that list.
            get
            {
                return _alarmAudioFormat.AlarmContentFormat.AlarmPropertyFormats;
            }
            set
            {
                _alarmAudioFormat.AlarmContentFormat.AlarmPropertyFormats = value;
            }
        }

        #region 属性显示
        /// <summary>
        /// 自定义设置属性
        /// </summary>
        public bool IsUserCustom
        {
            // Each Is… flag maps one PropertyName to the IsSpeech of that entry, meaning whether
            // the property is spoken; IsVisiable is not touched. These setters raise no change
            // notification.
            get
            {
                return GetPropertyBool("UserCustom");
            }
            set
            {
                SetPropertyBool("UserCustom", value);
            }
        }

        /// <summary>
        /// 自定义属性的值
        /// </summary>
        public string UserCustomContent
        {
            get
            {
                // The entry is looked up by name on each access. With no UserCustom entry, the
                // getter returns "" and the setter does nothing.
                AlarmPropertyFormat alarmProperty = AlarmPropertyFormats.Find(n => n.PropertyName == "UserCustom");
                if (alarmProperty != null)
                    return alarmProperty.Content;
                return "";
            }
            set
            {
                AlarmPropertyFormat alarmProperty = AlarmPropertyFormats.Find(n => n.PropertyName == "UserCustom");
                if (alarmProperty != null)
                    alarmProperty.Content = value;
            }
        }

        /// <summary>
        /// 变量路径
        /// </summary>
        public bool IsVariablePath
        {
            get
            {
                return GetPropertyBool("VariablePath");
            }
            set
            {
                SetPropertyBool("VariablePath", value);
            }
        }

        /// <summary>
        /// 报警路径
        /// </summary>
        public bool IsAlarmPath
        {
            get
            {
                return GetPropertyBool("AlarmPath");
            }
            set
            {
                SetPropertyBool("AlarmPath", value);
            }
        }

        /// <summary>
        /// 确认时间
        /// </summary>
        public bool IsAckTime
        {
            get
            {
                return GetPropertyBool("AckTime");
            }
            set
            {
                SetPropertyBool("AckTime", value);
            }
        }

        /// <summary>
        /// 恢复时间
        /// </summary>
        public bool IsRecoverTime
        {
            get
            {
                return GetPropertyBool("RecoverTime");
            }
            set
            {
                SetPropertyBool("RecoverTime", value);
            }
        }

        /// <summary>
        /// 记录类型
        /// </summary>
        public bool IsRecordType
        {
            get
            {
                return GetPropertyBool("RecordType");
            }
            set
            {
                SetPropertyBool("RecordType", value);
            }
        }

        /// <summary>
        /// 报警类型
        /// </summary>
        public bool IsAlarmType
        {
            get
            {
                return GetPropertyBool("AlarmType");
            }
            set
            {
                SetPropertyBool("AlarmType", value);
            }
        }

        /// <summary>
        /// 报警内容
        /// </summary>
        public bool IsAlarmContent
        {
            get
            {
                return GetPropertyBool("AlarmContent");
            }
            set
            {
                SetPropertyBool("AlarmContent", value);
            }
        }

        /// <summary>
        /// 触发时间
        /// </summary>
        public bool IsTriggerTime
        {
            get
            {
                return GetPropertyBool("TriggerTime");
            }
            set
            {
                SetPropertyBool("TriggerTime", value);
            }
        }

        /// <summary>
        /// 报警级别
        /// </summary>
        public bool IsAlarmLevel
        {
            get
            {
                return GetPropertyBool("AlarmLevel");
            }
            set
            {
                SetPropertyBool("AlarmLevel", value);
            }
        }

        /// <summary>
        /// 当前值
        /// </summary>
        public bool IsCurrentValue
        {
            get
            {
                // This flag is stored under the name "AlarmValue", not under "CurrentValue".
                return GetPropertyBool("AlarmValue");
            }
            set
            {
                SetPropertyBool("AlarmValue", value);
            }
        }

        /// <summary>
        /// 触发限值
        /// </summary>
        public bool IsLimitValue
        {
            get
            {
                return GetPropertyBool("LimitValue");
            }
            set
            {
                SetPropertyBool("LimitValue", value);
            }
        }

        /// <summary>
        /// 恢复值
        /// </summary>
        public bool IsRecoverValue
        {
            get
            {
                return GetPropertyBool("RecoverValue");
            }
            set
            {
                SetPropertyBool("RecoverValue", value);
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public bool IsDescription
        {
            get
            {
                return GetPropertyBool("Description");
            }
            set
            {
                SetPropertyBool("Description", value);
            }
        }

        /// <summary>
        /// 报警源
        /// </summary>
        public bool IsAlarmSource
        {
            get
            {
                return GetPropertyBool("AlarmSource");
            }
            set
            {
                SetPropertyBool("AlarmSource", value);
            }
        }

        /// <summary>
        /// 父组
        /// </summary>
        public bool IsParentGroup
        {
            get
            {
                return GetPropertyBool("ParentGroup");
            }
            set
            {
                SetPropertyBool("ParentGroup", value);
            }
        }

        /// <summary>
        /// 工程单位
        /// </summary>
        public bool IsEngineeringUnit
        {
            get
            {
                return GetPropertyBool("EngineeringUnit");
            }
            set
            {
                SetPropertyBool("EngineeringUnit", value);
            }
        }
        /// <summary>
        /// 获取属性在报警属性集合中是否被选中
        /// </summary>
        /// <param name="propertyname"></param>
        /// <returns></returns>
        private bool GetPropertyBool(string propertyname)
        {
            // The named entry has to exist: Find returns null for an absent name, and reading
            // IsSpeech on null throws.
            return AlarmPropertyFormats.Find(n => n.PropertyName == propertyname).IsSpeech;
        }
        /// <summary>
        /// 设置报警属性的值
        /// </summary>
        /// <param name="propertyname"></param>
        /// <param name="value"></param>
        private void SetPropertyBool(string propertyname, bool value)
        {
            AlarmPropertyFormats.Find(n => n.PropertyName == propertyname).IsSpeech = value;
        }

        /// <summary>
        /// 修正报警属性集合
        /// </summary>
        private void AlarmPropertyFormatsInit()
        {
            // An empty list is replaced as a whole by the defaults, and after that the UserCustom
            // entry is ensured on its own.
            if (AlarmPropertyFormats.Count == 0)
            {
                AlarmPropertyFormats = AlarmContentFormat.GetDefaultAlarmPropertyFormats();
            }
            if (AlarmPropertyFormats.Find(n => n.PropertyName == "UserCustom") == null)
            {
                AlarmPropertyFormats.Add(new UserCustomAlarmFormat());
            }
            // Any default name missing from a saved list is appended at the end, so an older saved
            // format gains the newer properties without its existing order changing. Example: a
            // saved list [AlarmPath, UserCustom] keeps those two first and gets every other
            // default appended after them.
            List<AlarmPropertyFormat> propertyFormats = AlarmContentFormat.GetDefaultAlarmPropertyFormats();
            foreach (AlarmPropertyFormat alarmPropertyFormat in propertyFormats)
            {
                if (AlarmPropertyFormats.Find(n => n.PropertyName == alarmPropertyFormat.PropertyName) == null)
                {
                    AlarmPropertyFormats.Add(alarmPropertyFormat);
                }
            }
        }

        #endregion

        public Dictionary<string, SystemSoundType> SystemSoundTypes
        {
            get
            {
                // Built once on first read; it maps a display key to its SystemSoundType, and the
                // setter replaces the whole map.
                return _systemSoundTypes ?? (_systemSoundTypes = new Dictionary<string, SystemSoundType>
                {
                    {"Asterisk",SystemSoundType.Asterisk},
                    {"Beep",SystemSoundType.Beep},
                    {"Exclamation",SystemSoundType.Exclamation},
                    {"Hand",SystemSoundType.Hand},
                    {"Question",SystemSoundType.Question}
                });
            }
            set { _systemSoundTypes = value; }
        }

        /// <summary>继承上一层的自定义音频文件<see cref="AlarmHandleViewModel.ResourceFiles"/></summary>
        public AudioFileCollection ResourceFiles
        {
            get
            {
                // Shared with the parent: reading gives the parent's collection and setting
                // replaces it there.
                return _alarmHandle.ResourceFiles;
            }
            set
            {
                _alarmHandle.ResourceFiles = value;
            }
        }

        public string ResourceName
        {
            get
            {
                // Gives "" when the working copy has no audio file.
                return AlarmAudioFormat.AudioFile != null ? AlarmAudioFormat.AudioFile.ResourceName : "";
            }
            set
            {
                // With no audio file the new name is dropped and no notification is raised.
                if (AlarmAudioFormat.AudioFile != null)
                {
                    AlarmAudioFormat.AudioFile.ResourceName = value;
                    RaisePropertyChanged("ResourceName");
                }
            }
        }

        public string GetDefaultResourceName()
        {
            return _alarmHandle.GetDefaultResourceName();
        }

        public string GetSpeechContent()
        {
            // Only spoken entries are joined, in list order, each one by its Content or, if
            // Content is empty, by its Name, followed by a space. Example: entries whose Contents
            // are "Level" and "Tag" give "Level Tag " with a trailing space; no spoken entries
            // give "".
            IEnumerable<AlarmPropertyFormat> alarmPropertyFormats = AlarmPropertyFormats.Where(n => n.IsSpeech);
            string speechContent = string.Empty;
            foreach (var item in alarmPropertyFormats)
            {
                if (string.IsNullOrEmpty(item.Content))
                {
                    speechContent += item.Name + " ";
                }
                else
                {
                    speechContent += item.Content + " ";
                }
            }
            return speechContent;
        }

        #region move
        /// <summary>
        /// 上下移动项
        /// </summary>
        /// <param name="item"></param>
        /// <param name="isup"></param>
        /// <returns></returns>
        public AlarmPropertyFormat Move(AlarmPropertyFormat item, bool isup)
        {
            // Moving is done relative to the spoken entries only, so the item jumps past unspoken
            // entries to reach its spoken neighbour. The item is expected to be one of the spoken
            // entries.
            List<AlarmPropertyFormat> campareList = AlarmPropertyFormats.Where(n => n.IsSpeech).ToList();
            int index = campareList.IndexOf(item);
            int campareCount = campareList.Count;

            int moveIndex = 0;
            int totalCount = AlarmPropertyFormats.Count;

            if (isup)
            {
                // The first spoken entry cannot move up and the last cannot move down; in both
                // cases the list is left unchanged.
                if (index == 0) return item;
                moveIndex = AlarmPropertyFormats.IndexOf(campareList[index - 1]);
                if (moveIndex < 0) moveIndex = 0;
            }
            else
            {
                if (index == campareCount - 1) return item;
                moveIndex = AlarmPropertyFormats.IndexOf(campareList[index + 1]);
                if (moveIndex > totalCount - 1) moveIndex = totalCount - 1;
            }

            // Remove-then-insert at the neighbour's old index gives the right place in both
            // directions. Up example: [A*,B,C*,D*] with C moving up gives neighbour A at 0,
            // [A,B,D] after removal, then [C,A,B,D]. Down example: A moving down has neighbour C
            // at 2, [B,C,D] after removal, then [B,C,A,D] placing A after C.
            AlarmPropertyFormats.Remove(item);
            AlarmPropertyFormats.Insert(moveIndex, item);
            return item;
        }
        #endregion
    }


}
