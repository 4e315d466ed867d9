/*
 * Tree node for the group tree in AddGroups, raising change notifications so a bound TreeView
 * follows changes to name, image, expansion and selection. Children is created on first read, so
 * it can be used without a null check. ParentNode is a plain field that AddGroups sets on new
 * nodes and tests for null to find the root.
 */
using System.Collections.ObjectModel;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.Variable.View
{
    public class SeniorAddNode : NotificationObject
    {
        /// <summary>
        /// Not a notifying property, so changing it does not update bindings.
        /// </summary>
        public SeniorAddNode ParentNode;
        private bool _isExpand;
        private bool _isSelected;
        private string _image;
        private string _nodeName;
        private ObservableCollection<SeniorAddNode> _children;
        public string NodeName 
        {
            get { return _nodeName; }
            set
            {
                // NodeName notifies only on a real change; the other setters notify on every
                // assignment.
                if(_nodeName != value)
                {
                    _nodeName = value;
                    RaisePropertyChanged("NodeName");
                }
            }
        }

        public bool IsExpand
        {
            get 
            {
                return _isExpand;
            }
            set
            {
                _isExpand = value;
                RaisePropertyChanged("IsExpand");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public string Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                RaisePropertyChanged("Image");
            }
        }

        public ObservableCollection<SeniorAddNode> Children
        {
            get
            {
                return _children ?? (_children = new ObservableCollection<SeniorAddNode>());
            }
            set
            {
                _children = value;
                RaisePropertyChanged("Children");
            }
        }
    }
}
