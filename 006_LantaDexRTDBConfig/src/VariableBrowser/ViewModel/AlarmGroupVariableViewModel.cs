/*
 * Builds a check-box tree of the Alarm applet's groups and alarms, pre-checks nodes from a
 * comma-separated selection string, and turns the tree's checked state back into such a string.
 * The constructor looks up the "Alarm" applet and, when present, builds one root node through
 * InitTree, which recurses via GroupTreeNode. InitIsChecked sets each node's starting state by
 * matching its path or ancestor paths against the selection. GetPathString walks the tree with
 * GetNodeString, collects paths in PathList and joins them with commas.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.VariableBrowser.Helper;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.Common;

namespace LantaDex.RTDB.Config.VariableBrowser.ViewModel
{
    public class AlarmGroupVariableViewModel : ViewModelBase
    {
        private List<ViewModelBase> _alarmGroupList;
        private string _alarmgroup;
        /// <summary>
        /// Holds the top-level nodes; created on first read so InitTree can add to it without prior
        /// assignment.
        /// </summary>
        public List<ViewModelBase> AlarmGroupList
        {
            get
            {
                return _alarmGroupList ?? (_alarmGroupList = new List<ViewModelBase>());
            }
            set
            {
                _alarmGroupList = value;
            }
        }
        /// <summary>
        /// The argument is the comma-separated list of selected paths; if the Alarm applet is
        /// missing the tree stays empty.
        /// </summary>
        public  AlarmGroupVariableViewModel(string alarmgroup)
        {
            AlarmApplet alarmApplet = CommonInstance.Project.GetServerApplet("Alarm") as AlarmApplet;
            _alarmgroup = alarmgroup;
            if (alarmApplet != null)
            {
                InitTree(alarmApplet);
            }
        }

        private void InitTree (AlarmApplet alarmApplet)
        {
            AlarmGroup alarmGroup = alarmApplet.RootGroup;
            // The root's caption comes from resources instead of the group name, and ParentPath
            // holds the node's own absolute path, which is later reported as the selected path.
            ViewModelBase thisNode = new ViewModelBase
            {
                Caption = Resources.Resource.AlarmVariable1,
                IsGroup = true,
                ParentPath = alarmGroup.AbsolutePath,
                IsChecked = InitIsChecked(alarmGroup.AbsolutePath, true),
            };
            ViewModelBase lowNode = new ViewModelBase();
            // Direct alarms are added as leaves before subgroups, so a node's children list alarms
            // first, then groups.
            foreach (var e in alarmGroup.ChildAlarms)
            {
                lowNode = new ViewModelBase()
                {
                    Caption = e.Name,
                    Parent = thisNode,
                    IsGroup = false,
                    ParentPath = e.AbsolutePath,
                    IsChecked = InitIsChecked(e.AbsolutePath, false),
                };
                thisNode.Children.Add(lowNode);
            }
            foreach (var item in alarmGroup.ChildGroups)
            {
                GroupTreeNode(item, thisNode);
            }
            AlarmGroupList.Add(thisNode);
        }

        /// <summary>
        /// Same construction as InitTree, but captioned with the group name and attached to the
        /// parent only after its whole subtree is built.
        /// </summary>
        private void GroupTreeNode(AlarmGroup alarmGroup, ViewModelBase parent)
        {
            ViewModelBase thisNode = new ViewModelBase()
            {
                Caption = alarmGroup.Name,
                IsGroup = true,
                Parent = parent,
                ParentPath = alarmGroup.AbsolutePath,
                IsChecked = InitIsChecked(alarmGroup.AbsolutePath, true),
            };
            ViewModelBase lowNode = new ViewModelBase();
            foreach (var e in alarmGroup.ChildAlarms)
            {
                lowNode = new ViewModelBase()
                {
                    Caption = e.Name,
                    Parent = thisNode,
                    IsGroup = false,
                    ParentPath = e.AbsolutePath,
                    IsChecked = InitIsChecked(e.AbsolutePath, false),
                };
                thisNode.Children.Add(lowNode);
            }
            foreach (var item in alarmGroup.ChildGroups)
            {
                GroupTreeNode(item, thisNode);
            }
            parent.Children.Add(thisNode);
        }

        /// <summary>
        /// Returns false for an empty selection and, for a path without dots, true only on an exact
        /// match; otherwise it strips the last segment repeatedly and matches each prefix or the
        /// full path, e.g. selection "Root.G1" and path "Root.G1.A3" give prefix "Root.G1" and
        /// true.
        /// </summary>
        public bool InitIsChecked(string groupath,bool isGroup)
        {
            if(string.IsNullOrEmpty(_alarmgroup))
                return false;
            string parentpath = groupath;
            List<string> groupNames = _alarmgroup.Split(',').ToList();
            bool parentIsChecked = false;
            if (parentpath.IndexOf(".") == -1)
            {
                return groupNames.Any(n => n == groupath || n == parentpath);
            }
            // Ends once no dot is left, so the shortest prefix tested is the first segment.
            while (parentpath.IndexOf(".") > -1)
            {
                parentpath = parentpath.Substring(0, parentpath.LastIndexOf("."));
                parentIsChecked = groupNames.Any(n => n == groupath || n == parentpath);
                if (parentIsChecked)
                {
                    return parentIsChecked;
                }
            }
            return false;
        }
        private List<string> _pathList;
        public List<string> PathList
        {
            get
            {
                return _pathList ?? (_pathList = new List<string>());
            }
            set
            {
                _pathList = value;
            }
        }
        /// <summary>
        /// Joins collected paths with commas: ["A", "B.C"] gives "A,B.C", one path is returned as
        /// is, and none gives "".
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
                {
                    return PathList.First();
                }
                IEnumerable<string> head = PathList.Take(count - 1);
                // Each path except the last gets a trailing comma; the last is appended bare.
                string allPath = head.Aggregate<string, string>("", (current, raw) => current + (raw + ","));
                allPath += PathList.Last();
                return allPath;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// A checked group is emitted only when its parent is unchecked, so a fully checked subtree
        /// collapses to its topmost group path; an unchecked group emits its checked direct alarms
        /// instead.
        /// </summary>
        private void GetNodeString(ViewModelBase node)
        {
            if (node != null)
            {
                if (node.IsGroup)
                {
                    if (node.IsChecked)
                    {
                        if (node.Parent == null || !node.Parent.IsChecked)
                        {
                            PathList.Add(node.ParentPath);
                        }
                    }
                    else
                    {
                        // Checked alarms under a checked group are not listed, because the group's
                        // own path already stands for them.
                        foreach (var alarm in node.Children.Where(p => !p.IsGroup && p.IsChecked))
                        {
                            PathList.Add(alarm.ParentPath);
                        }
                    }
                    
                }
                else
                {
                    if (node.IsChecked)
                    {
                        PathList.Add(node.ParentPath);
                    }
                }
                // Recursion goes only into child groups, since leaf alarms were handled by their
                // group above.
                foreach (var item in node.Children.Where(p => p.IsGroup))
                {
                    GetNodeString(item);
                }
            }
        }
    }
}
