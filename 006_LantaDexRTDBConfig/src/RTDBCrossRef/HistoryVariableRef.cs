/*
 * Builds and edits the cross-reference tree for the project's history subsystem. That tree can
 * hold three branches: history variables, variable records and grouped history storage. A branch
 * is taken only when its applet is registered in ServerApplets under the matching key, and its
 * subtree comes from the singleton view model of that applet's root. Search and SearchVariable
 * build the tree under one fixed root. Both Replace overloads walk the children of the first
 * submitted node, hand each branch back to the same view model, and then save the affected applet.
 */
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistoryVariable;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using HistoryApplet = LantaDex.RTDB.HDA.Applet.HistoryApplet;
using LantaDex.RTDB.Config.VarRecord.ViewModel;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class HistoryVariableRef : ProjectNodeMap
    {
        /// <summary>
        /// Used both as the ServerApplets key of the history variable applet and as the Name of the
        /// root node built by Search and SearchVariable.
        /// </summary>
        private const string ProjectNodeName = "HistoryVariable";

        /// <summary>
        /// Name and DisplayType of the storage branch. Replace recognises that branch by
        /// DisplayType only, so nodes sent back must keep this value there.
        /// </summary>
        private const string VariableRecordGroups = "VariableReocrdGroups";

        /// <summary>
        /// Child name that Replace treats as the history variable branch; a branch node with any
        /// other name is not replaced through this applet.
        /// </summary>
        private const string HistoryVariableGroupName = "Record";

        /// <summary>
        /// Used both as the ServerApplets key of the variable record applet and as the child name
        /// that Replace matches for that branch.
        /// </summary>
        private const string VarRecordGroupName = "VarRecord";

        private CrossRefModel _rootModel;

        /// <summary>
        /// Returns null when a "HistoryVariable" applet is registered but is not a
        /// HistoryVariableApplet. Branches whose view model returns null are left out, so the root
        /// can come back with no children.
        /// </summary>
        public override CrossRefModel Search()
        {
            // The root is created first so the branches can be appended in a fixed order: history
            // variables, variable records, then storage groups.
            var root = new CrossRefModel
                       {
                           Name = ProjectNodeName,

                           ModelInfo = new ModelInfo
                                       {
                                           IsObj = false,

                                           TypeInfo = new TypeInfo { DisplayType = "HistoryVariableRoot", DisplayName = Resources.Resource.HistoryVariableRoot }
                                       }
                       };
            var project = ScadaServer.GetInstance().Project;
            if (project.ServerApplets.ContainsKey(ProjectNodeName))
            {
                // 历史变量
                var variableApplet = project.ServerApplets[ProjectNodeName] as HistoryVariableApplet;
                if (null == variableApplet)
                {
                    // Returning null here drops the whole tree, including the branches that would
                    // have been found below.
                    return null;
                }
                var variable = HistoryVariableGroupViewModel.GetInstance(variableApplet.RootGroup).Search();
                if (null != variable)
                {
                    root.Children.Add(variable);
                }
            }
            if (project.ServerApplets.ContainsKey(VarRecordGroupName))
            {
                // 变量记录
                var varRecordApplet = ScadaServer.GetInstance().Project.ServerApplets[VarRecordGroupName] as HistoryApplet;
                // The applet only gates this branch; the subtree itself comes from the
                // parameterless VarRecordGroupViewModel singleton.
                if (null != varRecordApplet)
                {
                    var record = VarRecordGroupViewModel.GetInstance().Search();
                    if (null != record)
                    {
                        root.Children.Add(record);
                    }
                }
            }
            if (project.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                // 变量分组归档
                var storageApplet = ScadaServer.GetInstance().Project.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                // A storage applet of another type ends the search early, but the branches already
                // added are kept.
                if (null== storageApplet)
                {
                    return root;
                }

                // Groups one subtree per top-level storage group. It is added even when no group
                // yields a result, so this branch can appear empty.
                var storages = new CrossRefModel
                {
                    Name = VariableRecordGroups,
                    ModelInfo = new ModelInfo
                    {
                        TypeInfo = new TypeInfo
                        {
                            DisplayType = VariableRecordGroups,
                            DisplayName = Resources.Resource.VariableGroupRecord
                        }
                    }
                };

                // Only the direct children of the storage root are iterated here; anything below
                // each group is left to that group's view model.
                foreach (HistStorageGroup group in storageApplet.RootGroup.ChildHistRecordGroupCollection)
                {
                    var storageRef = HistStorageGroupViewModel.GetInstance(group).Search();
                    if (null != storageRef)
                    {
                        storages.Children.Add(storageRef);
                    }
                }

                root.Children.Add(storages);
            }
            return root;
        }

        /// <summary>
        /// Applies an edited tree and returns false at the first failing branch or storage group;
        /// branches handled before that point have already been saved. Only the children of
        /// nodes.First() are read, so an empty list makes First() throw and any further nodes are
        /// ignored. The method returns true when every branch succeeds or is skipped.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes)
        {
            var project = ScadaServer.GetInstance().Project;
            foreach (var item in nodes.First().Children)
            {
                // The storage branch is matched by DisplayType and the other two by Name; a child
                // that matches none of them is ignored.
                if (item.ModelInfo.TypeInfo.DisplayType== VariableRecordGroups)
                {
                    // 变量分组归档
                    if (!project.ServerApplets.ContainsKey("HistGroupsStorage"))
                    {
                        // A branch whose applet is not registered is skipped rather than counted
                        // as a failure.
                        continue;
                    }
                    var storageApplet = project.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                    var result = true;
                    foreach (var childModel in item.Children)
                    {
                        // Each child's Name is the key into the storage root's group collection,
                        // so it has to equal the name of an existing top-level group.
                        var viewModel = HistStorageGroupViewModel.GetInstance(storageApplet.RootGroup.ChildHistRecordGroupCollection[childModel.Name]);
                        result = viewModel.Replace(childModel);
                        if (!result)
                        {
                            // Returning here skips OnSave, so groups in this branch that were
                            // replaced before the failing one are not saved by this call.
                            return result;
                        }
                    }
                    // Saved once, after every group of the branch has been replaced.
                    storageApplet.OnSave();
                }
                else if (item.Name == HistoryVariableGroupName)
                {
                    if (!project.ServerApplets.ContainsKey(ProjectNodeName))
                    {
                        continue;
                    }
                    var variableApplet = project.ServerApplets[ProjectNodeName] as HistoryVariableApplet;
                    var viewModel = HistoryVariableGroupViewModel.GetInstance(variableApplet.RootGroup);
                    var result = viewModel.Replace(item);
                    if (!result)
                    {
                        return result;
                    }
                    viewModel.Save();
                }
                else if (item.Name == VarRecordGroupName)
                {
                    if (!project.ServerApplets.ContainsKey(VarRecordGroupName))
                    {
                        continue;
                    }
                    var viewModel = VarRecordGroupViewModel.GetInstance();
                    var result = viewModel.Replace(item);
                    if (!result)
                    {
                        return result;
                    }
                    viewModel.Save(true);
                }
            }
            return true;
        }

        /// <summary>
        /// Dispatches the same way as the other overload, but a failure does not stop processing.
        /// Each failure adds one to replaceInfo.ReplacedErrorCount, each handled branch is saved
        /// regardless, and the method always returns true. Only the history variable view model
        /// receives replaceInfo.
        /// </summary>
        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            var project = ScadaServer.GetInstance().Project;
            foreach (var item in nodes.First().Children)
            {
                if (item.ModelInfo.TypeInfo.DisplayType == VariableRecordGroups)
                {
                    // 变量分组归档
                    if (!project.ServerApplets.ContainsKey("HistGroupsStorage"))
                    {
                        continue;
                    }
                    var storageApplet = project.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                    var result = true;
                    foreach (var childModel in item.Children)
                    {
                        var viewModel = HistStorageGroupViewModel.GetInstance(storageApplet.RootGroup.ChildHistRecordGroupCollection[childModel.Name]);
                        result = viewModel.Replace(childModel);
                        if (!result)
                        {
                            // Counted per storage group, so a branch with two failing groups adds
                            // 2 to the count.
                            replaceInfo.ReplacedErrorCount++;
                        }
                    }
                    // Runs even after failures, so the groups that were replaced in this branch
                    // are still saved.
                    storageApplet.OnSave();
                }
                else if (item.Name == HistoryVariableGroupName)
                {
                    if(!project.ServerApplets.ContainsKey(ProjectNodeName))
                    {
                        continue;
                    }
                    var variableApplet = project.ServerApplets[ProjectNodeName] as HistoryVariableApplet;
                    var viewModel = HistoryVariableGroupViewModel.GetInstance(variableApplet.RootGroup);
                    var result = viewModel.Replace(item,replaceInfo);
                    if (!result)
                    {
                        // Adds one for the whole branch, however many items inside it failed.
                        replaceInfo.ReplacedErrorCount++;
                    }
                    viewModel.Save();
                }
                else if (item.Name == VarRecordGroupName)
                {
                    if (!project.ServerApplets.ContainsKey(VarRecordGroupName))
                    {
                        continue;
                    }
                    var viewModel = VarRecordGroupViewModel.GetInstance();
                    var result = viewModel.Replace(item);
                    if (!result)
                    {
                        replaceInfo.ReplacedErrorCount++;
                    }
                    viewModel.Save(true);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the same shape as Search, with the same null and early-return cases, but asks the
        /// history variable and storage group view models for their SearchVariable results.
        /// </summary>
        public override CrossRefModel SearchVariable()
        {
            var root = new CrossRefModel
            {
                Name = ProjectNodeName,

                ModelInfo = new ModelInfo
                {
                    IsObj = false,

                    TypeInfo = new TypeInfo { DisplayType = "HistoryVariableRoot", DisplayName = Resources.Resource.HistoryVariableRoot }
                }
            };
            var project = ScadaServer.GetInstance().Project;
            if (project.ServerApplets.ContainsKey(ProjectNodeName))
            {
                // 历史变量
                var variableApplet = project.ServerApplets[ProjectNodeName] as HistoryVariableApplet;
                if (null == variableApplet)
                {
                    return null;
                }
                var variable = HistoryVariableGroupViewModel.GetInstance(variableApplet.RootGroup).SearchVariable();
                if (null != variable)
                {
                    root.Children.Add(variable);
                }
            }
            if (project.ServerApplets.ContainsKey(VarRecordGroupName))
            {
                // 变量记录
                var varRecordApplet = ScadaServer.GetInstance().Project.ServerApplets[VarRecordGroupName] as HistoryApplet;
                if (null != varRecordApplet)
                {
                    var record = VarRecordGroupViewModel.GetInstance().Search();
                    if (null != record)
                    {
                        root.Children.Add(record);
                    }
                }
            }
            if (project.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                // 变量分组归档
                var storageApplet = ScadaServer.GetInstance().Project.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                if (null == storageApplet)
                {
                    return root;
                }

                var storages = new CrossRefModel
                {
                    Name = VariableRecordGroups,
                    ModelInfo = new ModelInfo
                    {
                        TypeInfo = new TypeInfo
                        {
                            DisplayType = VariableRecordGroups,
                            DisplayName = Resources.Resource.VariableGroupRecord
                        }
                    }
                };

                foreach (HistStorageGroup group in storageApplet.RootGroup.ChildHistRecordGroupCollection)
                {
                    var storageRef = HistStorageGroupViewModel.GetInstance(group).SearchVariable();
                    if (null != storageRef)
                    {
                        storages.Children.Add(storageRef);
                    }
                }

                root.Children.Add(storages);
            }
            return root;
        }
    }
}
