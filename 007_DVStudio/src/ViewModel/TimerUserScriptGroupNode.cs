/*
 * Mirrors timer-type user script groups as tree nodes, and the constructor recursively builds a
 * node for every timer child group. A node's new-group command only adds a group to the model. The
 * node subscribed to that group's ItemAdded event then builds the child node, saves the applet and
 * expands. Deleting and renaming change the model group and save through the group's applet
 * context, and Dispose clears subscriptions only during a project close.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using DIAView.Common.Project;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.UserScripts.View;
using LantaDex.RTDB.Config.UserScripts.ViewModel;
using SCADA.RTDB.Model.UserScript;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class TimerUserScriptGroupNode : NodeBase, IDisposable
    {
        /// <summary>
        /// May be null when construction got null, and Dispose sets it to null during a project
        /// close; AddTimerScriptGroup, Delete and Save check for that.
        /// </summary>
        private UserScriptGroup _userScriptGroup;
        /// <summary>
        /// True from a menu-driven add until the handler next accepts a group. The handler clears
        /// it after announcing that node through OnNodeAdded.
        /// </summary>
        private bool _isLocalAdd;

        public UserScriptGroup UserScriptGroup
        {
            get { return _userScriptGroup; }
            set
            {
                if (value != null)
                {
                    _userScriptGroup = value;
                    RaisePropertyChanged("UserScriptGroup");
                }
            }
        }

        /// <summary>
        /// Read by Dispose and copied to every child node; the handler and group are released only
        /// when this is true.
        /// </summary>
        public bool IsCloseProject
        {
            get;
            set;
        }

        private void ScriptGroupOnItemAdded(object sender, SCADA.RTDB.Model.ModelItemEventArgs itemEventArgs)
        {
            var userScriptGroup = itemEventArgs.Item as UserScriptGroup;
            // Only timer groups are wrapped, and anything else added to the group is left without
            // a node.
            if ((userScriptGroup == null) || (userScriptGroup.GroupType != UserScriptGroupType.Timer))
            {
                return;
            }
            var node = new TimerUserScriptGroupNode(userScriptGroup, this);
            Children.Add(node);
            if (_isLocalAdd)
            {
                _isLocalAdd = false;
                OnNodeAdded(node);
            }
            // Every accepted add triggers a save, for local and outside additions alike.
            Save();

            IsExpanded = true;
        }

        /// <summary>
        /// isRootNode selects a resource caption and icon, with only the new-group command. A child
        /// node uses its group name, can be edited, and also offers delete and rename.
        /// </summary>
        public TimerUserScriptGroupNode(UserScriptGroup userScriptGroup, ITreeNode parent, bool isRootNode=false)
        {
            _userScriptGroup = userScriptGroup;
            // A null group ends construction early, so the node has no parent, path or menu.
            if (_userScriptGroup == null)
            {
                return;
            }
            // Unsubscribing first prevents a second subscription of this handler.
            _userScriptGroup.ItemAdded -= ScriptGroupOnItemAdded;
            _userScriptGroup.ItemAdded += ScriptGroupOnItemAdded;
            Parent = parent;

            ContextItemsVisibility = true;
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.TreeContextMenuNewTimerScriptGroup,
                    Command = new DelegateCommand<object>(o => AddTimerScriptGroup()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.add), Width = 16, Height = 16 }
                }
            };
            if (isRootNode)
            {
                _caption = Resource.TimerUserScriptGroupNodeCaption;
                Image = BitmapToBitmapImage(Resource.TimerScript);
            }
            else
            {
                ContextItems.Add(new MenuItem
                {
                    Header = Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Delete), Width = 16, Height = 16 }
                });
                ContextItems.Add(new MenuItem
                {
                    Header = Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(o => { Rename(); }),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.rename), Width = 16, Height = 16 }
                });
                _caption = _userScriptGroup.Name;
                Image = BitmapToBitmapImage(Resource.Variable);
                IsEditable = true;
            }
            // For example, parent path "Scripts" and caption "Timer1" combine to "Scripts\Timer1".
            NodePath = Path.Combine(parent.NodePath, Caption);

            if (_userScriptGroup.ChildUserScriptGroups != null)
            {
                // Children of other types are skipped, and each timer child recurses through this
                // constructor.
                foreach (var childGroupScriptGroup in _userScriptGroup.GetChildGroupsByType(UserScriptGroupType.Timer))
                {
                    Children.Add(new TimerUserScriptGroupNode(childGroupScriptGroup, this));
                }
            }
        }

        public override object CreateView()
        {
            return new TimerUserScriptView(TimerUserScriptGroupViewModel.GetInstance(_userScriptGroup));
        }

        private void AddTimerScriptGroup()
        {
            if (_userScriptGroup == null)
            {
                return;
            }
            // When the count check fails, a message with the maximum group count is shown and the
            // method returns.
            if (!_userScriptGroup.CheckAllGroupsCount(UserScriptGroupType.Timer))
            {
                MessageBox.Show(string.Format(Resource.ExceedMaxUserScriptGroupCount,
                    UserScriptGroup.MaxUserScriptGroupsCount), Resource.MessageBoxHeader,
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            var groupScriptGroup = new UserScriptGroup(GenerateDefaultUniqueName(), _userScriptGroup, UserScriptGroupType.Timer);
            // The flag is set ahead of the add so the handler can tell this addition from others.
            _isLocalAdd = true;
            _userScriptGroup.ChildUserScriptGroups.Add(groupScriptGroup);
        }

        private string GenerateDefaultUniqueName()
        {
            var defaultBaseName = Resource.TimerScriptGroupNodeBaseName;

            return _userScriptGroup.GenerateChildGroupDefaultUniqueName(defaultBaseName);
        }

        /// <summary>
        /// Groups without a ParentGroup cannot be deleted. Otherwise, if base.Delete allows it, the
        /// editor view model is closed, the group is removed from its parent by name, the applet is
        /// saved and the node is disposed.
        /// </summary>
        public override bool Delete()
        {
            if ((_userScriptGroup == null) || (_userScriptGroup.ParentGroup == null))
            {
                return false;
            }
            if (base.Delete())
            {
                var userScriptGroupViewModel = TimerUserScriptGroupViewModel.GetInstance(_userScriptGroup);
                userScriptGroupViewModel.Close();
                _userScriptGroup.ParentGroup.ChildUserScriptGroups.Remove(
                    _userScriptGroup.ParentGroup[_userScriptGroup.Name]);
                Save();
                // With IsCloseProject false this disposal only reaches the children; the
                // subscription and the group stay.
                Dispose();
                return true;
            }
            return false;
        }

        protected override void AfterRename()
        {
            // The new caption goes into the model first, and ReCaption runs when the save fails.
            _userScriptGroup.Name = Caption;
            if (!Save())
            {
                ReCaption();
            }
            base.AfterRename();
        }

        protected override bool IsValidName(string name)
        {
            // InValidCondition runs first and shows no message here; a failure of the group's
            // IsValidName shows a fixed message.
            if (!InValidCondition(name))
            {
                return false;
            }
            if (!_userScriptGroup.IsValidName(name))
            {
                MessageBox.Show(Resource.MessageBoxContent12, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        private bool Save()
        {
            try
            {
                // With no context or applet nothing is saved and the result is still true; only an
                // exception from OnSave yields false.
                if (_userScriptGroup != null && _userScriptGroup.UserScriptAppletContext != null && 
                    _userScriptGroup.UserScriptAppletContext.UserScriptApplet != null)
                {
                    _userScriptGroup.UserScriptAppletContext.UserScriptApplet.OnSave();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override void Dispose()
        {
            if (Children != null)
            {
                // Each child inherits IsCloseProject before its Dispose, so the flag decides
                // cleanup for the whole subtree.
                foreach (var childNode in Children)
                {
                    var tmpNode = childNode as TimerUserScriptGroupNode;
                    if (tmpNode != null)
                    {
                        tmpNode.IsCloseProject = IsCloseProject;
                        tmpNode.Dispose();
                    }
                }
            }
            //only clean when closing project.
            if (IsCloseProject && (_userScriptGroup != null))
            {
                _userScriptGroup.ItemAdded -= ScriptGroupOnItemAdded;
                _userScriptGroup = null;
            }
        }
    }
}
