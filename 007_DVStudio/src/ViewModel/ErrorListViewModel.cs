/*
 * Backs an error list: it keeps the bound ErrorMessage collection and the selected entry, and
 * LocateCommand moves the editor to the item an error refers to. Jump takes the selected message's
 * reference terminal, and FindCrossRefModel climbs its cross-reference parents to the nearest
 * navigable item. FindWindowModel climbs further to the enclosing container, such as a window,
 * alarm, script, recipe or sheet, and SetWindowPath turns that container into a backslash path.
 * JumpToObject then picks an object name and hands off to the jump helper chosen by the display
 * type.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Mvvm;
using DVStudio.WindowSearchAndReplace;
using SCADA.RTDB.Framework;
using DVStudio.WindowSearchAndReplace.Helper;
using Delta.Windows.ControlCommon;


namespace DVStudio.ViewModel
{
    using LantaDex.ReportComponent.ExcelExtension;

    public class ErrorListViewModel : NotificationObject
    {
        public ErrorListViewModel()
        {
            Errors = new ObservableCollection<ErrorMessage>();
            // Jump works on CuttrentErrorMessage rather than on the command parameter, so nothing
            // happens until the selection has been set.
            LocateCommand = new RelayCommand(Jump);
        }
        public ObservableCollection<ErrorMessage> Errors { get; set; }

        public ErrorMessage CuttrentErrorMessage { get; set; }

        private RelayCommand _locateCommand;

        public RelayCommand LocateCommand
        {
            get { return _locateCommand; }
            set { _locateCommand = value; }
        }

        /// <summary>
        /// The command parameter is ignored; when the terminal leads to no navigable model, nothing
        /// happens.
        /// </summary>
        void Jump(object obj)
        {
            ErrorMessage em = CuttrentErrorMessage;
            if (em != null)
            {
                CrossRefModel crossRefModel = FindCrossRefModel(em.RefInfo.Terminal);
                if (crossRefModel == null)
                {
                    return;
                }
                JumpToObject(crossRefModel);
            }
        }

        void JumpToObject(CrossRefModel crossRefModel)
        {
            // Nothing is done while no project is open.
            if(ProjectManager.CreateInstance().CurrentProject == null)
            {
                return;
            }

            // Both values stay null when the model's type matches none of the branches below, and
            // the helpers then receive null.
            string windowPath = null;
            string objectName = null;
            if (crossRefModel != null)
            {
                // For the object name, controls and IO tags use their parent's absolute path, the
                // listed item kinds use their own Name, and any other type leaves it null.
                if (crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Control")
                    || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("IOTag"))
                {
                    objectName = crossRefModel.ModelInfo.ParentAbsolutePath;
                }
                else
                {
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("IODataItem") ||
                        crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("AlarmVariable") ||
                        crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("EventScriptItem")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("TimeScriptItem")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("ScriptFuction")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Operation")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("RecipeElement")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("HistRecordItem")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("VariableRecordItem")
                        || crossRefModel.ModelInfo.TypeInfo.DisplayType.StartsWith("Cell"))
                    {
                        objectName = crossRefModel.Name;
                    }
                }

                // The container search starts at the model itself, so a model that already is a
                // window or similar container names itself.
                CrossRefModel tempModel = FindWindowModel(crossRefModel);
                if (tempModel != null)
                {
                    SetWindowPath(tempModel, ref windowPath);
                }

                // Branches test Contains in this order and the first match wins, so a type
                // containing IO goes to the device jump even if it also contains Alarm or Script.
                // Contains is case-sensitive, so Operation, whose io is lower case, does not hit
                // the IO test. For example, EventScriptItem reaches the script branch and
                // AlarmVariable the alarm branch.
                if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("IO"))
                {
                    DVStudio.WindowSearchAndReplace.WindowControl.Helper.GetInstance().JumpToDeviceItem(windowPath, objectName);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("Alarm"))
                {
                    WindowSearchAndReplace.Helper.JumpDockControl.JumpAlarmDockControl(windowPath, objectName);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("Script"))
                {
                    // Only the script jump also receives the display type.
                    WindowSearchAndReplace.Helper.JumpDockControl.JumpScriptDockControl(windowPath, objectName,
                        crossRefModel.ModelInfo.TypeInfo.DisplayType);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("Operation"))
                {
                    WindowSearchAndReplace.Helper.JumpDockControl.JumpOperationDockControl(windowPath, objectName);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("Recipe"))
                {
                    JumpDockControl.JumpRecipeDockControl(windowPath, objectName);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("HistRecordItem"))
                {
                    JumpDockControl.JumpHistoryGroupDockControl(windowPath, objectName);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("VariableRecordItem"))
                {
                    JumpDockControl.JumpHistoryDockControl(windowPath, objectName);
                }
                else if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Contains("Cell"))
                {
                    JumpDockControl.JumpSheetDockControl(windowPath, objectName);
                }
                else
                {
                    // Any type that matches no branch above, such as a Control, goes to the
                    // window-control helper's JumpToObject.
                    DVStudio.WindowSearchAndReplace.WindowControl.Helper.GetInstance().JumpToObject(windowPath,
                        objectName);
                }
            }
        }

        /// <summary>
        /// 获取根据引用信息获取到控件或者IODataItem模型
        /// </summary>
        ///<param name="crm">AbsolutePath</param>
        ///<returns></returns>
        private CrossRefModel FindCrossRefModel(CrossRefModel crm)
        {
            // Walks from the given model up through Parent until a display type starts with one of
            // the listed prefixes; a Window prefix counts only when ModelInfo.IsObj is set.
            // Returns null once it passes the top without a match. For example, a model whose type
            // starts with Cell is returned at once.
            if (crm == null)
            {
                return null;
            }
            if (crm != null)
            {
                if ((crm.ModelInfo.IsObj && crm.ModelInfo.TypeInfo.DisplayType.StartsWith("Window"))
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("Control")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("IOServer")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("IODataItem")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("AlarmVariable")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("EventScript")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("TimeScript")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("ScriptFuction")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("OperationVariable")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("RecipeElement")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("HistRecordItem")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("Cell")
                    || crm.ModelInfo.TypeInfo.DisplayType.StartsWith("VariableRecordItem"))
                {
                    return crm;
                }
            }

            if (crm.Parent == null)
            {
                return null;
            }
            return FindCrossRefModel(crm.Parent);
        }

        /// <summary>
        /// 获取引用控件或者IODataItem的窗口路径
        /// </summary>
        /// <param name="crossRefModel">CrossRefModel</param>
        /// <param name="windowPath">引用的窗口全路径</param>
        private void SetWindowPath(CrossRefModel crossRefModel, ref string windowPath)
        {
            // Prepends the current model's name to the path built so far and recurses into Parent.
            // For example, starting at Main whose parent is Folder gives Main, then Folder\Main.
            // Recursion ends at a model with no parent.
            if (windowPath.IsNullOrEmpty())
            {
                windowPath = crossRefModel.Name;
            }
            else
            {
                windowPath = crossRefModel.Name + "\\" + windowPath;
            }
            if ((crossRefModel.Parent == null)
                || (crossRefModel.Parent != null && crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType.StartsWith("WindowRoot") && crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType.StartsWith("IO")))
            {
                return;
            }
            SetWindowPath(crossRefModel.Parent, ref windowPath);
        }

        /// <summary>
        /// 获取引用控件或者IODataItem窗口
        /// </summary>
        /// <param name="crossRefModel"></param>
        /// <returns></returns>
        private CrossRefModel FindWindowModel(CrossRefModel crossRefModel)
        {
            // Unlike FindCrossRefModel, this requires exact display types. It starts at the model
            // itself and climbs Parent, and returns null when it passes the top without a match;
            // JumpToObject then leaves windowPath null.
            if (crossRefModel == null)
                return null;

            if (crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Window") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("IOServer") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("IO") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Alarm") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("EventUserScript") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("TimerUserScript") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("ScriptModule") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Operation") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("OperationRoot") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Recipe") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("VariableRecordGroup") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("VariableRecord") ||
                crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Sheet"))
            {
                return crossRefModel;
            }
            else
                return FindWindowModel(crossRefModel.Parent);
        }
    }

    /// <summary>
    /// One error-list row. Name, position and code are text fields whose setters notify on every
    /// assignment. RefInfo supplies the Terminal that Jump uses as the starting point for
    /// navigation.
    /// </summary>
    public class ErrorMessage : NotificationObject
    {
        private string _name;
        private string _position;
        private string _code;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Position
        {
            get { return _position; }
            set
            {
                _position = value;
                RaisePropertyChanged("Position");
            }
        }

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                RaisePropertyChanged("Code");
            }
        }

        public CrossRefInfo RefInfo { get; set; }
    }
}
