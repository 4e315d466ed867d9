/*
 * Bindable tree item for an object view of cross references. It carries text, icon, expansion and
 * visibility, and terminal items also carry their CrossRefInfos. ShowVisibility filters terminal
 * items by whether they have references. CreateNewObject copies an item without its children or
 * parent. RemoveEmptyObject prunes non-terminal branches that are not keys of a given dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel.Model;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel
{
    public class VisualObject : NotificationObject
    {
        private string _content;
        private string _iconPath;
        private ObservableCollection<VisualObject> _children;
        private bool _expand;
        private Visibility _itemVisibility;
      
        public string Content
        {
            get { return _content; }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    RaisePropertyChanged("Content");
                }
            }
        }

        public string IconPath
        {
            get { return _iconPath; }
            set
            {
                if (_iconPath != value)
                {
                    // A value without "//" that is a key in IconResource is replaced by its image
                    // path, so callers may pass either a type name or a path; "Folder" becomes the
                    // Folder.png path. The change test compares the value before this mapping, so
                    // setting the same key again still raises the event.
                    if (!value.Contains("//") && IconResource.ImagePathDictionary.ContainsKey(value))
                    {
                        value = IconResource.ImagePathDictionary[value];
                    }
                    _iconPath = value;
                    RaisePropertyChanged("IconPath");
                }
            }
        }

        public Visibility ItemVisibility
        {
            get { return _itemVisibility; }
            set
            {
                if (_itemVisibility != value)
                {
                    _itemVisibility = value;
                    RaisePropertyChanged("ItemVisibility");
                }
            }
        }

        //如果Terminal为False代表为对象,为True为终端对象
        public bool Terminal { get; set; }

        public bool Expand
        {
            get { return _expand; }
            set
            {
                if (_expand != value)
                {
                    _expand = value;
                    RaisePropertyChanged("Expand");
                }
            }
        }

        public ObservableCollection<VisualObject> Children
        {
            get { return _children ?? (_children = new ObservableCollection<VisualObject>()); }
        }

        public VisualObject Parent { get; set; }
        public List<CrossRefInfo> CrossRefInfos { get; set; }

        public string ParentObjPath { get; set; }

        //注意界面是否为检视反向引用0代表检视反向引用，1代表检视正向引用，2代表通用虚拟节点显示
        public void ShowVisibility(int flag)
        {
            if (Terminal)
            {
                if (flag == 2)
                {
                    ItemVisibility = Visibility.Visible;
                }
                if (flag == 0)
                {
                    if (CrossRefInfos != null && CrossRefInfos.Count > 0)
                    {
                        ItemVisibility = Visibility.Visible;
                    }
                    else
                    {
                        ItemVisibility = Visibility.Collapsed;
                    }
                }
                if (flag == 1)
                {
                    if (CrossRefInfos != null && CrossRefInfos.Count > 0)
                    {
                        ItemVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        ItemVisibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                foreach (var child in Children)
                {
                    child.ShowVisibility(flag);
                }
            }
        }
        //创建拷贝对象
        public VisualObject CreateNewObject()
        {
            var visualObject = new VisualObject
            {
                Content = _content,
                IconPath = _iconPath,
                ItemVisibility = _itemVisibility,
                Terminal = Terminal,
                Expand = _expand,
                CrossRefInfos = CrossRefInfos
            };
            return visualObject;
        }

        /// <summary>
        /// Terminal children are always kept. A non-terminal child is kept only if it is a key of
        /// dic, and it is then pruned recursively; the dictionary's values are ignored.
        /// </summary>
        public void RemoveEmptyObject(Dictionary<VisualObject, Object> dic)
        {
            if (Terminal)
            {
                return;
            }
            // A snapshot is iterated because children are removed during the loop.
            foreach (var child in Children.ToList())
            {
                if (child.Terminal)
                {
                    continue;
                }
                if (dic.ContainsKey(child))
                {
                    child.RemoveEmptyObject(dic);
                }
                else
                {
                    Children.Remove(child);
                }
            }
        }
    }
}
