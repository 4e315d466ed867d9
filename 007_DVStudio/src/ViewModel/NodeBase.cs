/*
 * Supplies the shared base for project tree nodes: bindable caption, path, icon, state flags,
 * children and context menu, plus static events that let other code react to changes on any node.
 * Renaming runs in order. Setting IsEditing to true snapshots the old caption and path. The
 * Caption setter then validates the new name and lets BeforeProjectCaptionChanged cancel it. Once
 * the name is stored, AfterRename rebuilds NodePath, which re-paths the children and raises
 * NodePathChanged. Copy stores the node in one static slot, and static helpers turn GDI bitmaps
 * into frozen WPF images.
 */
using DiaView.HMIBrowseControl.ViewModel;
using DIAView.Common;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using LantaDex.RTDB.Config.Language.ViewModel;
using LantaDex.RTDB.Config.Language.View;
using DiaView.MainFrame.Interface;
using Delta.Windows.ControlCommon;

namespace DVStudio.ViewModel
{
    public class NodeBase : NotificationObject, ITreeNode
    {
        /// <summary>
        /// Static, so one copied node is held for the whole tree. Copy sets it, and Paste overrides
        /// can read it.
        /// </summary>
        public static NodeBase CopiedNode;
        #region event

        public delegate void NodePasteDelegate(string oldNodePath, string newNodePath, NodeBase node);

        public static event NodePasteDelegate NodePasted;
        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null to invoke. Each raiser here follows this pattern.
        /// </summary>
        protected static void OnNodePasted(string oldnodepath, string newnodepath, NodeBase node)
        {
            var handler = NodePasted;
            if (handler != null) handler(oldnodepath, newnodepath, node);
        }
        public delegate void NodePathChange(string oldNodePath, string newNodePath, NodeBase node, bool captionChanged,bool isEvent=true);

        public static event NodePathChange NodePathChanged;
        protected static void OnNodePathChanged(string oldNodePath, string newNodePath , NodeBase node ,bool captionChanged)
        {
            var handler = NodePathChanged;
            // This raiser always passes isEvent as true.
            if (handler != null) handler(oldNodePath, newNodePath, node, captionChanged, true);
        }

        public static event NodeDeleting NodeIsDeleting;
        public delegate void NodeDeleting(NodeBase sender, CancelEventArgs e);
        /// <summary>
        /// Handlers can set e.Cancel to stop Delete. DeleteAll never raises this event.
        /// </summary>
        protected static void OnNodeDeleting(NodeBase sender, CancelEventArgs e)
        {
            var handler = NodeIsDeleting;
            if (handler != null) handler(sender, e);
        }
        /// <summary>
        /// Static flag that Delete sets to false and DeleteAll sets to true before the node is
        /// removed, so code reacting to the removal can tell which path ran.
        /// </summary>
        public static bool IsDelectAll = false;

        /// <summary>
        /// 监听节点的添加
        /// </summary>
        public delegate void NodeAdd(NodeBase node);

        public static event NodeAdd NodeAdded;
        public void OnNodeAdded(NodeBase node)
        {
            var handle = NodeAdded;
            if (handle != null)
                handle.Invoke(node);
        }

        public delegate void BeforeCaptionChange(string newName, NodeBase sender, CancelEventArgs eventArgs);
        public static event BeforeCaptionChange BeforeProjectCaptionChanged;
        private static void OnBeforeProjectCaptionChanged(string newName, NodeBase sender, CancelEventArgs eventArgs)
        {
            var handler = BeforeProjectCaptionChanged;
            if (handler != null) handler(newName, sender, eventArgs);
        }

        /// <summary>
        /// 清除tree节点当中的异常的节点
        /// </summary>
        /// <param name="treeNodeName"></param>
        public delegate void ClearTreeNode(List<string> treeNodeName);
        public static event ClearTreeNode TreeNodeCleared;
        public void OnTreeNodeClear(List<string> treeNodeName)
        {
            var handle = TreeNodeCleared;
            if (handle != null)
                handle.Invoke(treeNodeName);
        }
        #endregion
        #region IHcNode Members

        public string Caption
        {
            get { return _caption; }

            set
            {
                // The order matters. An unchanged name returns first, then ReNameHelper checks the
                // name, then BeforeProjectCaptionChanged handlers may cancel it. Only after all
                // three is the value stored and announced.
                if (_caption == value)
                {
                    return;
                }

                var checkResult = IsValidName(value);
                if (!checkResult)
                {
                    return;
                }

                var cancelEventArgs = new CancelEventArgs();
                OnBeforeProjectCaptionChanged(value, this, cancelEventArgs);
                
                if (cancelEventArgs.Cancel)
                {
                    return ;
                }
                _caption = value;
                RaisePropertyChanged("Caption");
                
                // Only a change made while a rename begun through IsEditing is pending calls
                // AfterRename. The flag is cleared afterwards, so a later plain change does not
                // re-path. Derived constructors write _caption directly and bypass this setter
                // entirely.
                if (_renameBeginning)
                {
                    AfterRename();
                    _renameBeginning = false;
                }
            }
        }
        public virtual void Dispose()
        {
        }
        /// <summary>
        /// Restores the caption captured by BeforeRename without validation, cancel events or any
        /// change to NodePath.
        /// </summary>
        public void ReCaption()
        {
            _caption = OldCaption;
            RaisePropertyChanged("Caption");
        }
        public string ToolTip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                _tooltip = value;
                RaisePropertyChanged("ToolTip");
            }
        }
        /// <summary>
        /// 针对重命名之后的变更的ini文件进行重命名之后的变更
        /// </summary>
        protected virtual void AfterRename()
        {
            string tempNode;
            // The new path is the project file's folder plus its name without extension. For
            // example, a ProjectPath of C:\P\Demo.xml gives C:\P\Demo.
            if(Path.IsPathRooted(OldNodePath)) //路径为项目路径下的Xml文件，位于项目的顶层中
            {
                var projectManager = SCADA.RTDB.Framework.ProjectManager.CreateInstance();
                tempNode = Path.Combine(Path.GetDirectoryName(projectManager.ProjectPath), Path.GetFileNameWithoutExtension(projectManager.ProjectPath));
            }
            else
            {
                // Otherwise the path is rebuilt from the parent, which must not be null. For
                // example, parent path Pages and new caption Main2 give Pages\Main2.
                tempNode = Path.Combine(Parent.NodePath, Caption);
            }
            // Setting NodePath first re-paths the children and raises their events with
            // captionChanged false. This node's own event, with captionChanged true, comes after.
            this.NodePath = tempNode;
            OnNodePathChanged(OldNodePath,tempNode,this,true);//调入此命令用来针对内部配方配置文件进行nodepath的更新
        }
        /// <summary>
        /// 重命名之前对节点的名称以及节点的路径进行保存
        /// </summary>
        public void BeforeRename()
        {
            OldCaption = Caption;
            OldNodePath = NodePath;
        }
        
        public ImageSource Image
        {
            get { return _image; }
            set
            {
                if (!object.Equals(_image, value))
                {
                    _image = value;
                    RaisePropertyChanged("Image");
                }
            }
        }
        public bool RenameBeginning
        {
            get
            {
                return _renameBeginning;
            }
            set
            {
                _renameBeginning = value;
            }
        }
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                // Each true assignment snapshots the current caption and path and arms
                // AfterRename. A false assignment only ends editing and leaves the rename flag as
                // it is.
                if (value)
                {
                    _renameBeginning = true;
                    BeforeRename();
                }
                _isEditing = value;
                RaisePropertyChanged("IsEditing");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }
        public ObservableCollection<Control> ContextItems
        {
            get
            {
                return _contextItems;
            }

            set
            {
                if (_contextItems != value)
                {
                    _contextItems = value;
                    this.RaisePropertyChanged("ContextItems");
                }
            }
        }
        public bool ContextItemsVisibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    RaisePropertyChanged("ContextItemsVisibility");
                }
            }
        }
        public ITreeNode Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    RaisePropertyChanged("Parent");
                }
            }
        }

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                if (_isEditable != value)
                {
                    _isEditable = value;
                    RaisePropertyChanged("IsEditable");
                }
            }
        }

        public bool IsDeletable
        {
            get { return _isDeletable; }
            set
            {
                if (_isDeletable != value)
                {
                    _isDeletable= value;
                    RaisePropertyChanged("IsDeletable");
                }
            }
        } 

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        public string NodePath
        {
            get
            {
                return _nodePath;
            }

            set
            {
                if (_nodePath == value)
                {
                    return;
                }
                _nodePath = value;
                // ProjectNode is excluded, so its children keep their paths when the project
                // node's path changes.
                if (!(this is ProjectNode))
                {
                    // Each child's path becomes the new path plus the child's caption. For
                    // example, renaming Pages to Screens moves child Main from Pages\Main to
                    // Screens\Main. A NodeBase child repeats this for its own children. The event
                    // names this parent as its node, with captionChanged false.
                    foreach (ITreeNode child in Children)
                    {
                        var ndPath = child.NodePath;
                        child.NodePath = Path.Combine(_nodePath, child.Caption);
                        OnNodePathChanged(ndPath, child.NodePath, this, false);
                    }
                }
                RaisePropertyChanged("NodePath");
            }
        }

        public ObservableCollection<ITreeNode> Children
        {
            get
            {
                // Created on first read, so readers get an empty collection instead of null unless
                // a setter has assigned null.
                return _children ?? (_children = new ObservableCollection<ITreeNode>());
            }

            set
            {
                if (_children != value)
                {
                    _children = value;
                    RaisePropertyChanged("Children");
                }
            }
        }


        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }
        /// <summary>
        /// The base node has no editor view; subclasses override this to return one.
        /// </summary>
        public virtual object CreateView()
        {
            return null;
        }

        /// <summary>
        /// Returns false when a NodeIsDeleting handler cancels. Otherwise it removes the node from
        /// its parent's Children, if there is a parent, and returns true.
        /// </summary>
        public virtual bool Delete()
        {
            IsDelectAll = false;
            var cancelEventArgs = new CancelEventArgs();
            OnNodeDeleting(this, cancelEventArgs);
            if (cancelEventArgs.Cancel)
            {
                return false;
            }
            if (Parent != null)
            {
                Parent.Children.Remove(this);
                
            }
            return true;
        }

        /// <summary>
        /// Removes the node without raising NodeIsDeleting, so nothing can cancel the removal, and
        /// it always returns true.
        /// </summary>
        public virtual bool DeleteAll()
        {
            IsDelectAll = true;
            if (Parent != null)
            {
                Parent.Children.Remove(this);
            }
            return true;
        }

        /// <summary>
        /// The IsEditing check keeps a second call from re-running BeforeRename and overwriting the
        /// snapshot taken when editing began.
        /// </summary>
        protected void Rename()
        {
            if (!IsEditing)
            {
                IsEditing = true;
            }
        }

        public bool ModifyFromTree = true;
        public static RoutedCommand RenameCommand = new RoutedCommand();

        #endregion
        public virtual void Copy()
        {
            CopiedNode = this;
        }
        /// <summary>
        /// The base node pastes nothing; subclasses decide how to use CopiedNode.
        /// </summary>
        public virtual void Paste()
        {

        }
        #region Other

        private ObservableCollection<Control> _contextItems;
        private ObservableCollection<ITreeNode> _children;
        private ITreeNode _parent;
        private bool _isExpanded;
        private bool _isChecked;
        private ImageSource _image;
        private string _nodePath;
        protected string _caption;
        private string _tooltip;
        private bool _isEditing;
        private bool _visibility;
        public int Level;
        private bool _isEditable;
        private bool isEnabled = true;
        /// <summary>
        /// 复制节点的名称,用来进行状态的恢复
        /// </summary>
        protected string OldCaption;
        /// <summary>
        /// 复制节点的元素的路径,用来进行状态的恢复
        /// </summary>
        protected string OldNodePath;
        private bool _isDeletable = true;
        private bool _renameBeginning;

        protected virtual bool IsValidName(string name)
        {
            // A name is valid when ReNameHelper returns a null or empty message for it.
            return String.IsNullOrEmpty(ReNameHelper.InValidMessage(name));
        }

        /// <summary>
        /// Returns true for a valid name. For an invalid one it shows ReNameHelper's message in a
        /// warning box, then returns false.
        /// </summary>
        protected bool InValidCondition(string name)
        {
            var result = ReNameHelper.InValidMessage(name);
            if (String.IsNullOrEmpty(result))
            {
                return true;
            }

            MessageBox.Show(result, Resources.Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }

        protected bool IsContainKeyword(string name)
        {
            return ReNameHelper.IsContainKeyword(name);
        }


        /// <summary>
        /// 把一个bitmap类型的图片转换为一个bitmapimage类型的资源
        /// </summary>
        /// <param name="bitmap">系统位图</param>
        /// <returns></returns>
        public static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (System.IO.MemoryStream ms = new MemoryStream())
            {   //Note:在这里代替原来的PNG进行判定，直接采用这个格式进行处理
                // Saving in the bitmap's own RawFormat keeps its encoding. The stream is rewound
                // so BitmapImage reads it from the start.
                bitmap.Save(ms, bitmap.RawFormat);
                ms.Position = 0;
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                // OnLoad reads the whole stream during EndInit, which lets the using block dispose
                // the stream afterwards. Freeze makes the image read-only so other threads can use
                // it.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }
        /// <summary>
        /// 将childrenNode进行递归的SORT排序
        /// </summary>
        /// <param name="childrenNode">待排序的子节点</param>
        /// <returns>返回排序之后的节点集合</returns>
        protected ObservableCollection<ITreeNode> SortedTreeObjectNode(ObservableCollection<ITreeNode> childrenNode)
        {
            ObservableCollection<ITreeNode> tempChildren = new ObservableCollection<ITreeNode>();
            // OrderBy builds a new sequence, so the input collection keeps its order and a new
            // collection is returned. Items are compared by Caption through SemiNumericComparer.
            foreach (ITreeNode item in childrenNode.OrderBy(item => { return item.Caption; }, new DiaView.HMIBrowseControl.ViewModel.SemiNumericComparer()))
            {
                // Each item with children gets a sorted copy of them in place of the old
                // collection, so the whole subtree ends up sorted, one level per recursive call.
                if (item.Children.Count != 0)
                {
                    //进行递归排序
                    item.Children = this.SortedTreeObjectNode(item.Children);
                }
                tempChildren.Add(item);
            }
            return tempChildren;
        }
        #endregion
    }
}
