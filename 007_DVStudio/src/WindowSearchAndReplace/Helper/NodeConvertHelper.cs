/*
 * Builds a tree of VisualNode objects for display from a flat list of cross-reference entries. The
 * entries are grouped by their Terminal model, a CrossRefModel tree is cloned from those models,
 * and the clone is mirrored into visual nodes. The selected visual nodes then have their grouped
 * entries attached.
 */
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;


namespace DVStudio.WindowSearchAndReplace.Helper
{
    /// <summary>
    /// 节点转换 动画=>CrossRefModel=>VisualNode
    /// </summary>
    public  class NodeConvertHelper
    {
        /// <summary>
        /// ConvertToNode returns the root VisualNode, built with no parent from the cloned model
        /// tree.
        /// </summary>
        public static VisualNode ConvertToNode(List<CrossRefInfo> crossRefInfos)
        {
            var valuePairs = Sort(crossRefInfos);
            var crossRefModel = CrossRefModel.CloneTree(valuePairs.Keys.ToList());
            var rootVisualNode = VisualNode.GetVisualNode(null, crossRefModel);
            var list = new List<VisualNode>();
            GetChildrenVisualNode(crossRefModel, rootVisualNode, list);
            foreach (var visualNode in list)
            {
                // Single demands exactly one group whose key ModelInfo equals the collected node's
                // ModelInfo; it throws when none matches or when several do.
                var cknf = valuePairs.Single(item => item.Key.ModelInfo == visualNode.CrossRefModel.ModelInfo).Value;
                VisualNode.GetVisualNode(visualNode, cknf);
            }
            return rootVisualNode;
        }
        private static void GetChildrenVisualNode(CrossRefModel crossRefModel, VisualNode parent, List<VisualNode> list)
        {
            foreach (var child in crossRefModel.Children)
            {
                var childNode = VisualNode.GetVisualNode(parent, child);
                // Every child gets a visual node, but only leaves and object nodes of CrossRefType
                // ParentHeader with DisplayType "Control" are collected to receive entries.
                if (child.Children.Count == 0)
                {
                    list.Add(childNode);
                }
                else if (child.Children.Count > 0 && child.ModelInfo.IsObj)
                {
                    if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.ParentHeader && child.ModelInfo.TypeInfo.DisplayType == "Control")
                    {
                        list.Add(childNode);
                    }
                }
                // Recursion runs for every child, collected or not, so headers keep getting
                // descendants.
                GetChildrenVisualNode(child, childNode, list);
            }
        }

        /// <summary>
        /// Entries are grouped by their Terminal model via Helper.AddKeyValue.
        /// </summary>
        private static Dictionary<CrossRefModel, List<CrossRefInfo>> Sort(List<CrossRefInfo> crossRefInfos)
        {
            var keyValues = new Dictionary<CrossRefModel, List<CrossRefInfo>>();
            foreach (var model in crossRefInfos)
            {
                DIAView.Common.CrossReferenceModel.Common.Helper.AddKeyValue(keyValues,model.Terminal, model);
            }
            return keyValues;
        }

        /// <summary>
        /// SortDic is like Sort but keyed by the terminal's ParentAbsolutePath string.
        /// </summary>
        private static Dictionary<string, List<CrossRefInfo>> SortDic(List<CrossRefInfo> crossRefInfos)
        {
            var keyValues = new Dictionary<string, List<CrossRefInfo>>();
            foreach (var model in crossRefInfos)
            {
                DIAView.Common.CrossReferenceModel.Common.Helper.AddKeyValue(keyValues, model.Terminal.ModelInfo.ParentAbsolutePath, model);
            }
            return keyValues;
        }
    }
}
