/*
 * A dialog for picking a history variable from a two-pane tree. The constructor fills the left
 * tree (tree1) with up to three category nodes. Which ones appear depends on substrings in the
 * variable paths passed in, and the history-group node gets one child per group. Selecting a node
 * in tree1 swaps what tree2 shows. Submitting, by button or by double-clicking tree2, copies the
 * chosen entry into FieldsName, ExtensionFieldsName and GroupName and sets DialogResult. Category
 * nodes are recognised by comparing header text with GetResource, so the header keys and the
 * compared keys must resolve to the same string.
 */
using LantaDex.IOC.BB.Resources;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static LantaDex.ReportComponent.DiaViewMainControl;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>
    /// 历史数据(通过数据库方式)查看器
    /// </summary>
    public partial class HistoryDataFromDbWindow : Window
    {
        private readonly DiaViewMainControl _control;
        /// <summary>
        /// Filled once in the constructor. It builds the group child nodes and is searched again by
        /// header text when one of those nodes is selected.
        /// </summary>
        private readonly List<HistoryVariableGroupEntity> _entirys;
        /// <summary>
        /// Loaded from the control the first time the VarRecord category is selected, then reused
        /// on later selections.
        /// </summary>
        private ObservableCollection<HistoryVariableEntity> _nrecords;
        private List<string> _variblePaths;
        /// <summary>
        /// Old-style records shown under the first category; the node is added only when this is
        /// not null.
        /// </summary>
        private ObservableCollection<HistoryVariableEntity> _orecords;
        /// <summary>
        /// The filed entry, is going to set as FieldsName property when user selected a variable
        /// </summary>
        public string FieldsName;
        /// <summary>
        /// Represents extension of filed's name
        /// </summary>
        public string ExtensionFieldsName;
        /// <summary>
        /// Represents the named group
        /// </summary>
        public string GroupName;

        private string _groupName = string.Empty;

        /// <summary>
        /// Takes the second dot-separated segment only when there are at least three, so
        /// "HistRecord.G1.T1" gives "G1". A shorter path leaves _groupName empty, which means no
        /// group filter.
        /// </summary>
        private void InitGroupName(string fullname)
        {
            var paths = fullname.Split('.');
            if (paths.Length >= 3)
            {
                _groupName = paths[1];
            }
        }
        /// <inheritdoc />
        public HistoryDataFromDbWindow(DiaViewMainControl control, List<string> variablePaths)
        {
            this.InitializeComponent();
            this._control = control;
            this._variblePaths = variablePaths;

            bool isOHostVarRecordShow = true;
            bool isHostVarRecordShow = true;
            bool isHostGroupRecordShow = true;

            // An empty path list leaves all three flags true, so every category is offered.
            if (this._variblePaths.Count > 0)
            {
                if (!this._variblePaths.Exists(w => w.Contains("Var.")))
                    isOHostVarRecordShow = false;

                if (!this._variblePaths.Exists(w => w.Contains("VarRecord.")))
                    isHostVarRecordShow = false;

                if (!this._variblePaths.Exists(w => w.Contains("HistRecord")))
                    isHostGroupRecordShow = false;
                else
                    InitGroupName(_variblePaths[0]);
            }

            this._orecords = control.GetHistoryDataVars();
            TreeViewItem item = new TreeViewItem();
            // The header is a resource reference, so it follows the current resource dictionary.
            // Later selection handling compares it with the string GetResource returns for the
            // same key.
            item.SetResourceReference(TreeViewItem.HeaderProperty, "IOC_BB_HistoryVariableRecord1");
            if (this._orecords != null & isOHostVarRecordShow)
            {
                this.tree1.Items.Add(item);
            }

            item = new TreeViewItem();
            item.SetResourceReference(TreeViewItem.HeaderProperty, "IOC_BB_HistoryVariableRecord");
            if (isHostVarRecordShow)
            {
                this.tree1.Items.Add(item);
            }

            // From here on, item is the group category node. The ForEach below adds group children
            // to it even when the node itself is not added to tree1.
            item = new TreeViewItem();
            item.SetResourceReference(TreeViewItem.HeaderProperty, "IOC_BB_HistoryVariableGroupRecord");
            if (isHostGroupRecordShow)
            {
                this.tree1.Items.Add(item);
            }

            this._entirys = control.GetHistoryVariableGroups();
            this._entirys.ForEach(w =>
            {
                // An empty _groupName keeps every group; otherwise only the exact group name is
                // kept.
                if (_groupName == string.Empty || w.GroupName == _groupName)
                {
                    TreeViewItem item2 = new TreeViewItem();
                    item2.Header = w.GroupName;
                    item.Items.Add(item2);
                }
            });
        }
        #region 事件响应
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            // Nothing is written and the dialog stays open until an entry in tree2 is selected.
            if (this.tree2.SelectedItem == null)
                return;
            var historyEntity = this.tree2.SelectedItem as HistoryVariableEntity;
            var si = this.tree1.SelectedItem as TreeViewItem;
            // Old-style records report only their column name, with no group or extension.
            if (si != null && si.Header.ToString() == GetResource("IOC_BB_HistoryVariableRecord1"))
            {
                this.FieldsName = historyEntity.ColumnName;
                this.ExtensionFieldsName = "";
                this.GroupName = "";
            }
            else if (si != null && si.Header.ToString() == GetResource("IOC_BB_HistoryVariableRecord"))
            {
                // The history name gets a prefix, so "T1" becomes "VarRecord.T1".
                this.FieldsName = "VarRecord." + historyEntity.HistoryName;
                this.ExtensionFieldsName = "";
                this.GroupName = "";
            }
            else
            {
                // Any other tree1 node is treated as a group child: its header becomes GroupName
                // and the entry's HistoryName becomes the extension.
                this.FieldsName = historyEntity.ColumnName;
                this.GroupName = si.Header.ToString();
                this.ExtensionFieldsName = historyEntity.HistoryName;
            }

            // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
            this.DialogResult = true;
        }

        void OnCancel(object sender, RoutedEventArgs e) => this.Close();

        #endregion
        private void tree1_SelectedItemChanged_1(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var itm = (TreeViewItem)tree1.SelectedItem;
            if (itm.Header.ToString() == GetResource("IOC_BB_HistoryVariableRecord"))
            {
                if (this._nrecords == null)
                {
                    this._nrecords = this._control.GetNewHistoryDataVars();
                }
                if (_variblePaths.Count > 0)
                {
                    // The second segment of the first path, e.g. "T1" from "VarRecord.T1", gives a
                    // reference type code. Only records whose own code equals it stay visible.
                    var paths = _variblePaths[0].Split('.');
                    var sh = _control.GetHistorySelectedVariables(paths[1]);
                    foreach (var item in this._nrecords)
                    {
                        var ii = _control.GetHistorySelectedVariables(item.HistoryName);
                        if (ii != sh)
                        {
                            item.IsVisiable = false;
                        }
                        else
                        {
                            item.IsVisiable = true;
                        }
                    }
                }
                this.tree2.ItemsSource = _nrecords;
            }
            else if (itm.Header.ToString() == GetResource("IOC_BB_HistoryVariableRecord1"))
            {
                this.tree2.ItemsSource = this._orecords;
            }
            else if (itm.Header.ToString() == GetResource("IOC_BB_HistoryVariableGroupRecord"))
            {
                // The group category itself lists nothing; entries come from its group children.
                this.tree2.ItemsSource = null;
            }
            else
            {
                // Group children carry only the group name as header, so the entity is looked up
                // by that text.
                var e1 = this._entirys.Find(w => w.GroupName == itm.Header.ToString());
                if (e1 != null)
                {
                    this.tree2.ItemsSource = e1.HistoryVariableList;
                }
            }
        }

        private void tree2_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            // OnSubmit does not read its arguments, so nulls are passed.
            this.OnSubmit(null, null);
        }
        /// <summary>
        /// Application resources take precedence, and Resource.ResourceManager is the fallback. The
        /// same lookup is used for every header comparison above.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            return Resource.ResourceManager.GetString(keyName);
        }
    }
}
