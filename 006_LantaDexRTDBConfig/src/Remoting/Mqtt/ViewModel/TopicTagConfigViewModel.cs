/*
 * Backs an editor for the MQTT tag rows of one client. SetGridData turns stored TagConfig records
 * into TopicTagItem rows, looking up each variable id through MqttDataConfigService to show its
 * path and type, and wires every row's ItemChanged to set IsChanged. The add, insert, delete and
 * browse commands edit the rows around ActiveTopicTagItem, and Delete reads the rows to remove
 * from TagDataGrid's selection. Save runs Check, which validates enabled rows and writes resolved
 * variable ids back onto them, then hands the whole view model to UpdateClientTagConfig.
 * TopicTagItems exists only after SetGridData, so it must run before Refresh, the commands or
 * Save.
 */
using LantaDex.RTDB.Config.Remoting.Mqtt.Service;
using SCADA.RTDB.Model.Remoting.MQTT;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using DIAView.Common.DataMember;
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel
{
    public class TopicTagConfigViewModel : NotifyPropertyChanged
    {
        MqttDataConfigService _configService;
        /// <summary>
        /// Delete reads SelectedItems from this grid, so it has to be assigned before DeleteCommand
        /// runs.
        /// </summary>
        public DataGrid TagDataGrid { get; set; }

        /// <summary>
        /// Maps each record mode to its localized label for the grid's drop-down, filled once by
        /// InitComboxData.
        /// </summary>
        public Dictionary<RecordMode,string> RecordModes { get; set; }

        /// <summary>
        /// Keys are fixed type words and values their localized labels.
        /// </summary>
        public Dictionary<string,string> ValueTypes { get; set; }

        /// <summary>
        /// Holds the client name passed to the constructor and cannot be changed from outside.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Replaced by a new collection on every SetGridData call and null until the first one.
        /// </summary>
        public ObservableCollection<TopicTagItem> TopicTagItems { get; set; }

        TopicTagItem _activeTopicTagItem;
        /// <summary>
        /// The current row: names for new rows are derived from it, Insert places rows at its
        /// position and CanDelete depends on it; a notification is raised only when the reference
        /// changes.
        /// </summary>
        public TopicTagItem ActiveTopicTagItem 
        { 
            get => _activeTopicTagItem;
            set
            {
                if (_activeTopicTagItem != value)
                {
                    _activeTopicTagItem = value;
                    OnPropertyChanged("ActiveTopicTagItem");
                }
            } 
        }

        List<TopicTagItem> _selectedTagItems;
        public List<TopicTagItem> SelectedTagItems
        {
            get => _selectedTagItems;
            set
            {
                if (_selectedTagItems != value)
                {
                    _selectedTagItems = value;
                    OnPropertyChanged("SelectedTagItems");
                }
            }
        }

        bool _isChanged;
        /// <summary>
        /// Unlike the other properties, this raises a notification on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public bool IsChanged 
        { 
            get
            {
                return _isChanged;
            }
            set
            {
                _isChanged = value;
                OnPropertyChanged("IsChanged");
            }
        }

        #region command

        DelegateCommand _addCommand;
        public DelegateCommand AddCommand => _addCommand;

        DelegateCommand _insertCommand;
        public DelegateCommand InsertCommand => _insertCommand;

        DelegateCommand _deleteCommand;
        public DelegateCommand DeleteCommand => _deleteCommand;

        DelegateCommand _openVariableBrowserCommand;
        public DelegateCommand OpenVariableBrowserCommand => _openVariableBrowserCommand;

        DelegateCommand _saveCommand;
        public DelegateCommand SaveCommand => _saveCommand;

        #endregion

        /// <summary>
        /// Re-reads the absolute path of every row bound to a variable (id not -1); rows whose
        /// variable is no longer found keep the path they had.
        /// </summary>
        public void Refresh()
        {
            foreach (var tagItem in TopicTagItems)
            {
                if(tagItem.VariableId == -1)
                {
                    continue;
                }
                VariableBase variable= _configService.GetVariableByVariableId(tagItem.VariableId);
                if (variable != null)
                {
                    tagItem.UpdateVariablePath(variable.AbsolutePath);
                }
                
            }
        }

        /// <summary>
        /// Commands and drop-down data are ready after construction, but the rows are not;
        /// SetGridData supplies them.
        /// </summary>
        public TopicTagConfigViewModel(string clientName,MqttDataConfigService configService)
        {
            Id = clientName;
            _configService = configService;
            _selectedTagItems = new List<TopicTagItem>();
            InitComboxData();
            InitCommand();
        }

        private void InitComboxData()
        {
            RecordModes = new Dictionary<RecordMode, string>();
            RecordModes.Add(RecordMode.Time, Resource.TimeSampling);
            RecordModes.Add(RecordMode.Change, Resource.ChangeSampling);

            ValueTypes = new Dictionary<string, string>();
            ValueTypes.Add("Analog", Resource.Analog);
            ValueTypes.Add("Digital", Resource.Digital);
            ValueTypes.Add("Text", Resource.Text);
        }

        /// <summary>
        /// A null list leaves an empty collection. Path and type name are filled only when the
        /// variable id still resolves; otherwise they keep the row's defaults and Check will later
        /// report the variable as unset.
        /// </summary>
        public void SetGridData(List<TagConfig> tagConfigs)
        {
            TopicTagItems = new ObservableCollection<TopicTagItem>();
            if (tagConfigs == null)
            {
                return;
            }
            foreach (var config in tagConfigs)
            {
                TopicTagItem tagItem = new TopicTagItem(_configService, this);
                tagItem.TagName = config.TagName;
                tagItem.VariableId = config.VariableId;
                tagItem.Enable = config.Enable;
                tagItem.RecordMode = config.RecordMode;
                tagItem.RecordModeName = GetRecordModeName(config.RecordMode);
                tagItem.ScanInterval = config.ScanInterval;
                tagItem.DeadBand = config.Deadband;
                tagItem.Description = config.Description;
                tagItem.ItemChanged = OnItemChanged;
                VariableBase variable = _configService.GetVariableByVariableId(config.VariableId);
                if (variable != null)
                {
                    tagItem.VariablePath = variable.AbsolutePath;
                    tagItem.VariableTypeName = GetVariableTypeName(variable);
                }

                TopicTagItems.Add(tagItem);
            }
        }

        /// <summary>
        /// Every mode other than Change is shown with the time-sampling label.
        /// </summary>
        private string GetRecordModeName(RecordMode recordMode)
        {
            if (recordMode == RecordMode.Change)
            {
                return Resource.ChangeSampling;
            }
            else
            {
                return Resource.TimeSampling;
            }
        }

        /// <summary>
        /// Variable kinds other than analog, digital and text get an empty type name.
        /// </summary>
        private string GetVariableTypeName(VariableBase variable)
        {
            if (variable is AnalogVariable)
            {
                return Resource.Analog;
            }
            else if (variable is DigitalVariable)
            {
                return Resource.Digital;
            }
            else if (variable is TextVariable)
            {
                return Resource.Text;
            }
            return "";
        }

        private void OnItemChanged()
        {
            IsChanged = true;
        }

        private void InitCommand()
        {
            _openVariableBrowserCommand = new DelegateCommand(OpenVariableBrowser, CanOpenVariableBrowser);
            _addCommand = new DelegateCommand(Add, CanAdd);
            _insertCommand = new DelegateCommand(Insert, CanInsert);
            _deleteCommand = new DelegateCommand(Delete, CanDelete);
            _saveCommand = new DelegateCommand(Save, CanSave);
        }

        bool CanOpenVariableBrowser(object param)
        {
            return true;
        }
        /// <summary>
        /// Hands off to the active row, which opens the browser for its own variable.
        /// </summary>
        void OpenVariableBrowser(object param)
        {
           _activeTopicTagItem.OpenVariableBrowser();
        }

        bool CanAdd(object param)
        {
            return true;
        }

        /// <summary>
        /// Appends the new row at the end of the list, makes it the active row and marks the data
        /// changed.
        /// </summary>
        void Add(object param)
        {
            var tagItem = GetNewTopicTagItem();
            TopicTagItems.Add(tagItem);
            ActiveTopicTagItem=tagItem;
            IsChanged=true;
        }

        /// <summary>
        /// The new name continues the active row's name, or the base "Tag" when no row is active;
        /// for example, an active "Tag5" gives "Tag6" unless that name is taken.
        /// </summary>
        private TopicTagItem GetNewTopicTagItem()
        {
            TopicTagItem tagItem = new TopicTagItem(_configService, this);
            if (_activeTopicTagItem != null)
            {
                tagItem.TagName = GetNextTagName(_activeTopicTagItem.TagName);
            }
            else
            {
                tagItem.TagName = GetNextTagName("Tag");
            }
            tagItem.ItemChanged = OnItemChanged;
            return tagItem;
        }

        /// <summary>
        /// Splits off trailing digits as a number and keeps the rest as the prefix, then counts up
        /// from number + 1 until no row has that name. Example: "Pump09" gives prefix "Pump" and 9,
        /// so "Pump10"; "Tag" has no digits, so 0, giving "Tag1", or "Tag2" if "Tag1" exists.
        /// Leading zeros are not kept.
        /// </summary>
        private string GetNextTagName(string tagName)
        {
            string patt = @"[0-9]+$";
            Regex reg = new Regex(patt);
            Match m = reg.Match(tagName);

            int numIndex = 0;
            string tagTmp = tagName;
            if (m.Success) 
            {
                // Convert.ToInt32 throws OverflowException when the digit run exceeds the int
                // range.
                numIndex = Convert.ToInt32(m.Value);
                tagTmp = reg.Replace(tagName, "");
            }
            string newTagName = "";
            string strNamePrefix = tagTmp; //名称前缀
            int index = numIndex+1;
            while (true)
            {
                newTagName = tagTmp + index.ToString();
                // Ordinal comparison, so names differing only in case count as different here.
                TopicTagItem existingTag = TopicTagItems.FirstOrDefault(x => string.CompareOrdinal(x.TagName, newTagName) == 0);
                if (existingTag == null)//名称不存在
                {
                    break;
                }
                index++;//名称存在，则编号自增
            }
            return newTagName;
        }

        bool CanInsert(object param)
        {
            return true;
        }

        /// <summary>
        /// The new row takes the active row's index, which pushes the active row down one place;
        /// with no active row it goes to the top.
        /// </summary>
        void Insert(object param)
        {
            var tagItem = GetNewTopicTagItem();
            int index;
            if (_activeTopicTagItem == null)
            {
                index = 0;
            }
            else
            {
                index = TopicTagItems.IndexOf(_activeTopicTagItem);
            }
            TopicTagItems.Insert(index, tagItem);
            ActiveTopicTagItem=tagItem;
            IsChanged=true;
        }

        /// <summary>
        /// Enabled by the active row, not by the grid's selection, which Delete reads.
        /// </summary>
        bool CanDelete(object param)
        {
            if (ActiveTopicTagItem == null)
            {
                return false;
            }
            return true;
        }

        void Delete(object param)
        {
            var selectedItems = TagDataGrid.SelectedItems;
            if (selectedItems == null)
            {
                return;
            }            
            // Non-row objects in the selection are dropped, and sorting by index puts the rows in
            // list order for the choice below.
            var toDeleteTagConfigs = selectedItems.OfType<TopicTagItem>().OrderBy(t => TopicTagItems.IndexOf(t)).ToList();
            if (toDeleteTagConfigs == null||toDeleteTagConfigs.Count<=0)
            {
                return;
            }

            // The selected rows are taken in list order, whatever order they were selected in. A
            // new active row is chosen before removal, while the indices of the selected rows
            // are still valid. If the first selected row is row 0, the row after the last selected
            // row becomes active, or the first row left when the last row is selected too.
            // Otherwise the row just above the first selected row does.
            if (toDeleteTagConfigs.Count == TopicTagItems.Count)
            {
                // Everything is removed, so no row can stay active.
                ActiveTopicTagItem = null;
            }
            else
            {
                // Example with rows A,B,C,D,E: deleting B and D gives preIndex 1, so A becomes
                // active; deleting A and C gives nextIndex 2, so D; deleting A and E gives
                // nextIndex 4, and 5 is not below 5, so B, the first row not deleted. The row
                // after the last selected one can never itself be selected.
                int preIndex = TopicTagItems.IndexOf(toDeleteTagConfigs[0]);
                int nextIndex = TopicTagItems.IndexOf(toDeleteTagConfigs[toDeleteTagConfigs.Count - 1]);
                if (preIndex == 0)//被删除的是第一个
                {
                    ActiveTopicTagItem = nextIndex + 1 < TopicTagItems.Count
                        ? TopicTagItems[nextIndex+1]
                        : TopicTagItems.First(t => !toDeleteTagConfigs.Contains(t));
                }
                else//把之前最近的一个设为当前激活项
                {
                    ActiveTopicTagItem = TopicTagItems[preIndex-1];
                }
            }
            
            // Each index is looked up again because every removal shifts the rows after it.
            foreach (var item in toDeleteTagConfigs)
            {
                var index = TopicTagItems.IndexOf(item);
                TopicTagItems.RemoveAt(index);
            }
            IsChanged=true;
        }

        bool CanSave(object param)
        {
            return true;
        }

        /// <summary>
        /// On failed validation the combined messages are shown and nothing is saved; if the update
        /// throws, its message is shown and IsChanged stays true.
        /// </summary>
        void Save(object param)
        {
            OperateResult operateResult = Check();
            if (!operateResult.Succeed)
            {
                _configService.ShowErrorMessageBox(operateResult.Message);
                return;
            }
            try
            {
                _configService.UpdateClientTagConfig(this);
                IsChanged = false;
            }
            catch (System.Exception e)
            {
                _configService.ShowErrorMessageBox(e.Message);
            }
        }

        /// <summary>
        /// Checks only enabled rows, but counts duplicates over all rows, disabled ones included.
        /// Each distinct message is kept once; after 10 the loop stops and "..." is appended.
        /// Succeed is set only when no message was collected. As side effects it sets InputHasError
        /// and writes the resolved VariableId onto rows.
        /// </summary>
        OperateResult Check()
        {
            OperateResult operateResult = new OperateResult();
            List<string> messages = new List<string>();
            string _message = "";
            bool bError = false;
            int maxLineCount = 10;
            foreach(TopicTagItem item in TopicTagItems)
            {
                bError = false;
                if (!item.Enable)
                {
                    continue;
                }
                // The count includes the row itself, so 2 or more means another row uses the same
                // name, compared case-sensitively.
                int tagNumber = TopicTagItems.Count(x => string.CompareOrdinal(item.TagName, x.TagName) == 0);
                if (tagNumber >= 2)
                {
                    item.InputHasError=true;
                    bError=true;
                    _message = string.Format(Resource.MQTT_Error_TagDuplicate, item.TagName);
                    if (!messages.Contains(_message))
                    {
                        messages.Add(_message);
                    }
                    if (messages.Count >= maxLineCount)
                    {
                        break;
                    }
                }
                
                if (string.IsNullOrEmpty(item.VariablePath))
                {
                    bError=true;
                    _message = string.Format(Resource.MQTT_Error_TagVarUnSet, item.TagName);
                    if (!messages.Contains(_message))
                    {
                        messages.Add(_message);
                    }
                    if (messages.Count >= maxLineCount)
                    {
                        break;
                    }
                }
                else
                {
                    // Two rows on the same path each add a message, which differ because the tag
                    // name is part of the text.
                    int tagVarNumber = TopicTagItems.Count(x => string.CompareOrdinal(item.VariablePath, x.VariablePath) == 0);
                    if (tagVarNumber >= 2)
                    {
                        bError=true;
                        _message = string.Format(Resource.MQTT_Error_TagVarDuplicate, item.TagName, item.VariablePath);
                        if (!messages.Contains(_message))
                        {
                            messages.Add(_message);
                        }
                        if (messages.Count >= maxLineCount)
                        {
                            break;
                        }
                    }
                    var variable = _configService.GetVariableByVariablePath(item.VariablePath);
                    if (variable == null)
                    {
                        bError = true;
                        _message = string.Format(Resource.MQTT_Error_TagVarNotFound, item.TagName, item.VariablePath);
                        if (!messages.Contains(_message))
                        {
                            messages.Add(_message);
                        }
                        if (messages.Count >= maxLineCount)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Stores the id of the variable found by path, so the saved config follows
                        // the path chosen in the grid.
                        item.VariableId = variable.UniqueIdentifier;
                    }
                }

                // Clears the flag for rows that pass; disabled rows skip this, so their flag keeps
                // whatever value it had.
                item.InputHasError = bError;
                
            }
            // Added whenever the list reached the cap, even if exactly 10 problems were found.
            if (messages.Count >= maxLineCount)
            {
                messages.Add(@"...");
            }
            operateResult.Message = string.Join(System.Environment.NewLine, messages);
            if (string.IsNullOrEmpty(operateResult.Message))
            {
                operateResult.Succeed = true;
            }
            return operateResult;
        }

        /// <summary>
        /// 判断Tag名是否已存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal bool TagNameIsExistedCheck(string name)
        {
             // Compares ignoring case, unlike the ordinal checks in GetNextTagName and Check;
             // every row is searched, including one that already holds the name.
             var tag = TopicTagItems.FirstOrDefault(x => string.Compare(name,x.TagName,true)==0);
            if (tag != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
