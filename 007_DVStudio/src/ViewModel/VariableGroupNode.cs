/*
 * Presents one variable group of the real-time database model as a node in the project tree,
 * builds its context menu, and keeps its child nodes in step with the model. The constructor
 * recursively wraps every child group except struct variables, then subscribes to the group's
 * ItemAdded and ItemRemoved events so later model changes add or tear down child nodes. Menu
 * commands create, paste, delete, rename, import and export groups through the model and the
 * VariableGroupViewModel returned for the group. Changes are persisted by starting the applet's
 * OnSave on a worker thread. RemoveEvents detaches a whole subtree on deletion and, when
 * IsCloseProject is set, on disposal.
 */
using LantaDex.HMI.Core.Common;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DVStudio.Resources;
using LantaDex.RTDB.Config;
using LantaDex.RTDB.Config.Variable.View;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.RTDBCrossRef;
using System.Threading.Tasks;
using SCADA.RTDB.Model.Variable;
using SCADA.RTDB.Model.StructVariable;
using DIAView.Common.Project;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// A node is a root when constructed with isRootNode. Root and non-root nodes differ in menu,
    /// caption, path and editability, and only non-root groups are removed from the model by
    /// Delete.
    /// </summary>
    internal class VariableGroupNode : NodeBase, IDisposable
    {
        /// <summary>
        /// Set by the owner before Dispose; while it is false, Dispose leaves the event
        /// subscriptions in place.
        /// </summary>
        private bool _isCloseProject;

        public bool IsCloseProject
        {
            get
            {
                return _isCloseProject;
            }
            set
            {
                _isCloseProject = value;
            }
        }

        private VariableGroup _variableGroup;

        /// <summary>
        /// The setter ignores null and does not move the ItemAdded/ItemRemoved subscriptions, which
        /// stay on the group passed to the constructor.
        /// </summary>
        public VariableGroup VariableGroupModel
        {
            get { return _variableGroup; }
            set
            {
                if (value == null) return;
                _variableGroup = value;
                RaisePropertyChanged("VariableGroupModel");
            }
        }
        /// <summary>
        /// One-shot flag set by AddVariableGroup just before it adds to ChildGroups, and read and
        /// cleared by VariableGroupOnItemAdded. Only groups added through this node are therefore
        /// announced with OnNodeAdded and saved by the handler; Paste does not set it.
        /// </summary>
        private bool _isLocalAdd;
        /// <summary>
        /// Ignores items that are not groups, groups that already have a node (compared by
        /// reference) and struct variables, so a group reported twice still gets one node.
        /// </summary>
        private async void VariableGroupOnItemAdded(object sender, SCADA.RTDB.Model.ModelItemEventArgs itemEventArgs)
        {
            var addedItem = itemEventArgs.Item as VariableGroup;
            if (addedItem == null) return;
            if (Children.OfType<VariableGroupNode>().FirstOrDefault(n => n.VariableGroupModel == addedItem) != null) return;

            if (addedItem is StructVariable) return;
            var node = new VariableGroupNode(addedItem, this);
            Children.Add(node);
            // Clearing the flag before the await means a later add that comes from the model is
            // not treated as local.
            if (_isLocalAdd)
            {
                _isLocalAdd = false;
                base.OnNodeAdded(node);
                await Task.Run(() => Save());
            }
            // Expands this node for every accepted add, local or not.
            IsExpanded = true;
        }

        /// <summary>
        /// Finds the child node by model reference, not by name. DeleteAll unsubscribes that
        /// child's subtree before the base removal runs.
        /// </summary>
        private void VariableGroupOnItemRemoved(object sender, SCADA.RTDB.Model.ModelItemEventArgs e)
        {
            var item = e.Item as VariableGroup;
            if (item == null) return;
            var node = Children.OfType<VariableGroupNode>().FirstOrDefault(n => n.VariableGroupModel == item);
            if (node != null)
                node.DeleteAll();
        }

        /// <summary>
        /// With a null group the constructor returns early, leaving no menu, caption, path or
        /// children. A non-root node needs a non-null parent, because its NodePath is built from
        /// Parent.NodePath.
        /// </summary>
        public VariableGroupNode(VariableGroup variableGroup, ITreeNode parent, bool isRootNode = false)
        {
            _variableGroup = variableGroup;
            if (_variableGroup == null) return;
            // Removing the handlers first means the subscriptions at the end of the constructor
            // leave exactly one of each for this instance.
            _variableGroup.ItemAdded -= VariableGroupOnItemAdded;
            _variableGroup.ItemRemoved -= VariableGroupOnItemRemoved;
            Parent = parent;
            // Base menu order is new group, import, export, paste, separator, find, replace,
            // statistics; the Insert indices below depend on this order.
            ContextItems = new ObservableCollection<Control>
            {
                 new MenuItem
                 {
                    Header = Resource.TreeContextMenuNewVariableGroup,
                    Command = new DelegateCommand<object>((o) =>
                    {
                        AddVariableGroup();
                    }),

                    Icon = new Image
                    {
                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/add.png")),
                        Width = 16,
                        Height = 16
                    }
                 },
                 new MenuItem
                 {
                    Header = Resource.VariableGroupNodeImportGroup,
                    Command = new DelegateCommand<object>((o) =>
                    {
                        ImportVariable();
                    }),

                    Icon = new Image
                    {
                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Import.png")),
                        Width = 16,
                        Height = 16
                    }
                 },
                  new MenuItem
                 {
                    Header = Resource.VariableGroupNodeExportGroup,
                    Command = new DelegateCommand<object>((o) =>
                    {
                        ExportVaribale();
                    }),

                    Icon = new Image
                    {
                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Export.png")),
                        Width = 16,
                        Height = 16
                    }
                 },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuPaste,
                    Command = ApplicationCommands.Paste,
                    Icon = new Image
                    {
                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/RibbonMenu/pastebig.png")),
                        Width = 16,
                        Height = 16
                    }
                },
                // add separator
                new Separator(),
                // add find variable
                new MenuItem
                  {
                     Header = Resource.VariableGroupNodeContextMenuHeader1,
                     Command = new DelegateCommand<object>(o =>
                     {
                         SearchVariable();
                     }),
                     Icon = new Image
                     {
                         Source =
                             ImageHelper.GetBitmapImage(
                                 new Uri("pack://application:,,,/DVStudio;component/Images/RibbonMenu/Layout/Find.png")),
                         Width = 16,
                         Height = 16
                     }
                 },
                // add replace variable
                new MenuItem
                  {
                      Header = Resource.VariableGroupNodeContextMenuHeader2,
                      Command = new DelegateCommand<object>(o =>
                      {
                          ReplaceVariable();
                      }),
                      Icon = new Image
                      {
                          Source =
                              ImageHelper.GetBitmapImage(
                                  new Uri("pack://application:,,,/DVStudio;component/Images/RibbonMenu/replace.png")),
                          Width = 16,
                          Height = 16
                      }
                  },
                //add statistics variable
                new MenuItem
                  {
                      Header = Resource.VariableGroupNodeContextMenuHeader3,
                      Command = new DelegateCommand<object>(o =>
                      {
                          SumVariable();
                      }),
                      Icon = new Image
                      {
                          Source =
                              ImageHelper.GetBitmapImage(
                                  new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/sum.png")),
                          Width = 16,
                          Height = 16
                      }
                  },
            };
            ContextItemsVisibility = true;
            if (isRootNode)
            {
                // Only the root gets the parameter-settings item, appended after statistics. The
                // root's caption is a fixed resource, and its NodePath is just that caption.
                ContextItems.Add(new MenuItem
                {
                    Header = Resource.VariableParamSetting,
                    Command = new DelegateCommand<object>((o) =>
                    {
                        VariableParamSetting();
                    }),

                    Icon = new Image
                    {
                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/ProjectConfig.png")),
                        Width = 16,
                        Height = 16
                    }
                });

                _caption = Resource.VariableGroupNodeCaption;
                NodePath = Caption;
                Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/VariableGroup.png"));
            }
            else
            {
                // Copy, delete and rename go in at 3, 4 and 5, so they land before paste: new,
                // import, export, copy, delete, rename, paste, separator, find, replace,
                // statistics.
                ContextItems.Insert(3, new MenuItem
                 {
                     Header = Resource.TreeContextMenuCopy,
                     Command = ApplicationCommands.Copy,
                     Icon = new Image
                     {
                         Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/RibbonMenu/copybig.png")),
                         Width = 16,
                         Height = 16
                     }
                 });
                ContextItems.Insert(4, new MenuItem
                {
                    Header = Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image
                    {
                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Delete.png")),
                        Width = 16,
                        Height = 16
                    }
                });
                                ContextItems.Insert(5, new MenuItem
                                {
                                    Header = Resource.TreeContextMenuRename,
                                    Command = new DelegateCommand<object>((o) =>
                                    {
                                        Rename();
                                    }),

                                    Icon = new Image
                                    {
                                        Source = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/rename.png")),
                                        Width = 16,
                                        Height = 16
                                    }
                                });
                _caption = variableGroup.Name;
                // Path.Combine joins with the directory separator, e.g. parent path Root and group
                // A give Root\A on Windows.
                NodePath = Path.Combine(Parent.NodePath, Caption);
                Image = ImageHelper.GetBitmapImage(new Uri("pack://application:,,,/DVStudio;component/Images/TreeItem/Variable.png"));
                // Only non-root nodes allow in-place caption editing.
                IsEditable = true;
            }

            // Builds the subtree recursively, since each child's constructor does the same for its
            // own groups. Struct variables never get tree nodes, matching the check in the add
            // handler.
            foreach (var childGroup in variableGroup.ChildGroups)
            {
                if (childGroup is StructVariable) continue;
                if (Children.OfType<VariableGroupNode>().FirstOrDefault(n => n.VariableGroupModel == childGroup) == null)
                    Children.Add(new VariableGroupNode(childGroup, this));
            }
            // Subscribed last, after the initial children exist. The add handler's duplicate check
            // keeps a later event for an already wrapped group from creating a second node.
            _variableGroup.ItemAdded += VariableGroupOnItemAdded;
            _variableGroup.ItemRemoved += VariableGroupOnItemRemoved;
        }

        //变量参数设置
        private void VariableParamSetting()
        {
            // The dialog opens only when the group has an applet context with an applet; otherwise
            // the command does nothing.
            if (_variableGroup != null && _variableGroup.VariableAppletContext != null
            && _variableGroup.VariableAppletContext.VariableApplet != null)
            {
                var window = new LantaDex.RTDB.Config.Variable.View.VariableParamSetting(
                    new LantaDex.RTDB.Config.Variable.ViewModel.VariableParamSettingViewModel(_variableGroup.VariableAppletContext.VariableApplet)) as Window;
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
            }
        }
        public override void Paste()
        {
            // resetState is taken before pasting. It is true when the copied node is this node or
            // one of its ancestors: copying A and pasting into A's child B walks B, then A, and
            // ends the copy state after the paste.
            var resetState = CheckIfContain(this);
            var node = NodeBase.CopiedNode as VariableGroupNode;
            if (node != null)
            {
                // Only copied VariableGroupNodes are pasted, and any other copied node is ignored.
                // The new group is a clone of the copied model under a fresh default name, so the
                // copied name is not kept.
                var variable = node.VariableGroupModel.Clone();
                variable.Name = GenerateDefaultUniqueName();
                _variableGroup.ChildGroups.Add(variable);
            }
            if (resetState)
            {
                NodeBase.CopiedNode = null;
                CopyStateClass.Instance.VarCopyState = false;
            }
        }

        /// <summary>
        /// Walks the Parent chain from the given node up to the root, comparing by reference;
        /// returns false once it goes past the root.
        /// </summary>
        private bool CheckIfContain(ITreeNode parent)
        {
            if (parent == null) return false;
            if (parent == NodeBase.CopiedNode)
                return true;
            return CheckIfContain(parent.Parent);
        }

        public override void Copy()
        {
            // VarCopyState marks that a variable group is on the clipboard. Paste clears it only
            // when pasting into the copied node or one of its descendants.
            base.Copy();
            CopyStateClass.Instance.VarCopyState = true;
        }

        public override bool DeleteAll()
        {
            // Unsubscribing first means model events can no longer add or remove nodes under this
            // subtree during the base removal.
            RemoveEvents();
            return base.DeleteAll();
        }

        public override bool Delete()
        {
            try
            {
                using (new DIAView.Common.Log.PerformanceTrace("delete-variablegroup delete"))
                {
                    // The busy indicator opened here is closed in finally on every return path.
                    BusyIndicator.OpenBusyIndicator(true, DIAView.Common.Resources.Resource.ProjectDeleting, AnimationTypes.Ball);
                    // A root or detached group (no ParentGroup) is only taken out of the tree and
                    // reports false. Otherwise the base Delete must succeed before the model is
                    // changed.
                    if (_variableGroup == null || _variableGroup.ParentGroup == null)
                    {
                        if (Parent != null)
                        {
                            Parent.Children.Remove(this);
                        }
                        return false;
                    }
                    if (base.Delete())
                    {
                        // Closes the group's view model, then finds the group in its parent by
                        // name. If the name lookup finds nothing, the model is left as it is, but
                        // events are still removed and a save still runs.
                        VariableGroupViewModel.GetInstance(_variableGroup, false).Close();
                        var removeGroup = _variableGroup.ParentGroup[_variableGroup.Name];
                        if (removeGroup != null)
                        {
                            _variableGroup.ParentGroup.ChildGroups.Remove(removeGroup);
                        }
                        RemoveEvents();
                        Save();
                        return true;
                    }
                    return false;
                }
            }
            finally
            {
                BusyIndicator.EndCloseBusyIndicator();
            }
        }

        protected override bool IsValidName(string name)
        {
            // Rejects the name when InValidCondition fails, when the parent group's view model
            // already has a variable with that key, or when it clashes with a sibling group node's
            // caption. Each kind of clash shows its own warning.
            if (!InValidCondition(name))
                return false;
            var b = true;
            if (_variableGroup.ParentGroup != null)
            {
                b = !VariableGroupViewModel.GetInstance(_variableGroup.ParentGroup, false).VariableViewModels.ContainsKey(name);
            }

            if (!b)
            {
                MessageBox.Show(Resource.MessageBoxContent2, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            // For the node whose NodePath equals this node's, only an exact, case-sensitive
            // caption match rejects the name, so changing just the case of the own name passes.
            // Every other sibling is compared case-insensitively. With siblings Tank and Pump, and
            // Pump still showing its caption, renaming Pump to tank is rejected and renaming it to
            // PUMP is accepted. Appending an empty string turns a null NodePath into an empty one.
            var sortVariableNodeBase = Parent.Children.OfType<VariableGroupNode>().Cast<ITreeNode>().ToList();
            bool called = false;
            foreach (var iTreeNode in sortVariableNodeBase)
            {
                if (string.Compare(NodePath + "", iTreeNode.NodePath) == 0)
                {
                    if (string.Compare(name, iTreeNode.Caption) != 0)
                        continue;
                    called = true;
                    break;
                }
                if (string.Compare(name, iTreeNode.Caption, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    called = true;
                    break;
                }
            }
            if (called)
            {
                MessageBox.Show(Resource.MessageBoxContent12, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        protected override void AfterRename()
        {
            // Copies the edited Caption into the model name and saves; ReCaption is called only
            // when Save reports false. The cross-reference rename runs whatever the save result
            // was, and its return value is not checked.
            _variableGroup.Name = Caption;
            if (!Save())
            {
                ReCaption();
            }
            RefreshCrossRefListView();
            base.AfterRename();
        }

        /// <summary>
        /// Both overloads set _isLocalAdd before adding to ChildGroups, so the ItemAdded handler
        /// announces and saves the new node. The named overload applies no name validation.
        /// </summary>
        private void AddVariableGroup()
        {
            if (_variableGroup == null) return;
            var variableGroup = new VariableGroup(GenerateDefaultUniqueName());
            _isLocalAdd = true;
            _variableGroup.ChildGroups.Add(variableGroup);
        }

        public void AddVariableGroup(string name)
        {
            if (_variableGroup == null) return;
            var variableGroup = new VariableGroup(name);
            _isLocalAdd = true;
            _variableGroup.ChildGroups.Add(variableGroup);
        }

        /// <summary>
        /// Counts up from 0 and returns the base name plus the first suffix that matches no child
        /// group name case-insensitively and is not a key in the group's VariableViewModels in
        /// upper-cased form. With base name G and children G0 and g1, it returns G2. There is no
        /// zero padding, so G10 follows G9.
        /// </summary>
        private string GenerateDefaultUniqueName()
        {
            var barName = Resource.VariableGroupNodeBaseName;
            var count = 0;
            var vgvm = VariableGroupViewModel.GetInstance(_variableGroup, false);
            do
            {
                var temp = count.ToString();
                if (_variableGroup.ChildGroups.Find(g => g.Name.ToUpperInvariant() == (barName + temp).ToUpperInvariant()) == null)
                    if (!vgvm.VariableViewModels.ContainsKey((barName + temp).ToUpperInvariant()))
                        break;
                count += 1;
            } while (true);
            barName += count;
            return barName;
        }

        private void ExportVaribale()
        {
            // Import and export act on the VariableGroupViewModel returned for this group.
            if (_variableGroup == null) return;
            VariableGroupViewModel.GetInstance(_variableGroup, false).ExportGroupsToExcel();
        }

        private void ImportVariable()
        {
            if (_variableGroup == null) return;
            VariableGroupViewModel.GetInstance(_variableGroup, false).ImportGroupsFromExcel();
        }

        //搜索变量
        private void SearchVariable()
        {
            // The search, replace and statistics windows are created without reference to this
            // group. Each opens modally, centred on the main window.
            Window window = VariableRefView.CreateVisualObjectWindow();
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowDialog();
        }
        //替换变量
        private void ReplaceVariable()
        {
            Window window = VariableRefView.CreateReplaceObjectWindow();
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowDialog();
        }
        //统计变量
        private void SumVariable()
        {
            Window window = VariableRefView.CreateStatisticsObjectWindow();
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowDialog();
        }

        /// <summary>
        /// Starts OnSave on the thread pool without waiting. True therefore means the save was
        /// scheduled, or that there was no applet to save. An exception thrown inside OnSave stays
        /// in the returned task and does not reach this catch.
        /// </summary>
        private bool Save()
        {
            try
            {
                if (_variableGroup != null && _variableGroup.VariableAppletContext != null && _variableGroup.VariableAppletContext.VariableApplet != null)
                {
                    Task.Run(() => _variableGroup.VariableAppletContext.VariableApplet.OnSave());
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Only non-root groups are renamed in the cross-reference list. The method returns false
        /// for the root and when the rename throws (the exception is logged), and true when no
        /// cross-reference view exists. Names are dotted absolute paths: with parent AbsolutePath
        /// P, old caption A and new caption B, P.A is renamed to P.B.
        /// </summary>
        private bool RefreshCrossRefListView()
        {
            if (_variableGroup.ParentGroup != null)
            {
                var groupPath = Path.Combine(Parent.NodePath, Caption);
                var parentPath = _variableGroup.ParentGroup == null
                                   ? string.Empty
                                   : _variableGroup.ParentGroup.AbsolutePath + ".";
                var winViewmodel = Application.Current.MainWindow.DataContext as MainViewModel;
                if (winViewmodel.CrossRefListView != null)
                {
                    try
                    {
                        using (new DIAView.Common.Log.PerformanceTrace("变量组重命名:" + parentPath + OldCaption + "->" + parentPath + Caption))
                        {
                            winViewmodel.CrossRefListView.RenameVariableGroup(parentPath + OldCaption, parentPath + Caption);
                        }
                    }
                    catch (Exception exp)
                    {
                        CoreLogger.Error(exp);
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public override object CreateView()
        {
            // The view is bound to the view model obtained the same way as in import, export and
            // delete.
            return new VariableView(VariableGroupViewModel.GetInstance(_variableGroup, false));
        }

        #region IDisposable Members

        public override void Dispose()
        {
            // Nothing is unsubscribed unless IsCloseProject is true; otherwise the node stays
            // attached to the model's events.
            if (_isCloseProject)
            {
                RemoveEvents();
            }
        }

        private void RemoveEvents()
        {
            // Depth-first: the children unsubscribe before this node, so the whole subtree
            // detaches from the model.
            if (Children != null)
                foreach (var treeNode in Children)
                {
                    var child = treeNode as VariableGroupNode;
                    if (child != null)
                    {
                        child.RemoveEvents();
                    }
                }
            if (_variableGroup != null)
            {
                _variableGroup.ItemAdded -= VariableGroupOnItemAdded;
                _variableGroup.ItemRemoved -= VariableGroupOnItemRemoved;
            }
        }

        #endregion
    }
}
