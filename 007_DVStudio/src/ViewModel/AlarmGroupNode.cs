/*
 * Builds one tree node per alarm group and mirrors the group's ChildGroups recursively. Its
 * context menu adds, deletes and renames subgroups. Each edit changes the AlarmGroup model first,
 * then the tree, and then persists through the alarm applet's OnSave via Save. The absolute paths
 * of a node's child groups are tracked in that node's AlarmGroupNameReplaceImplement:
 * AddAlarmGroup registers a new child's path on the current node, while Delete and AfterRename
 * update the entry held by the parent node. Name checks look at the parent group's
 * AlarmGroupViewModel as well as at sibling nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Alarm;
using LantaDex.RTDB.Config.Alarm.View;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using DVStudio.Resources;
using DVStudio.WindowSearchAndReplace.Implement.Window;
using DVStudio.WindowSearchAndReplace.Implement.Window.Replace;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using Path = System.IO.Path;
using System.IO;

namespace DVStudio.ViewModel
{
    public class AlarmGroupNode : NodeBase
    {
        /// <summary>
        /// Model group shown by this node; the AlarmGroup setter ignores null.
        /// </summary>
        private AlarmGroup _alarmGroup;

        /// <summary>
        /// Tracks the absolute paths of this node's child groups; each node creates its own in the
        /// constructor.
        /// </summary>
        public AlarmGroupNameReplaceImplement AlarmGroupNameReplaceImplement { get; set; }

        /// <summary>
        /// isRootNode only decides the menu entries, editability and NodePath; the caption is
        /// chosen separately, by whether the model group has a ParentGroup.
        /// </summary>
        public AlarmGroupNode(AlarmGroup alarmGroup, ITreeNode parent, bool isRootNode = false)
        {
            _alarmGroup = alarmGroup;
            Parent = parent;

            AlarmGroupNameReplaceImplement = new AlarmGroupNameReplaceImplement();

            ContextItems = new ObservableCollection<Control>();
            // A group with no ParentGroup is the applet's root and shows a fixed resource caption
            // instead of its name.
            if (_alarmGroup.ParentGroup == null)
                _caption = Resource.AlarmGroupNodeCaption;
            else
                _caption = alarmGroup.Name;
            Image = BitmapToBitmapImage(Resource.AlarmGroup);
            // Every node, the root included, gets the entry that creates a subgroup through
            // AddAlarmGroup.
            ContextItems.Add(new MenuItem
            {
                Header = Resource.TreeContextMenuNewAlarm,
                Command = new DelegateCommand<object>(o => AddAlarmGroup()),
                Icon = new Image
                {
                    Source = BitmapToBitmapImage(Resource.add),
                    Height = 16,
                    Width =  16
                }
            });
            ContextItemsVisibility = true;
            if (isRootNode)
                NodePath = Caption;
            else
            {
                // Non-root nodes can be renamed in place and also get Delete and Rename entries.
                IsEditable = true;
                // Uses the routed ApplicationCommands.Delete rather than a DelegateCommand, so it
                // runs only where a command binding handles it.
                ContextItems.Add(new MenuItem
                {
                    Header = Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(Resource.Delete),
                        Width = 16,
                        Height = 16
                    }
                });
                ContextItems.Add(new MenuItem
                {
                    Header = Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(o => Rename()),
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(Resource.rename),
                        Width = 16,
                        Height = 16
                    }
                });

                // A child's path is the parent's path joined with this caption, e.g. parent path
                // Root and caption G1 give Root\G1.
                NodePath = Path.Combine(parent.NodePath, Caption);
            }

            // Children are built with isRootNode false, so every descendant gets the delete and
            // rename entries.
            foreach (AlarmGroup childAlarmGroup in alarmGroup.ChildGroups)
            {
                Children.Add(new AlarmGroupNode(childAlarmGroup, this));
            }
        }

        #region Rename

        /// <summary>
        /// Checks run in this order: the base rule, then a clash with an alarm name in the parent
        /// group, then a clash with a sibling caption. The first failing check shows a message box
        /// and returns false.
        /// </summary>
        protected override bool IsValidName(string name)
        {
            if (InValidCondition(name) == false)
                return false;

            #region 外层group中组态名称的验证

            bool uniqueResult = true;

            // The root group has no parent, so it skips the alarm-name check.
            if (_alarmGroup.ParentGroup != null)
            {
                AlarmGroupViewModel viewModel = AlarmGroupViewModel.GetInstance(_alarmGroup.ParentGroup);

                // The new name must not be a key in the parent group's AlarmViewModels;
                // ContainsKey receives the name exactly as typed.
                uniqueResult = !viewModel.AlarmViewModels.ContainsKey(name);
            }

            if (!uniqueResult)
            {
                MessageBox.Show(Resource.MessageBoxContent2, Resource.MessageBoxHeader, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return false;
            }

            #endregion

            #region 名称的验证

            //在同一级路径下不允许出现同名Node
            List<ITreeNode> sameLevelNodes = Parent.Children.OfType<AlarmGroupNode>().Cast<ITreeNode>().ToList();
            bool isExist = false;
            foreach (ITreeNode tn in sameLevelNodes)
            {
                // Only AlarmGroupNode siblings are checked. The entry with this node's own
                // NodePath is compared case-sensitively and all others ignoring case. With
                // siblings G1 and G2, renaming G1 to g1 passes, g2 fails, and G1 left unchanged
                // also fails.
                if (String.Compare(NodePath, tn.NodePath) == 0)
                {
                    if (String.Compare(name, tn.Caption) == 0)
                    {
                        isExist = true;
                        break;
                    }
                }
                else if (String.Compare(name, tn.Caption, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    isExist = true;
                    break;
                }
            }


            if (isExist)
            {
                MessageBox.Show(Resource.MessageBoxContent12, Resource.MessageBoxHeader, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return false;
            }

            #endregion

            return true;
        }

        #endregion Rename

        #region Properties

        public AlarmGroup AlarmGroup
        {
            get { return _alarmGroup; }
            set
            {
                // Null assignments are ignored and raise no notification.
                if (value != null)
                {
                    _alarmGroup = value;
                    RaisePropertyChanged("AlarmGroup");
                }
            }
        }

        #endregion Properties

        #region Method

        public override bool Delete()
        {
            // The applet's root group is never deleted.
            if (_alarmGroup.ParentGroup == null) //过滤AlarmAppletContext.RootNode
                return false;
            // The model and tree change only after base.Delete() succeeds; otherwise false is
            // returned and nothing is removed.
            if (base.Delete())
            {
                AlarmGroup parentGroup = (AlarmGroup) _alarmGroup.ParentGroup;
                if (parentGroup != null)
                {
                    // Closes this group's view model and drops its path from the parent node's
                    // tracker before the group is removed from the parent's ChildGroups by name.
                    AlarmGroupViewModel.GetInstance(_alarmGroup).Close();
                    (Parent as AlarmGroupNode)?.AlarmGroupNameReplaceImplement?.Remove(_alarmGroup.AbsolutePath);
                    parentGroup.ChildGroups.Remove(parentGroup[_alarmGroup.Name]);
                }

                if (Parent != null)
                    Parent.Children.Remove(this);

                // The Save result is not checked; true is returned once the model and tree have
                // changed.
                Save();
                return true;
            }

            return false;
        }

        protected override void AfterRename()
        {
            // The old path is read before Name changes, because the same property read after the
            // change gives the new path.
            var oldPath = _alarmGroup.AbsolutePath;
            _alarmGroup.Name = Caption;
            // If saving fails, ReCaption is called and no path replacement happens;
            // base.AfterRename runs in both cases.
            if (!Save())
                ReCaption();
            else
            {
                var newPath = _alarmGroup.AbsolutePath;
                (Parent as AlarmGroupNode)?.AlarmGroupNameReplaceImplement?.SearchAndReplace(oldPath, newPath);
            }
            base.AfterRename();
        }

        /// <summary>
        /// Tries the resource base name with the suffix 0, 1, 2 and so on. It returns the first
        /// name that matches no child group name (ignoring case) and no key in this group's
        /// AlarmViewModels (upper-cased). For example, with children B0 and b1 the result is B2.
        /// </summary>
        private string GenerateDefaultUniqueName()
        {
            string baseName = Resource.AlarmGroupBaseName;
            int c = 0;

            var alarmGroupViewModel = AlarmGroupViewModel.GetInstance(_alarmGroup);
            while (true)
            {
                string searchName = baseName + c.ToString();
                if (_alarmGroup.ChildGroups.Find(
                    g => { return g.Name.ToUpperInvariant() == searchName.ToUpperInvariant(); }) == null
                    && !alarmGroupViewModel.AlarmViewModels.ContainsKey(searchName.ToUpperInvariant()))
                    break;
                c++;
            }

            baseName += c.ToString();

            return baseName;
        }

        private void AddAlarmGroup()
        {
            // The default name is made unique before the group is added, so it cannot clash with
            // the existing children.
            AlarmGroup alarmGroup = new AlarmGroup(GenerateDefaultUniqueName());
            _alarmGroup.ChildGroups.Add(alarmGroup);
            AlarmGroupNode node = new AlarmGroupNode(alarmGroup, this);
            Children.Add(node);

            OnNodeAdded(node);

            // Expanding shows the new child. The child's path is registered on this node, which is
            // where the child's later Delete and AfterRename reach it through Parent.
            IsExpanded = true;
            //影响uri
            AlarmGroupNameReplaceImplement.Add(alarmGroup.AbsolutePath);

            Save();
        }

        /// <summary>
        /// Returns true only when the group, its AlarmAppletContext and its AlarmApplet are all set
        /// and OnSave completes. Any exception is swallowed and reported as false.
        /// </summary>
        private bool Save()
        {
            try
            {
                if (_alarmGroup != null && _alarmGroup.AlarmAppletContext != null &&
                    _alarmGroup.AlarmAppletContext.AlarmApplet != null)
                {
                    _alarmGroup.AlarmAppletContext.AlarmApplet.OnSave();
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion Method

        /// <summary>
        /// The view is built on the same per-group AlarmGroupViewModel.GetInstance lookup that
        /// IsValidName and Delete use.
        /// </summary>
        public override object CreateView()
        {
            return new AlarmView(AlarmGroupViewModel.GetInstance(AlarmGroup));
        }
    }
}
