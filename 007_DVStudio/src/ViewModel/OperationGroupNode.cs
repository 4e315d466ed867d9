/*
 * Presents an operation group and its nested groups as a node of the studio's project tree. It
 * builds one child node per sub-group, recursively, and keeps the tree in step with the model
 * through the group's ItemAdded event. Adding a group from the context menu, or pasting one, only
 * changes the model; the event handler then creates the matching node, expands this node and saves
 * the project. Rename, delete and paste all end in Save, which asks the applet behind the group's
 * context to write the project. Dispose detaches the event handler from this node and every
 * descendant node, and Delete calls it once the group has left its parent.
 */
using LantaDex.RTDB.Config.Operation.View;
using LantaDex.RTDB.Config.Operation.ViewModel;
using DIAView.Common.Project;
using DiaView.MainFrame.Interface;
using DVStudio.Resources;
using Delta.Windows.ControlCommon;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using SCADA.RTDB.Model.Operation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;

namespace DVStudio.ViewModel
{
    public class OperationGroupNode : NodeBase, IDisposable
    {
        #region field

        /// <summary>
        /// Backing model group. The constructor needs a non-null group, since it reads the group's
        /// name and children right after assigning it.
        /// </summary>
        private OperationGroup _operationGroup;

        public OperationGroup OperationGroup
        {
            get { return _operationGroup; }
            // Moves the ItemAdded subscription from the old group to the new one, so the node is
            // notified only by the group it shows. A null value is ignored and leaves the old
            // group and its subscription in place.
            set
            {
                if (value == null) return;

                if (_operationGroup != null)
                    _operationGroup.ItemAdded -= VariableGroupOnItemAdded;

                _operationGroup = value;
                _operationGroup.ItemAdded += VariableGroupOnItemAdded;
                _operationGroup = value;

                RaisePropertyChanged("OperationGroup");
            }
        }
        #endregion

        #region event

        /// <summary>
        /// Runs for every item the model group reports as added, but only OperationGroup items get
        /// a node; this covers menu adds, pastes and adds made elsewhere in the model. OnNodeAdded
        /// is raised only when AddOperationGroup set _isLocalAdd just before, and the flag is reset
        /// here. Every handled add ends with a project save.
        /// </summary>
        private void VariableGroupOnItemAdded(object sender, SCADA.RTDB.Model.ModelItemEventArgs itemEventArgs)
        {
            OperationGroup og = itemEventArgs.Item as OperationGroup;
            if (og == null) return;

            OperationGroupNode node = new OperationGroupNode(og, this);
            Children.Add(node);

            if (_isLocalAdd)
            {
                _isLocalAdd = false;
                OnNodeAdded(node);
            }
            IsExpanded = true;
            Save();
        }
        #endregion

        #region private method
        /// <summary>
        /// Set by AddOperationGroup right before it adds to the model and cleared by the ItemAdded
        /// handler. It marks the next reported OperationGroup add as coming from this node's menu.
        /// </summary>
        private bool _isLocalAdd = false;

        /// <summary>
        /// 保存工程到工程文件中
        /// </summary>
        private bool Save()
        {
            // Returns true only when the group, its applet context and the applet all exist and
            // OnSave finishes. Any exception from saving is swallowed and reported as false, which
            // AfterRename checks.
            try
            {
                if (OperationGroup != null && OperationGroup.OperationAppletContext != null && OperationGroup.OperationAppletContext.OperationApplet != null)
                {
                    OperationGroup.OperationAppletContext.OperationApplet.OnSave();
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 增加操作组
        /// </summary>
        private void AddOperationGroup()
        {
            // The new group gets a name that no sibling group and no variable of this group uses.
            // Its node is created later by the ItemAdded handler, not here.
            if (OperationGroup == null) return;

            OperationGroup g = new OperationGroup
            {
                Name = GenerateDefaultUniqueName(),
            };

            _isLocalAdd = true;
            OperationGroup.ChildOperationGroups.Add(g);
        }

        /// <summary>
        /// 生成默认的组名字
        /// </summary>
        private string GenerateDefaultUniqueName()
        {
            // Tries the base name followed by 0, 1, 2 and so on, and stops at the first candidate
            // that neither matches a child group's name ignoring case nor is an upper-case key of
            // this group's variable view model. With base name B, children B0 and b1 and no
            // variables, B0 and B1 are taken and the result is B2.
            string baseName = Resource.OperationGroupNodeBaseName;
            int index = 0;
            OperationVariableGroupViewModel basevm = OperationVariableGroupViewModel.GetInstance(OperationGroup,false);
            while (OperationGroup.ChildOperationGroups.Find(g => g.Name.ToUpperInvariant() == (baseName + index).ToUpperInvariant()) != null 
                || basevm.OperationVariableViewModels.ContainsKey((baseName + index).ToUpperInvariant()))
                index++;
            baseName += index;
            return baseName;
        }

        #endregion

        #region constructor
        /// <summary>
        /// Builds the context menu, caption, path and icon, then a child node for each existing
        /// sub-group, which repeats down the whole subtree. A non-root node needs a non-null
        /// Parent, because its NodePath joins the parent's path with its caption.
        /// </summary>
        public OperationGroupNode(OperationGroup operationGroup, ITreeNode parent, bool isRootNode = false)
        {
            OperationGroup = operationGroup;
            Parent = parent;

            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.TreeContextMenuNewOperationGroup,
                    Command = new DelegateCommand<object>(o => AddOperationGroup()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.add), Width = 16, Height = 16 },
                },
                new MenuItem
                {
                    Header = Resource.TreeContextMenuPaste,
                    Command = ApplicationCommands.Paste,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.pastebig), Width = 16, Height = 16 }
                }
            };
            ContextItemsVisibility = true;

            // The root node shows a fixed caption and offers only New group and Paste, so it
            // cannot be copied, deleted or renamed from its menu.
            if (isRootNode)
            {
                _caption = Resource.OperationGroupNodeCaption;
                NodePath = Caption;
                Image = BitmapToBitmapImage(Resource.Variable);
            }
            else
            {
                // Each insert indexes the list as it has grown so far. Copy at 1 gives New, Copy,
                // Paste; Delete at 3 and Rename at 4 then give New, Copy, Paste, Delete, Rename.
                ContextItems.Insert(1, new MenuItem
                {
                    Header = Resource.TreeContextMenuCopy,
                    Command = ApplicationCommands.Copy,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.copybig), Width = 16, Height = 16 }
                });
                ContextItems.Insert(3, new MenuItem
                {
                    Header = Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Delete), Width = 16, Height = 16 }
                });
                ContextItems.Insert(4, new MenuItem
                {
                    Header = Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(o => this.Rename()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.rename), Width = 16, Height = 16 }
                });
                _caption = OperationGroup.Name;
                NodePath = Path.Combine(Parent.NodePath, Caption);
                Image = BitmapToBitmapImage(Resource.Variable);
                IsEditable = true;
            }
            foreach (OperationGroup child in OperationGroup.ChildOperationGroups)
            {
                Children.Add(new OperationGroupNode(child, this));
            }
        }
        #endregion
        #region override method

        protected override bool IsValidName(string name)
        {
            // A name passes only if the base check accepts it, no variable in the parent group's
            // view model uses it as a key, and no sibling group node already has it.
            if (!InValidCondition(name))
                return false;
            
            bool validName = true;

            if (OperationGroup.ParentGroup != null)
            {
                validName = !OperationVariableGroupViewModel.GetInstance(OperationGroup.ParentGroup, false).OperationVariableViewModels.ContainsKey(name);
            }

            if (!validName)
            {
                MessageBox.Show(Resource.MessageBoxContent2, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            // Siblings are compared ignoring case. For this node itself, found by an equal
            // NodePath, only an exact match with its current caption counts as taken, so changing
            // just the letter case of its own name is accepted.
            var itemList = Parent.Children.OfType<OperationGroupNode>().Cast<ITreeNode>().ToList();
            bool isSameNode = false;

            //先找同级节点是否有同名节点
            foreach (ITreeNode t in itemList)
            {
                if (string.Compare($"{NodePath}", t.NodePath) == 0)
                {
                    if (string.Compare(name, t.Caption) != 0)
                        continue;

                    //同级节点有相同的名字
                    isSameNode = true;
                    break;
                }
                if (!string.Equals(name, t.Caption, StringComparison.OrdinalIgnoreCase)) continue;

                isSameNode = true;
                break;
            }

            if (isSameNode)
            {
                MessageBox.Show(Resource.MessageBoxContent12, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }
        public override void Paste()
        {
            // Evaluated before the paste: true when this node or one of its ancestors is the
            // copied node.
            bool isUpdate = CheckIfContain(this);     //当前onde是否是源节点
            if (CopiedNode is OperationGroupNode copiedNode)
            {
                // The clone gets a fresh unique name rather than the source's. Adding it to the
                // model fires ItemAdded, which creates the node and saves; OnNodeAdded is not
                // raised because _isLocalAdd stays false.
                OperationGroup variableGroup = copiedNode.OperationGroup.Clone();
                variableGroup.Name = GenerateDefaultUniqueName();
                OperationGroup.ChildOperationGroups.Add(variableGroup);
            }
            // When pasting into the copied node or its subtree, the copy is cleared afterward, so
            // a further paste adds nothing until something is copied again.
            if (isUpdate)
            {
                CopiedNode = null;
                CopyStateClass.Instance.OperationVarCopyState = false; 
            }
        }

        public override void Copy()
        {
            base.Copy();
            // Flags operation-variable copying in the shared copy state; Paste clears the flag
            // again when pasting inside the copied subtree.
            CopyStateClass.Instance.OperationVarCopyState = true;
        }

        private bool CheckIfContain(ITreeNode parent)
        {
            // Walks up the Parent chain, returning true on reaching the copied node and false past
            // the top of the tree.
            if (parent == null) return false;
            if (parent == CopiedNode) return true;
            return CheckIfContain(parent.Parent); ;
        }
        /// <summary>
        /// 重写基类改变名称的方法
        /// </summary>
        protected override void AfterRename()
        {
            // The model takes the new caption before saving; a failed save leads to ReCaption
            // before the base step runs.
            OperationGroup.Name = Caption;
            if (!this.Save())
            {
                ReCaption();
            }
            base.AfterRename();
        }

        public override bool Delete()
        {
            // The root group has no parent group and cannot be deleted. Only when base.Delete
            // agrees are the view model closed, the group removed from its parent by name,
            // handlers detached and the project saved, in that order.
            if (OperationGroup == null || OperationGroup.ParentGroup == null) return false;

            if (base.Delete())
            {
                OperationVariableGroupViewModel.GetInstance(OperationGroup, false).Close();
                OperationGroup.ParentGroup.ChildOperationGroups.Remove(OperationGroup.ParentGroup[OperationGroup.Name]);
                Dispose();
                Save();

                return true;
            }

            return false;
        }

        public override object CreateView()
        {
            // The view is bound to the view model GetInstance returns for this group, the same
            // call Delete uses to close it.
            return new OperationVariableView(OperationVariableGroupViewModel.GetInstance(OperationGroup, false));
        }
        #endregion

        public void Dispose()
        {
            // Children are disposed first, so the whole subtree stops listening to model events. A
            // null group leaves nothing to detach on this node.
            foreach (ITreeNode node in Children)
            {
                var groupNode = node as OperationGroupNode;
                if (groupNode == null) continue;

                groupNode.Dispose();
            }

            if (OperationGroup == null) return;

            OperationGroup.ItemAdded -= VariableGroupOnItemAdded;
        }
    }
}
