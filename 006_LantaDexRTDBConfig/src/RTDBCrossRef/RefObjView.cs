/*
 * Builds the tree of variable groups and variables shown in the cross-reference browser. GetRefObj
 * first refreshes the Terminals map of referenced paths. GetVisualObject then walks the group
 * list, turns each group into a node through GetVariableGroupNode, and hangs it under its parent's
 * node. Leaf nodes carry the references found for their path, and their icon shows whether they
 * are referenced and whether they are struct elements or plain variables.
 */
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System.Collections.Generic;
using System.Windows;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class RefObjView : ICrossRefObjView
    {
        /// <summary>
        /// Its Terminals map, keyed by absolute path, is read here to attach references to nodes;
        /// the same instance can be shared with RefReplace.
        /// </summary>
        public VariableRefData VariableRefData { get; set; }

        public RefObjView(VariableRefData variableRefData)
        {
            this.VariableRefData = variableRefData;
        }

        #region private method
        /// <summary>
        /// build object reference tree
        /// </summary>
        private VisualObject GetVisualObject(VariableGroup variableGroup)
        {
            // Maps each group's AbsolutePath to its node so a child group can find its parent's
            // node; a parent must be processed before its children, or the parent lookup below
            // throws KeyNotFoundException.
            Dictionary<string, VisualObject> variableGroupVoDic = new Dictionary<string, VisualObject>();
            VisualObject rootVisualObject = null;

            List<VariableGroup> variableGroups = new List<VariableGroup>();
            this.VariableRefData.AddVariableGroups(variableGroup, variableGroups);
            foreach (VariableGroup variableGroupItem in variableGroups)
            {
                VisualObject variableGroupVisualObject = GetVariableGroupNode(variableGroupItem);

                #region add variableGroup node to its parent node
                if (variableGroupItem.ParentGroup != null)
                {
                    VisualObject parentVisualObject = variableGroupVoDic[variableGroupItem.ParentGroup.AbsolutePath];
                    int index = 0;
                    // Finds the first leaf child so subgroups stay ahead of variables. Example:
                    // children [SubA, v1, v2] give index 1, yielding [SubA, NewSub, v1, v2]; with
                    // no leaves the group is appended.
                    for (; index < parentVisualObject.Children.Count; index++)
                    {
                        if (parentVisualObject.Children[index].Terminal) break;
                    }
                    parentVisualObject.Children.Insert(index, variableGroupVisualObject);
                    variableGroupVisualObject.Parent = parentVisualObject;
                }
                #endregion

                variableGroupVoDic.Add(variableGroupItem.AbsolutePath, variableGroupVisualObject);
                // The first group produced by AddVariableGroups becomes the root; an empty list
                // leaves it null.
                if (rootVisualObject == null) rootVisualObject = variableGroupVisualObject;
            }

            return rootVisualObject;
        }

        private VisualObject GetVariableGroupNode(VariableGroup variableGroup)
        {
            // The group named "Var" shows the localized variable dictionary title instead of its
            // raw name; a null ParentGroup marks the root, which gets the root icon and no parent
            // path.
            VisualObject variableGroupVisualObject = new VisualObject
            {
                Content = (variableGroup.Name == "Var" ? Resource.VariableDictionary : variableGroup.Name),
                IconPath = variableGroup.ParentGroup == null ? "VariableRoot" : "Variable",
                ParentObjPath = variableGroup.ParentGroup == null ? null : variableGroup.ParentGroup.AbsolutePath
            };

            // Struct variables are groups too; their icon overrides the plain group icon chosen
            // above.
            if (variableGroup is StructVariable)
            {
                variableGroupVisualObject.IconPath = IconResource.ImagePathDictionary["StructVariable"];
            }

            // A group's own path may be referenced as well, in which case its references are
            // attached to the group node.
            if (this.VariableRefData.Terminals.ContainsKey(variableGroup.AbsolutePath))
            {
                variableGroupVisualObject.CrossRefInfos = this.VariableRefData.Terminals[variableGroup.AbsolutePath];
            }

            // 得到其之下的变量叶子节点
            string variableGroupPath = variableGroup.AbsolutePath;
            foreach (VariableViewModel variableViewModel in VariableGroupViewModel.GetInstance(variableGroup, false).Children)
            {
                VisualObject variableLeafVisualObject = new VisualObject
                {
                    Content = variableViewModel.Name,
                    Parent = variableGroupVisualObject,
                    Terminal = true,
                    ParentObjPath = variableGroup.AbsolutePath
                };

                // Leaf keys are the group path plus "." plus the name, e.g. "Var.Line1" and
                // "Speed" give "Var.Line1.Speed", and must match a Terminals key for the leaf to
                // count as referenced.
                if (this.VariableRefData.Terminals.ContainsKey(variableGroupPath + "." + variableViewModel.Name))
                {
                    variableLeafVisualObject.CrossRefInfos = this.VariableRefData.Terminals[variableGroupPath + "." + variableViewModel.Name];
                    
                    // Referenced leaves get the yellow light, or the element light when the owning
                    // group is a struct variable; unreferenced leaves get the gray counterparts
                    // below.
                    variableLeafVisualObject.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                    if (variableViewModel.VariableGroupViewModel.VariablerGroup is StructVariable)
                    {
                        variableLeafVisualObject.IconPath = IconResource.ImagePathDictionary["ElementLight"];
                    }
                }
                else
                {
                    variableLeafVisualObject.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                    if (variableViewModel.VariableGroupViewModel.VariablerGroup is StructVariable)
                    {
                        variableLeafVisualObject.IconPath = IconResource.ImagePathDictionary["ElementGray"];
                    }
                }
                variableGroupVisualObject.Children.Add(variableLeafVisualObject);
            }

            return variableGroupVisualObject;
        }
        #endregion

        public VisualObject GetRefObj()
        {
            // Terminals must be refreshed before the tree is built because GetVariableGroupNode
            // only reads it; RefReplace.GetObjectRefDic may later reuse this same map and then
            // clear it.
            this.VariableRefData.Terminals = this.VariableRefData.GetVariableRefDictionary();

            VisualObject visualContext = GetVisualObject(this.VariableRefData.VariableGroup);

            return visualContext;
        }
    }
}
