/*
 * View model behind a web-based HMI screen designer. It hosts a Chromium browser that loads the
 * designer page named in WebHMI.config.xml and registers a callback adapter for that page. It
 * drives the page through CommandProxy. Entry points that open WPF dialogs or touch the control
 * run through the design control's Dispatcher, and they hand editor results back to the page as
 * JSON text (script, expression, variable, security area, image, window selection). It also owns
 * the screen's JSON file: reading, creating, saving and renaming it. For the script editor it
 * builds a UserProgramInterface that mirrors project IO, database and alarm objects along with the
 * current screen's elements. Report helpers list templates and turn .xls sheets into a JSON sheet
 * model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using CefSharp;
using CefSharp.WinForms;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ImageSelector;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.Common.Script;
using DiaView.CodeEditWindow;
using LantaDex.HMI.Charts.HtLineChart.HistoryVariablePath;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.Model;
using LantaDex.HMI.WebDesigner.Resources;
using LantaDex.HMI.WebDesigner.View;
using LantaDex.HMI.WebDesigner.ViewModel.handler;
using LantaDex.HMI.WebDesigner.Warpper;
using LantaDex.HMI.WebDesigner.WebHMI;
using LantaDex.HMI.WebDesigner.WebHMI.Collection;
using LantaDex.HMI.WebDesigner.WebHMI.Extend;
using LantaDex.HMI.WebDesigner.WebScriptCmd;
using LantaDex.HMI.WebDesigner.WebScriptObj;
using LantaDex.ReportComponent.SerializeTemplate;
using DiaView.MainFrame.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Variable;
using Delta.Windows.ControlCommon;
using DataFormats = System.Windows.Forms.DataFormats;

namespace LantaDex.HMI.WebDesigner.ViewModel
{
    /// <summary>
    /// Of all the properties, only the WebDesignControl, ChromeBrowser and LoadBarVisibility
    /// setters call RaisePropertyChanged from NotificationObject. Every other property is a plain
    /// accessor, so bindings are not told when it changes.
    /// </summary>
    public class WEBHMIDesignControlViewModel : NotificationObject
    {

        #region : Fields :

        /// <summary>
        /// Created in the constructor only when the designer page file exists, and otherwise left
        /// null. Each method here that calls it checks for null first and does nothing, or returns
        /// empty data, when it is missing.
        /// </summary>
        private CommandProxy _commandProxy;
        /// <summary>
        /// Filled from WebHMIHelper.InstallPath in the constructor. ImagePath also fills it lazily
        /// if it is still empty.
        /// </summary>
        private string _installPath;
        /// <summary>
        /// Relative location of the designer page under the install path, read from the DevPath
        /// node with backslashes as separators; stays empty when the config file is missing.
        /// </summary>
        private string _devPath;
        /// <summary>
        /// Folder under the install path holding the default images that ImagePath copies into the
        /// project; stays null when the config has no DevImgPath node.
        /// </summary>
        private string _devImagePath;
        /// <summary>
        /// Set by the page through UpdateSaveCommandStatus and read by the save command's status
        /// check through IsChanged.
        /// </summary>
        private bool _isChanged;
        private Dictionary<string, object> _webModel;
        /// <summary>
        /// Built by InitialWebHMIProgramInterface, either directly or lazily from
        /// GetUserProgrammInterface. The same instance is cleared and refilled on later calls.
        /// </summary>
        private UserProgramInterface _webHMIProgramInterface;
        /// <summary>
        /// This field and the three below are registered once under "DbAccess", "IO", "Alarm" and
        /// "Sys". GetUserProgrammInterface then refills their collections in place, so the
        /// registered instances stay the same while their contents follow the project.
        /// </summary>
        private DbGroup webDbAccessObj;
        private IOModel webIOModelObj;
        private AlarmGroup webAlarmObj;
        private SystemVariable webSystemVariableObj;
        /// <summary>
        /// Registered under the screen name. GetUserProgrammInterface replaces its children each
        /// time from the page's object tree.
        /// </summary>
        private WebHMIWindow _webHMIWindow;
        /// <summary>
        /// The script editor most recently opened by ShowscriptWindow.
        /// </summary>
        private ScriptEditWindow _scriptWindow;
        /// <summary>
        /// Serialized ScriptContent from the last script editor session, or null when that editor
        /// closed without raising a save event.
        /// </summary>
        private string _scriptContent;
        /// <summary>
        /// Serialized ExpressionContent from the last expression, variable, history-variable or
        /// security dialog, or null when it was cancelled.
        /// </summary>
        private string _expressionContent;
        /// <summary>
        /// Path of the screen's JSON file. ReadFile, CreateFile, the JsonFilePath setter and a
        /// successful ReplaceName(string) set it. SaveFile writes nothing while it is empty.
        /// </summary>
        private string _jsonFilePath;
        
        #endregion

        #region :  Public Properties :
        /// <summary>
        /// 命令代理，用于访问JS命令
        /// </summary>
        public CommandProxy CommandProxy
        {
            get
            {
                return _commandProxy;
            }

            set
            {
                _commandProxy = value;
            }
        }

        public string InstallPath
        {
            get
            {
                return _installPath;
            }
        }

        public string DevPath
        {
            get
            {
                return _devPath;
            }
        }

        public string DevImagePath
        {
            get
            {
                return _devImagePath;
            }
        }

        /// <summary>
        /// 当前HMI画面是否被修改，用于保存命令状态判定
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
            }
        }

        /// <summary>
        /// 传递VMI工程json的数据
        /// </summary>
        public Dictionary<string, object> WebModel
        {
            get
            {
                return _webModel;
            }

            set
            {
                _webModel = value;
            }
        }

        public UserProgramInterface WebHMIProgramInterface
        {
            get
            {
                return _webHMIProgramInterface;
            }
        }

        public WebHMIWindow WebHMIWindow
        {
            get
            {
                return _webHMIWindow;
            }
        }

        public string ScriptContent
        {
            get { return _scriptContent; }
            set { _scriptContent = value; }
        }

        public string ExpressContent
        {
            get { return _expressionContent; }
            set { _expressionContent = value; }
        }

        /// <summary>
        /// Backed by devURL, which the constructor sets to the install path combined with the
        /// designer page path.
        /// </summary>
        public string DevURL
        {
            get
            {
                return devURL;
            }

            set
            {
                devURL = value;
            }
        }

        /// <summary>
        /// Read from WebHMIDefault on every access; nothing is cached here.
        /// </summary>
        public string GalleryValue
        {
            get
            {
                return WebHMIDefault.WebGroupInfo;
            }
        }

        #endregion

        #region RefreshModel

        public delegate void RefreshMode();

        public event RefreshMode RefreshModeEvent;

        /// <summary>
        /// Posts the RefreshModeEvent subscribers to the design control's UI thread and returns
        /// without waiting for them to run.
        /// </summary>
        internal void NotifyDrawned()
        {
            _webDesignControl.Dispatcher.BeginInvoke(new Action(RefreshModeEvent), null);

        }

        #endregion
        #region WebWindowLoaded
        public delegate void WebWindowLoaded();

        public event WebWindowLoaded WebWindowLoadedEvent;

        /// <summary>
        /// Same pattern as NotifyDrawned, for WebWindowLoadedEvent.
        /// </summary>
        internal void NotifyWebWindowLoaded()
        {
            _webDesignControl.Dispatcher.BeginInvoke(new Action(WebWindowLoadedEvent), null);
        }

        #endregion

        #region : Update CommandStatus :

        /// <summary>
        /// 根据命令状态传递值调整命令可用性
        /// </summary>
        /// <param name="str"></param>
        internal void UpdateCommandStatus(string str)
        {
            // The status JSON is deserialized into CommandStatus inside a blocking Invoke, so the
            // proxy already holds the new state when this returns. The CanExecute re-query that
            // follows is only posted, so WPF re-evaluates bound commands after that update.
            // Nothing happens when no proxy exists.
            if (_commandProxy != null)
            {
                _webDesignControl.Dispatcher.Invoke(new Action(() => _commandProxy.UpdateCommandStatus(JsonConvert.DeserializeObject<CommandStatus>(str))));
                _webDesignControl.Dispatcher.BeginInvoke(new Action(() => System.Windows.Input.CommandManager.InvalidateRequerySuggested()), null);
            }
        }

        #endregion

        internal void UpdateSaveCommandStatus(bool state)
        {
            // The flag is written on the calling thread without the Dispatcher; only the re-query
            // is posted, so the save command picks up the new value on its next CanExecute check.
            _isChanged = state;
            _webDesignControl.Dispatcher.BeginInvoke(new Action(() => System.Windows.Input.CommandManager.InvalidateRequerySuggested()), null);
        }
        #region : CommandCtrl :

        internal void UpdateUndoCommandStatus(string str)
        {
            // Same order as UpdateCommandStatus: update the undo and redo state synchronously,
            // then post the command re-query.
            if (_commandProxy != null)
            {
                _webDesignControl.Dispatcher.Invoke(new Action(() => _commandProxy.UpdateUndoCommandStatus(JsonConvert.DeserializeObject<CommandStatus>(str))));
                _webDesignControl.Dispatcher.BeginInvoke(new Action(() => System.Windows.Input.CommandManager.InvalidateRequerySuggested()), null);
            }
        }

        internal void UpdatePanModeStatus(bool state)
        {
            // The control property and PanModeStatusChangedEvent are set in one posted action, so
            // listeners see IsEnablePan already updated. The call is dropped when no control is
            // attached.
            if (_webDesignControl != null)
            {
                _webDesignControl.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _webDesignControl.IsEnablePan = state;
                    PanModeStatusChangedEvent(state);
                }), null);
            }
        }

        public delegate void UpdatePanModeStatusDelegate(bool state);
        public event UpdatePanModeStatusDelegate PanModeStatusChangedEvent;
        #endregion

        #region ScriptEditor
        /// <summary>
        /// Blocks the caller until the modal script editor closes on the UI thread. It returns JSON
        /// with JSScript and VBScript, or null when no save happened.
        /// </summary>
        internal string CallScriptEditor(string scriptString, string allObjectofWindow, bool isExtendProperty)
        {
            _scriptContent = _webDesignControl.Dispatcher.Invoke(new Func<string>(
                () =>
                        ShowscriptWindow(scriptString, allObjectofWindow, isExtendProperty)));
            return _scriptContent;
        }

        private string ShowscriptWindow(string scriptString, string allObjectofWindow, bool isExtendProperty)
        {
            // Each call builds a fresh editor owned by the application's main window.
            // GetUserProgrammInterface, passed to Initialize below, refreshes the object model the
            // editor offers before the window opens.
            _scriptWindow = new ScriptEditWindow(true, isExtendProperty)
            {
                Owner = System.Windows.Application.Current.MainWindow
            };

            // initialize
            _scriptWindow.Initialize(_webDesignControl.Name, string.Empty, GetUserProgrammInterface(allObjectofWindow), scriptString, false);
            // Cleared before the dialog opens, so a result left over from an earlier session is
            // never returned after a cancel.
            _scriptContent = null;
            // The handler is attached only while ShowDialog blocks, and is detached once the
            // dialog closes.
            _scriptWindow.OnTextSaveEvent += scriptWindow_OnTextSaveEvent;
            _scriptWindow.ShowDialog();
            _scriptWindow.OnTextSaveEvent -= scriptWindow_OnTextSaveEvent;
            return _scriptContent;
        }

        private void scriptWindow_OnTextSaveEvent(object sender, EventArgs e)
        {
            // If the editor saves more than once, each save overwrites _scriptContent, so the last
            // save wins. The VB text is trimmed; the JavaScript comes from the editor's compiler
            // output.
            var newScriptWindow = sender as ScriptEditWindow;
            if (newScriptWindow != null)
            {
                var content = new ScriptContent()
                {
                    JSScript = newScriptWindow.Compiler.Javascript,
                    VBScript = newScriptWindow.ScriptContent.Trim()
                };
                _scriptContent = JsonConvert.SerializeObject(content);
            }
        }

        private UserProgramInterface GetUserProgrammInterface(string allObjectofWindow)
        {
            // Returns null when no IProject is registered under "Project". Otherwise it saves
            // alarm, variable and IO configuration, makes sure the program interface and the four
            // mirror objects exist, and rebuilds the mirrors from project.Objects. Keys other than
            // "IO", "DbAccess" and "Alarm" are ignored.
            var project = ProjectConfigManager.GetInstance("Project") as IProject;
            if (project == null)
                return null;
            SaveForScriptEditView(project);

            if (_webHMIProgramInterface == null)
            {
                InitialWebHMIProgramInterface();
            }

            if (webSystemVariableObj == null)
                webSystemVariableObj = new SystemVariable();
            if (webIOModelObj == null)
                webIOModelObj = new IOModel();
            if (webDbAccessObj == null)
                webDbAccessObj = new DbGroup();
            if (webAlarmObj == null)
                webAlarmObj = new AlarmGroup();
            foreach (var objPair in project.Objects)
            {
                switch (objPair.Key)
                {
                    case "IO":
                        var ioModelObj = objPair.Value as DIAView.IO.FrameRun.IOModel;
                        if (ioModelObj == null)
                            continue;
                        // A new collection replaces the previous devices, so repeated calls do not
                        // pile up duplicates. Only names are copied: device PLC1 with items A and
                        // B becomes an IODevice PLC1 with two IODataItems named A and B.
                        webIOModelObj.Devices = new DeviceCollection();
                        // add device
                        foreach (var rtDevice in ioModelObj.Devices)
                        {
                            var webDev = new IODevice()
                            {
                                Name = rtDevice.Name,
                                IoDataItems = new DataItemCollection()
                            };
                            // A device with no item collection still appears, with an empty item
                            // list.
                            if (rtDevice.IoDataItems != null)
                            {
                                foreach (var rtDataItem in rtDevice.IoDataItems)
                                {
                                    var webDataItem = new IODataItem()
                                    {
                                        Name = rtDataItem.Name
                                    };
                                    webDev.IoDataItems.Add(webDataItem);
                                }
                            }
                            webIOModelObj.Devices.Add(webDev);
                        }
                        break;
                    case "DbAccess":
                        var dbGroupObj = objPair.Value as SCADA.RTDB.Model.Database.DbGroup;
                        if (dbGroupObj == null)
                            continue;
                        // Database items are mirrored by name only, into a new collection on each
                        // call.
                        webDbAccessObj.ChildDbItems = new DbCollection();
                        foreach (var dbItem in dbGroupObj.ChildDbItems)
                        {
                            var webDbItem = new DbItem()
                            {
                                Name = dbItem.Name,
                            };
                            webDbAccessObj.ChildDbItems.Add(webDbItem);
                        }
                        break;
                    case "Alarm":
                        var alarmGroup = objPair.Value as SCADA.RTDB.Model.Alarm.AlarmGroup;
                        if (alarmGroup == null)
                            continue;
                        // The root alarm group's name is copied, and its child groups and alarms
                        // are rebuilt from scratch. Child groups are mirrored recursively through
                        // RegisterAlarmItem.
                        webAlarmObj.Name = alarmGroup.Name;
                        webAlarmObj.ChildGroups = new AlarmGroupCollection();
                        webAlarmObj.ChildAlarms = new AlarmCollection();

                        // recurision
                        foreach (var childGroup in alarmGroup.ChildGroups)
                        {
                            var webGroup = RegisterAlarmItem(childGroup);
                            webAlarmObj.ChildGroups.Add(webGroup);
                        }
                        // add alarms
                        foreach (var alarm in alarmGroup.ChildAlarms)
                        {
                            // Type names are compared case-insensitively with "DigitalAlarm".
                            // Every other type name, a null one included, becomes an AnalogAlarm.
                            if (string.Equals(alarm.TypeName, "DigitalAlarm", StringComparison.CurrentCultureIgnoreCase))
                            {
                                var digitalAlarm = new DigitalAlarm()
                                {
                                    Name = alarm.Name
                                };
                                webAlarmObj.ChildAlarms.Add(digitalAlarm);
                            }
                            else
                            {
                                var analogAlarm = new AnalogAlarm()
                                {
                                    Name = alarm.Name
                                };
                                webAlarmObj.ChildAlarms.Add(analogAlarm);
                            }
                        }
                        break;
                }

            }

            // //根据命令包括画面所有的对象信息
            if (_webHMIWindow == null)
            {
                // Needed when the constructor skipped browser setup and left the window unset.
                _webHMIWindow = new WebHMIWindow()
                {
                    Children = new WebHMIElementCollection()
                };
            }
            // The root token must resolve to a WebHMIWindow through its KEY, because the result is
            // cast to that type before its Children are taken. Any "DIVCmd" entry is then dropped
            // from the interface handed to the editor.
            _webHMIWindow.Children.Clear();
            // 通过字符串解析调用所有对象json数据
            var o = JsonConvert.DeserializeObject<JObject>(allObjectofWindow);
            if (o != null)
                _webHMIWindow.Children = (InitWebHMIElement(o) as WebHMIWindow).Children;


            _webHMIProgramInterface.Remove("DIVCmd");

            return _webHMIProgramInterface;
        }

        private WebHMIElement InitWebHMIElement(JToken jToken)
        {
            // Recursive. A string KEY selects the concrete element type through WebHMIAdapter; a
            // token without one stays a plain WebHMIElement. Windows and groups recurse into a
            // Children array, and groups also read an ExtendProperties array. Name, Path and
            // IsVisible are copied only when the token has the matching JSON type:
            // {"Name":"Btn1","IsVisible":"yes"} sets Name but leaves IsVisible at its default.
            var ele = new WebHMIElement();
            var keyToken = jToken.SelectToken("KEY");
            if (keyToken != null && keyToken.Type == JTokenType.String)
            {
                var key = (string) keyToken;
                ele = WebHMIAdapter.GetWebHMIElementInstanceByKey(key);

                if (ele is WebHMIWindow)
                {
                    var webHMIWindow = ele as WebHMIWindow;
                    var childrenToken = jToken.SelectToken("Children");
                    // Children are added only when "Children" is a JSON array; any other shape
                    // leaves the element's existing collection as the adapter created it.
                    if (childrenToken != null && childrenToken.Type == JTokenType.Array)
                    {
                        if (webHMIWindow.Children == null)
                            webHMIWindow.Children = new WebHMIElementCollection();
                        foreach (var item in (childrenToken as JArray))
                        {
                            webHMIWindow.Children.Add(InitWebHMIElement(item));
                        }
                        ele = webHMIWindow;
                    }
                }

                else if (ele is WebHMIGroup)
                {
                    var webHMIGroup = ele as WebHMIGroup;
                    var childrenToken = jToken.SelectToken("Children");
                    if (childrenToken != null && childrenToken.Type == JTokenType.Array)
                    {
                        if (webHMIGroup.Children == null)
                            webHMIGroup.Children = new WebHMIElementCollection();
                        foreach (var item in (childrenToken as JArray))
                        {
                            webHMIGroup.Children.Add(InitWebHMIElement(item));
                        }
                        ele = webHMIGroup;
                    }

                    // Extend properties apply to groups only; the window branch above does not
                    // read them.
                    var extendToken = jToken.SelectToken("ExtendProperties");
                    if (extendToken != null && extendToken.Type == JTokenType.Array)
                    {
                        if (webHMIGroup.ExtendProperties == null)
                            webHMIGroup.ExtendProperties = new WebHMIExtendPropertyCollection();
                        foreach (var item in (extendToken as JArray))
                        {
                            webHMIGroup.ExtendProperties.Add(InitExtendProperty(item));
                        }
                        ele = webHMIGroup;
                    }
                }

            }
            var nameToken = jToken.SelectToken("Name");
            if (nameToken != null && nameToken.Type == JTokenType.String)
            {
                ele.Name = (string)nameToken;
            }
            var pathToken = jToken.SelectToken("Path");
            if (pathToken != null && pathToken.Type == JTokenType.String)
            {
                ele.Path = (string)pathToken;
            }
            var isVisibleToken = jToken.SelectToken("IsVisible");
            if (isVisibleToken != null && isVisibleToken.Type == JTokenType.Boolean)
            {
                ele.IsVisible = (bool)isVisibleToken;
            }
            
            return ele;
        }

        private ExtendProperty InitExtendProperty(JToken jToken)
        {
            // A non-string entry, such as a number, still yields an ExtendProperty, but one with
            // no name. The caller adds it to the collection either way.
            var extend = new ExtendProperty();
            if (jToken.Type != JTokenType.String)
                return extend;
            extend.Name = (string)jToken;
            return extend;
        }

        private AlarmGroup RegisterAlarmItem(SCADA.RTDB.Model.Alarm.AlarmGroup alarmGroup)
        {
            // Depth-first mirror of one alarm group: names only, with the same digital/analog rule
            // as the root loop. Recursion depth follows the depth of the group tree.
            var webGroup = new AlarmGroup()
            {
                Name = alarmGroup.Name,
                ChildGroups = new AlarmGroupCollection(),
                ChildAlarms = new AlarmCollection()
            };
            foreach (var childGroup in alarmGroup.ChildGroups)
            {
                webGroup.ChildGroups.Add(RegisterAlarmItem(childGroup));
            }
            // add alarms
            foreach (var alarm in alarmGroup.ChildAlarms)
            {
                if (string.Equals(alarm.TypeName, "DigitalAlarm", StringComparison.CurrentCultureIgnoreCase))
                {
                    var digitalAlarm = new DigitalAlarm()
                    {
                        Name = alarm.Name
                    };
                    webGroup.ChildAlarms.Add(digitalAlarm);
                }
                else
                {
                    var analogAlarm = new AnalogAlarm()
                    {
                        Name = alarm.Name
                    };
                    webGroup.ChildAlarms.Add(analogAlarm);
                }
            }
            return webGroup;
        }
        private void SaveForScriptEditView(IProject project)
        {
            // Calls SaveAll on the alarm, variable and IO development command services, in that
            // order, before the project objects are read.
            ProjectConfigManager.GetInstance<IAlarmDevCommand>().SaveAll();
            ProjectConfigManager.GetInstance<IVariableDevCommand>().SaveAll();
            ProjectConfigManager.GetInstance<IIoDevCommand>().SaveAll();
        }
        #endregion

        #region ExpressionEditor & SecurityArea & HistoryVariableBrowser & VariableBrowser

        internal string CallExpressionEditor(string expString)
        {
            // Runs the expression editor synchronously on the UI thread with all three variable
            // types allowed, because an empty filter maps to Analog, Digital and Text.
            _expressionContent = _webDesignControl.Dispatcher.Invoke(new Func<string>(() => ChangeExpressionfromDialog(expString, FilterVariableType(string.Empty), EditorTypes.ExpressionEditor, string.Empty)));

            return _expressionContent;
        }

        internal string CallVariableBrowser(string expString,string filterType)
        {
            // The only wrapper that forwards a caller filter; filterType is a JSON array of type
            // names parsed by FilterVariableType.
            _expressionContent = _webDesignControl.Dispatcher.Invoke(new Func<string>(() => ChangeExpressionfromDialog(expString, FilterVariableType(filterType),EditorTypes.VariableBrowser, string.Empty)));

            return _expressionContent;
        }

        internal string CallHistoryVariableBrowser(string expString,string itemList)
        {
            // itemList is a JSON array whose items become WebPath entries for the history variable
            // dialog.
            _expressionContent = _webDesignControl.Dispatcher.Invoke(new Func<string>(() => ChangeExpressionfromDialog(expString, FilterVariableType(string.Empty), EditorTypes.HistoryVariableBrowser, itemList)));
            
            return _expressionContent;
        }

        internal string CallSecurityArea(string expString)
        {
            // Security area results are returned unconverted; see the SecurityArea branch in
            // ChangeExpressionfromDialog.
            _expressionContent = _webDesignControl.Dispatcher.Invoke(new Func<string>(() => ChangeExpressionfromDialog(expString, FilterVariableType(string.Empty), EditorTypes.SecurityArea, string.Empty)));
            return _expressionContent;
        }

        private string ChangeExpressionfromDialog(string exp, VariableTypeFlag variabletype, EditorTypes editorTypes, string itemList)
        {
            // Each branch edits exp by reference and reports whether it changed. When it did, the
            // result is JSON with VBExpression set to the edited text and JSExpression set to its
            // converted form. When nothing changed, the method returns null.
            _expressionContent = null;
            var changeFlag = false;
            
            switch (editorTypes)
            {
                case EditorTypes.ExpressionEditor:
                    changeFlag = ProjectConfigManager.GetInstance<IViewBrowser>().OpenExpressionEditor(ref exp, true, variabletype);
                    break;
                case EditorTypes.HistoryVariableBrowser:
                    try
                    {
                        string newExp = string.Empty;
                        var pathList = new List<WebPath>();
                        if (!string.IsNullOrEmpty(itemList))
                        {
                            // Each array item's string form becomes one WebPath. With no items,
                            // the dialog is opened through its single-argument constructor
                            // instead.
                            var jArray = JsonConvert.DeserializeObject<JArray>(itemList);
                            foreach (var item in jArray)
                            {
                                pathList.Add(new WebPath(item.ToString()));
                            }
                        }

                        var editor = pathList.Count > 0 ? new HistoryChartVariablePathDialog(new HMIVarExpression(exp), pathList) : new HistoryChartVariablePathDialog(new HMIVarExpression(exp));
                        editor.Owner = System.Windows.Application.Current.MainWindow;
                        var result = editor.ShowDialog();
                        // Only an explicit true from ShowDialog counts as a change; closing the
                        // window or cancelling leaves exp untouched.
                        if (result.HasValue && result.Value)
                        {
                            exp = editor.Expression.ScriptExpression;
                            changeFlag = true;
                        }
                        else
                        {
                            changeFlag = false;
                        } 
                     }
                    catch { changeFlag = false; }
                   
                    break;
                case EditorTypes.SecurityArea:
                    changeFlag = ProjectConfigManager.GetInstance<IViewBrowser>().OpenSecurityArea(ref exp);
                    break;
                case EditorTypes.VariableBrowser:
                    changeFlag = ProjectConfigManager.GetInstance<IViewBrowser>().OpenVariableBrowser(ref exp, variabletype, false);
                    break;
            }

            if (changeFlag)
            {
                var jsExpString = string.Empty;
                // Security area text goes to the page as is. Every other editor's result is
                // converted by the ExpressionChangedEvent handler, and its return value becomes
                // JSExpression.
                if (editorTypes == EditorTypes.SecurityArea)
                {
                    jsExpString = exp;
                }
                else
                {
                    // This already runs on the UI thread inside the caller's Invoke, and
                    // Dispatcher.Invoke on the owning thread runs the delegate directly.
                    jsExpString = _webDesignControl.Dispatcher.Invoke(new Func<string>(() => ExpressionChangedEvent(exp)));
                }
                var content = new ExpressionContent()
                {
                    JSExpression = jsExpString,
                    VBExpression = exp
                };
                _expressionContent = JsonConvert.SerializeObject(content);
            }
            return _expressionContent;
        }

        /// <summary>
        /// Handlers receive the edited expression and return the form the page stores in
        /// JSExpression.
        /// </summary>
        public delegate string ExpressionChanged(string expression);

        public event ExpressionChanged ExpressionChangedEvent;


        private VariableTypeFlag FilterVariableType(string filterType)
        {
            // A null or empty filter, or an array with zero or more than three entries, allows all
            // three types. With one to three entries, their flags are OR-ed together:
            // ["AnalogVariable","TextVariable"] gives Analog | Text.
            if (!string.IsNullOrEmpty(filterType))
            {
                var filterInfo = JsonConvert.DeserializeObject<JArray>(filterType);
                switch (filterInfo.Count)
                {
                    case 1:
                        return VariableType(filterInfo[0].ToString());
                    case 2:
                        return VariableType(filterInfo[0].ToString()) | VariableType(filterInfo[1].ToString());
                    case 3:
                        return VariableType(filterInfo[0].ToString()) | VariableType(filterInfo[1].ToString()) | VariableType(filterInfo[2].ToString());
                    default:
                        return VariableTypeFlag.Analog | VariableTypeFlag.Digital | VariableTypeFlag.Text;
                }
            }
            return VariableTypeFlag.Analog | VariableTypeFlag.Digital | VariableTypeFlag.Text;
        }

        private VariableTypeFlag VariableType(string filterType)
        {
            // Matching is exact and case-sensitive. An unknown name returns all three flags, so
            // one unknown entry widens the whole filter: ["AnalogVariable","Foo"] gives Analog |
            // Digital | Text.
            switch (filterType)
            {
                case "AnalogVariable":
                    return VariableTypeFlag.Analog;
                case "DigitalVariable":
                    return VariableTypeFlag.Digital;
                case "TextVariable":
                    return VariableTypeFlag.Text;
                default:
                    return VariableTypeFlag.Analog | VariableTypeFlag.Digital | VariableTypeFlag.Text;
            }
        }

        #endregion

        #region WindowSelector

        /// <summary>
        /// 窗体关闭选择器
        /// </summary>
        /// <param name="windowList"></param>
        /// <returns></returns>
        public string CloseWindowSelector(string windowList)
        {
            // Blocks until the selector closes. Returns the chosen window names, or windowList
            // unchanged when the dialog is not confirmed.
            return _webDesignControl.Dispatcher.Invoke(new Func<string>(() => WindowSelector(windowList,WindowSelectorTypes.Close)));
        }

        public string OpenAndCloseOthersWindowSelector(string windowList)
        {
            // Same selector as CloseWindowSelector, titled for opening a window while closing the
            // others.
            return _webDesignControl.Dispatcher.Invoke(new Func<string>(() => WindowSelector(windowList, WindowSelectorTypes.OpenAndCloseOthers)));
        }

        /// <summary>
        /// 新窗体打开窗体选择器
        /// </summary>
        /// <param name="windowList"></param>
        /// <returns></returns>
        public string OpenWindowSelector(string windowList)
        {
            // Same selector, titled for opening a window.
            return _webDesignControl.Dispatcher.Invoke(new Func<string>(() => WindowSelector(windowList, WindowSelectorTypes.Open)));
        }
     
        private string WindowSelector(string windowList,WindowSelectorTypes selectorTypes)
        {
            // The current selection is passed in as text, and the title depends on the selector
            // type.
            var view = new View.Actions.WebWindowOpenEditView(windowList) { Owner = System.Windows.Application.Current.MainWindow, };

            switch (selectorTypes)
            {
                case WindowSelectorTypes.Close:
                    view.Title = Resource.WindowClose;
                    break;
                case WindowSelectorTypes.Open:
                    view.Title = Resource.WindowOpen;
                    break;
                case WindowSelectorTypes.OpenAndCloseOthers:
                    view.Title = Resource.WindowOpenAndCloseOthers;
                    break;
            }

            view.ShowDialog();
            // Only a Yes result takes the dialog's selection; any other result returns the
            // original windowList.
            var windows = view.WindowResult == MessageBoxResult.Yes ? view.WindowSelection.StartUIDict : null;
            if (windows != null)
            {
                var names = windows.Keys;
                // Seeded with null, so keys A and B build "A,B,", and the final comma is then
                // removed to give "A,B". An empty selection leaves the seed, which is turned into
                // an empty string below. A confirmed empty choice therefore returns "" rather than
                // the original list.
                var windowStrs = names.Aggregate((string)null, (current, windowName) => current + (windowName + ","));
                if (!string.IsNullOrEmpty(windowStrs))
                {
                    windowStrs = windowStrs.Remove(windowStrs.LastIndexOf(",", StringComparison.Ordinal), 1);
                }
                else
                {
                    windowStrs = string.Empty;
                }
                return windowStrs;

            }
            return windowList;
        }

        #endregion

        #region GetImg-Paste
        /// <summary>
        /// 从粘贴板获取图片
        /// </summary>
        public void CallPasteFunc()
        {
            if (_commandProxy != null)
            {
                // All clipboard work runs synchronously on the UI thread. Formats are tried in a
                // fixed order: bitmap, file drop, then text. When none is present, Paste("","")
                // still sends the page an empty reply.
                _webDesignControl.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();

                    if (iData.GetDataPresent(DataFormats.Bitmap))
                    {
                        var imgfilesPath = new List<string>();
                        var bitmap = iData.GetData(DataFormats.Bitmap, true) as Bitmap;
                        if (bitmap != null)
                        {
                            // The bitmap's raw format picks the case. Every format listed here is
                            // saved under a .png name in the project Image folder. Any other
                            // format gives an empty extension, so nothing is saved and Paste is
                            // not called.
                            var imageFormat = new ImageFormatConverter().ConvertToString(bitmap.RawFormat);
                            var ext = string.Empty;
                            switch (imageFormat)
                            {
                                case "MemoryBmp":
                                case "Jpg":
                                case "Jpeg":
                                case "Bmp":
                                case "Png":
                                case "Gif":
                                    ext = ".png";
                                    break;
                            }
                            if (!string.IsNullOrEmpty(ext))
                            {
                                // The file takes a new GUID name, so repeated pastes never
                                // overwrite each other. The page receives a JSON array of
                                // project-relative paths such as "/Image/<guid>.png".
                                var fileName = System.Guid.NewGuid() + ext;
                                var path = GetSaveFilePath(fileName);
                                bitmap.Save(path);
                                var filePath = @"/Image/" + fileName;
                                imgfilesPath.Add(filePath.Replace("\\", "/"));
                            }
                            if (imgfilesPath.Count > 0)
                            {
                                // //命令web端获取粘贴板图片
                                _commandProxy.Paste("image/*", JsonConvert.SerializeObject(imgfilesPath));
                            }
                        }
                    }
                    else if (iData.GetDataPresent(DataFormats.FileDrop))
                    {
                        var imgArray = (string[])iData.GetData(DataFormats.FileDrop, true);
                        var imgfilesPath = new List<string>();
                        foreach (var path in imgArray)
                        {
                            if (!string.IsNullOrEmpty(path))
                            {
                                var fileInfo = new FileInfo(path);
                                var filters = new List<string> { ".jpg", ".jpeg", ".bmp", ".png", ".gif" };
                                // Extensions are lowercased before the match, so ".PNG" is
                                // accepted. Matching files are copied under a GUID name that keeps
                                // the original extension; other files are skipped. If no file
                                // matches, Paste is not called at all.
                                if (!string.IsNullOrEmpty(filters.Find(at => at.Equals(fileInfo.Extension.ToLower()))))
                                {
                                    var fileName = Guid.NewGuid() + fileInfo.Extension;
                                    var savePath = GetSaveFilePath(fileName);
                                    fileInfo.CopyTo(savePath,true);
                                    var filePath = @"/Image/" + fileName;
                                    imgfilesPath.Add(filePath.Replace("\\", "/"));
                                }
                            }
                            
                        }
                        if (imgfilesPath.Count > 0)
                        {
                            // //命令web端获取粘贴板图片
                            _commandProxy.Paste("image/*", JsonConvert.SerializeObject(imgfilesPath));
                        }
                    }
                    else if (iData.GetDataPresent(DataFormats.Text))
                    {
                        // Text is read directly from the clipboard and passed to the page as plain
                        // text, without JSON encoding.
                        var text = System.Windows.Forms.Clipboard.GetText();
                        _commandProxy.Paste("text/plain", text);
                    }
                    else
                    {
                        _commandProxy.Paste("","");
                    }

                }));
            }
        }

        /// <summary>
        /// 将复制的图片，存到项目工程位置
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal bool SaveImageFiles(string filePath)
        {
            // filePath is a JSON list of absolute image paths. Each existing file is decoded as a
            // Bitmap and saved into the project's Image folder under its own file name. A missing
            // file makes the result false but does not stop the others: for
            // ["C:\a.png","C:\none.png"], a.png is saved and the method returns false. Any
            // exception also returns false.
            try
            {
                var project = ProjectManager.CreateInstance();

                string imageDir = Path.Combine(project.CurrentProject.GetProjectDirectory(), "Image");
                if (!Directory.Exists(imageDir))
                {
                    Directory.CreateDirectory(imageDir);
                }

                var iDataPaths = JsonConvert.DeserializeObject<List<string>>(filePath);

                var originalFileExit = true;
                iDataPaths.ForEach(imagePath =>
                {
                    var fileInfo = new FileInfo(imagePath);
                    if (fileInfo.Exists)
                    {
                        var imgSource = new Bitmap(imagePath);
                        imgSource.Save(Path.Combine(imageDir, fileInfo.Name));
                    }
                    else
                    {
                        originalFileExit = false;
                    }
                });
                return originalFileExit;
            }
            catch
            {
                return false;
            }
        }

        internal string GetSaveFilePath(string relativePath)
        {
            // Returns <project>\Image\<relativePath> and creates the Image folder if needed. When
            // the project directory does not exist, the result is an empty string and no folder is
            // created.
            var project = ProjectManager.CreateInstance();

            string projectDir = project.CurrentProject.GetProjectDirectory();
            if (Directory.Exists(projectDir))
            {
                string imageDir = Path.Combine(projectDir, "Image");
                if (!Directory.Exists(imageDir))
                {
                    Directory.CreateDirectory(imageDir);
                }
                return Path.Combine(imageDir, relativePath);
            }
            return string.Empty;
        }

        #endregion


        #region :  ZoomIn+ZoomOut :

        internal void ZoomIn()
        {
            // Parses the current level from text such as "200%" and steps up by 100, up to 500. A
            // level that is not a multiple of 100, such as "150%", falls to the default case and
            // is written back unchanged. At 500 or above, nothing is assigned.
            var currentZoomRatioValue = WebHMIDefault.ZoomLevel;
            var level = int.Parse(WebHMIDefault.ZoomLevel.Split('%').FirstOrDefault());
            if (level < 500)
            {
                switch (level)
                {
                    case 100:
                        currentZoomRatioValue = "200%";
                        break;
                    case 200:
                        currentZoomRatioValue = "300%";
                        break;
                    case 300:
                        currentZoomRatioValue = "400%";
                        break;
                    case 400:
                        currentZoomRatioValue = "500%";
                        break;
                    default:
                        break;
                }
                _webDesignControl.Dispatcher.Invoke(new Action(() => _webDesignControl.ZoomRatioValue = currentZoomRatioValue));
            }
        }

        internal void ZoomOut()
        {
            // Mirror of ZoomIn: steps down by 100 to a floor of 100. Levels at or below 100 are
            // left alone, and values off the 100 steps are written back unchanged.
            var currentZoomRatioValue = WebHMIDefault.ZoomLevel;
            var level = int.Parse(WebHMIDefault.ZoomLevel.Split('%').FirstOrDefault());

            if (level > 100)
            {
                switch (level)
                {
                    case 500:
                        currentZoomRatioValue = "400%";
                        break;
                    case 400:
                        currentZoomRatioValue = "300%";
                        break;
                    case 300:
                        currentZoomRatioValue = "200%";
                        break;
                    case 200:
                        currentZoomRatioValue = "100%";
                        break;
                    default:
                        break;
                }
                _webDesignControl.Dispatcher.Invoke(new Action(() => _webDesignControl.ZoomRatioValue = currentZoomRatioValue));
            }
        }
        #endregion

        #region Gallery

        internal string GetGalleryClassifications()
        {
            // The classification JSON is UTF-8 encoded and then Base64-encoded before it goes to
            // the page.
            var jsonInfo = GalleryInfoHelper.GalleryClassJsonInfo;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonInfo));
        }

        internal void AddGroupToGallery(string categoryName, string groupName, string groupData)
        {
            // Posted without waiting, so the caller returns before the AddGroupToGalleryEvent
            // handlers run.
            _webDesignControl.Dispatcher.BeginInvoke(new Action(() => AddGroupToGalleryEvent(categoryName, groupName, groupData)), null);
        }

        public delegate void GalleryChanged(string categoryName, string groupName, string groupData);
        public event GalleryChanged AddGroupToGalleryEvent;


        #endregion

        #region Node-oriented

        #region  Rename

        public WEBHMIDesignControlViewModel(WEBHMIDesignControl webHMIDesignControl)
        {
            // A new instance always has a null _installPath, so WebHMI.config.xml is read on every
            // construction. Only direct children of the root named DevPath and DevImgPath are
            // used. A rooted value loses its first character and gets backslashes:
            // "/web/index.html" becomes "web\index.html".
            if (string.IsNullOrEmpty(_installPath))
            {
                _installPath = WebHMIHelper.InstallPath;
                var devFilePath = Path.Combine(_installPath, @"WebHMI.config.xml");
                _devPath = string.Empty;
                if (File.Exists(devFilePath))
                {
                    var webDoc = new XmlDocument();
                    webDoc.Load(devFilePath);

                    var devRootElement = webDoc.DocumentElement;
                    foreach (XmlNode childNode in devRootElement.ChildNodes)
                    {
                        if (childNode.Name.Equals("DevPath"))
                        {
                            _devPath = Path.IsPathRooted(childNode.InnerText) ? childNode.InnerText.Substring(1) : childNode.InnerText;
                            _devPath = _devPath.Replace("/", "\\");
                        }
                        if (childNode.Name.Equals("DevImgPath"))
                        {
                            _devImagePath = Path.IsPathRooted(childNode.InnerText) ? childNode.InnerText.Substring(1) : childNode.InnerText;
                            _devImagePath = _devImagePath.Replace("/", "\\");
                        }

                    }
                }
            }

            _webDesignControl = webHMIDesignControl;
            // Without the config file, _devPath stays empty and devURL is just the install folder.
            // File.Exists is false for a folder, so no browser, proxy or window is created.
            devURL = Path.Combine(_installPath, _devPath);
            if (File.Exists(devURL))
            {
                // The browser starts at 1920 by 1080 but fills its host through DockStyle.Fill.
                // WebGL is disabled, and custom handlers take over the context menu, popups and
                // keyboard.
                _chromeBrowser = new ChromiumWebBrowser(devURL)
                {
                    Width = 1920,
                    Height = 1080,
                    Dock = System.Windows.Forms.DockStyle.Fill,
                };
                var browserSettings = new BrowserSettings(false) { WebGl = CefState.Disabled };
                _chromeBrowser.BrowserSettings = browserSettings;

                _chromeBrowser.MenuHandler = new ContextMenuHandler();
                _chromeBrowser.LifeSpanHandler = new LifeSpanHandler();
                _chromeBrowser.KeyboardHandler = new KeyboardHandler();

                // CefSharpSettings is static, so this setting affects the whole process, not only
                // this browser.
                CefSharpSettings.WcfEnabled = true;

                // With legacy binding the object is exposed to the page without an explicit bind
                // call from script. The page reaches it under the name "LantaDexAdapter".
                _chromeBrowser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
                _chromeBrowser.JavascriptObjectRepository.Register("LantaDexAdapter", new JSCallBackAdapter(this), false, BindingOptions.DefaultBinder);

                // The proxy wraps this browser, and the command, paste, save and data methods of
                // this class reach the page through it.
                _commandProxy = new CommandProxy(_chromeBrowser);

                if (_webHMIWindow == null)
                {
                    _webHMIWindow = new WebHMIWindow()
                    {
                        Children = new WebHMIElementCollection()
                    };
                }
            }
        }
        #region Image

        #region ReportTemplate
        public string GetReportList()
        {
            // Lists the .stl files in the project's ReportTemplates folder; the extension match is
            // case-sensitive. Names lose their extension and are de-duplicated. "Daily.stl",
            // "Shift.stl" and "notes.txt" give "Daily,Shift". With no folder or no matches, the
            // result is an empty string.
            var project = ProjectManager.CreateInstance();
            string projectDir = project.CurrentProject.GetProjectDirectory();
            if (Directory.Exists(projectDir))
            {
                string imageDir = Path.Combine(projectDir, "ReportTemplates");
                if (Directory.Exists(imageDir))
                {
                    var reportFiles = Directory.GetFiles(imageDir);
                    var reportNames = new List<string>();
                    foreach (var path in reportFiles)
                    {
                        if (!string.Equals(Path.GetExtension(path), ".stl"))
                            continue;
                        var name = Path.GetFileNameWithoutExtension(path);
                        if (!reportNames.Contains(name))
                        {
                            reportNames.Add(name);
                        }
                    }
                    var nameStrs = reportNames.Aggregate((string)null, (current, reportName) => current + (reportName + ","));
                    if (!string.IsNullOrEmpty(nameStrs))
                    {
                        return nameStrs.Remove(nameStrs.LastIndexOf(",", StringComparison.Ordinal), 1);
                    }
                }
            }
            return string.Empty;
        }

   
        public string GetTemplateContent(string reportName)
        {
            // Returns the raw bytes of ReportTemplates\<reportName>.stl as Base64, or an empty
            // string when the project folder, template folder or file is missing.
            var project = ProjectManager.CreateInstance();
            string projectDir = project.CurrentProject.GetProjectDirectory();
            if (Directory.Exists(projectDir))
            {
                string imageDir = Path.Combine(projectDir, "ReportTemplates");
                if (Directory.Exists(imageDir))
                {
                    var reportPath = Path.Combine(imageDir, reportName) + ".stl";
                    if (File.Exists(reportPath))
                    {
                        if (File.Exists(reportPath))
                        {
                            byte[] fileData = GetFileByte(reportPath);
                            return System.Convert.ToBase64String(fileData);
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取Excel模版的内容 
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public string GetExcelContent(string reportName)
        {
            // Looks for ReportTemplates\<reportName>.xls and returns GetExcel's JSON sheet model,
            // or an empty string when anything along the path is missing.
            var project = ProjectManager.CreateInstance();
            string projectDir = project.CurrentProject.GetProjectDirectory();
            if (Directory.Exists(projectDir))
            {
                string imageDir = Path.Combine(projectDir, "ReportTemplates");
                if (Directory.Exists(imageDir))
                {
                    var reportPath = Path.Combine(imageDir, reportName) + ".xls";
                    if (File.Exists(reportPath))
                    {
                        return GetExcel(reportPath);
                    }
                }   
                
            }
            return string.Empty;     
        }
        #endregion

        #endregion

        /// <summary>
        /// Raised by ReplaceName(string) with the old and new node paths, both built from the
        /// directory of the control's NodePath.
        /// </summary>
        public delegate void NodeNameChanged(string oldName, string newName);

        public event NodeNameChanged NodeNameChangedEvent;

        internal string GetImagePath(bool isImage, string imagePath)
        {
            // Blocks until the image editor closes on the UI thread; a cancel returns the path
            // passed in.
            imagePath = _webDesignControl.Dispatcher.Invoke(new Func<string>(()=>ShowImageEditor(isImage,imagePath)));
            return imagePath;
        }

        private string ShowImageEditor(bool isImage, string imagePath)
        {
            // Only an explicit true from the dialog replaces imagePath with the editor's value.
            var editor = new UrlImageEditorDialog(imagePath,isImage,true, false)
            { Owner = System.Windows.Application.Current.MainWindow };

            var result = editor.ShowDialog();
            var success = result.HasValue && result.Value;
            if (success)
            {
                var imgPath = editor.GetValue();
                imagePath = imgPath;
            }

            return imagePath;
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="path"></param>
        public object OpenReportTemplate(string path)
        {
            // Returns null when the deserialized object is not a List<ModelObject>, because of the
            // as cast.
            return SerializationUnit.Deserialize(path, typeof(List<ModelObject>)) as List<ModelObject>;
        }

        /// <summary>
        /// 读取文件 返回其字节数组
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public byte[] GetFileByte(String path)
        {
            // Reads the whole file into memory in one call.
            return File.ReadAllBytes(path);
        }

        public string GetExcel(String path)
        {
            var sheets = new List<SheetModel>();

            // HSSFWorkbook reads the binary .xls format only. Sheets are converted one by one into
            // SheetModel objects, and only values that differ from CellStyleDefVal are stored, to
            // keep the JSON small.
            var fileStream = new FileStream(path, FileMode.Open);
            NPOI.SS.UserModel.IWorkbook book = new HSSFWorkbook(fileStream);

            var book2 = book as HSSFWorkbook;
            HSSFPalette palette = book2.GetCustomPalette();
            for (int t = 0; t < book.NumberOfSheets; t++)
            {
                ISheet sheet = book.GetSheetAt(t);

                var stSheet = new SheetModel();
                stSheet.Name = sheet.SheetName;
                // LastRowNum is zero-based, so a sheet whose last row is index 9 gets RowsLength
                // 10. Missing rows within that range are skipped.
                stSheet.RowsLength = (sheet.LastRowNum) + 1;
                stSheet.ColsLength = 0;
                sheets.Add(stSheet);

                for (int i = 0; i < stSheet.RowsLength; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row == null)
                        continue;
                    var stRow = new RowModel();
                    stRow.Index = i;
                    // The row's point height is doubled. A row whose doubled height is 20 gets no
                    // Height entry; a 10-point row is left at the default.
                    var rowHeight = row.HeightInPoints * 2;
                    if (rowHeight != 20f)
                    {
                        stRow.Height = rowHeight;
                    }
                    // LastCellNum is one past the last cell index, so it doubles as this row's
                    // column count when ColsLength is updated below.
                    for (int j = 0; j < row.LastCellNum; j++)
                    {
                        // 列宽信息存储

                        if (i == 0)
                        {
                            // Column widths are captured only while row 0 is visited, and only up
                            // to that row's last cell. Widths equal to CellStyleDefVal.ColumnWidth
                            // are omitted.
                            var colWidth = sheet.GetColumnWidthInPixels(j);
                            if (colWidth != CellStyleDefVal.ColumnWidth)
                            {
                                var stColumn = new ColumnModel();
                                stColumn.Index = j;
                                stColumn.Width = colWidth;
                                stSheet.columns.Add(stColumn);
                            }
                        }
                        if (row.LastCellNum > stSheet.ColsLength)
                        {
                            stSheet.ColsLength = row.LastCellNum; //忽略合并单元格影响
                        }
                        
                        var stCell = new CellModel();
                        stCell.Index = j;
                        // 单元格式
                        var cell = row.GetCell(j);
                        if (cell != null)
                        {
                            var cellStyle = cell.CellStyle;
                            // Formula cells store the formula text rather than a computed value.
                            // Other cells store their string form, and an empty string leaves
                            // CellValue null.
                            if (cell.CellType == CellType.Formula)
                            {
                                stCell.CellValue = cell.CellFormula;
                            }
                            else
                            {
                                if (!string.Empty.Equals(cell.ToString()))
                                {
                                    stCell.CellValue = cell.ToString();
                                }
                            }
                            
                            // 临时存储style
                            var stStyle = new LantaDex.HMI.WebDesigner.Model.CellStyle();
                            // font processs
                            var font = cellStyle.GetFont(book);
                            // Each font attribute is stored only when it differs from the default,
                            // or when it is set for the flags. The font size is truncated to an
                            // int.
                            if (font.FontName != CellStyleDefVal.Font)
                            {
                                stStyle.Font = font.FontName;
                            }
                            if (font.FontHeightInPoints != CellStyleDefVal.FontSize)
                            {
                                stStyle.FontSize = (int)(font.FontHeightInPoints);
                            }
                            if (font.IsBold)
                            {
                                stStyle.Bold = true;
                            }
                            if (font.IsStrikeout)
                            {
                                stStyle.Strike = true;
                            }
                            if (font.IsItalic)
                            {
                                stStyle.Italic = true;
                            }
                            if (font.Underline != FontUnderlineType.None)
                            {
                                stStyle.Underline = true;
                            }

                            // 单元格边框
                            var borders = new BorderModel();
                            // Each border side records only Thin or Thick. Any other non-None
                            // style leaves that side unset, and an all-unset BorderModel is not
                            // stored.
                            if (cellStyle.BorderTop != BorderStyle.None)
                            {
                                if (cellStyle.BorderTop == BorderStyle.Thin)
                                {
                                    borders.Top = "thin";
                                }
                                if (cellStyle.BorderTop == BorderStyle.Thick)
                                {
                                    borders.Top = "thick";
                                }
                             }
                            if (cellStyle.BorderBottom != BorderStyle.None)
                            {
                                if (cellStyle.BorderBottom == BorderStyle.Thin)
                                {
                                    borders.Bottom = "thin";
                                }
                                if (cellStyle.BorderBottom == BorderStyle.Thick)
                                {
                                    borders.Bottom = "thick";
                                }
                             }
                            if (cellStyle.BorderLeft != BorderStyle.None)
                            {
                                if (cellStyle.BorderLeft == BorderStyle.Thin) 
                                {
                                    borders.Left = "thin";
                                }
                                if (cellStyle.BorderLeft == BorderStyle.Thick)
                                {
                                    borders.Left = "thick";
                                }
                             }
                            if (cellStyle.BorderRight != BorderStyle.None)
                            {
                                if (cellStyle.BorderRight == BorderStyle.Thin)
                                {
                                    borders.Right = "thin"; 
                                }
                                if (cellStyle.BorderRight == BorderStyle.Thick)
                                {
                                    borders.Right = "thick";
                                }
                            }
                            //存储borders
                            if (!borders.IsNull())
                            {
                                stStyle.Borders = borders;
                            }

                            // 居中或方向
                            if (cellStyle.Alignment.ToString() != CellStyleDefVal.Horizontal)
                            {
                                stStyle.Horizontal = cellStyle.Alignment.ToString();
                            }

                            if (cellStyle.VerticalAlignment.ToString() != CellStyleDefVal.Vertical)
                            {
                                stStyle.Vertical = cellStyle.VerticalAlignment.ToString();
                            }

                            
                            // 背景色
                            if(cellStyle.FillForegroundColorColor!=null){
                                // The fill colour is compared as "r,g,b" text against the default
                                // and stored in the same form.
                                if ((String.Join(",", ((HSSFColor)cellStyle.FillForegroundColorColor).RGB)) != CellStyleDefVal.Background)
                                {
                                    stStyle.Background = String.Join(",", ((HSSFColor)cell.CellStyle.FillForegroundColorColor).RGB);
                                }
                            }

                            // The font colour index is resolved through the workbook's custom
                            // palette. An index with no palette entry records no text colour.
                            short color = font.Color;
                            HSSFColor color2 = palette.GetColor(color);

                            // 单元格字体颜色
                            if (color2 != null)
                            {
                                if ((String.Join(",", color2.RGB)) != CellStyleDefVal.TextColor)
                                {
                                    stStyle.TextColor = (String.Join(",", color2.RGB));
                                }
                            }

                            // IsMergeCell takes 1-based indices and matches only the top-left cell
                            // of a region. For a region covering B2:D3, visiting i=1, j=1 gives
                            // rowSpan 2 and colSpan 3. NumToChart(2) is "B" and NumToChart(4) is
                            // "D", so "B2:D3" is recorded on the sheet and [1, 2] on the cell.
                            int rowSpan = 0 ,colSpan = 0;
                            // 合并单元格
                            if (IsMergeCell(sheet, i + 1, j + 1, out rowSpan, out colSpan))
                            {
                                var firstCell = NumToChart(j+1);
                                var lastCell = NumToChart(j + colSpan);

                                string first = firstCell + ((i + 1).ToString());
                                string last = lastCell + ((i+rowSpan).ToString());
                                // A region that resolves to a single cell gives first equal to
                                // last and is not recorded.
                                if (!first.Equals(last))
                                {
                                    stSheet.merges.Add(first + ":" + last);
                                    // 合并单元格的记录要放在其首个单元格对象之中
                                    stCell.merges.Add(rowSpan - 1);
                                    stCell.merges.Add(colSpan - 1);
                                } 
                            }

                            // 赋值style并存储
                            if (CellStyleDefVal.ValStyle(stStyle))
                            {
                                // The style's index is the list count before the add, so Style
                                // points at this entry. Each styled cell adds its own entry, and
                                // equal styles are not shared.
                                stCell.Style = stSheet.styles.Count;
                                stSheet.styles.Add(stStyle);
                                stRow.cells.Add(stCell);
                            } 
                            else {
                                // Unstyled cells are kept only when they carry a value or anchor a
                                // merge; all other cells are dropped.
                                if (stCell.CellValue != null)
                                {
                                    stRow.cells.Add(stCell);
                                }
                                else if (stCell.merges.Count>0)//空值但是合并了单元格
                                {
                                    stRow.cells.Add(stCell);
                                }
                            } 
                        }
                    }
                    // A row is kept when it has cells or a non-default height; otherwise it is
                    // left out of the JSON entirely.
                    if (stRow.cells.Count > 0)
                    {
                        stRow.Index = i;
                        stSheet.rows.Add(stRow);

                    }
                    else
                    {
                        if (stRow.Height != null)
                        {
                            stRow.Index = i;
                            stSheet.rows.Add(stRow);
                        }
                    }
                }
            }
            // The stream and workbook are closed only after every sheet is read, because NPOI
            // reads from the open stream.
            fileStream.Close();
            book.Close();
            fileStream.Dispose();
            return JsonConvert.SerializeObject(sheets);
        }

        public string NumToChart(int index)
        {
            // Converts a 1-based column number to spreadsheet letters in bijective base 26. For
            // 28: (27 % 26) = 1 gives "B", then num = 27 / 26 = 1 gives "A", for "AB". For 26 the
            // result is "Z"; for 0 or below it is an empty string.
            int num = index;
            string chars = string.Empty;
            while (num > 0)
            {
                int res = (num - 1) % 26;
                chars = (System.Convert.ToChar(65 + res).ToString()) + chars;
                num = (num - res) / 26;
            }
            return chars;
        }


        public bool IsMergeCell(ISheet sheet, int rowNum, int colNum, out int rowSpan, out int colSpan)
        {
            // rowSpan and colSpan are 0 when the row or cell does not exist. They become 1 once
            // the scan starts, so a cell inside a region but not at its top-left returns false
            // with spans 1 and 1. Every merged region is scanned for every cell, and the first
            // match wins.
            bool bReturn = false;
            rowSpan = 0;
            colSpan = 0;
            IRow oRow = sheet.GetRow(rowNum - 1);
            if (oRow == null) return bReturn;
            ICell oCell = oRow.GetCell(colNum - 1);
            if (oCell == null) return bReturn;
            if (rowNum < 1 || colNum < 1) return bReturn;
            int rowNum0 = rowNum - 1;
            int colNum0 = colNum - 1;

            int num = sheet.NumMergedRegions;
            rowSpan = 1;
            colSpan = 1;
            for (int i = 0; i < num; i++)
            {
                CellRangeAddress range = sheet.GetMergedRegion(i);
                sheet.IsMergedRegion(range);
                if (range.FirstRow == rowNum0 && range.FirstColumn == colNum0)
                {
                    rowSpan = range.LastRow - range.FirstRow + 1;
                    colSpan = range.LastColumn - range.FirstColumn + 1;
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }

        #endregion
        #endregion
        internal string GetDefaultImagePath(string imgName)
        {
            string path = string.Empty;
            // Runs ImagePath on the UI thread and returns its project-relative path.
            return path = _webDesignControl.Dispatcher.Invoke(new Func<string>(() => ImagePath(imgName)));
        }

        private string ImagePath(string imgName)
        {
            // Copies a default image from the install's image folder into the project's image
            // folder, but only when the project copy is missing, so an existing project image is
            // never overwritten. Directory.CreateDirectory does nothing when the folder already
            // exists.
            if (string.IsNullOrEmpty(_installPath))
            {
                _installPath = WebHMIHelper.InstallPath;
            }
            var deviMageInfo = Path.Combine(_installPath, _devImagePath);
            var deviMageName = Path.Combine(deviMageInfo, imgName);

            var project = _webDesignControl.ProjectPath;
            var projectImagePath = Path.Combine(project, DefaultValue.Image);
            var projectImage = Path.Combine(projectImagePath, imgName);

            Directory.CreateDirectory(projectImagePath);
            if (!File.Exists(projectImage))
            {
                File.Copy(deviMageName,projectImage);
            }

            // The result is built from DefaultValue.XieGang, the image folder name and the file
            // name, not the absolute path of the copy.
            var deviImgAbsolute = Path.Combine(DefaultValue.XieGang, DefaultValue.Image, imgName);
            return deviImgAbsolute;
     
        }

        private void SetWidthHeight(string filefullpath)
        {
            //不能直接用Image.FromFile(filefullpath);，否则会在调用此方法后文件一直处于占用状态
            using (FileStream stream = new FileStream(filefullpath, FileMode.Open, FileAccess.Read))
            {
                Image image = Image.FromStream(stream);
            }
        }

        public void InitialWebHMIProgramInterface()
        {
            // Returns early when no IProject is registered. Otherwise the interface is cleared or
            // created and then merged with the project's own interface. The order matters: the
            // removals come after the merge so they drop project entries, and the registrations
            // follow.
            var project = ProjectConfigManager.GetInstance("Project") as IProject;
            if (project == null)
                return;
            SaveForScriptEditView(project);

            if (_webHMIProgramInterface == null)
            {
                _webHMIProgramInterface = new UserProgramInterface();
            }
            else
            {
                _webHMIProgramInterface.Clear();
            }
            _webHMIProgramInterface.Merge(project.ProgramInterface);
            
            if (webSystemVariableObj == null)
                webSystemVariableObj = new SystemVariable();
            if (webIOModelObj == null)
                webIOModelObj = new IOModel();
            if (webDbAccessObj == null)
                webDbAccessObj = new DbGroup();
            if (webAlarmObj == null)
                webAlarmObj = new AlarmGroup();

            // These mirror objects are read-only browsing targets; the command objects registered
            // below are executable.
            _webHMIProgramInterface.RegisterProgramerObject("Sys", webSystemVariableObj, ScriptType.ReadOnly,   "Variable", true);
            _webHMIProgramInterface.RegisterProgramerObject("IO",               webIOModelObj,           ScriptType.ReadOnly,   "IO",           true);
            _webHMIProgramInterface.RegisterProgramerObject("DbAccess",                  webDbAccessObj,          ScriptType.ReadOnly,   "DbAccess",     true);
            _webHMIProgramInterface.RegisterProgramerObject("Alarm",            webAlarmObj,             ScriptType.ReadOnly,   "Alarm",        true);

            _webHMIProgramInterface.Remove("Recipe");
            _webHMIProgramInterface.Remove("RecipeCmd");
            _webHMIProgramInterface.Remove("ReportCmd");
            _webHMIProgramInterface.Remove("HistRecordCmd");

            _webHMIProgramInterface.RegisterProgramerObject("VarCmd",       new VarCmd(),       ScriptType.Executable, "Variable",     true);
            _webHMIProgramInterface.RegisterProgramerObject("IOCmd",        new IOCmd(),        ScriptType.Executable, "IO",           true);
            _webHMIProgramInterface.RegisterProgramerObject("UserCmd",      new UserCmd(),      ScriptType.Executable, "User",         true);
            _webHMIProgramInterface.RegisterProgramerObject("ActionCmd",    new ActionCmd(),    ScriptType.Executable, "Action",       true);
            _webHMIProgramInterface.RegisterProgramerObject("DbAccessCmd",       new DbAccessCmd(),       ScriptType.Executable, "DbAccess",     true);
            _webHMIProgramInterface.RegisterProgramerObject("ScriptCmd",    new ScriptCmd(),    ScriptType.Executable, "UserScript",   true);
            _webHMIProgramInterface.RegisterProgramerObject("HMICmd",       new HMICmd(),       ScriptType.Executable, "HMI",          true);
            _webHMIProgramInterface.RegisterProgramerObject("Colors",       new ExtendBrush(),  ScriptType.Executable, "Colors",       true);

            // Clear above removed any earlier window entry, so after a rename the window is
            // registered only under the current _name.
            if (_webHMIWindow == null)
            {
                _webHMIWindow = new WebHMIWindow()
                {
                    Children = new WebHMIElementCollection()
                };
            }
            _webHMIWindow.Name = _name;
            // //画面加入到UserProgramInterface中传到js脚本编辑器
            _webHMIProgramInterface.RegisterProgramerObject(_webHMIWindow.Name, _webHMIWindow, ScriptType.ReadOnly, "WebHMI", true);
        }

        public Dictionary<string,object> GetWebWindowObj()
        {
            // Blocks until the page returns its window JSON, then parses the decoded text into a
            // dictionary. With no proxy, the fetched text is empty.
            var webWindowStr = GetCurrentWebWindowData();
            return JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(webWindowStr);
        }

        #region Window Node

        /// <summary>
        /// Latest window node text pushed from the page through UpdateWindowNode.
        /// </summary>
        private string _windowNodes;
        public string WindowNodes
        {
            get
            {
                return _windowNodes;
            }
        }

        public void UpdateWindowNode(string windowNodeStr)
        {
            // Stored before the event is raised, so handlers that read WindowNodes see the new
            // value. The event runs synchronously on the UI thread.
            _windowNodes = windowNodeStr;
            _webDesignControl.Dispatcher.Invoke(new Action(() => WindowChildrenChangedEvent(windowNodeStr)));
        }

        public delegate void ChildrenChangedDelegate(string windowNodeStr);
        public event ChildrenChangedDelegate WindowChildrenChangedEvent;
        #endregion
        #region ControlOperation
        /// <summary>
        /// Starts empty; the constructor sets it from the install and designer page paths.
        /// </summary>
        private string devURL = "";
        #region WebHmi Logic
        public void ShowDevTools(bool isShow)
        {
            // Ignored until the browser has finished initializing.
            if (_chromeBrowser != null && _chromeBrowser.IsBrowserInitialized)
            {
                if (isShow)
                {
                    _chromeBrowser.ShowDevTools();
                }
                else
                {
                    _chromeBrowser.CloseDevTools();
                }
            }
        }

        public void SaveFile(string data)
        {
            // data is Base64 of UTF-8 JSON; "e30=" is written as "{}". Nothing is written while no
            // file path is set, and the parent folder is created first.
            if (string.IsNullOrEmpty(_jsonFilePath))
                return;
            CreateDirectory(_jsonFilePath);
            byte[] outputb = Convert.FromBase64String(data);
            var base64Str = Encoding.UTF8.GetString(outputb);
            File.WriteAllText(_jsonFilePath, base64Str, Encoding.UTF8);
        }

        public bool SaveFileWithPath(string path)
        {
            // The directory is created and the page's JSON is requested. The file is written
            // later, in the continuation, once the page answers with Success. The returned true
            // means only that these first steps did not throw; it is also true when no proxy
            // exists.
            try                
            {
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }

                if (_commandProxy != null)
                {
                    var task = _commandProxy.GetWindowJsonData();
                    var task1 = task.ContinueWith(t =>
                    {
                        if (!t.IsFaulted && t.Result.Success)
                        {
                            var streamResponse = t.Result;
                            var res = streamResponse.Success ? streamResponse.Result ?? string.Empty : string.Empty;
                            var webJsonData = res;
                            
                            byte[] outputb = Convert.FromBase64String(webJsonData.ToString());
                            File.WriteAllText(path, Encoding.UTF8.GetString(outputb), Encoding.UTF8);
                        }
                    });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void CreateFile(string filePath)
        {
            // Takes the screen name from the file name: "C:\p\Main.json" gives "Main". It then
            // writes a minimal 1920 by 1080 window with a white solid background, replacing any
            // existing file.
            _jsonFilePath = filePath;
            _name = Path.GetFileNameWithoutExtension(_jsonFilePath);
            CreateDirectory(_jsonFilePath);
            var newFile = new
            {
                KEY = "LantaDex.WebHMI.HMIWindow",
                Name = _name,
                Width = 1920,
                Height = 1080,
                Background = new { Type = "SolidColorBrush", Color = "rgba(255,255,255,1.00)" }
            };
            var json = JsonConvert.SerializeObject(newFile);
            File.WriteAllText(_jsonFilePath, json, Encoding.UTF8);
        }

        public string ReadFile(string filePath)
        {
            // The path is stored even when reading fails. A missing file is first created with
            // default content, and any exception returns an empty string.
            try
            {
                _jsonFilePath = filePath;
                if (!File.Exists(_jsonFilePath))
                {
                    CreateFile(_jsonFilePath);
                }
                return File.ReadAllText(_jsonFilePath);
            }
            catch
            {
                return string.Empty;
            }
        }

        private void CreateDirectory(string dirPath)
        {
            // Takes a file path and ensures its parent folder exists.
            if (!Directory.Exists(Path.GetDirectoryName(dirPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dirPath));
            }
        }

        #endregion
        #endregion
        #region Json Operation
        private bool InValidCondition(string name)
        {
            // True only when ReNameHelper reports no message for the name, the name is no keyword,
            // and it matches no global script module name, ignoring case.
            return string.IsNullOrEmpty(ReNameHelper.InValidMessage(name))
                && !ReNameHelper.IsContainKeyword(name)
                && !ReNameHelper.GlobalScriptModule().Exists(str => string.Compare(str, name, StringComparison.OrdinalIgnoreCase) == 0);
        }
        #region Rename
        /// <summary>
        /// Screen name, also used as the script registration key for the window; CreateFile, the
        /// Name setter and ReplaceName(string) set it.
        /// </summary>
        private string _name;


        public bool NameIsLegal(string newName)
        {
            // Also false when no WebHMI applet config exists. Only graphic pages whose path ends
            // in ".json" are compared, ignoring case, so "main" is rejected when "Main" exists,
            // the current screen's own name included.
            if (_name == null || newName == null)  { return false; }//the 3rd check
            var project = ProjectManager.CreateInstance();
            var config = project.CurrentProject.ServerApplets["WebHMI"] as SCADA.RTDB.Model.WebHMI.WebHMIApplet;
            if (config != null)
            {
                foreach (var res in config.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
                {
                    if (!res.Path.EndsWith(".json"))
                    {
                        continue;
                    }

                    if (res.Name.ToUpperInvariant() == newName.ToUpperInvariant())//不论大小写
                    {
                        return false;
                    }
                }
                return InValidCondition(newName);//the 1st & 2nd check
            }
            return false;
        }

        public bool ReplaceName(string newName)
        {
            // Rename sequence. First back up the file to "<name>.jsonBAK.BAK" if no backup exists.
            // Rewrite the Name inside the JSON, then move the file to <newName>.json in the same
            // folder and update _name. Raise NodeNameChangedEvent, and on success point
            // _jsonFilePath at the new file and rebuild the program interface. For
            // "D:\P\Main.json" to "Line1", the file becomes "D:\P\Line1.json".
            var result = false;
            var oldName = _name;

            var backupFile = string.Empty;
            var newName2 = string.Empty;
            try
            {
                if (File.Exists(_jsonFilePath))
                {
                    backupFile = Path.Combine(Path.GetDirectoryName(_jsonFilePath), Path.GetFileName(_jsonFilePath) + "BAK.BAK");
                    if (!File.Exists(backupFile))
                    {
                        File.Copy(_jsonFilePath, backupFile, true);
                    }
                }

                // A missing file is created with default content first, so the rename always has a
                // document to rewrite.
                if (!File.Exists(_jsonFilePath))
                {
                    CreateFile(_jsonFilePath);
                }
                var strJson = File.ReadAllText(_jsonFilePath);
                var dictWindow = JsonConvert.DeserializeObject<Dictionary<string, object>>(strJson);
                dictWindow["Name"] = newName;
                var str = JsonConvert.SerializeObject(dictWindow);

                File.WriteAllText(_jsonFilePath, str, Encoding.UTF8);

                newName2 = Path.Combine(Path.GetDirectoryName(_jsonFilePath), newName + ".json");
                var fileInfo = new FileInfo(_jsonFilePath);
                //Rename
                fileInfo.MoveTo(newName2);
                _name = newName;
                
                _webDesignControl.Dispatcher.Invoke(new Action(() => NodeNameChangedEvent(System.IO.Path.Combine(Path.GetDirectoryName(_webDesignControl.NodePath), oldName), System.IO.Path.Combine(Path.GetDirectoryName(_webDesignControl.NodePath), newName))));

                result = true;
            }
            catch (Exception)
            {
                // The backup is restored only when the original path no longer exists. _name is
                // reverted either way.
                if (!File.Exists(_jsonFilePath))
                {
                    if (File.Exists(backupFile))
                    {
                        File.Copy(backupFile, _jsonFilePath, true);
                    }
                }
                _name = oldName;
                result = false;
            }
            finally
            {
                // Runs after success and failure alike, so no backup file is left behind.
                if (File.Exists(backupFile)) File.Delete(backupFile);
            }
            if (result)
            {
                // Updated only on success, so a failed rename keeps the old path and name.
                _jsonFilePath = newName2;

                InitialWebHMIProgramInterface();
            }

            return result;
        }

        public void RefreshWebData(string jsonData) 
        {
            // Forwards the JSON to the page's VariableReplacement command; nothing happens without
            // a proxy.
            if (_commandProxy != null)
            {
                _commandProxy.VariableReplacement(jsonData); 
            }
        }

        internal bool ReplaceName(string oldName, string newName)
        {
            // Rewrites only the Name value inside the current file. It does not move the file,
            // change _name, raise an event or rebuild the interface, and oldName is used only in
            // the null check. The backup and restore steps match ReplaceName(string).
            if (oldName == null || newName == null) { return false; }//the 3rd check
            var result = false;

            var backupFile = string.Empty;
            try
            {
                if (File.Exists(_jsonFilePath))
                {
                    var filePath = _jsonFilePath;
                    backupFile = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileName(filePath) + "BAK.BAK");
                    if (!File.Exists(backupFile))
                    {
                        File.Copy(_jsonFilePath, backupFile, true);
                    }
                }

                if (!File.Exists(_jsonFilePath))
                {
                    CreateFile(_jsonFilePath);
                }
                var strJson = File.ReadAllText(_jsonFilePath);
                var dictWindow = JsonConvert.DeserializeObject<Dictionary<string, object>>(strJson);
                dictWindow["Name"] = newName;
                var str = JsonConvert.SerializeObject(dictWindow);

                File.WriteAllText(_jsonFilePath, str, Encoding.UTF8);
                 
                result = true;
            }
            catch (Exception)
            {
                if (!File.Exists(_jsonFilePath))
                {
                    if (File.Exists(backupFile))
                    {
                        File.Copy(backupFile, _jsonFilePath, true);
                    }
                }
                result = false;
            }
            finally
            {
                if (File.Exists(backupFile)) File.Delete(backupFile);
            }

            return result;
        }
        #endregion
        #endregion
        #region ControlWrapper
        /// <summary>
        /// The WPF control whose Dispatcher marshals every UI-bound call in this class. It is set
        /// in the constructor and through WebDesignControl.
        /// </summary>
        private WEBHMIDesignControl _webDesignControl;

        #endregion
        #region BrowserOperation

        /// <summary>
        /// Stays null when the designer page file was not found; the browser-dependent methods
        /// check this.
        /// </summary>
        private ChromiumWebBrowser _chromeBrowser;

        #endregion

        public WEBHMIDesignControl WebDesignControl
        {
            get { return _webDesignControl; }
            set
            {
                _webDesignControl = value;
                RaisePropertyChanged("WebDesignControl");
            }
        }

        public ChromiumWebBrowser ChromeBrowser
        {
            get { return _chromeBrowser; }
            set
            {
                _chromeBrowser = value;
                RaisePropertyChanged("ChromeBrowser");
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string JsonFilePath
        {
            get { return _jsonFilePath; }
            set { _jsonFilePath = value; }
        }

        #region LoadBar-Show while loading
        /// <summary>
        /// Starts visible, so a loading indicator shows until something sets it to another value.
        /// </summary>
        private Visibility _loadVisible = Visibility.Visible;
        public Visibility LoadBarVisibility
        {
            get { return _loadVisible; }
            set
            {
                _loadVisible = value;
                RaisePropertyChanged("LoadBarVisibility");
            }
        }
        #endregion

        private string GetCurrentWebWindowData()
        {
            // GetAllControls returns Base64 text, decoded here as UTF-8.
            var jsonStr = GetAllControls();
            byte[] output = Convert.FromBase64String(jsonStr);
            return Encoding.UTF8.GetString(output);
        }

        private string GetAllControls()
        {
            // Blocks the caller until the page answers. The continuation writes the captured data
            // variable, and Task.WaitAll makes sure that happened before it is returned. On a
            // fault, an unsuccessful response or no proxy, the result is an empty string.
            var data = string.Empty;
            if (_commandProxy != null)
            {
                // // 获取web端数据
                var task = _commandProxy.GetWindowJsonData();
                var task1 = task.ContinueWith(t =>
                {
                    if (!t.IsFaulted)
                    {
                        var streamResponse = t.Result;
                        var res = streamResponse.Success ? streamResponse.Result ?? string.Empty : string.Empty;
                        
                        //// 数据json
                        data = res.ToString();
                    }
                });
                Task.WaitAll(task1);
            }
            return data;
        }

        public void NotifyActiveWindow()
        {
            // Sent only when a proxy exists and the browser is initialized.
            if (_commandProxy != null)
            {
                if (_chromeBrowser != null && _chromeBrowser.IsBrowserInitialized)
                {
                    _commandProxy.ActiveWindow();
                }
            }
        }

        public void NotifyMoveOrResizeBrowser()
        {
            // Tells the browser host that its window is moving or resizing; ignored until the
            // browser is initialized.
            if (_chromeBrowser != null && _chromeBrowser.IsBrowserInitialized)
            {
                _chromeBrowser.GetBrowser().GetHost().NotifyMoveOrResizeStarted();
            }
        }

        public void SynchroSave()
        {
            // Blocks until the page answers the save request. The Base64 payload is passed to
            // SaveFile inside the continuation, so nothing is written on a fault or an
            // unsuccessful response. An exception thrown by SaveFile surfaces from Task.WaitAll
            // wrapped in an AggregateException.
            var data = string.Empty;
            if (_commandProxy != null)
            {
                // // 获取web端数据
                var task = _commandProxy.SynchroSave();
                var task1 = task.ContinueWith(t =>
                {
                    if (!t.IsFaulted && t.Result.Success)
                    {
                        var streamResponse = t.Result;
                        var res = streamResponse.Success ? streamResponse.Result ?? string.Empty : string.Empty;

                        //// 数据json
                        data = res.ToString();
                        SaveFile(data);
                    }
                });
                Task.WaitAll(task1);
            }
        }
    }
}
