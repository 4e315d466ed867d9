/*
 * Forms the base of the tree-node view models in the alarm handling configuration. Each node keeps
 * a parent link, a lazily created child collection, a context menu and edit, expand and check
 * flags that a tree view binds to. Renaming runs through Caption and IsValidName, which checks
 * identifier rules and case-insensitive uniqueness among the parent's children. When IsEditing
 * changes, the virtual Rename hook is called, and a subclass overrides it together with
 * CreateView. A helper converts GDI+ bitmaps into WPF image sources for node icons.
 */
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common
{
    public class ViewModelBase : NotificationObject
    {
        private ObservableCollection<MenuItem> _contextItems;
        private ObservableCollection<ViewModelBase> _children;
        private ViewModelBase _parent;
        private bool _isExpanded;
        private bool _isChecked;
        private bool _isEditing;
        private System.Windows.Media.ImageSource _image;
        protected string _caption;
        private string _parentPath;
        private bool _isEditable;
        private string _nodePath;
        private bool _contextItemsVisibility;
        private bool _isGroup;

        public string Caption
        {
            get
            {
                return _caption;
            }

            set
            {
                // A rejected name leaves _caption unchanged, but the notification below still
                // fires. A bound editor then re-reads the old caption and shows it again instead
                // of the rejected text.
                if (_caption != value && IsValidName(value))
                {
                    _caption = value;
                }
                RaisePropertyChanged(() => Caption);
            }
        }

        public System.Windows.Media.ImageSource Image
        {
            get
            {
                return _image;
            }

            set
            {
                // Uses object.Equals so that assigning the same image, or null over null, raises
                // no notification.
                if (!Equals(_image, value))
                {
                    _image = value;
                    RaisePropertyChanged(() => Image);
                }
            }
        }

        public bool IsGroup
        {
            get
            {
                return _isGroup;
            }

            // Unlike the other setters, this one raises no change notification, so bindings pick
            // up a new value only when they re-read it.
            set
            {
                _isGroup = value;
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
                // Rename runs after the field is updated and before listeners are told. It runs on
                // entering and on leaving edit mode, so an override can read IsEditing to tell
                // which case applies.
                if (_isEditing != value)
                {
                    _isEditing = value;
                    Rename();
                    RaisePropertyChanged(() => IsEditing);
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
                    RaisePropertyChanged(() => IsExpanded);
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
                    RaisePropertyChanged(() => IsEditable);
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
                    RaisePropertyChanged(() => NodePath);
                }
            }
        }

        public ObservableCollection<MenuItem> ContextItems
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
                    RaisePropertyChanged(() => ContextItems);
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
                    RaisePropertyChanged(() => ContextItemsVisibility);
                }
            }
        }

        public ViewModelBase Parent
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
                    RaisePropertyChanged(() => Parent);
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
                    RaisePropertyChanged(() => IsChecked);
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
                    RaisePropertyChanged(() => ParentPath);
                }
            }
        }

        public ObservableCollection<ViewModelBase> Children
        {
            get
            {
                // Created on first read and kept. A node with no children still returns an empty
                // collection, never null, which IsValidName relies on when it scans
                // Parent.Children.
                return _children ?? (_children = new ObservableCollection<ViewModelBase>());
            }

            set
            {
                if (_children != value)
                {
                    _children = value;
                    RaisePropertyChanged(() => Children);
                }
            }
        }


        /// <summary>
        /// The base returns null, and subclasses that have a view override this.
        /// </summary>
        public virtual object CreateView()
        {
            return null;
        }

        /// <summary>
        /// Empty hook called from the IsEditing setter.
        /// </summary>
        public virtual void Rename()
        {
        }

        /// <summary>
        /// Null or empty is rejected first. A root node only needs a valid identifier. Under a
        /// parent, the name also must not match any sibling's Caption, ignoring case under the
        /// current culture. If this node is itself in Parent.Children, changing only the case of
        /// its own name, for example "Pump" to "PUMP", also fails, because it matches itself.
        /// </summary>
        public virtual bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            if (Parent == null)
            {
                return NameValidationHelper.IsValidIdentifierName(name);
            }
            //Check with all node in the parent. 
            return NameValidationHelper.IsValidIdentifierName(name) && Parent.Children.All(m => !string.Equals(m.Caption, name, StringComparison.CurrentCultureIgnoreCase));
        }

        public System.Windows.Media.Imaging.BitmapImage ConvertToBitmapImage(Bitmap bitmap)
        {
            // Encodes the bitmap as BMP into memory so that WPF can decode it as a stream.
            var ms = new MemoryStream();

            bitmap.Save(ms, ImageFormat.Bmp);

            var image = new System.Windows.Media.Imaging.BitmapImage();
            image.BeginInit();
            // ToArray copies every written byte, whatever the stream position. The new stream
            // therefore starts at 0, while ms itself is left at its end after Save.
            image.StreamSource = new MemoryStream(ms.ToArray());
            image.EndInit();

            return image;
        }
    }
}
