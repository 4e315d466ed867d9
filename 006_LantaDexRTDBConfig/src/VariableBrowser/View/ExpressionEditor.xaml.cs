/*
 * A modal WPF window for composing an expression, with a tree of project objects on one side and a
 * code editor below. Clicking a tree node fills an object grid with the group's members and a
 * property grid with the node's properties. Selecting an object refills the property grid, and
 * double-clicking a tree node, object or property inserts its dotted path into the editor, as do
 * the operator buttons. Before anything is shown, pending configuration is saved. The OK button
 * validates the text, stores it in ResultExpression and closes the dialog. Closing calls Dispose,
 * which detaches handlers and disposes the child controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DIAView.Common;
using DIAView.Common.Helpers;
using DIAView.Common.Project;
using DiaView.CodeEditCommon;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.DatabaseAccess.ViewModel;
using LantaDex.RTDB.Config.Operation.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.VariableBrowser.Helper;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.Operation;
using SCADA.RTDB.Model.Variable;
using DIAView.Common.Script;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    /// <summary>
    /// ExpressionEditor.xaml 的交互逻辑
    /// </summary>
    public partial class ExpressionEditor : Window, IDisposable
    {
        #region Fields
        /// <summary>
        /// Filled from the editor when the OK button is clicked; callers read it after the dialog
        /// returns. It is also written when the text is empty, in which case the dialog stays open.
        /// </summary>
        public string ResultExpression { get; set; }
        # region DataGrid
        /// <summary>
        /// Maximum height of the property grid when the object grid is hidden and the property grid
        /// can use the whole column, as for the default system node or a non-group node.
        /// </summary>
        private const int PropertyDataGridMaxHeight1 = 481;
        /// <summary>
        /// Smaller maximum height for the property grid when it shares the column with the object
        /// grid, which is used for variable, alarm and operation groups.
        /// </summary>
        private const int PropertyDataGridMaxHeight2 = 200;
        /// <summary>
        /// Fixed height given to the object grid whenever a group node fills it.
        /// </summary>
        private const int ObjectDataGridHeight = 315;
        # endregion
        #endregion

        #region Properies
        /// <summary>
        /// Insert text of the node whose lists were last loaded, set by the constructor and by
        /// left-clicks on the project tree.
        /// </summary>
        private string TreeNodeInsertContent { get; set; }
        /// <summary>
        /// Name of the tab last selected in the tree control. It stays null until the first
        /// tab-change event, and left-clicks only load the grids while it equals "ProjectTreeView".
        /// </summary>
        private string _tabControlPageName;
        /// <summary>
        /// Last node passed to a left-click, or the default system node. It can be null after a
        /// click that does not land on a node.
        /// </summary>
        private CodeObjectNode _codeNode;
        /// <summary>
        /// Set only when leaving the project tab, from the type name of _codeNode's object, and
        /// read when returning to the project tab to keep the grids hidden for an "IOModel" node.
        /// </summary>
        private bool _isIoDataExchangerNode = false;
        #endregion

        #region json expression

        /// <summary>
        /// 设置关键词的选中路径
        /// </summary>
        /// <param name="fullPath">完整路径</param>
        public void SetSelectPath(string fullPath)
        {
            // Null or empty input leaves the current selection and list paths unchanged.
            if (string.IsNullOrEmpty(fullPath))
                return;
            fullPath = fullPath.Trim();
            // Characters are scanned in order, so the path is cut at the first operator or space
            // found. For example, "Var.G1.Tank>10" becomes "Var.G1.Tank". A leading operator such
            // as in "-Var.x" leaves an empty path, because Split returns an empty first element.
            foreach (var operatorChar in fullPath)
            {
                if (operatorChar == ' '
                    || operatorChar == '+'
                    || operatorChar == '-'
                    || operatorChar == '*'
                    || operatorChar == '/'
                    || operatorChar == '<'
                    || operatorChar == '>'
                    || operatorChar == '=')
                {
                    fullPath = fullPath.Split(operatorChar)[0];
                    break;
                }
            }
            #region get select node
            // The same cut path is handed to the tree and to both lists, so all three point at the
            // same object.
            MyCodeNodeUi.SelectFullPath = fullPath;
            #endregion

            #region list object and property
            MyObjectList.FullPath = fullPath;
            MyPropertyList.FullPath = fullPath;
            #endregion
        }
        #endregion
        /// <summary>
        /// Set by the OK handler only when a VariableViewModel is selected in the object grid;
        /// otherwise it keeps its earlier value.
        /// </summary>
        public object SelectionObject { get; set; } = null;
        /// <summary>
        /// In web mode ChangePropertyModel hides the system variable's Millisecond property.
        /// </summary>
        private bool IsWeb = false;
        /// <summary>
        /// Convenience overload that forwards to the main constructor with web mode off; keys is
        /// the same comma-separated list of root categories passed to the tree and the editor.
        /// </summary>
        public ExpressionEditor(UserProgramInterface programInterface, string expression, string keys = "Sys,Var,Alarm,IO")
            : this(programInterface, expression, false, keys)
        {
        }
        public ExpressionEditor(UserProgramInterface programInterface, string expression, bool isWeb, string keys = "Sys,Var,Alarm,IO")
        {
            // IsWeb must be set before the default system node is loaded below, because
            // ChangePropertyModel reads it.
            IsWeb = isWeb;
            this.InitializeComponent();

            // Caps the object grid's height until a group node sets its fixed height of
            // ObjectDataGridHeight.
            this.MyObjectList.MyDataList.MyDataGrid.MaxHeight = 248;
            // Pending variable, alarm, database-access and IO configuration is saved before the
            // tree and the editor are initialized from the program interface.
            SaveAll();
            // The tree is initialized with database view rights and the editor with expression
            // view rights, both limited to the same keys.
            MyCodeNodeUi.Initialize(programInterface, ViewRight.Database,keys);

            ConditionalExpressionUi.Initialize(programInterface, ViewRight.Expression,expression,keys);

            this.MyObjectList.MyDataList.MouseDoubleClick += MyDataList_MouseDoubleClick;
            this.MyObjectList.MyDataList.MyDataGrid.SelectionChanged += MyDataGrid_SelectionChanged;

            this.MyPropertyList.MyDataList.MouseDoubleClick += MyPropertyList_MouseDoubleClick;

            this.MyCodeNodeUi.OnTreeViewSelectionChangedEvent += CodeNodeUiTabControlSelectedChanged;
            // Names given to the two grids so each list can be told apart by the shared data-list
            // control.
            this.MyObjectList.MyDataList.DataGridNmae = "ExpressionEditorObjectList";
            this.MyPropertyList.MyDataList.DataGridNmae = "ExpressionEditorPropertyList";

            //System Object default selected
            var node=MyCodeNodeUi.GetSysPropertys();
            // When a system node exists, it is expanded and its properties are shown at start,
            // using its insert content as the parent path. The object grid gets no data here.
            if (node != null)
            {
                if (!node.IsExpand)
                    node.Expand();
                ChangePropertyModel(node.NodeObject, node.InsertContent);
                MyPropertyList.MyDataList.MyDataGrid.MaxHeight = PropertyDataGridMaxHeight1;
                TreeNodeInsertContent = node.InsertContent;
                _codeNode = node;
            }
        }

        /// <summary>
        /// Saves four configuration areas in turn. Variables and alarms go through their group view
        /// model singletons with the second GetInstance argument false. Database access and IO are
        /// saved only when their view model is not null. The project manager values fetched first
        /// are not used further here.
        /// </summary>
        private void SaveAll()
        {
            var projectManager = SCADA.RTDB.Framework.ProjectManager.CreateInstance();
            var currentProject = projectManager.CurrentProject;
            //Var
            VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup, false)
                .SaveAll(true);
            //ALARM
            AlarmGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Alarm") as AlarmGroup, false)
                .SaveAll();
            //DATABASEACCESS
            var dbVm = DbAccessGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("DbAccess") as DbGroup, false);
            if (dbVm != null)
            {
                dbVm.Save();
            }
            //IO
            var ioVm = CommonInstance.IoDevCommand;
            if (ioVm != null)
            {
                ioVm.SaveAll();
            }
        }

        /// <summary>
        /// Resizes the layout when the tree's tab changes. The project tab opens a 700-wide grid
        /// column plus a 5-wide column, 705 in total, and narrows the tree border by that amount.
        /// Any other tab collapses both columns and widens the tree by 705. For example, a tree at
        /// 919 becomes 214 on the project tab, which equals its new MaxWidth, and 214 + 705 gives
        /// back 919.
        /// </summary>
        private void CodeNodeUiTabControlSelectedChanged(object sender, EventArgs e)
        {
            // The sender must be the TabControl with a TabItem selected; any other sender or an
            // empty selection is ignored.
            var ui = sender as TabControl;
            if (ui == null) return;

            var tabItem = ui.SelectedItem as TabItem;
            if (tabItem == null) return;

            if (tabItem.Name== "ProjectTreeView")
            {
                DataGridDisplay.Visibility = Visibility.Visible;
                if (_codeNode!=null)
                {
                    // The IO flag was recorded when the project tab was last left, so an IO node
                    // keeps the grids hidden on return.
                    if (_isIoDataExchangerNode)
                    {
                        DataGridDisplay.Visibility = Visibility.Hidden;
                    }
                }
                FourthColumnDefinition.Width = new GridLength(700);
                ThirdColumnDefinition.Width = new GridLength(5);

                var width = TreeBorder.ActualWidth;
                // The tree is only narrowed when it is wider than the space the grid columns take;
                // otherwise its width is left alone.
                if (width > 705)
                    TreeBorder.Width = width - 705;
                TreeBorder.MaxWidth = 214;

            }
            else
            {
                if (_codeNode != null &&_codeNode.NodeObject != null)
                {
                    // Compares the runtime type name rather than the type, so any class named
                    // "IOModel" counts.
                    _isIoDataExchangerNode=_codeNode.NodeObject.GetType().Name== "IOModel";
                }

                FourthColumnDefinition.Width = new GridLength(0);
                ThirdColumnDefinition.Width = new GridLength(0);

                var width = TreeBorder.ActualWidth;
                // Widening is skipped when the tree is already wider than 705, so repeated
                // switches do not keep growing it.
                if (width <= 705)
                    TreeBorder.Width = width + 705;
                DataGridDisplay.Visibility = Visibility.Hidden;

                TreeBorder.MaxWidth = 919;
            }
            _tabControlPageName = tabItem.Name;
        }

        /// <summary>
        /// Refills the property grid for the object now selected in the object grid. The parent
        /// path is the group's absolute path plus "." plus the object's name. For example, group
        /// "Var.G1" and variable "Tank" give "Var.G1.Tank". The type checks are separate ifs, each
        /// handling its own kind of item.
        /// </summary>
        private void MyDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem == null) return;
            // Each entry maps a bound property name to a header text and a column width; an
            // optional third element names a converter, as the alarm headers below use for
            // Description.
            Dictionary<string, string[]> colHeaders = new Dictionary<string, string[]>
                {
                    { "Name", new[]{ LantaDex.RTDB.Config.Resources.Resource.Name, "150" }},
                    { "TypeDisplay", new[]{LantaDex.RTDB.Config.Resources.Resource.Type, "100"} },
                    { "Description", new[]{LantaDex.RTDB.Config.Resources.Resource.Description, "100"} }
                };
            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem is VariableViewModel)
            {
                var vm = MyObjectList.MyDataList.MyDataGrid.SelectedItem as VariableViewModel;
                // A variable view model without a model variable leaves the property grid as it
                // was.
                if (vm.Variable == null)
                {
                    return;
                }

                MyPropertyList.ChangeModel(vm.Variable, null, typeof(PropertyViewModel),
                                           colHeaders, vm.VariableGroupViewModel.VariablerGroup.AbsolutePath + "." + vm.Name);
            }

            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem is AlarmViewModel)
            {
                colHeaders = new Dictionary<string, string[]>
                {
                    { "Name", new[]{ LantaDex.RTDB.Config.Resources.Resource.Name, "150" }},
                    { "TypeDisplay", new[]{LantaDex.RTDB.Config.Resources.Resource.Type, "100"} },
                    { "Description", new[]{ LantaDex.RTDB.Config.Resources.Resource.Description, "100","ResourceConverter"} }
                };
                var vm = MyObjectList.MyDataList.MyDataGrid.SelectedItem as AlarmViewModel;

                // An alarm not bound to a variable gets an empty string as its model. The path
                // still uses the alarm group and the alarm's name.
                if(string.IsNullOrEmpty(vm.VariablePath))
                {
                    MyPropertyList.ChangeModel("", null, typeof(PropertyViewModel),
                                               colHeaders,vm.AlarmGroupViewModel.AlarmGroup.AbsolutePath+"."+vm.Name);
                }
                else
                {
                    // For a bound alarm, the properties come from its alarm variable while the
                    // path still names the alarm.
                    MyPropertyList.ChangeModel(vm.AlarmVariable, null, typeof(PropertyViewModel),
                                               colHeaders, vm.AlarmGroupViewModel.AlarmGroup.AbsolutePath + "." + vm.Name);

                }
                
            }

            // IO items are matched by runtime type name and read by reflection: the item's Name,
            // its ParentIoDevice and that device's Name. They form "IO.<device>.<item>". Without a
            // parent device nothing is shown.
            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem.GetType().Name == "IODataItem")
            {
                var item = MyObjectList.MyDataList.MyDataGrid.SelectedItem;
                var itemType = item.GetType();
                var p = itemType.GetProperty("Name");
                object itemParent = itemType.GetProperty("ParentIoDevice").GetValue(item);
                if (itemParent != null)
                {
                    var itemParentName = itemParent.GetType().GetProperty("Name").GetValue(itemParent);
                    MyPropertyList.ChangeModel(item, null, typeof(PropertyViewModel),
                        colHeaders, "IO." + itemParentName?.ToString() + "." + (p.GetValue(item))?.ToString());
                }
            }
        }

        /// <summary>
        /// Inserts "&lt;ParentPath&gt;.&lt;property name&gt;" for the double-clicked property.
        /// ParentPath is the path last passed to ChangeModel for the property list.
        /// </summary>
        private void MyPropertyList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (MyPropertyList.MyDataList.MyDataGrid.SelectedItem == null) return;
            var property = MyPropertyList.MyDataList.MyDataGrid.SelectedItem as PropertyViewModel;
            if (property == null) return;
            var propertyText = MyPropertyList.ParentPath + "." + property.Name;
            if (!string.IsNullOrEmpty(propertyText))
                ConditionalExpressionUi.InsertIntoTextedit(propertyText, true);
        }

        /// <summary>
        /// Builds the text for a double-clicked object. Variables use their own absolute path, and
        /// alarms use the absolute path of their bound variable, not the alarm's. Operation
        /// variables and IO items use the object list's ParentPath plus the name.
        /// </summary>
        private void MyDataList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var text = string.Empty;

            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem == null) return;
            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem is VariableViewModel)
            {
                var vm = MyObjectList.MyDataList.MyDataGrid.SelectedItem as VariableViewModel;
                // An unbound variable or alarm returns at once, so nothing is inserted.
                if (vm.Variable == null)
                {
                    text = string.Empty;
                    return;
                }
                text = vm.Variable.AbsolutePath;
            }

            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem is AlarmViewModel)
            {
                var vm = MyObjectList.MyDataList.MyDataGrid.SelectedItem as AlarmViewModel;
                if (vm.AlarmVariable == null)
                {
                    text = string.Empty;
                    return;
                }
                text = vm.AlarmVariable.AbsolutePath;
            }

            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem is OperationVariableViewModel)
            {
                var vm = MyObjectList.MyDataList.MyDataGrid.SelectedItem as OperationVariableViewModel;
                text = MyObjectList.ParentPath + "." + vm.Name;
            }

            // The IO name is read by reflection, as in the selection handler, since the item type
            // is only known by name.
            if (MyObjectList.MyDataList.MyDataGrid.SelectedItem.GetType().Name == "IODataItem")
            {
                var item = MyObjectList.MyDataList.MyDataGrid.SelectedItem;
                var itemType = item.GetType();
                var p = itemType.GetProperty("Name");
                text = MyObjectList.ParentPath + "." + (p.GetValue(MyObjectList.MyDataList.MyDataGrid.SelectedItem))?.ToString();
            }

            if (!string.IsNullOrEmpty(text))
                ConditionalExpressionUi.InsertIntoTextedit(text, true);
        }

        /// <summary>
        /// Handles the OK button. Empty editor text keeps the dialog open. Otherwise the first
        /// reported expression error is shown, or, with no errors, the tree is disposed and
        /// DialogResult is set to true, which closes the window. Closing then runs Dispose through
        /// the Closed handler.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            ResultExpression = ConditionalExpressionUi.ScriptContent;
            if (string.IsNullOrEmpty(ResultExpression))
            {
                return;
            }

            // Only a selected VariableViewModel is recorded as the selection; other kinds leave
            // SelectionObject unchanged.
            if ((MyObjectList.MyDataList.MyDataGrid.SelectedItem != null) && (MyObjectList.MyDataList.MyDataGrid.SelectedItem is VariableViewModel))
            {
                this.SelectionObject = MyObjectList.MyDataList.MyDataGrid.SelectedItem;
            }
            // A null result and an empty list are both treated as a valid expression.
            var errorList = ConditionalExpressionUi.CodeEditCommon.CheckExpressionError(ResultExpression);
            if (errorList == null || !(errorList.Count > 0))
            {
                MyCodeNodeUi.Dispose();

                DialogResult = true;
            }
            else
            {
                System.Windows.MessageBox.Show(errorList[0].ErrorMessage);
            }
        }

        /// <summary>
        /// Loads the grids for a left-clicked tree node. _codeNode is updated first, even to null,
        /// before any check. Lists are loaded only on the project tab, and only for a node with
        /// both content and an object. Variable, alarm and operation groups fill the object grid
        /// with their members. Any other node hides the object grid and shows only its own
        /// properties.
        /// </summary>
        private void CodeNodeUi_OnLeftMouseDown(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as CodeObjectNode;
            _codeNode = node;
            if (node == null)
            {
                return;
            }
            if (!node.IsExpand)
                node.Expand();
            if (!String.IsNullOrEmpty(node.FullContent) && node.NodeObject != null && _tabControlPageName == "ProjectTreeView")
            {
                // Columns are cleared because each ChangeModel call below supplies its own
                // headers.
                this.MyObjectList.MyDataList.MyDataGrid.Columns.Clear();
                this.MyPropertyList.MyDataList.MyDataGrid.Columns.Clear();


                // The filter box's binding passes the filtered column name as converter parameter.
                // Struct groups list by DisplayName and the others by Name. When the parameter no
                // longer matches the node kind, the binding is rebuilt and the text of the current
                // filter is rewritten to the other column name. The binding is assumed to be
                // present.
                var oldBinding = BindingOperations.GetBinding(MyObjectList.ElementGridTextBox, TextBox.TextProperty);
                if ((oldBinding.ConverterParameter.Equals("Name") && node.IsStruct) || (oldBinding.ConverterParameter.Equals("DisplayName") && (!node.IsStruct)))
                {

                    var binding = new Binding
                    {
                        Path = new PropertyPath("Filter"),
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Converter = new FilterToStringConvert(),
                        ConverterParameter = node.IsStruct ? "DisplayName" : "Name"
                    };

                    // Replace works on the whole filter text, so any occurrence of the column name
                    // in it is swapped.
                    if (node.IsStruct)
                    {
                        if (this.MyObjectList.MyDataList.DataGridViewModel != null)
                        {
                            this.MyObjectList.MyDataList.DataGridViewModel.Filter = this.MyObjectList.MyDataList.DataGridViewModel.Filter.Replace("Name", "DisplayName");
                        }
                    }
                    else
                    {
                        if (this.MyObjectList.MyDataList.DataGridViewModel != null)
                        {
                            this.MyObjectList.MyDataList.DataGridViewModel.Filter = this.MyObjectList.MyDataList.DataGridViewModel.Filter.Replace("DisplayName", "Name");
                        }
                    }

                    BindingOperations.ClearBinding(MyObjectList.ElementGridTextBox, TextBox.TextProperty);
                    BindingOperations.SetBinding(MyObjectList.ElementGridTextBox, TextBox.TextProperty, binding);
                }


                // Property grid at the smaller height and object grid at the fixed height, so both
                // fit in the column together.
                if ((node.NodeObject) is VariableGroup)
                {
                    this.MyPropertyList.MyDataList.MyDataGrid.MaxHeight = PropertyDataGridMaxHeight2;
                    this.MyObjectList.MyDataList.MyDataGrid.Height = ObjectDataGridHeight;
                    DataGridDisplay.Visibility = Visibility.Visible;
                    MyObjectList.Visibility = Visibility.Visible;
                    MyObjectList.ElementTypeComboBoxAdvStackPanel.Visibility = Visibility.Visible;
                    var group = node.NodeObject as VariableGroup;

                    var groupVm = VariableGroupViewModel.GetInstance(group, false);

                    //Var Column Fields and Header
                    var colHeaders = new Dictionary<string, string[]>
                        {
                            { "Name", new[]{ LantaDex.RTDB.Config.Resources.Resource.Name, "120" }},
                            { "GroupPath", new[]{ LantaDex.RTDB.Config.Resources.Resource.GroupPath, "120" }},
                            { "VariableTypeDisplay", new[]{ LantaDex.RTDB.Config.Resources.Resource.Type, "60" }},
                            { "InitValue", new[]{ LantaDex.RTDB.Config.Resources.Resource.InitValue, "60" }},
                            { "MinValue", new[]{ LantaDex.RTDB.Config.Resources.Resource.MinValue, "60" }},
                            { "MaxValue", new[]{ LantaDex.RTDB.Config.Resources.Resource.MaxValue, "60" }},
                            { "Description", new[]{ LantaDex.RTDB.Config.Resources.Resource.Description, "20" }}
                        };
                    // Members are collected from the group and all of its child groups. Struct
                    // groups use the struct-variable collector and an extra StructTypeName column
                    // keyed by DisplayName.
                    var childen = new BufferedObservableCollection<VariableViewModel>();
                    if (node.IsStruct)
                    {
                        colHeaders = new Dictionary<string, string[]>
                        {

                            { "DisplayName", new[]{ LantaDex.RTDB.Config.Resources.Resource.Name, "120" }},
                            { "GroupPath", new[]{ LantaDex.RTDB.Config.Resources.Resource.GroupPath, "120" }},
                            { "VariableTypeDisplay", new[]{ LantaDex.RTDB.Config.Resources.Resource.Type, "60" }},
                            { "StructTypeName", new[]{ LantaDex.RTDB.Config.Resources.Resource.StructTypeName, "120" }},
                            { "InitValue", new[]{ LantaDex.RTDB.Config.Resources.Resource.InitValue, "60" }},
                            { "MinValue", new[]{ LantaDex.RTDB.Config.Resources.Resource.MinValue, "60" }},
                            { "MaxValue", new[]{ LantaDex.RTDB.Config.Resources.Resource.MaxValue, "60" }},
                            { "Description", new[]{ LantaDex.RTDB.Config.Resources.Resource.Description, "20" }}
                        };
                        //Get all child groups
                        GetGoupStructVariables.GetAllChildGroupsStructVariable(childen, group);
                    }
                    else
                    {
                        GetGoupStructVariables.GetAllChildGroupsVariable(childen, group);
                    }

                    // Object list shows the collected members under the group's absolute path; the
                    // property list shows the group node's own properties under its full content.
                    MyObjectList.ChangeModel(groupVm, childen, typeof(VariableViewModel), colHeaders, group.AbsolutePath);
                    ChangePropertyModel(node.NodeObject, node.FullContent);
                }
                else if ((node.NodeObject) is AlarmGroup)
                {
                    this.MyPropertyList.MyDataList.MyDataGrid.MaxHeight = PropertyDataGridMaxHeight2;
                    this.MyObjectList.MyDataList.MyDataGrid.Height = ObjectDataGridHeight;
                    DataGridDisplay.Visibility = Visibility.Visible;
                    MyObjectList.Visibility = Visibility.Visible;
                    MyObjectList.ElementTypeComboBoxAdvStackPanel.Visibility = Visibility.Visible;

                    //Alarm Column Fields and Header
                    var childList = new BufferedObservableCollection<AlarmViewModel>();
                    var alarmGroup = node.NodeObject as AlarmGroup;

                    var groupVm = AlarmGroupViewModel.GetInstance(alarmGroup, false);
                    GetGoupStructVariables.GetAllChildAlarmGroupsVariable(childList, alarmGroup);
                    var colHeaders = new Dictionary<string, string[]>
                        {
                            { "Name", new[]{ LantaDex.RTDB.Config.Resources.Resource.Name, "120" }},
                            { "GroupPath", new[]{ LantaDex.RTDB.Config.Resources.Resource.GroupPath, "120" }},
                             { "AlarmVariableTypeDisplay", new[]{ LantaDex.RTDB.Config.Resources.Resource.Type, "100" }},
                       
                            { "Description", new[]{ LantaDex.RTDB.Config.Resources.Resource.Description, "100" ,"ResourceConverter"}}
                        };
                    MyObjectList.ChangeModel(groupVm, childList, typeof(AlarmViewModel), colHeaders, alarmGroup.AbsolutePath);
                    ChangePropertyModel(node.NodeObject, node.FullContent);
                }
                else if ((node.NodeObject) is OperationGroup)
                {
                    this.MyPropertyList.MyDataList.MyDataGrid.MaxHeight = PropertyDataGridMaxHeight2;
                    this.MyObjectList.MyDataList.MyDataGrid.Height = ObjectDataGridHeight;
                    DataGridDisplay.Visibility = Visibility.Visible;
                    MyObjectList.Visibility = Visibility.Visible;
                    // Operation groups hide the element-type selector and list groupVm.Children
                    // directly instead of a collected set.
                    MyObjectList.ElementTypeComboBoxAdvStackPanel.Visibility = Visibility.Hidden;

                    //Operation Column Fields and Header
                    var operationGroup = node.NodeObject as OperationGroup;
                    var groupVm = OperationVariableGroupViewModel.GetInstance(operationGroup, false);
                    var colHeaders = new Dictionary<string, string[]>
                        {
                            { "Name", new[]{  LantaDex.RTDB.Config.Resources.Resource.Name, "150" }},
                            { "Description", new[]{ LantaDex.RTDB.Config.Resources.Resource.Description, "200" }}
                        };
                    MyObjectList.ChangeModel(groupVm, groupVm.Children, typeof(OperationVariableViewModel), colHeaders, operationGroup.AbsolutePath);
                    ChangePropertyModel(node.NodeObject, node.FullContent);
                }
                else
                {
                    // Non-group nodes use the taller property grid and hide the object list.
                    this.MyPropertyList.MyDataList.MyDataGrid.MaxHeight = PropertyDataGridMaxHeight1;
                    DataGridDisplay.Visibility = Visibility.Visible;
                    MyObjectList.Visibility = Visibility.Hidden;
                    ChangePropertyModel(node.NodeObject, node.FullContent);
                }
                // Recorded only when the grids were reloaded; clicks off the project tab leave it
                // unchanged.
                TreeNodeInsertContent = node.FullContent;
            }
        }

        /// <summary>
        /// Shows the properties of model in the property grid under parentpath, with the same three
        /// columns used for any object. In web mode a system variable's "Millisecond" row is then
        /// removed from the grid's children.
        /// </summary>
        private void ChangePropertyModel(object model, string parentpath)
        {
            var colHeaders = new Dictionary<string, string[]>
                {
                    { "Name", new[]{ LantaDex.RTDB.Config.Resources.Resource.Name, "150" }},
                    { "TypeDisplay", new[]{ LantaDex.RTDB.Config.Resources.Resource.Type, "80" }},
                    { "Description", new[]{ LantaDex.RTDB.Config.Resources.Resource.Description, "100" }}
                };
            MyPropertyList.ChangeModel(model, null, typeof(PropertyViewModel), colHeaders, parentpath);

            //web has no Millisecond property
            if (IsWeb && model is SCADA.RTDB.Model.SystemVariable.SystemVariable && MyPropertyList.MyDataList != null && MyPropertyList.MyDataList.DataGridViewModel != null &&MyPropertyList.MyDataList.DataGridViewModel.Children != null)
            {
                PropertyViewModel ticks = null;
                // ticks is reset to null at the end of each pass unless the loop breaks on a
                // match, so afterwards it holds the Millisecond row or null.
                foreach (var c in MyPropertyList.MyDataList.DataGridViewModel.Children)
                {
                    ticks = c as PropertyViewModel;
                    if (ticks != null)
                    {
                        if (ticks.Name == "Millisecond")
                        {
                            break;
                        }
                    }
                    ticks = null;                        
                }
                // The row is removed after the foreach, because changing a standard .NET
                // collection while enumerating it throws.
                if (ticks != null)
                {
                    MyPropertyList.MyDataList.DataGridViewModel.Children.Remove(ticks);
                }                
            }
        } 

        /// <summary>
        /// A double-click on a tree node inserts its full content, so nodes with empty content
        /// insert nothing.
        /// </summary>
        private void MyCodeNodeUi_OnDoubleMouseDown(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as CodeObjectNode;
            if (node == null) return;

            if (!string.IsNullOrEmpty(node.FullContent))
                ConditionalExpressionUi.InsertIntoTextedit(node.FullContent, true);
        }

        //Symbolen Click Event
        private void SymbolsButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The sender is assumed to be a Button; the cast throws for anything else.
            var symbolButton = (Button)e.OriginalSource;
            // The button caption is inserted verbatim. For example, the XAML entity "&lt;="
            // arrives as "<=".
            var insertText = symbolButton.Content.ToString();
            // The symbol is inserted with the same flag as the path insertions above.
            ConditionalExpressionUi.InsertIntoTextedit(insertText, true);
        }

        //CLEAR TEXT
        private void ClearButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The editor is cleared directly instead of through an insert call, then focused so
            // typing can continue at once.
            ConditionalExpressionUi.CodeEditor.Text = "";
            ConditionalExpressionUi.CodeEditor.Focus();
        }

        /// <summary>
        /// Clears the FilterDictionary reached through DataGridViewModel and detaches every event
        /// handler, including the tree's mouse handlers that the constructor did not attach. Then
        /// it drops the DataContext and disposes the tree, the editor and both lists. It runs from
        /// the Closed handler, so after OK the tree is disposed twice.
        /// </summary>
        public void Dispose()
        {
            DataGridViewModel.FilterDictionary.Clear();
            this.MyCodeNodeUi.LeftMouseDown -= CodeNodeUi_OnLeftMouseDown;
            this.MyCodeNodeUi.DoubleMouseDown -= MyCodeNodeUi_OnDoubleMouseDown;
            this.MyObjectList.MyDataList.MouseDoubleClick -= MyDataList_MouseDoubleClick;
            this.MyObjectList.MyDataList.MyDataGrid.SelectionChanged -= MyDataGrid_SelectionChanged;

            this.MyPropertyList.MyDataList.MouseDoubleClick -= MyPropertyList_MouseDoubleClick;

            this.MyCodeNodeUi.OnTreeViewSelectionChangedEvent -= CodeNodeUiTabControlSelectedChanged;

            this.DataContext = null;
            this.MyCodeNodeUi.Dispose();
            ConditionalExpressionUi.Dispose();
            MyObjectList.Dispose();
            MyPropertyList.Dispose();
        }
        /// <summary>
        /// Every close, whether through OK or otherwise, runs Dispose.
        /// </summary>
        private void ExpressionEditor_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void ExpressionEditor_OnLoaded(object sender, RoutedEventArgs e)
        {          
        }
    }
}
