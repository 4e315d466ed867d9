/*
 * Lets the user pick, add and rename alarm or operation groups through a tree of SeniorAddNode
 * items that mirrors a model group hierarchy. Each of the two group constructors sets just one of
 * _alarmGroup or _operationGroup, and every handler branches on which one is set. Add and rename
 * first edit the name in an AddOrChangeGroupName dialog and check it against the tree. They then
 * change both the model group, found by walking a dotted path from the root, and the tree node,
 * and save through the matching server applet. Double-clicking a node hands it to the
 * SeniorAddViewModel and closes the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel;
using DIAView.Common.Helpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Operation;

namespace LantaDex.RTDB.Config.Variable.View
{
    /// <summary>
    /// Interaction logic for AddGroups.xaml
    /// </summary>
    public partial class AddGroups
    {
        /// <summary>
        /// Shared with the AddOrChangeGroupName dialogs, which write the edited Name and the
        /// IsAddGroup flag back into it; the handlers here read those values after each dialog
        /// closes.
        /// </summary>
        private readonly AddGroupsViewModel _addGroupsViewModel;
        /// <summary>
        /// Root of the alarm group model and the start of every FindAlarmGroup walk; it is non-null
        /// only when the window is built through the AlarmGroup constructor.
        /// </summary>
        private readonly AlarmGroup _alarmGroup;
        private readonly OperationGroup _operationGroup;
        /// <summary>
        /// Receives the node chosen by double-click.
        /// </summary>
        private readonly SeniorAddViewModel _seniorAddViewModel;
        /// <summary>
        /// Leaves both root groups null, so none of the handlers changes any group.
        /// </summary>
        public AddGroups()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens in alarm mode. rootAlarmCollection must hold at least one node, because its first
        /// entry becomes the selected root and indexing an empty collection throws.
        /// </summary>
        public AddGroups(ObservableCollection<SeniorAddNode> rootAlarmCollection, AlarmGroup alarmGroup, AddGroupsViewModel addGroupsViewModel, SeniorAddViewModel seniorAddViewModel)
        {
            InitializeComponent();
            this.Title = Config.Resources.Resource.CreateAlarmGroup;
            _addGroupsViewModel = addGroupsViewModel;
            DataContext = _addGroupsViewModel;
            _alarmGroup = alarmGroup;
            _addGroupsViewModel.Groups = rootAlarmCollection[0];
            _addGroupsViewModel.Groups.IsSelected = true;
            _addGroupsViewModel.GroupsCollection = rootAlarmCollection;
            // Enabled only if the tree already reports a selected item at this point; after that,
            // selection changes drive it.
            ModifyButton.IsEnabled = GroupsTreeView.SelectedItem != null;
            _seniorAddViewModel = seniorAddViewModel;
        }
        /// <summary>
        /// Same steps as the alarm constructor but in operation mode; the tree collection still
        /// arrives under the parameter name rootAlarmCollection.
        /// </summary>
        public AddGroups(ObservableCollection<SeniorAddNode> rootAlarmCollection, OperationGroup operationGroup, AddGroupsViewModel addGroupsViewModel, SeniorAddViewModel seniorAddViewModel)
        {
            InitializeComponent();
            this.Title = Config.Resources.Resource.CreateOperationGroup;
            _addGroupsViewModel = addGroupsViewModel;
            DataContext = _addGroupsViewModel;
            _operationGroup = operationGroup;
            _addGroupsViewModel.Groups = rootAlarmCollection[0];
            _addGroupsViewModel.Groups.IsSelected = true;
            _addGroupsViewModel.GroupsCollection = rootAlarmCollection;
            ModifyButton.IsEnabled = GroupsTreeView.SelectedItem != null;
            _seniorAddViewModel = seniorAddViewModel;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 添加群组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The new group becomes a child of the selected tree node, so nothing happens when no
            // node is selected.
            var item = GroupsTreeView.SelectedItem as SeniorAddNode;
            if (item != null && _alarmGroup != null)
            {
                // The view model's Path is cleared before FindGroupPath computes the selected
                // node's dotted path, which FindAlarmGroup then resolves from the root.
                _addGroupsViewModel.Path = "";
                var path = _addGroupsViewModel.FindGroupPath(item);
                var group = FindAlarmGroup(path);
                if (group != null)
                {
                    // The dialog opens with a child name proposed by
                    // GenerateChildGroupDefaultUniqueName.
                    var defaultGroupName = group.GenerateChildGroupDefaultUniqueName("NewAlarmGroup");
                    _addGroupsViewModel.Name = defaultGroupName;

                    var dlgChangeName = new AddOrChangeGroupName(_addGroupsViewModel, true) { Owner = Application.Current.MainWindow };
                    dlgChangeName.ShowDialog();
                    // IsAddGroup becomes true only when the dialog is closed with OK, which copies
                    // its add flag in; Cancel leaves it unchanged. It is cleared right after a
                    // successful check so the next dialog starts from false.
                    if (_addGroupsViewModel.IsAddGroup && CheckGroupNameIsValid(item))
                    {
                        _addGroupsViewModel.IsAddGroup = false;
                        // Model and tree are updated together so the tree keeps mirroring the
                        // group hierarchy; the new node reuses the parent's image and links back
                        // through ParentNode, which rename checks and the root test rely on.
                        group.ChildGroups.Add(new AlarmGroup { Name = _addGroupsViewModel.Name });
                        item.Children.Add(new SeniorAddNode { NodeName = _addGroupsViewModel.Name, Image = item.Image, ParentNode = item });
                        var server = ScadaServer.GetInstance();
                        var project = server.Project;
                        // Saves through the applet registered under "Alarm"; if no AlarmApplet is
                        // found there, no save is made.
                        var alarmApplet = project.ServerApplets["Alarm"] as AlarmApplet;
                        if (alarmApplet != null) alarmApplet.OnSave();
                    }
                }
            }
            else if(item != null && _operationGroup != null)
            {
                _addGroupsViewModel.Path = "";
                var path = _addGroupsViewModel.FindGroupPath(item);
                var group = FindOperationGroup(path);
                
                if (group != null)
                {
                    var defaultGroupName = group.GenerateChildGroupDefaultUniqueName("NewOperationGroup");
                    _addGroupsViewModel.Name = defaultGroupName;

                    var dlgChangeName = new AddOrChangeGroupName(_addGroupsViewModel, true) { Owner = Application.Current.MainWindow };
                    dlgChangeName.ShowDialog();
                    if (_addGroupsViewModel.IsAddGroup && CheckGroupNameIsValid(item))
                    {
                        _addGroupsViewModel.IsAddGroup = false;
                        group.ChildOperationGroups.Add(new OperationGroup { Name = _addGroupsViewModel.Name });
                        item.Children.Add(new SeniorAddNode { NodeName = _addGroupsViewModel.Name, Image = item.Image, ParentNode = item });
                        var server = ScadaServer.GetInstance();
                        var project = server.Project;
                        var operationApplet = project.ServerApplets["Operation"] as OperationApplet;
                        if (operationApplet != null) operationApplet.OnSave();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and shows a message when the name is empty, is not a valid identifier, or
        /// is already used by a sibling in the tree. Siblings are the selected node's children when
        /// adding and its parent's children when renaming; IsAddGroup tells which, so it must still
        /// hold the dialog's value when this runs.
        /// </summary>
        private bool CheckGroupNameIsValid(SeniorAddNode item)
        {
            if (string.IsNullOrEmpty(_addGroupsViewModel.Name) || !NameValidationHelper.IsValidIdentifierName(_addGroupsViewModel.Name))
            {
                MessageBox.Show(Config.Resources.Resource.NameInvalidPleaseRename);
                return false;
            }
            //重命名不可与本层的子节点有重名
            var parentGroup = _addGroupsViewModel.IsAddGroup ? item : item.ParentNode;
            // A node without a parent, such as the root during a rename, skips the duplicate
            // check.
            if (parentGroup != null)
            {
                // The comparison is exact and case-sensitive, so "Pump" and "pump" can coexist.
                if (parentGroup.Children.Any(node => node.NodeName == _addGroupsViewModel.Name))
                {
                    MessageBox.Show(Config.Resources.Resource.NameInvalidPleaseRename);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 更改群组名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModifyButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Renames the selected node; the button is disabled for nodes without a parent.
            var item = GroupsTreeView.SelectedItem as SeniorAddNode;
            if (item != null)
            {
                _addGroupsViewModel.Name = item.NodeName;
                var dlgChangeName = new AddOrChangeGroupName(_addGroupsViewModel, false) { Owner = Application.Current.MainWindow };
                dlgChangeName.ShowDialog();
                // An unchanged name means Cancel or no edit, so nothing is checked or saved.
                // During a rename the item is among its parent's children but still has its old
                // name, so it does not count as its own duplicate.
                if (_addGroupsViewModel.Name != item.NodeName && CheckGroupNameIsValid(item))
                {
                    _addGroupsViewModel.Path = "";
                    // The path is computed before the node is renamed, so it still holds the old
                    // name that the model lookup expects.
                    var path = _addGroupsViewModel.FindGroupPath(item);
                    if (_alarmGroup != null)
                    {
                        var group = FindAlarmGroup(path);
                        if (group != null)
                        {
                            // Model group and tree node are renamed together, then saved through
                            // the matching applet.
                            group.Name = _addGroupsViewModel.Name;
                            item.NodeName = _addGroupsViewModel.Name;
                            var server = ScadaServer.GetInstance();
                            var project = server.Project;
                            var alarmApplet = project.ServerApplets["Alarm"] as AlarmApplet;
                            if (alarmApplet != null) alarmApplet.OnSave();
                        }
                    }

                    if (_operationGroup != null)
                    {
                        var group = FindOperationGroup(path);
                        if (group != null)
                        {
                            group.Name = _addGroupsViewModel.Name;
                            item.NodeName = _addGroupsViewModel.Name;
                            var server = ScadaServer.GetInstance();
                            var project = server.Project;
                            var operationApplet = project.ServerApplets["Operation"] as OperationApplet;
                            if (operationApplet != null) operationApplet.OnSave();
                        }
                    }



                }
            }
        }
        /// <summary>
        /// 根据路径 找到该对象 从根组开始
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private OperationGroup FindOperationGroup(string path)
        {
            // The path is dot-separated and its first segment stands for the root group itself, so
            // the walk starts at index 1. Example: "Root.A.B" splits into three parts; the loop
            // takes ChildOperationGroups["A"], then that group's child "B". A single segment
            // returns the root.
            string[] allName = path.Split(new[] { '.' });
            if (allName.Length == 1)
            {
                return _operationGroup;
            }
            else
            {
                var item = _operationGroup;
                for (int i = 1; i < allName.Length; i++)
                {
                    item = item.ChildOperationGroups[allName[i]];
                }
                return item;
            }

        }
        /// <summary>
        /// 根据路径 找到该对象 从根组开始
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private AlarmGroup FindAlarmGroup(string path)
        {
            // Same walk as FindOperationGroup, over ChildGroups.
            string[] allName = path.Split(new[] { '.' });
            if (allName.Length == 1)
            {
                return _alarmGroup;
            }
            else
            {
                var item = _alarmGroup;
                for (int i = 1; i < allName.Length; i++)
                {
                    item = item.ChildGroups[allName[i]];
                }
                return item;
            }

        }

        private void GroupsTreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var node = e.NewValue as SeniorAddNode;
            if (node != null)
            {
                // The root node has no ParentNode, so it can be selected but not renamed.
                ModifyButton.IsEnabled = node.ParentNode != null;
            }
        }

        private void GroupsTreeView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Passes the double-clicked selection to the SeniorAddViewModel refresh method for the
            // current mode and closes the window.
            var item = GroupsTreeView.SelectedItem as SeniorAddNode;
            if (item != null && _alarmGroup != null)
            {
                _seniorAddViewModel.RefreshAlarmGroupSelecetd(item);
                Close();
            }
            if (item != null && _operationGroup != null)
            {
                _seniorAddViewModel.RefreshOperationVariableGroupSelecetd(item);
                Close();
            }
        }
    }
}
