/*
 * Implements a modal WPF dialog for picking a variable, a system property or a struct path from
 * the project, and returns the picked item as an expression string. A code-object tree on the left
 * drives the grid on the right. Clicking a tree node calls ChangeModel, which rebuilds the grid's
 * DataGridViewModel, column set and filter binding for either a variable group, a struct view of a
 * group or the system variable. Grid selection writes the candidate expression into
 * ExpressionTextBlock, and Confirm copies it into ResultExpression and closes the dialog. The
 * add-group and add-variable buttons edit the project and then patch the tree in place, using
 * ChildrenNode[0] as the variable subtree and ChildrenNode[1] as the struct subtree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.VariableBrowser.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.SystemVariable;
using SCADA.RTDB.Model.Variable;
using DIAView.Common.Project;
using DiaView.CodeEditCommon;
using DiaView.CodeObjectTreeView;
using LantaDex.RTDB.Config.VariableBrowser.Helper;
using DIAView.Common.Helpers;
using DIAView.Common.Script;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Struct.View;


namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    /// <summary>
    /// VariableBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class VariableBrowser : Window , IDisposable
    {
        /// <summary>
        /// Tree access object passed in by the caller; the tree control is initialised with it
        /// before it is stored here.
        /// </summary>
        public UserProgramInterface UserProgramInterface;
        /// <summary>
        /// Confirmed expression. It is set only by Confirm, just before DialogResult becomes true.
        /// </summary>
        public string ResultExpression { get; set; }
        /// <summary>
        /// Group currently shown in the grid. ChangeModel sets it only for VariableGroup models, so
        /// it keeps its last group while the system variable is shown, and the add buttons act on
        /// it.
        /// </summary>
        public VariableGroup VariableGroup { get; set; }
        /// <summary>
        /// Grid row chosen on confirm. It holds a VariableViewModel, or null when the selection was
        /// a system property or nothing.
        /// </summary>
        public object SelectionObject { get; set; } = null;

        /// <summary>
        /// When true, clicking a struct node or calling SetSelectStruct may put a struct path into
        /// the expression.
        /// </summary>
        private bool _selectStruct = false;

        #region 构造函数
        public VariableBrowser(UserProgramInterface programInterface, string keys)
        {
            InitializeComponent();

            // The tree is opened read-only; keys is passed straight through to the tree control.
            MyCodeNodeUi.Initialize(programInterface, ViewRight.Read, keys);
            UserProgramInterface = programInterface;
            MyVariableList.ModelChanged += MyVariableList_ModelChanged;
            MyVariableList.MyDataGrid.SelectionChanged += MyDataGrid_SelectionChanged;
            MyVariableList.MyDataGrid.MouseDoubleClick += MyDataGrid_MouseDoubleClick;

            var variableNode = MyCodeNodeUi.ProjectRootNode;
            // Starts on the first child of the project root, the variable subtree, in non-struct
            // mode, so the grid is filled before the window shows.
            ChangeModel(variableNode.ChildrenNode[0].NodeObject);
        }
        
        
        /// <summary>
        /// VariableBrowser构造函数
        /// </summary>
        public VariableBrowser(UserProgramInterface programInterface, string keys, bool enableEdit,bool selectStruct=false)
            :this(programInterface,keys)
        {
            // Runs after the base constructor, so this overrides the default button state that the
            // XAML set during InitializeComponent.
            this.AddVariableButton.IsEnabled = enableEdit;
            this._selectStruct = selectStruct;
        }
        #endregion

        #region 过滤器
        /// <summary>
        /// 模拟量过虑器
        /// </summary>
        public bool AnalogFilter
        {
            // Write-only: only enables or disables the filter button and keeps no value of its
            // own.
            set { AnalogFilterBtn.IsEnabled = value; }
        }
        /// <summary>
        /// 数字量过滤器
        /// </summary>
        public bool DigitalFilter
        {
            set { DigitalFilterBtn.IsEnabled = value; }
        }
        /// <summary>
        /// 文本过滤器
        /// </summary>
        public bool TextFilter
        {
            set { TextFilterBtn.IsEnabled = value; }
        }

        #endregion

        #region 鼠标事件
        void MyDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Recomputes the expression from the current row; it is also called directly with null
            // args after a tree click.
            if (MyVariableList.MyDataGrid.SelectedItem == null)
            {
                ExpressionTextBlock.Text = "";
            }
            else
            {
                var variableView = MyVariableList.MyDataGrid.SelectedItem as VariableViewModel;
                var propertyView = MyVariableList.MyDataGrid.SelectedItem as PropertyViewModel;
                // A variable gives group path plus name, e.g. group "Var.Line1" with variable
                // "Temp" gives "Var.Line1.Temp". Rows of any other type leave the previous text
                // unchanged.
                if (variableView != null)
                    ExpressionTextBlock.Text = variableView.VariableGroupViewModel.VariablerGroup.AbsolutePath + "." +
                                               variableView.Name;
                else if (propertyView != null)
                {
                    // System properties are always addressed under the fixed "Sys." prefix.
                    ExpressionTextBlock.Text = "Sys." + propertyView.Name;
                }
            }
        }
        /// <summary>

	    /// 变量列表Model变化时

	    /// </summary>
        void MyVariableList_ModelChanged(object sender, EventArgs e)
        {
            // Re-pointing DataContext keeps XAML bindings such as FilterTextBox's Filter binding
            // attached to the grid's new model after each ChangeModel.
            this.DataContext = MyVariableList.DataGridViewModel;
        }
     
        /// <summary>
        /// 在treeview中选中某个变量或变量数组
        /// </summary>
        /// <param name="fullPath"></param>
        public void SetSelectPath(string fullPath)
        {
            // Nothing is selected for an empty path or one that RootGroup.FindVariable cannot
            // resolve.
            if (string.IsNullOrEmpty(fullPath)) return;
            VariableApplet variableApplet;
            variableApplet = ProjectObjectManager.Project.GetServerApplet("Variable") as VariableApplet;
            VariableBase varible = variableApplet.RootGroup.FindVariable(fullPath);

            if (varible == null)
            {
                return;
            }

            // Members of a struct variable are located through the element path; ordinary
            // variables go through the full-path selector.
            if (varible.ParentGroup is StructVariable)
            {
                MyCodeNodeUi.SetElemetPath(fullPath);
            }
            else
            {
                MyCodeNodeUi.SelectFullPath = fullPath;
            }

            // Also passes the path to the list so it can select the row itself.
            MyVariableList.FullPath = fullPath;           
        }

        /// <summary>
        /// 设置结构体选择路径
        /// </summary>
        /// <param name="fullPath"></param>
        public void SetSelectStruct(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath)) return;
            // Ignored unless the dialog was constructed with selectStruct true.
            if(!_selectStruct)
                return;
            VariableApplet variableApplet;
            variableApplet = ProjectObjectManager.Project.GetServerApplet("Variable") as VariableApplet;
            VariableGroup varibleGroup = variableApplet.RootGroup.FindGroup(fullPath);

            if (varibleGroup == null)
            {
                return;
            }
            // Only groups that are StructVariable instances are accepted; plain groups return
            // without changing the tree or the expression.
            if (!(varibleGroup is StructVariable))
                return;
           

            MyCodeNodeUi.SetStructPath(fullPath);
            // The struct's own path becomes the expression, with no member suffix.
            ExpressionTextBlock.Text =fullPath;

        }


        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Confirm();
        }
        private void Confirm()
        {
            // With an empty expression the click does nothing and the dialog stays open.
            if (string.IsNullOrEmpty(ExpressionTextBlock.Text))
            {
            }
            else
            {
                var variableRow = MyVariableList.MyDataGrid.SelectedItem as VariableViewModel;

                if (variableRow != null && variableRow.VariableGroupViewModel != null)
                {
                    // Saves the selected variable's group view model before returning, so the
                    // caller gets a persisted variable.
                    variableRow.VariableGroupViewModel.Save(true);
                }
                SelectionObject = variableRow;
                ResultExpression = ExpressionTextBlock.Text;
                // Setting DialogResult closes the window opened with ShowDialog and raises Closed,
                // which disposes this browser.
                this.DialogResult = true;
            }
        }
        /// <summary>

	    /// 代码树上选中变量组或结构体时显示变量属性列表

	    ///     1.变量组:显示变量组下的变量

	    ///     2.结构体:显示结构体的 属性

	    /// </summary>
 
        private void CodeNodeUi_OnLeftMouseDown(object sender, RoutedEventArgs e)
        {
            // OriginalSource is used because the routed event can come from an inner element;
            // clicks that are not on a CodeObjectNode only refresh the expression.
            CodeObjectNode node = e.OriginalSource as CodeObjectNode;
            if (node != null)
            {
                // Expands the node on first click, then shows its contents; the node is remembered
                // for later use by AddVariableButton_OnClick.
                if (!node.IsExpand)
                    node.Expand();
                ChangeModel(node.NodeObject,node.IsStruct);
                _selectedNode = node;
            }
            // The grid was just replaced, so the expression is rebuilt from whatever row the new
            // grid reports as selected, usually none.
            MyDataGrid_SelectionChanged(this, null);

            if (node == null) return;
            {
                // Struct variables have no child groups to add, so the group button is disabled
                // and the edit button is relabelled for elements.
                if (node.NodeObject is StructVariable)
                {
                    this.AddVariableGroupButton.IsEnabled = false;
                    this.modifyButtonText.Text = Resource.EditElement;
                }
                else
                {
                    this.AddVariableGroupButton.IsEnabled = true;
                    this.modifyButtonText.Text = Resource.EditVariable;
                }
                 // Fills the expression with the struct path only when nothing else filled it, so
                 // a selected row's expression takes priority.
                 if (node.IsStruct && _selectStruct && this.ExpressionTextBlock.Text=="")
                {
                    var structVarGroup = node.NodeObject as StructVariable;
                    if (structVarGroup != null)
                        this.ExpressionTextBlock.Text = structVarGroup.AbsolutePath;
                }
            }
        }


        /// <summary>
        /// Last node clicked in the tree; null until the first click.
        /// </summary>
        private CodeObjectNode _selectedNode;

        #endregion

        #region about view/DataGridViewModel

        #region 更改MyVariableList的DataGridViewModel
        /// <summary>
        /// 更改MyVariableList的DataGridViewModel
        /// </summary>
        /// <param name="model"></param>
        private void ChangeModel(object model,bool isStruct = false)
        {
            // FilterTextBox's Text binding must exist and carry a converter parameter, because
            // both are read without checks. The parameter records which property name the filter
            // text refers to.
            var filterBinding = BindingOperations.GetBinding(FilterTextBox, TextBox.TextProperty);
            // Rebinds only when the mode changes: a "Name" binding entering struct mode, or a
            // "DisplayName" binding leaving it. Otherwise the existing binding is kept.
            if (filterBinding.ConverterParameter.Equals("Name") & isStruct 
                || filterBinding.ConverterParameter.Equals("DisplayName") && !isStruct)
            {
                Binding newBinding = new Binding
                {
                    Path = new PropertyPath("Filter"),
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Converter = new FilterToStringConvert(),
                    ConverterParameter = isStruct ? "DisplayName" : "Name"
                };
                if (isStruct)
                {
                    if (MyVariableList.DataGridViewModel != null)
                    {
                        // Rewrites the live filter string so it names the struct column, e.g. a
                        // filter on Name becomes one on DisplayName.
                        MyVariableList.DataGridViewModel.Filter =
                           MyVariableList.DataGridViewModel.Filter.Replace("Name", "DisplayName");
                    }
                }
                else
                {
                    if (MyVariableList.DataGridViewModel != null)
                    {
                        MyVariableList.DataGridViewModel.Filter =
                   MyVariableList.DataGridViewModel.Filter.Replace("DisplayName", "Name");
                    }
                }
                
                // The binding must be cleared before the new one is set, because
                // ConverterParameter cannot be changed on a binding that is in use.
                BindingOperations.ClearBinding(FilterTextBox, TextBox.TextProperty);
                BindingOperations.SetBinding(FilterTextBox, TextBox.TextProperty, newBinding); 
            }
           
            VariableGroupViewModel variableGroup = null;

            Dictionary<string, string[]> dataGridHeaderDic = null;

            if (model is VariableGroup)//变量组
            {

                // The grid rows are gathered from the group and all of its child groups through
                // the helper.
                var observableColliction = new BufferedObservableCollection<VariableViewModel>();
                if (!isStruct)
                {
                    VariableGroup = model as VariableGroup;

                    // The view model comes from GetInstance and becomes the grid's owner group, so
                    // Save on a row uses it.
                    variableGroup = VariableGroupViewModel.GetInstance(VariableGroup, false);
                    GetGoupStructVariables.GetAllChildGroupsVariable(observableColliction, VariableGroup);

                    // Each key is a row property name, mapped to its header text and column width
                    // in pixels as a string.
                    dataGridHeaderDic = new Dictionary<string, string[]>
                    {
                        {"Name", new[] {Resource.Name, "120"}}, 
                        {"GroupPath", new[] {Resource.GroupPath, "120"}}, 
                        {"VariableTypeDisplay", new[] {Resource.Type, "60"}},
                        {"InitValue", new[] {Resource.InitValue, "70"}}, 
                        {"MinValue", new[] {Resource.MinValue, "70"}}, 
                        {"MaxValue", new[] {Resource.MaxValue, "70"}},
                        {"Description", new[] {Resource.Description, "100"}}
                    };
                }
                else
                {
                    VariableGroup = model as VariableGroup;

                    variableGroup = VariableGroupViewModel.GetInstance(VariableGroup, false);
                    // Struct mode collects struct variables instead and shows their members by
                    // DisplayName, with an extra struct type column.
                    GetGoupStructVariables.GetAllChildGroupsStructVariable(observableColliction, VariableGroup);

                    dataGridHeaderDic = new Dictionary<string, string[]>
                    {
                        {"DisplayName", new[] {Resource.Name, "120"}}, 
                        {"GroupPath", new[] {Resource.GroupPath, "120"}}, 
                        {"VariableTypeDisplay", new[] {Resource.Type, "60"}},
                        {"StructTypeName", new[] {Resource.StructTypeName, "120"}},
                        {"InitValue", new[] {Resource.InitValue, "70"}}, 
                        {"MinValue", new[] {Resource.MinValue, "70"}}, 
                        {"MaxValue", new[] {Resource.MaxValue, "70"}},
                        {"Description", new[] {Resource.Description, "100"}}
                    };
                }


                MyVariableList.DataGridViewModel = new DataGridViewModel(variableGroup, observableColliction, typeof(VariableViewModel), dataGridHeaderDic);


                AddVariableGroupButton.Visibility = Visibility.Visible;
                AddVariableButton.Visibility = Visibility.Visible;
                FilterStackPanel.Visibility = Visibility.Visible;
                // Restores a filter saved in the static FilterDictionary. The key is the view
                // model's runtime type name, so all groups with the same view-model type share one
                // entry.
                if (DataGridViewModel.FilterDictionary.ContainsKey(variableGroup.GetType().Name))
                {
                    MyVariableList.DataGridViewModel.Filter = DataGridViewModel.FilterDictionary[variableGroup.GetType().Name];
                }
            }
            else if (model is SystemVariable)
            {
                dataGridHeaderDic = new Dictionary<string, string[]>
                {
                    {"Name", new[] {Resource.Name, "150"}}, 
                    {"TypeDisplay", new[] {Resource.Type, "80"}}, 
                    {"Description", new[] {Resource.Description, "100"}}
                };

                // System properties come from the model itself, so no row collection is passed.
                MyVariableList.DataGridViewModel = new DataGridViewModel(model, null, typeof(PropertyViewModel), dataGridHeaderDic);

                // System variables can't be edited or filtered here, so the add buttons and filter
                // panel are hidden.
                AddVariableGroupButton.Visibility = Visibility.Collapsed;
                AddVariableButton.Visibility = Visibility.Collapsed;
                FilterStackPanel.Visibility = Visibility.Collapsed;
            }
        }

        #endregion  

        void MyDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking empty space does nothing; double-clicking a row confirms it just
            // like the OK button.
            if (MyVariableList.MyDataGrid.SelectedItem == null) return;
            Confirm();
        }
        private void FilterTextBoxButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Clearing the text pushes an empty filter at once through the PropertyChanged update
            // trigger.
            FilterTextBox.Text = "";
        }

        #endregion
      
        public void Dispose()
        {
            // FilterDictionary is static, so this clears the remembered filters for every browser,
            // not only this one.
            DataGridViewModel.FilterDictionary.Clear();
            MyVariableList.ModelChanged -= MyVariableList_ModelChanged;
            MyVariableList.MyDataGrid.SelectionChanged -= MyDataGrid_SelectionChanged;
            MyVariableList.MyDataGrid.MouseDoubleClick -= MyDataGrid_MouseDoubleClick;
            // The handlers and DataContext are released before the child controls are disposed.
            DataContext = null;
            MyCodeNodeUi.Dispose();
            MyVariableList.Dispose();
        }

        private void VariableBrowser_OnClosed(object sender, EventArgs e)
        {
            // Ties cleanup to closing, whether the window closed by confirm or by cancel.
            Dispose();
        }

        private void AddVariableGroupButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Does nothing until a group has been shown in the grid.
            if (VariableGroup == null) return;

            AddVariableGroup variableGroup = new AddVariableGroup(VariableGroup)
            {
                Owner = Application.Current.MainWindow
            };
            variableGroup.ShowDialog();
            if (variableGroup.DialogResult == true)
            {
                // The new group is added to the model and saved before the tree is patched, so the
                // tree reflects saved state.
                VariableGroup g = new VariableGroup(variableGroup.VariableGroupName);
                VariableGroup.ChildGroups.Add(g);
                VariableGroup.VariableAppletContext.VariableApplet.OnSave();
                AddNode(VariableGroup, g);
            }
        }

        /// <summary>
        /// 增加节点
        /// </summary>
        /// <param name="parentGroup"></param>
        /// <param name="variableGroup"></param>
        void AddNode(VariableGroup parentGroup, VariableGroup variableGroup)
        {
            #region 增加节点
            // The group can appear in both subtrees, so the parent node is searched for in each.
            CodeObjectNode parentNode = FindNodeByObject(MyCodeNodeUi.ProjectRootNode.ChildrenNode[0],
                                                         parentGroup);

            CodeObjectNode parentNodeStruct = FindNodeByObject(MyCodeNodeUi.ProjectRootNode.ChildrenNode[1],
                                                         parentGroup);

            // The root group "Var" is matched by no child node, so the subtree roots serve as its
            // parents.
            if (parentGroup.AbsolutePath == "Var")
            {
                parentNode = MyCodeNodeUi.ProjectRootNode.ChildrenNode[0];
                parentNodeStruct = MyCodeNodeUi.ProjectRootNode.ChildrenNode[1];
            }
            if (parentNode != null)
            {
                // An unpopulated parent is left alone and only expanded parents get the new node.
                // Only the variable-tree parent is marked expanded.
                if (IsExpandNode(parentNode))
                {
                    NodeUtil.AddGroupNode(variableGroup, "", parentNode);
                    parentNode.IsExpand = true;
                }
            }
            if (parentNodeStruct != null)
            {
                if (IsExpandNode(parentNodeStruct))
                {
                    NodeUtil.AddGroupNode(variableGroup, "", parentNodeStruct);
                }
            }
            #endregion
        }

        bool IsExpandNode(CodeObjectNode node)
        {
            // A node whose only child has a blank name counts as not yet populated; every other
            // case, including no children, counts as populated.
            if (node.ChildrenNode.Count == 1)
            {
                if (string.IsNullOrWhiteSpace(node.ChildrenNode[0].Name))
                {
                    return false;
                }
            }
            return true;
        }

        CodeObjectNode FindNodeByObject(CodeObjectNode nodeFind, object findObject)
        {
            // Depth-first pre-order search compared with Equals, returning the first match. A
            // child with a null NodeObject is skipped together with its whole subtree.
            foreach (var node in nodeFind.ChildrenNode)
            {
                if (node.NodeObject != null)
                {
                    if (node.NodeObject.Equals(findObject))
                    {
                        return node;
                    }
                    var temp = FindNodeByObject(node, findObject);
                    if (temp != null)
                    {
                        return temp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 增加变量
        /// </summary>
        private void AddVariableButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (VariableGroup == null) return;
            // A struct variable shown as the current group means the button adds an element to its
            // struct type instead of a variable.
            var vg = this.VariableGroup as StructVariable;
            if (vg != null)
            {
                ElementEditDialog dialog = new ElementEditDialog(vg.StructType)
                {
                    Owner = Application.Current.MainWindow
                };
                dialog.ShowDialog();
                // Reloads in struct mode whatever the dialog result, so the grid shows the current
                // element list.
                ChangeModel(vg, true);
            }
            else
            {
                VariableEdit variableEdit = new VariableEdit(this.VariableGroup)
                {
                    Owner = Application.Current.MainWindow
                };
                variableEdit.ShowDialog();
                var isStruct = false;
                if (this._selectedNode!=null)
                {
                    // Struct mode follows the last clicked tree node, because that decided how the
                    // grid was showing this group.
                    isStruct = this._selectedNode.IsStruct;
                }
                // Reloads from the group the edit dialog reports, which may differ from the
                // current one, then rebuilds that group's struct nodes.
                ChangeModel(variableEdit.VariableGroup, isStruct);
                RefreshStructNode(variableEdit.VariableGroup);
            }

        }

        void RefreshStructNode(VariableGroup variableGroup)
        {
            #region 增加节点
            CodeObjectNode parentNodeStruct = FindNodeByObject(MyCodeNodeUi.ProjectRootNode.ChildrenNode[1],
                                                         variableGroup);

            // Checks the browser's current group, not the argument, to decide whether the struct
            // subtree root is the parent.
            if (this.VariableGroup.AbsolutePath == "Var")
            {
                parentNodeStruct = MyCodeNodeUi.ProjectRootNode.ChildrenNode[1];
            }

            if (parentNodeStruct != null)
            {
                // Builds a fresh node set for the group; only its struct children are moved into
                // the live tree.
                var parentNodeStructNew = NodeUtil.RefreshStructNodes(variableGroup, "", parentNodeStruct);

                var delNodeList = new List<CodeObjectNode>();
                // Removal is done from a copied list, because ChildrenNode cannot be changed while
                // it is being enumerated.
                foreach (var node in parentNodeStruct.ChildrenNode)
                {
                    if (node.NodeObject is StructVariable)
                    {
                        delNodeList.Add(node);
                    }
                }
                foreach (var node in delNodeList)
                {
                    parentNodeStruct.ChildrenNode.Remove(node);
                }
                var insertNodeList = new List<CodeObjectNode>();
                foreach (var node in parentNodeStructNew.ChildrenNode)
                {
                    if (node.NodeObject is StructVariable)
                    {
                        // The two prepend passes keep the new order at the top: new A,B,C become
                        // list C,B,A, and inserting each at 0 gives A,B,C before the non-struct
                        // children.
                        insertNodeList.Insert(0, node);
                    }
                }
                foreach (var node in insertNodeList)
                {
                    parentNodeStruct.ChildrenNode.Insert(0, node);
                }


            }
            #endregion
        }
    }
}
