/*
 * Applies attribute edits to the element nodes themselves across a tree. Each method tests the
 * condition on the current node and edits it if it matches, then recurses into every object in its
 * "Children" array. The order is depth-first pre-order, so a parent is changed before any of its
 * descendants. A condition therefore sees a node only after its ancestors have been edited. Unlike
 * the event and animation converters, nested Events or Animations arrays are not visited.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class HMIElementConvert : BaseConvert
    {
        public override void AddAttributeName(
                JObject node,
                Func<JObject, bool> condition,
                string addAttrName,
                object defValue)
        {
            // Adds addAttrName with defValue or overwrites it. Removing the key first avoids
            // JObject.Add's duplicate-key exception and places the key last.
            if (condition.Invoke(node))
            {
                if (node.ContainsKey(addAttrName)) node.Remove(addAttrName);
                node.Add(addAttrName, new JValue(defValue));
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                // The child array is cast to JArray and each item to JObject, so any other shape
                // throws InvalidCastException.
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    this.AddAttributeName((JObject)jk, condition, addAttrName, defValue);
                });
            }
        }

        public override void ChangeAttributeName(JObject node, 
                Func<JObject, bool> condition,
                string targetAttrName,
                string replaceAttrName)
        {
            // Only nodes that both match and carry the old key are renamed; Add throws if
            // replaceAttrName is already present.
            if (condition.Invoke(node) && node.ContainsKey(targetAttrName))
            {
                node.Add(replaceAttrName, node[targetAttrName]);
                node.Remove(targetAttrName);
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    this.ChangeAttributeName((JObject)jk, condition, targetAttrName, replaceAttrName);
                });
            }
        }

        public override void ChangeAttributeValue(
                JObject node, Func<JObject, bool> condition,
                string targetAttrName, object changeValue)
        {
            // The value is swapped only when the key exists, so this never introduces a new
            // attribute.
            if (condition.Invoke(node) && node.ContainsKey(targetAttrName))
            {
                node[targetAttrName] = new JValue(changeValue);
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    this.ChangeAttributeValue((JObject)jk, condition, targetAttrName, changeValue);
                });
            }
        }

        public override void CustomChange(
            JObject node,
            Func<JObject, bool> condition,
            Action<JObject> action)
        {
            // The action runs before the children are visited, so any edit it makes to this node,
            // including to Children, shapes the recursion that follows.
            if (condition.Invoke(node))
            {
                action.Invoke(node);
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    this.CustomChange((JObject)jk, condition, action);
                });
            }
        }

        public override void DeleteAttributeName(
            JObject node, 
            Func<JObject, bool> condition,
            string targetAttrName)
        {
            if (condition.Invoke(node) && node.ContainsKey(targetAttrName))
            {
                node.Remove(targetAttrName);
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    this.DeleteAttributeName((JObject)jk, condition, targetAttrName);
                });
            }
        }
    }
}
