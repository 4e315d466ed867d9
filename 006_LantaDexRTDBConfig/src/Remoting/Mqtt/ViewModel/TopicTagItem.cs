/*
 * Holds one editable tag row under an MQTT topic: its name, linked variable, record mode, scan
 * interval, dead band and description. Setters check input, raise property-change notifications
 * and call the ItemChanged delegate so an owner can react to edits. A variable is chosen either
 * through the variable browser dialog or by setting VariablePath, and both routes end in
 * OnVariableSelected, which fills in the id, type, type name and min/max. The constructor takes
 * the config service, used to resolve paths, and the parent view model, used for duplicate-name
 * checks; setters rely on both afterwards, and Clone passes the same pair to the copy.
 */
using DIAView.Common;
using DIAView.Common.NormalTag;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Remoting.Mqtt.Service;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.VariableBrowser.View;
using Microsoft.Win32;
using SCADA.RTDB.Model.Remoting.MQTT;
using SCADA.RTDB.Model.Variable;
using System;
using System.Windows;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel
{
    public class TopicTagItem : NotifyPropertyChanged
    {

        #region event
        /// <summary>
        /// Invoked after edits to TagName, VariablePath, Enable, RecordMode, ScanInterval, DeadBand
        /// and Description, but not for VariableId, VariableTypeName or UpdateVariablePath.
        /// </summary>
        public Action ItemChanged;
        #endregion

        #region private field
        private MqttDataConfigService _mqttDataConfigService;
        private TopicTagConfigViewModel _topicTagConfigViewModel;
        private bool _inputHasError;
        #endregion

        #region public property
        /// <summary>
        /// Only stored and announced here; nothing in this class sets it.
        /// </summary>
        public bool InputHasError
        {
            get
            {
                return _inputHasError;
            }
            set
            {
                _inputHasError = value;
                OnPropertyChanged("InputHasError");
            }
        }

        private bool _isChanged;
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                OnPropertyChanged("IsChanged");
            }
        }

        private string tagName;

        public string TagName
        {
            get { return tagName; }
            set
            {
                // A rejected name is dropped silently, so the old name stays and no notification
                // fires. Both checks see the untrimmed value, and trimming happens only when it is
                // stored.
                if (tagName != value)
                {
                    if (!DIAView.Common.Helpers.NameValidationHelper.IsValidIdentifierName(value))
                    {
                        return;
                    }

                    // The parent view model decides whether another tag already uses the name.
                    if (_topicTagConfigViewModel.TagNameIsExistedCheck(value))
                    {
                        return;
                    }

                    tagName = value?.Trim();
                    OnPropertyChanged("TagName");
                    RaiseItemChanged();
                }
            }
        }

        private string _variablePath;
        public string VariablePath
        {
            get
            {
                return _variablePath;
            }
            set
            {
                // SetVariablePath resolves the variable, and OnVariableSelected then assigns
                // VariablePath = AbsolutePath. If that equals the value, the nested assignment
                // does nothing because _variablePath is already set; otherwise it re-enters this
                // setter with the absolute path.
                if (_variablePath != value)
                {
                    SetVariablePath(value);
                    OnPropertyChanged("VariablePath");
                    RaiseItemChanged();
                }
            }
        }

        /// <summary>
        /// Changes only the path text: no variable lookup and no ItemChanged, so VariableId, type
        /// and min/max keep their previous values.
        /// </summary>
        public void UpdateVariablePath(string newPath)
        {
            _variablePath = newPath;
            OnPropertyChanged("VariablePath");
        }

        private void SetVariablePath(string variablePath)
        {
            // Stored before the lookup so that the re-entrant VariablePath assignment in
            // OnVariableSelected sees an equal value.
            _variablePath = variablePath;
            VariableBase variable = _mqttDataConfigService.GetVariableByVariablePath(variablePath);
            OnVariableSelected(variable);
        }

        private int _variableId;

        public int VariableId
        {
            get { return _variableId; }
            set
            {
                if (_variableId != value)
                {
                    _variableId = value;
                    OnPropertyChanged("VariableId");
                    OnPropertyChanged("DeadBandDispalyText");
                }
            }
        }

        /// <summary>
        /// Has no notification and is set only in OnVariableSelected; the constructor leaves it at
        /// the enum default.
        /// </summary>
        public TagValueType VariableType
        {
            get;set;
        }

        private string _variableTypeName;
        public string VariableTypeName
        {
            get { return _variableTypeName; }
            set
            {
                if (_variableTypeName != value)
                {
                    _variableTypeName = value;
                    OnPropertyChanged("VariableTypeName");
                }
            }
        }

        /// <summary>
        /// Hold text, and "N/A" when the variable is not analog or could not be resolved.
        /// </summary>
        public string MinValue { get;set;}
        public string MaxValue { get; set; }

        private bool enable;

        public bool Enable
        {
            get { return enable; }
            set
            {
                if (enable != value)
                {
                    enable = value;
                    OnPropertyChanged("Enable");
                    RaiseItemChanged();
                }
            }
        }

        private RecordMode _recordMode;
        public RecordMode RecordMode
        {
            get { return _recordMode; }
            set
            {
                if (_recordMode != value)
                {
                    _recordMode = value;
                    OnPropertyChanged("RecordMode");
                    OnPropertyChanged("DeadBandDispalyText");
                    SetRecordModeStatus();
                    RaiseItemChanged();
                }
            }
        }

        private string _recordModeName;
        public string RecordModeName
        {
            get { return _recordModeName; }
            set
            {
                if (_recordModeName != value)
                {
                    _recordModeName = value;
                    OnPropertyChanged("RecordModeName");
                }
            }
        }

        private int _scanInterval;
        public int ScanInterval
        {
            get { return _scanInterval; }
            set
            {
                if (_scanInterval != value)
                {
                    // Values outside 1..99999 are ignored silently; for example, 0 or 100000
                    // leaves the previous interval in place.
                    if (value < 1 || value > 99999)
                    {
                        return;
                    }
                    _scanInterval = value;
                    OnPropertyChanged("ScanInterval");
                    RaiseItemChanged();
                }
            }
        }

        private double _deadBand;
        public double DeadBand
        {
            get
            {
                return _deadBand;
            }
            set
            {
                // Exact double comparison, so any difference at all counts as a change.
                if (_deadBand!=value)
                {
                    _deadBand = value;
                    OnPropertyChanged("DeadBand");
                    OnPropertyChanged("DeadBandDispalyText");
                    RaiseItemChanged();
                }
            }
        }

        /// <summary>
        /// Shows a number only for an analog variable recorded on data change. For example,
        /// DeadBand 0.5 shows "0.5", while a digital variable or TimeSampling mode shows "N/A".
        /// </summary>
        public string DeadBandDispalyText
        {
            get
            {
                string result = "N/A";
                if (VariableType == TagValueType.Analog && RecordMode == RecordMode.DataChange)
                {
                    result = DeadBand.ToString();
                }
                return result;
            }
        }

        private string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    // The comparison is made before trimming, so setting "abc " over "abc" still
                    // stores "abc" and raises ItemChanged.
                    _description = value?.Trim();
                    OnPropertyChanged("Description");
                    RaiseItemChanged();
                }
            }
        }
        #endregion

        #region private method
        private void RaiseItemChanged()
        {
            if (this.ItemChanged != null)
            {
                this.ItemChanged();
            }         
        }
        #endregion

        #region public method
        /// <summary>
        /// Defaults are written to the backing fields so that construction raises no notifications
        /// and no ItemChanged: enabled, TimeSampling, interval 1, dead band 0.
        /// </summary>
        public TopicTagItem(MqttDataConfigService mqttDataConfigService, TopicTagConfigViewModel viewModel)
        {
            _mqttDataConfigService = mqttDataConfigService;
            _topicTagConfigViewModel = viewModel;
            this.enable = true;
            this._recordMode = RecordMode.TimeSampling;
            this._recordModeName = Resource.TimeSampling;
            this._scanInterval = 1;
            this._deadBand = 0;
        }

        internal void OpenVariableBrowser()
        {
            // A modal browser owned by the main window, preselected on the current path when one
            // exists.
            var browser = new VariableBrowser.View.VariableBrowser(Common.CommonInstance.Project.ProgramInterface, "Var");
            browser.Owner = Application.Current.MainWindow;
            if (!string.IsNullOrEmpty(VariablePath))
            {
                browser.SetSelectPath(VariablePath);
            }
            browser.ShowDialog();
            // Acts only when the dialog was confirmed. A confirmed selection that is not a
            // VariableViewModel passes null, which clears the variable details.
            if (browser.DialogResult.HasValue && browser.DialogResult.Value)
            {
                VariableBase variableBase = (browser.SelectionObject as VariableViewModel)?.Variable;
                OnVariableSelected(variableBase);
            }
        }

        /// <summary>
        /// A null variable sets VariableId to -1, empties the type name and sets min/max to "N/A",
        /// but leaves VariablePath and VariableType as they were.
        /// </summary>
        private void OnVariableSelected(VariableBase variable)
        {
            if (variable != null)
            {
                this.VariableId = variable.UniqueIdentifier;
                this.VariablePath = variable.AbsolutePath;
                this.VariableType = GetTagValueType(variable);
                this.VariableTypeName = GetVariableTypeName(variable);
                if (variable is AnalogVariable analogVariable)
                {
                    this.MinValue = analogVariable.MinValue.ToString();
                    this.MaxValue = analogVariable.MaxValue.ToString();
                }
                else
                {
                    this.MinValue = "N/A";
                    this.MaxValue = "N/A";
                }
            }
            else
            {
                this.VariableId = -1;
                this.VariableTypeName = "";
                this.MinValue = "N/A";
                this.MaxValue = "N/A";
            }
            OnPropertyChanged("DeadBandDispalyText");
        }

        /// <summary>
        /// Known variable kinds get localized names; any other subclass falls back to its own
        /// TypeName.
        /// </summary>
        private string GetVariableTypeName(VariableBase variableBase)
        {
            if (variableBase is AnalogVariable)
            {
                return Resource.Analog;
            }
            else if (variableBase is DigitalVariable)
            {
                return Resource.Digital;
            }
            else if (variableBase is TextVariable)
            {
                return Resource.Text;
            }
            else
                return variableBase.TypeName;
        }

        /// <summary>
        /// Anything that is neither analog nor digital is treated as Text.
        /// </summary>
        private DIAView.Common.NormalTag.TagValueType GetTagValueType(VariableBase variableBase)
        {
            if (variableBase is AnalogVariable)
            {
                return TagValueType.Analog;
            }
            else if (variableBase is DigitalVariable)
            {
                return TagValueType.Digital;
            }
            else
                return TagValueType.Text;
        }

        private void SetRecordModeStatus()
        {
            // Switching to TimeSampling resets DeadBand through its property. When the dead band
            // was nonzero this fires its own ItemChanged, so one RecordMode change can raise
            // ItemChanged twice. Switching to DataChange keeps the current dead band.
            if (RecordMode == RecordMode.TimeSampling)
            {
                RecordModeName = Resource.TimeSampling;
                DeadBand = 0;
            }
            else
            {
                RecordModeName = Resource.ChangeSampling;
            }
        }

        public TopicTagItem Clone()
        {
            // The initializer runs the property setters on the new item. TagName goes through
            // validation and the parent's duplicate check, and VariablePath resolves the variable
            // through the service, which also sets VariableType and min/max. VariableId is
            // assigned afterwards and overrides the resolved id, and DeadBand comes after
            // RecordMode so a TimeSampling reset cannot zero it. ItemChanged is not copied, so
            // these assignments reach no subscriber.
            TopicTagItem result = new TopicTagItem(this._mqttDataConfigService,this._topicTagConfigViewModel)
            {
                TagName = this.TagName,
                VariablePath = this.VariablePath,
                VariableId = this.VariableId,
                VariableTypeName = this.VariableTypeName,
                Enable = this.Enable,
                RecordMode = this.RecordMode,
                ScanInterval = this.ScanInterval,
                DeadBand = this.DeadBand,
                Description = this.Description,
            };
            return result;
        }
        #endregion
    }
}
