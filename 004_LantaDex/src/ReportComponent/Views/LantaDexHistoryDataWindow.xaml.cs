/*
 * A dialog that builds a searchable tree of history variables in HistoryDataWindowViewModel and
 * composes a report expression of the form #GetHisData("path,category"). Point records sit under a
 * "VarRecord" root and group records under a "HistRecord" root. The constructor order matters:
 * SetLastSelectedVar reads the active grid cell to decide what to preselect, InitParams derives
 * type and group filters from the passed paths, and InitItemTreeDataList builds the tree using
 * both. Tree selection and the Value/TriggerTime checkboxes update _varName and _category, and
 * UpdateSelectTextBox joins them into the path box. OnSubmit publishes that text as Expression and
 * remembers the variable name statically for the next dialog. OEE mode hides the time/value panel
 * and the VarRecord branch, and limits groups to entries that have a storage expression.
 */
using LantaDex.IOC.BB.Resources;
using LantaDex.IOC.BB.ViewModel;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistGroupsStorage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text.RegularExpressions;
using static LantaDex.ReportComponent.DiaViewMainControl;
using LantaDex.IOC.BB.Model;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>
    /// LantaDexHistoryDataWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LantaDexHistoryDataWindow : Window
    {
        /// <summary>
        /// 上次选择的变量
        /// </summary>
        public static string LastSelectedHistoryVar = null;
        /// <summary>
        /// Dotted path used to preselect or expand nodes while the tree is built; it comes from the
        /// active cell or from the static last selection.
        /// </summary>
        private string _lastSelectedVar;
        LantaDex.IOC.BB.ViewModel.HistoryDataWindowViewModel _reportGuidViewModel = new LantaDex.IOC.BB.ViewModel.HistoryDataWindowViewModel();
        private List<string> _variblePaths = new List<string>();
        private DiaViewMainControl _control;
        /// <summary>
        /// A value of -1 means no type filter on VarRecord children.
        /// </summary>
        int _varType = -1;
        bool _isVarRecordShow = true;
        bool _isHistRecordShow = true;
        /// <summary>
        /// Empty means no group filter on HistRecord children.
        /// </summary>
        string _groupName = string.Empty;

        public LantaDexHistoryDataWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="control"></param>
        /// <param name="variableList"></param>
        public LantaDexHistoryDataWindow(DiaViewMainControl control, List<string> variableList,
            bool oeeFlag = false) : this()
        {
            // OeeFlag is set first because its setter touches a named control created by this(),
            // and InitItemTreeDataList reads it.
            OeeFlag = oeeFlag;
            _control = control;
            _variblePaths = variableList;
            // Must run before InitItemTreeDataList, which splits _lastSelectedVar to mark selected
            // and expanded nodes.
            SetLastSelectedVar();
            this.Owner = Application.Current.MainWindow;
            this.InitParams();
            this.InitItemTreeDataList();
            this.DataContext = _reportGuidViewModel;
        }

        private void SetLastSelectedVar()
        {
            var current = _control.ActiveGrid.CurrentCell;
            if (current != null)
            {
                _lastSelectedVar = _control.ActiveGrid.Model[current.RowIndex, current.ColumnIndex].CellValue?.ToString();
                // Case-insensitively finds "VarRecord." or "HistRecord." followed by letters,
                // digits, underscores, CJK characters or dots. For a cell holding
                // #GetHisData("HistRecord.G1.T1,Value") it extracts "HistRecord.G1.T1", because
                // the comma ends the match.
                string patten = @"(VarRecord|HistRecord)\.[_a-z0-9\u4E00-\u9FA5\.]+";
                Match result = Regex.Match(_lastSelectedVar ?? string.Empty, patten, RegexOptions.IgnoreCase);
                if (result != null && result.Groups.Count > 0 && !string.IsNullOrWhiteSpace(result.Groups[0].Value))
                {
                    _lastSelectedVar = result.Groups[0].Value;
                }
                else
                    _lastSelectedVar = LantaDexHistoryDataWindow.LastSelectedHistoryVar;
            }
            else _lastSelectedVar = LantaDexHistoryDataWindow.LastSelectedHistoryVar;
        }
        /// <summary>
        /// OEE设置
        /// </summary>
        public bool OeeFlag
        {
            get { return _oeeFlag; }
            set
            {
                // The time/value choice panel is collapsed in OEE mode.
                this.timeAndValue.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
                _oeeFlag = value;
            }
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitParams()
        {
            // An empty list leaves both branches shown and no filters set.
            if (_variblePaths.Count > 0)
            {
                if (_variblePaths.Exists(w => w.Contains("VarRecord.")))
                {
                    // The first path containing "VarRecord." supplies the type filter from its
                    // second segment.
                    var paths = _variblePaths.Find(w => w.Contains("VarRecord.")).Split('.');
                    _varType = _control.GetHistorySelectedVariables(paths[1]);
                }
                else _isVarRecordShow = false;

                if (_variblePaths.Exists(w => w.Contains("HistRecord")))
                {
                    var paths = _variblePaths.Find(w => w.Contains("HistRecord")).Split('.');
                    // A group filter needs at least three segments, e.g. "HistRecord.G1.T1" gives
                    // "G1".
                    if (paths.Length >= 3)
                    {
                        _groupName = paths[1];
                    }
                }
                else _isHistRecordShow = false;
            }
        }
        private bool _oeeFlag = false;

        /// <summary>
        /// Gets the value of the expression which specifies the report variable
        /// </summary>
        public string Expression { get; private set; }

        private void OnCancel(object sender, RoutedEventArgs e) => this.Close();
        /// <summary>
        /// 获取节点对应的变量路径
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private List<string> GetVariablePath(ItemTreeData item)
        {
            List<string> result = new List<string>();
            if (item.ScriptHeader == "HistRecord")
            {
                return result;
            }
            if (item.Children.Count > 0)
            {
                foreach (var child in item.Children)
                {
                    result.Add(child.ScriptHeader);
                }
            }
            else result.Add(item.ScriptHeader);
            return result;
        }

        /// <summary>
        /// 创建树数据集
        /// </summary>
        private void InitItemTreeDataList()
        {
            // Running id shared by all nodes built below. The VarRecord root is fixed at -1 while
            // the HistRecord root takes the next k.
            int k = 0;
            string[] paths = null;
            if (!string.IsNullOrWhiteSpace(_lastSelectedVar))
            {
                paths = _lastSelectedVar.Split('.');
            }
            // Clearing first means a rebuild replaces the tree rather than appending to it.
            this._reportGuidViewModel.ItemTreeDataList.Clear();
            if (OeeFlag) _isVarRecordShow = false;
            //加载历史数据：点变量数据
            if (_isVarRecordShow)
            {
                ItemTreeData tempModel = new ItemTreeData
                {
                    itemId = -1,
                    NameHeader = Resource.Guide_HistoryVarRecord,
                    ScriptHeader = "VarRecord",
                    itemStep = -1,
                    itemParent = null,
                    IsExpanded = true,
                    IsSelected = false
                };
                foreach (var item in _control.GetNewHistoryDataVars())
                {
                    var varType = _control.GetHistorySelectedVariables(item.HistoryName);
                    // Children are kept when no type filter is set or their type code equals the
                    // one from the passed path.
                    if (_varType == -1 || varType == _varType)
                    {
                        var sub = new ItemTreeData
                        {
                            itemId = k++,
                            NameHeader = item.HistoryName,
                            ScriptHeader = tempModel.ScriptHeader + "." + item.HistoryName,
                            itemStep = 0,
                            itemParent = tempModel,
                            IsExpanded = false,
                            IsSelected = false
                        };
                        // Preselects the child named by a last selection such as "VarRecord.T1".
                        if (paths != null && paths.Length >= 2
                            && paths[0] == "VarRecord"
                            && paths[1] == sub.NameHeader)
                        {
                            sub.IsSelected = true;
                        }
                        tempModel.Children.Add(sub);
                    }
                }
                this._reportGuidViewModel.ItemTreeDataList.Add(tempModel);
            }
            if (_isHistRecordShow)
            {
                ItemTreeData tempModel1 = new ItemTreeData
                {
                    itemId = k++,
                    NameHeader = Resource.Guide_HistoryGroupRecord,
                    ScriptHeader = "HistRecord",
                    itemStep = -1,
                    itemParent = null,
                    IsExpanded = true,
                    IsSelected = false
                };

                //加载历史组数据(数据库方式)时的数据加载;
                List<HistoryVariableGroupEntity> list = null;
                // In OEE mode, groups are requested from the control with the "Double" argument.
                if (OeeFlag) list = _control.GetHistoryVariableGroups("Double");
                else list = _control.GetHistoryVariableGroups();

                foreach (HistoryVariableGroupEntity hs in list)
                {
                    // The group filter is a substring test, so a filter of "G1" also keeps a group
                    // named "G10".
                    if (_groupName != string.Empty && !hs.GroupName.Contains(_groupName))
                        continue;

                    ItemTreeData tempModel = new ItemTreeData
                    {
                        itemId = k++,
                        NameHeader = hs.GroupName,
                        ScriptHeader = "HistRecord." + hs.GroupName,
                        itemStep = 0,
                        itemParent = tempModel1,
                        IsExpanded = paths != null && paths.Length >= 3
                            && paths[0] == "HistRecord" && paths[1] == hs.GroupName,
                        IsSelected = false
                    };
                    foreach (var he in hs.HistoryVariableList)
                    {
                        // Marks a leaf selected when the third segment of the last selection
                        // equals the leaf's display name; only that segment is compared.
                        Action<ItemTreeData> act = (w) =>
                          {
                              if (paths != null && paths.Length >= 3
                             && paths[0] == "HistRecord" && paths[2] == w.NameHeader)
                              {
                                  w.IsSelected = true;
                              }

                          };
                        if (OeeFlag)
                        {
                            // The display name is the text after the last dot, while the script
                            // path appends the full history name. For group "G1" and history name
                            // "A.T1" this gives "T1" and "HistRecord.G1.A.T1".
                            var index_a = he.HistoryName.LastIndexOf('.');
                            var ii = new ItemTreeData
                            {
                                itemId = k++,
                                NameHeader = he.HistoryName.Substring(index_a + 1),
                                ScriptHeader = tempModel.ScriptHeader + "." + he.HistoryName,
                                itemStep = 1,
                                itemParent = tempModel,
                                IsExpanded = false,
                                IsSelected = false
                            };
                            // In OEE mode only variables whose storage item has a non-blank
                            // expression are listed.
                            if (this.HasExpression(he.VariableName))
                            {
                                act(ii);
                                tempModel.Children.Add(ii);
                            }
                        }
                        else
                        {
                            var index_a = he.HistoryName.LastIndexOf('.');
                            var ii = new ItemTreeData
                            {
                                itemId = k++,
                                NameHeader = he.HistoryName.Substring(index_a + 1),
                                ScriptHeader = tempModel.ScriptHeader + "." + he.HistoryName,
                                itemStep = 1,
                                itemParent = tempModel,
                                IsExpanded = false,
                                IsSelected = false
                            };
                            act(ii);
                            tempModel.Children.Add(ii);
                        }
                    }
                    tempModel1.Children.Add(tempModel);
                }
                this._reportGuidViewModel.ItemTreeDataList.Add(tempModel1);
            }
        }

        private void searchBtn_Click(object sender, RoutedEventArgs e)
        {
            GetTreeDataByName(this.searchContent.Text);
        }

        /// <summary>
        /// Walks three levels: roots, groups or variables, and leaves. Each node's text is split
        /// around the first occurrence of the search string, e.g. "Temp01" with "mp" gives "Te",
        /// "mp" and "01". An empty search restores the plain names. A match expands its parent, but
        /// nodes are never collapsed here.
        /// </summary>
        private void GetTreeDataByName(string name)
        {
            var len = name.Length;
            foreach (var item in _reportGuidViewModel.ItemTreeDataList)
            {
                // The split always starts from itemName, so repeated searches do not work on an
                // already split NameHeader.
                var itemName = item.itemName;
                var n = itemName.IndexOf(name);
                if (len > 0 && n >= 0)
                {
                    item.NameHeader = itemName.Substring(0, n);
                    item.SearchStr = name;
                    item.NameTail = itemName.Substring(n + len);
                }
                else
                {
                    item.NameHeader = itemName;
                    item.SearchStr = "";
                    item.NameTail = "";
                }

                ObservableCollection<ItemTreeData> itemsChildren = item.Children;
                foreach (var child in itemsChildren)
                {
                    var itemName2 = child.itemName;
                    var n2 = itemName2.IndexOf(name);
                    if (len > 0 && n2 >= 0)
                    {
                        if (!item.IsExpanded)
                        {
                            item.IsExpanded = true;
                        }
                        child.NameHeader = itemName2.Substring(0, n2);
                        child.SearchStr = name;
                        child.NameTail = itemName2.Substring(n2 + len);
                    }
                    else
                    {
                        child.NameHeader = itemName2;
                        child.SearchStr = "";
                        child.NameTail = "";
                    }
                    ObservableCollection<ItemTreeData> children = child.Children;
                    foreach (var grandChild in children)
                    {
                        var itemName3 = grandChild.itemName;
                        var n3 = itemName3.IndexOf(name);
                        if (len > 0 && n3 >= 0)
                        {
                            if (!child.IsExpanded)
                            {
                                child.IsExpanded = true;
                            }
                            grandChild.NameHeader = itemName3.Substring(0, n3);
                            grandChild.SearchStr = name;
                            grandChild.NameTail = itemName3.Substring(n3 + len);
                        }
                        else
                        {
                            grandChild.NameHeader = itemName3;
                            grandChild.SearchStr = "";
                            grandChild.NameTail = "";
                        }
                    }
                }
            }
        }

        #region 选项选择
        /// <summary>
        /// The two parts joined into the expression; either may still be empty when the text is
        /// refreshed.
        /// </summary>
        private string _varName = string.Empty;
        private string _category = string.Empty;
        /// <summary>
        /// 刷新绑定路径框文本
        /// </summary>
        private void UpdateSelectTextBox()
        {
            // Checked handlers can fire while InitializeComponent is still creating controls,
            // before selectedPath exists.
            if (this.selectedPath == null)
            {
                return;
            }
            // For example "VarRecord.T1" and "Value" give #GetHisData("VarRecord.T1,Value").
            this.selectedPath.Text = $"#GetHisData(\"{_varName},{_category}\")";
        }
        private void isValue_Checked(object sender, RoutedEventArgs e)
        {
            // The two checkboxes act as an exclusive pair: checking one unchecks the other.
            if (this.isTriggerTime != null)
            {
                this.isTriggerTime.IsChecked = false;
            }
            this._category = "Value";
            this.UpdateSelectTextBox();
        }
        private void isTriggerTime_Checked(object sender, RoutedEventArgs e)
        {
            if (this.isValue != null)
            {
                this.isValue.IsChecked = false;
            }
            this._category = "TriggerTime";
            this.UpdateSelectTextBox();
        }
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectItem = this.treeView.SelectedItem as ItemTreeData;
            // Roots and group nodes clear _varName but leave the path box showing the previous
            // text.
            if (selectItem == null
                || selectItem.itemParent == null
                || selectItem.itemParent.ScriptHeader == "HistRecord")
            {
                _varName = string.Empty;
                return;
            }
            _varName = selectItem.ScriptHeader;
            UpdateSelectTextBox();
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            // The box stays empty until UpdateSelectTextBox has run once; until then submit does
            // nothing.
            if (this.selectedPath.Text == string.Empty)
            {
                return;
            }
            this.Expression = this.selectedPath.Text;
            // Remembered statically so the next dialog can preselect it when the active cell holds
            // no matching path.
            LantaDexHistoryDataWindow.LastSelectedHistoryVar = this._varName;
            this.DialogResult = true;
        }
        /// <summary>
        /// 判断是否包含
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        private bool HasExpression(string variableName)
        {
            // Reads the root group of the "HistGroupsStorage" server applet from the current
            // project. It then indexes it by the second and third dot-separated segments of the
            // name, so "HistRecord.G1.T1" looks up group "G1", item "T1".
            var project = ProjectManager.CreateInstance();
            HistStorageGroups rootGroup = null;
            //获取组对象实例
            if (project.CurrentProject.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                var histApplet = project.CurrentProject.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                if (histApplet != null)
                {
                    rootGroup = histApplet.RootGroup;
                }
            }
            //取出 HistRecord.GroupName.VarName
            var groupHead = variableName.Split('.')[1];
            var varName = variableName.Split('.')[2];
            return !string.IsNullOrWhiteSpace((rootGroup[groupHead][varName] as HistStorageItem).Expression);
        }
        #endregion
    }
}
