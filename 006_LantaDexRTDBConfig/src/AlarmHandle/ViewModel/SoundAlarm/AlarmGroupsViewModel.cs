/*
 * Shows the project's alarm groups as a checkable tree and turns the checked groups back into a
 * comma-separated path string. The constructor reads the server applet named "Alarm" and builds
 * one root node with nested child nodes, ticking each node whose absolute path appears in the
 * given string. GetPathString walks the tree and joins the ticked paths with commas.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Alarm;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public class AlarmGroupsViewModel : ViewModelBase
    {
        private List<ViewModelBase> _alarmGroupList;
        private string _alarmgroup;

        public List<ViewModelBase> AlarmGroupList
        {
            get
            {
                return _alarmGroupList ?? (_alarmGroupList = new List<ViewModelBase>());
            }
            set { _alarmGroupList = value; }
        }

        public AlarmGroupsViewModel(AlarmHandleViewModel alarmHandleViewModel, string alarmgroup)
        {
            // When the project has no Alarm applet, the tree stays empty and GetPathString returns
            // "".
            AlarmApplet alarmApplet = CommonInstance.Project.GetServerApplet("Alarm") as AlarmApplet;
            _alarmgroup = alarmgroup;
            if (alarmApplet != null)
            {
                InitTree(alarmApplet);
            }
        }

        private void InitTree(AlarmApplet alarmApplet)
        {
            AlarmGroup rootGroup = alarmApplet.RootGroup;
            // Each node's ParentPath holds the group's own absolute path, which is the value
            // written out when the node is ticked.
            var rGroup = new ViewModelBase
            {
                Caption = Resource.AlarmVariable1,
                ParentPath = rootGroup.AbsolutePath,
                IsChecked = InitIsChecked(rootGroup.AbsolutePath)
            };
            foreach (var group in rootGroup.ChildGroups)
            {
                GroupTreeNode(group, rGroup);
            }
            AlarmGroupList.Add(rGroup);
        }

        /// <summary>
        /// Recurses depth-first, and a node is added to its parent only after its subtree is built,
        /// so children keep the order of ChildGroups.
        /// </summary>
        private void GroupTreeNode(AlarmGroup alarmGroup, ViewModelBase parent)
        {
            var node = new ViewModelBase
            {
                Caption = alarmGroup.Name,
                Parent = parent,
                ParentPath = alarmGroup.AbsolutePath,
                IsChecked = InitIsChecked(alarmGroup.AbsolutePath)
            };

            foreach (var group in alarmGroup.ChildGroups)
            {
                GroupTreeNode(group, node);
            }
            parent.Children.Add(node);
        }

        public bool InitIsChecked(string groupath)
        {
            if (string.IsNullOrEmpty(_alarmgroup))
                return false;

            // Paths are split on commas and compared exactly, with no trimming, so in "A, B" the
            // second entry " B" does not match "B".
            var templist = _alarmgroup.Split(',').ToList();
            return templist.Any(n => n == groupath);
        }

        public List<string> PathList
        {
            get { return _pathList ?? (_pathList = new List<string>()); }
            set { _pathList = value; }
        }

        /// <summary>
        /// Checked paths are collected root first and depth-first, then joined. Example:
        /// ["/a","/b","/c"] gives "/a,/b,/c", a single path is returned as is, and none gives "".
        /// </summary>
        public string GetPathString()
        {
            foreach (var node in AlarmGroupList)
            {
                GetNodeString(node);
            }
            var count = PathList.Count;
            if (count > 0)
            {
                if (count == 1)
                    return PathList.First();
                var item = PathList.Take(count - 1).Aggregate("", (current, raw) => current + (raw + ","));
                item += PathList.Last();
                return item;
            }
            return "";
        }

        private void GetNodeString(ViewModelBase tnode)
        {
            if (tnode != null)
            {
                if (tnode.IsChecked)
                {
                    PathList.Add(tnode.ParentPath);
                }
                if (tnode.Children.Count > 0)
                {
                    foreach (var item in tnode.Children)
                    {
                        GetNodeString(item);
                    }
                }
            }
        }

        private List<string> _pathList;
    }
}
