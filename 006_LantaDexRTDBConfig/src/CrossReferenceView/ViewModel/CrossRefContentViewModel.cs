/*
 * Builds a VisualNode tree that shows cross references in reverse. Infos are grouped by their
 * Terminal model, CrossRefModel.CloneTree builds a model tree from those terminals, and that tree
 * is mirrored into VisualNodes. Each leaf then gets one child row per info whose terminal shares
 * its ModelInfo.
 */
using System.Collections.Generic;
using System.Linq;
using DIAView.Common;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel
{
    public class CrossRefContentViewModel
    {
        //通过引用源对象组装成反向树状结构树
        #region 通过CrossRefInfos组合成CrossRefModel
        public static VisualNode ConvertToNode(List<CrossRefInfo> crossRefInfos)
        {
            //通过终端对象去将CrossRefInfos分类
            var dic = Sort(crossRefInfos);
            //将情报info添加到树上
            var root = CrossRefModel.CloneTree(dic.Keys.ToList());
            // The root visual node has no parent.
            var visualNode = VisualNode.GetVisualNode(null, root);
            var visualNodes = new List<VisualNode>();
            // Fills visualNodes with the leaf nodes only, which are the ones that receive info
            // rows.
            GetChildrenVisualNode(root, visualNode, visualNodes);
            foreach (var node in visualNodes)
            {

                // Single throws unless exactly one terminal key shares this leaf's ModelInfo by
                // reference.
                var list = dic.Single(item => ReferenceEquals(item.Key.ModelInfo, node.CrossRefModel.ModelInfo)).Value;
                VisualNode.GetVisualNode(node, list);
            }
            return visualNode;
        }

        private static void GetChildrenVisualNode(CrossRefModel crossRefModel, VisualNode parent, List<VisualNode> list)
        {
            foreach (var model in crossRefModel.Children)
            {
                var node = VisualNode.GetVisualNode(parent, model);
                if (model.Children.Count == 0)
                {
                    list.Add(node);
                }
                GetChildrenVisualNode(model, node, list);
            }
        }
        #endregion

        #region 以终端对象的不同去分类
        private static Dictionary<CrossRefModel, List<CrossRefInfo>> Sort(List<CrossRefInfo> crossRefInfos)
        {
            var dic = new Dictionary<CrossRefModel, List<CrossRefInfo>>();
            foreach (var info in crossRefInfos)
            {
                //按照crossRefInfo.Terminal分门别类的添加到dictionary集合里
                dic.AddKeyValue(info.Terminal, info);
            }
            return dic;
        } 
        #endregion



    }
}
