/*
 * Base view model for tree nodes. It stores caption, icon, path, context menu, parent, children
 * and state flags, and raises PropertyChanged so bound tree views update. Most setters raise only
 * when the value changes, while Caption and IsEnabled raise on every set. Setting IsEditing calls
 * the virtual Rename hook, and CreateView, Rename and IsValidName are the members derived nodes
 * override.
 */
using System.Collections.ObjectModel;
using Delta.Windows.ControlCommon;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using DiaView.MainFrame.Interface;
using System.Linq;
using DIAView.Common.Helpers;

namespace DVStudio.ViewModel
{
    public class ViewModelBase : NotificationObject, ITreeNode
    {
        #region fields

        private ObservableCollection<Control> _contextItems;
        private ObservableCollection<ITreeNode> _children;
        private ITreeNode _parent;
        private bool _isExpanded;
        private bool _isChecked;
        private bool _isEditing;
        private ImageSource _image;
        /// <summary>
        /// Protected so derived classes can set the caption without raising PropertyChanged, for
        /// instance while constructing a node.
        /// </summary>
        protected string _caption;
        private string _parentPath;
        private bool _isEditable;
        private string _nodePath;
        private bool _contextItemsVisibility;
        #endregion

        #region propertis

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                RaisePropertyChanged("Caption");
            }
        }

        public ImageSource Image
        {
            get
            {
                return _image;
            }
            set
            {
                if (!Equals(_image, value))
                {
                    _image = value;
                    RaisePropertyChanged("Image");
                }
            }
        }

        /// <summary>
        /// Rename runs on every change of IsEditing, both on entering and on leaving edit mode, and
        /// before the notification is raised, so overrides must handle both directions.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return _isEditing;
            }
            set
            {
                if (_isEditing != value)
                {
                    _isEditing = value;
                    Rename();
                    RaisePropertyChanged("IsEditing");
                }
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

        public string NodePath
        {
            get
            {
                return _nodePath;
            }
            set
            {
                if (_nodePath != value)
                {
                    _nodePath = value;
                    RaisePropertyChanged("NodePath");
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
                    RaisePropertyChanged("ContextItems");
                }
            }
        }

        public bool ContextItemsVisibility
        {
            get
            {
                return _contextItemsVisibility;
            }
            set
            {
                if (_contextItemsVisibility != value)
                {
                    _contextItemsVisibility = value;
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

        public string ParentPath
        {
            get
            {
                return _parentPath;
            }
            set
            {
                if (_parentPath != value)
                {
                    _parentPath = value;
                    RaisePropertyChanged("ParentPath");
                }
            }
        }

        public ObservableCollection<ITreeNode> Children
        {
            get
            {
                // Created lazily on first read, so Children returns a collection unless the setter
                // has assigned null.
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

        /// <summary>
        /// The default returns null; derived nodes override it to supply a view.
        /// </summary>
        public virtual object CreateView()
        {
            return null;
        }

        public virtual void Rename()
        {
        }
        /// <summary>
        /// Rejects null or empty names and names that are not valid identifiers. With a parent, it
        /// also rejects any name matching a sibling's caption case-insensitively under the current
        /// culture, because TrueForAll(m =&gt; false) is true only for an empty list. Since
        /// Parent.Children includes this node when it is attached, renaming Tank to tank fails as
        /// well.
        /// </summary>
        public virtual bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            return Parent == null
                ? NameValidationHelper.IsValidIdentifierName(name)
                : NameValidationHelper.IsValidIdentifierName(name) &&
                (from m in Parent.Children
                 where string.Equals(m.Caption, name, StringComparison.CurrentCultureIgnoreCase)
                 select m).ToList().TrueForAll(m => false);
        }

        /// <summary>
        /// Starts as true and raises PropertyChanged on every set.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                this.RaisePropertyChanged("IsEnabled");
            }
        }
        private bool isEnabled = true;
        #endregion
    }
}
