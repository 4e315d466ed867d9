/*
 * Extension methods on CrossRefModel. GetRoot climbs from a node through its Parent chain and
 * returns the topmost ancestor, which is the node with no Parent.
 */
using DIAView.Common.CrossReferenceModel.Model;
using System;

namespace DVStudio.WindowSearchAndReplace.ExtenedFunction
{
    public static class ExtenedCrossRefModel
    {
        /// <summary>
        /// 返回搜索根文件夹节点信息
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="crossRefModel"></param>
        /// <returns></returns>
        public static CrossRefModel GetRoot(this CrossRefModel CrossRefModel, CrossRefModel crossRefModel)
        {
            // The receiver is not used, so the root is found from the second argument:
            // a.GetRoot(b) returns the root of b's tree.
            return GetParentNodeUntilRoot(crossRefModel);
        }

        private static CrossRefModel GetParentNodeUntilRoot(CrossRefModel crossRefModel)
        {
            // A node whose Parent is null is its own root. Otherwise the method recurses once per
            // ancestor, so with a tree Root/Folder/Item, starting at Item takes two steps and
            // returns Root.
            if (crossRefModel.Parent == null)
            {
                return crossRefModel;
            }
            return GetParentNodeUntilRoot(crossRefModel.Parent);
        }

        /// <summary>
        /// 插入列表（old）
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="desCrossRefModel"></param>
        /// <param name="srcCrossRefModel"></param>
        /// <returns></returns>
        public static bool InsertNode(this CrossRefModel CrossRefModel, CrossRefModel desCrossRefModel, CrossRefModel srcCrossRefModel)
        {
            throw new Exception();
        }

        /// <summary>
        /// 删除子节点（old）
        /// </summary>
        /// <param name="CrossRefModel"></param>
        /// <param name="crossRefModel"></param>
        /// <param name="execute"></param>
        /// <returns></returns>
        public static bool DeleteChildNode(this CrossRefModel CrossRefModel, CrossRefModel crossRefModel, Func<CrossRefModel, bool> execute)
        {
            throw new Exception();
        }
    }
}
