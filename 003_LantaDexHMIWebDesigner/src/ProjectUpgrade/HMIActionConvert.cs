/*
 * Applies attribute edits to the event items listed under each element's "Events" array, across a
 * whole element tree. Each method first handles the current node's events, testing the condition
 * against each event object rather than the element. It then recurses into each entry of
 * "Children" with the same arguments. The walk is depth-first, so a parent's events are edited
 * before its descendants' events. Elements themselves are never edited, and nodes that lack either
 * key are passed over without error.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class HMIActionConvert : BaseConvert
    {
        /// <summary>
        /// Key of the per-element event array; it must hold a JSON array of objects, since it is
        /// cast to JArray.
        /// </summary>
        protected static readonly string ActionKeyName = "Events";

        /// <summary>
        /// Sets addAttrName to defValue on every matching event, overwriting any value already
        /// there.
        /// </summary>
        public override void AddAttributeName(
                JObject node,
                Func<JObject, bool> condition,
                string addAttrName,
                object defValue)
        {

            if (node.ContainsKey(HMIActionConvert.ActionKeyName))
            {
                JArray actions = (JArray)node[HMIActionConvert.ActionKeyName];
                // ToList copies the items into a List so that List.ForEach can run over them.
                actions.ToList().ForEach(evt =>
                {
                    JObject eventNode = evt as JObject;
                    if (condition.Invoke(eventNode))
                    {
                        // Removing the key first avoids the duplicate-key exception of
                        // JObject.Add, and the attribute then ends up last in the event's property
                        // order.
                        if (eventNode.ContainsKey(addAttrName)) eventNode.Remove(addAttrName);
                        eventNode.Add(addAttrName, new JValue(defValue));
                    }
                });
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    // Each child must be a JObject; the same condition and value are passed down
                    // so the whole subtree is covered.
                    this.AddAttributeName((JObject)jk, condition, addAttrName, defValue);
                });
            }
        }

        /// <summary>
        /// Renames targetAttrName to replaceAttrName on matching events that have the old key;
        /// events without it are left as they are.
        /// </summary>
        public override void ChangeAttributeName(
                JObject node,
                Func<JObject, bool> condition,
                string targetAttrName,
                string replaceAttrName)
        {
            if (node.ContainsKey(HMIActionConvert.ActionKeyName))
            {
                JArray actions = (JArray)node[HMIActionConvert.ActionKeyName];
                actions.ToList().ForEach(evt =>
                {
                    JObject eventNode = evt as JObject;
                    if (condition.Invoke(eventNode) && eventNode.ContainsKey(targetAttrName))
                    {
                        // The value is added under the new name before the old key is removed; Add
                        // throws if replaceAttrName already exists on the event.
                        eventNode.Add(replaceAttrName, eventNode[targetAttrName]);
                        eventNode.Remove(targetAttrName);
                    }
                });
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

        /// <summary>
        /// Replaces the value of targetAttrName only where it already exists on a matching event;
        /// nothing is added when the key is absent.
        /// </summary>
        public override void ChangeAttributeValue(
                JObject node,
                Func<JObject, bool> condition,
                string targetAttrName,
                object changeValue)
        {
            if (node.ContainsKey(HMIActionConvert.ActionKeyName))
            {
                JArray actions = (JArray)node[HMIActionConvert.ActionKeyName];
                actions.ToList().ForEach(evt =>
                {
                    JObject eventNode = evt as JObject;
                    if (condition.Invoke(eventNode) && eventNode.ContainsKey(targetAttrName))
                    {
                        eventNode[targetAttrName] = new JValue(changeValue);
                    }
                });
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
        /// <summary>
        /// Runs an arbitrary action on every matching event object, so callers can make edits the
        /// fixed methods cannot express.
        /// </summary>
        public override void CustomChange(
                JObject node,
                Func<JObject, bool> condition,
                Action<JObject> action)
        {
            if (node.ContainsKey(HMIActionConvert.ActionKeyName))
            {
                JArray actions = (JArray)node[HMIActionConvert.ActionKeyName];
                actions.ToList().ForEach(evt =>
                {
                    JObject eventNode = evt as JObject;
                    if (condition.Invoke(eventNode))
                    {
                        action.Invoke(eventNode);
                    }
                });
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

        /// <summary>
        /// Removes targetAttrName from matching events that have it; other events and the elements
        /// themselves are untouched.
        /// </summary>
        public override void DeleteAttributeName(
                JObject node,
                Func<JObject, bool> condition, 
                string targetAttrName)
        {
            if (node.ContainsKey(HMIActionConvert.ActionKeyName))
            {
                JArray actions = (JArray)node[HMIActionConvert.ActionKeyName];
                actions.ToList().ForEach(evt =>
                {
                    JObject eventNode = evt as JObject;
                    if (condition.Invoke(eventNode) && eventNode.ContainsKey(targetAttrName))
                    {
                        eventNode.Remove(targetAttrName);
                    }
                });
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
