using Newtonsoft.Json.Linq;
using System;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    /// <summary>
    /// Edits applied to saved project JSON during upgrade. Each operation takes a node and a
    /// condition that decides which nodes are changed. CustomChange runs any given action on the
    /// matching nodes.
    /// </summary>
    public interface iConvert
    {
        /// <summary>
        /// 给满足某一个条件的节点增加属性
        /// </summary>
        /// <param name="node"></param>
        /// <param name="condition"></param>
        /// <param name="addAttrName"></param>
        /// <param name="defValue"></param>
        void AddAttributeName(JObject node, Func<JObject, bool> condition, string addAttrName, object defValue);

        /// <summary>
        /// 将满足某一个条件的节点属性名称修改为新的属性名称
        /// </summary>
        /// <param name="node"></param>
        /// <param name="condition"></param>
        /// <param name="targetAttrName"></param>
        /// <param name="replaceAttrName"></param>
        void ChangeAttributeName(JObject node, Func<JObject, bool> condition, string targetAttrName, string replaceAttrName);

        /// <summary>
        /// 删除满足某个条件节点的某个属性
        /// </summary>
        /// <param name="node"></param>
        /// <param name="condition"></param>
        /// <param name="targetAttrName"></param>
        void DeleteAttributeName(JObject node, Func<JObject, bool> condition, string targetAttrName);

        /// <summary>
        /// 改变满足某个条件节点的属性值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="condition"></param>
        /// <param name="targetAttrName"></param>
        /// <param name="changeValue"></param>
        void ChangeAttributeValue(JObject node, Func<JObject, bool> condition, string targetAttrName, object changeValue);

        /// <summary>
        /// 对满足某个条件的节点做特殊处理
        /// </summary>
        /// <param name="node"></param>
        /// <param name="condition"></param>
        /// <param name="action"></param>
        void CustomChange(JObject node, Func<JObject, bool> condition, Action<JObject> action);
    }

    /// <summary>
    /// Numbered from 1, so 0, an unset value, matches no member. The explicit numbers stay fixed if
    /// members are reordered.
    /// </summary>
    public enum ConvertType
    {
        HMIElement = 1,
        HMIAnimation = 2,
        HMIAction = 3
    }
}
