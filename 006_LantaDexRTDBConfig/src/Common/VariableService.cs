/*
 * Mirrors a tree of tag groups, whose leaves are tag nodes, into the project's variable
 * configuration. ImportVariableFromTagGroup queues the work on the UI dispatcher. There it finds
 * or creates the top-level VariableGroup named after the root node, fills it depth-first through
 * CreateVariableGroup, attaches it if it is new and saves once. Each leaf becomes a digital, text
 * or analog variable according to its tag value type. When a group already has a view model,
 * leaves go through CreateChildGroupVariable so the displayed list and the model stay in step;
 * otherwise the model's ChildVariables is edited directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common.Log;
using DIAView.Common.Service;
using DIAView.Common.NormalTag;
using DIAView.Common.Project;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Common
{
    public class VariableService : IVariableService
    {
        /// <summary>
        /// Returns as soon as the work is queued on the UI thread at Normal priority, so the
        /// variables do not exist yet when a caller regains control.
        /// </summary>
        public void ImportVariableFromTagGroup(SimpleTagGroupNode tagGroupNode)
        {
            try
            {                
                if (tagGroupNode == null)
                    return;
                //传过来的是一个根节点
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        var variableGroups = ProjectConfigManager.GetInstance("Var") as VariableGroup;
                        // The name indexer yields null when no child group has that name, which
                        // marks a first import of this root.
                        var variableGroup = variableGroups.ChildGroups[tagGroupNode.Name];
                        if (variableGroup == null)
                        {
                            variableGroup = new VariableGroup(tagGroupNode.Name);                            
                        }
                        // The group is filled before it is attached, so a new group enters the
                        // tree complete.
                        CreateVariableGroup(variableGroup, tagGroupNode);
                        // Looked up again by name so that a group which already existed is not
                        // added a second time; only a newly built group is attached.
                        if (variableGroups.ChildGroups[tagGroupNode.Name] == null)
                            variableGroups.ChildGroups.Add(variableGroup);
                        // A single save after the whole tree has been processed persists every
                        // group and variable touched above.
                        variableGroups.VariableAppletContext.VariableApplet.OnSave();
                    }));
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Walks the tag tree through view models: it creates any missing child group by name,
        /// fetches that group's view model and recurses, and hands leaf nodes to
        /// CreateChildGroupVariable. The exact type comparisons mean subclasses of the node types
        /// match neither branch.
        /// </summary>
        private void CreateChildGroup(VariableGroupViewModel tagParentGroup, SimpleTagGroupNode tagGroupNode)
        {
            try
            {
                var childGroups = tagParentGroup.VariablerGroup.ChildGroups;
                foreach (object node in tagGroupNode.Nodes)
                {
                    if (node.GetType() == typeof(SimpleTagGroupNode))
                    {
                        var subTagGroup = (SimpleTagGroupNode)node;
                        if (childGroups[subTagGroup.Name] == null)
                        {
                            childGroups.Add(new VariableGroup(subTagGroup.Name));
                        }
                        // Reads the group back by name so that both an existing group and the one
                        // just added are found.
                        var variableGroupViewModelSub = VariableGroupViewModel.GetInstance(tagParentGroup.VariablerGroup.ChildGroups[subTagGroup.Name], false);
                        CreateChildGroup(variableGroupViewModelSub, subTagGroup);
                    }
                    if (node.GetType() == typeof(SimpleTagNode))
                    {
                        CreateChildGroupVariable(node, tagParentGroup);
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.Error(ee.Message);
            }
        }
        /// <summary>
        /// Adds a view model for a new leaf name to both Children and the VariableViewModels
        /// dictionary, so that display and lookup agree. For an existing name with a different
        /// type, it changes the type strings in place instead of replacing the variable.
        /// </summary>
        private void CreateChildGroupVariable(object node, VariableGroupViewModel tagParentGroup)
        {
            SimpleTagNode leafNode = (SimpleTagNode)node;
            string nodeName = leafNode.Name;

            if (!tagParentGroup.VariableViewModels.ContainsKey(leafNode.Name))
            {
                VariableBase variableBase;
                switch (leafNode.ValueType)
                {
                    case TagValueType.Digital: variableBase = new DigitalVariable(nodeName); break;
                    case TagValueType.String: variableBase = new TextVariable(nodeName); break;
                    // Any value type other than Digital or String becomes analog, with its range
                    // set to -99999999..99999999.
                    default: variableBase = new AnalogVariable(nodeName) { MaxValue = 99999999, MinValue = -99999999 }; break;
                }
                var newVariableViewModel = new VariableViewModel(variableBase, tagParentGroup);
                tagParentGroup.Children.Add(newVariableViewModel);
                tagParentGroup.VariableViewModels.Add(newVariableViewModel.Name, newVariableViewModel);
                tagParentGroup.IsChanged = true;
            }
            else
            {
                //如果变量已经存在
                if (leafNode.ValueType != (TagValueType)(tagParentGroup.VariableViewModels[leafNode.Name].Variable.GetVariableType()))
                {
                    VariableViewModel variableViewModel = tagParentGroup.VariableViewModels[leafNode.Name];
                    //修改类型
                    variableViewModel.VariableType = GetVariableStr((int)(leafNode.ValueType));
                    // The flag string from GetVariableStr must be a key of
                    // VariableType.VariableTypes, or this lookup fails.
                    variableViewModel.DisplayVariableType = VariableType.VariableTypes[variableViewModel.VariableType];
                    tagParentGroup.IsChanged = true;
                }
            }
        }
        /// <summary>
        /// Maps a tag value type to a variable type flag name. For example, TagValueType.String
        /// gives VariableTypeFlag.Text.ToString(), which is "Text"; unknown values fall back to
        /// "Analog".
        /// </summary>
        private string GetVariableStr(int valueType)
        {
            string flag;
            switch (valueType)
            {
                case (int)(TagValueType.Digital):
                    flag = VariableTypeFlag.Digital.ToString();
                    break;
                case (int)(TagValueType.String):
                    flag = VariableTypeFlag.Text.ToString();
                    break;
                default:
                    flag = VariableTypeFlag.Analog.ToString();
                    break;
            }
            return flag;
        }



        /// <summary>
        /// Depth-first merge into the model: missing subgroups are created and recursed into, and
        /// leaves are added or retyped. Existing variables of the same name and type are kept
        /// unchanged.
        /// </summary>
        private void CreateVariableGroup(VariableGroup variableGroup,SimpleTagGroupNode tagGroupNode)
        {
            try
            {
                var variablerGroupCollection = variableGroup.ChildGroups;
                foreach (NodeBase node in tagGroupNode.Nodes)
                {
                    //子组
                    SimpleTagGroupNode subTagGroup = node as SimpleTagGroupNode;
                    if (subTagGroup != null)
                    {
                        VariableGroup subVariableGroup = variablerGroupCollection[subTagGroup.Name];
                        if (subVariableGroup == null)
                        {
                            subVariableGroup = new VariableGroup(subTagGroup.Name);
                            variablerGroupCollection.Add(subVariableGroup);
                        }
                        CreateVariableGroup(subVariableGroup, subTagGroup);
                    }
                    else
                    {
                        //叶子节点
                        SimpleTagNode leafNode = node as SimpleTagNode;
                        if (leafNode != null)
                        {
                            // When a view model for this group path exists, changes go through it
                            // so that the open display updates; otherwise the model is edited
                            // directly.
                            if (VariableGroupViewModel.ContainsVariableGroupViewModel(variableGroup.AbsolutePath))//线显示里面有数据
                            {
                                var variableParentGroup = VariableGroupViewModel.GetInstance(variableGroup, false);
                                CreateChildGroupVariable(node, variableParentGroup);
                            }
                            else
                            {
                                string Name = leafNode.Name;
                                VariableBase variableExisted = variableGroup.ChildVariables[Name];
                                // On a type mismatch, the old variable is removed and rebuilt
                                // below with only its name, so its other settings are not carried
                                // over.
                                if (variableExisted != null && (int)leafNode.ValueType != variableExisted.GetVariableType())
                                {
                                    variableGroup.ChildVariables.Remove(variableExisted);
                                    variableExisted = null;
                                }
                                if (variableExisted == null)
                                {
                                    switch (leafNode.ValueType)
                                    {
                                        case TagValueType.Digital: variableExisted = new DigitalVariable(Name); break;
                                        case TagValueType.String: variableExisted = new TextVariable(Name); break;
                                        default: variableExisted = new AnalogVariable(Name){ MaxValue = 99999999, MinValue = -99999999 }; break;
                                    }
                                    variableGroup.ChildVariables.Add(variableExisted);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so any groups and variables handled before the
                // failure stay in place.
                Logger.Error(e.Message);
            }
        }
    }
}
