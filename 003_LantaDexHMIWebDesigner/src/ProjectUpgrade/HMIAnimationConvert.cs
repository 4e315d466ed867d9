/*
 * Applies attribute edits to the items in each element's "Animations" array, throughout an element
 * tree. For every node, the condition is tested against each animation object, not the element,
 * and matches are edited in place. The method then calls itself on every object in "Children" with
 * unchanged arguments, so the traversal is depth-first and a parent's animations change before
 * those of its descendants. Element properties are never touched, and a node without "Animations"
 * or "Children" is simply skipped for that part.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class HMIAnimationConvert : BaseConvert
    {
        /// <summary>
        /// Key of the per-element animation array; its content is cast to JArray, so it must be a
        /// JSON array of objects.
        /// </summary>
        protected static readonly string AnimationKeyName = "Animations";

        /// <summary>
        /// Puts addAttrName with defValue on each matching animation, whether or not the key was
        /// there before.
        /// </summary>
        public override void AddAttributeName(
                JObject node, 
                Func<JObject, bool> condition,
                string addAttrName,
                object defValue)
        {

            if (node.ContainsKey(HMIAnimationConvert.AnimationKeyName))
            {
                JArray animations = (JArray)node[HMIAnimationConvert.AnimationKeyName];
                // The items are copied into a List first so that List.ForEach can be used on them.
                animations.ToList().ForEach(ani =>
                {
                    JObject aniNode = ani as JObject;
                    if (condition.Invoke(aniNode))
                    {
                        // Dropping an existing key before Add prevents JObject.Add from throwing
                        // on a duplicate; the attribute is then placed last among the animation's
                        // properties.
                        if (aniNode.ContainsKey(addAttrName)) aniNode.Remove(addAttrName);
                        aniNode.Add(addAttrName, new JValue(defValue));
                    }
                });
            }

            if (node.ContainsKey(BaseConvert.ChildrenKeyName))
            {
                JArray children = (JArray)node[BaseConvert.ChildrenKeyName];
                children.ToList().ForEach(jk =>
                {
                    // Children are cast to JObject, and the same condition and value travel down
                    // to every level.
                    this.AddAttributeName((JObject)jk, condition, addAttrName, defValue);
                });
            }
        }

        /// <summary>
        /// Moves the value of targetAttrName to the key replaceAttrName on matching animations that
        /// have the old key; the rest are unchanged.
        /// </summary>
        public override void ChangeAttributeName(
                JObject node, 
                Func<JObject, bool> condition,
                string targetAttrName,
                string replaceAttrName)
        {
            if (node.ContainsKey(HMIAnimationConvert.AnimationKeyName))
            {
                JArray animations = (JArray)node[HMIAnimationConvert.AnimationKeyName];
                animations.ToList().ForEach(ani =>
                {
                    JObject aniNode = ani as JObject;
                    if (condition.Invoke(aniNode) && aniNode.ContainsKey(targetAttrName))
                    {
                        // The new key is added before the old one is removed; JObject.Add throws
                        // if an animation already has replaceAttrName.
                        aniNode.Add(replaceAttrName, aniNode[targetAttrName]);
                        aniNode.Remove(targetAttrName);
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
        /// Overwrites targetAttrName on matching animations only where the key already exists; an
        /// absent key is not created.
        /// </summary>
        public override void ChangeAttributeValue(
                JObject node, Func<JObject, bool> condition,
                string targetAttrName, object changeValue)
        {
            if (node.ContainsKey(HMIAnimationConvert.AnimationKeyName))
            {
                JArray animations = (JArray)node[HMIAnimationConvert.AnimationKeyName];
                animations.ToList().ForEach(ani =>
                {
                    JObject aniNode = ani as JObject;
                    if (condition.Invoke(aniNode) && aniNode.ContainsKey(targetAttrName))
                    {
                        aniNode[targetAttrName] = new JValue(changeValue);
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
        /// Hands each matching animation object to the action, for edits that the other methods
        /// cannot make.
        /// </summary>
        public override void CustomChange(
                JObject node,
                Func<JObject, bool> condition, 
                Action<JObject> action)
        {
            if (node.ContainsKey(HMIAnimationConvert.AnimationKeyName))
            {
                JArray animations = (JArray)node[HMIAnimationConvert.AnimationKeyName];
                animations.ToList().ForEach(ani =>
                {
                    JObject aniNode = ani as JObject;
                    if (condition.Invoke(aniNode))
                    {
                        action.Invoke(aniNode);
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
        /// Strips targetAttrName from matching animations that carry it; elements and non-matching
        /// animations keep their properties.
        /// </summary>
        public override void DeleteAttributeName(
                JObject node,
                Func<JObject, bool> condition,
                string targetAttrName)
        {
            if (node.ContainsKey(HMIAnimationConvert.AnimationKeyName))
            {
                JArray animations = (JArray)node[HMIAnimationConvert.AnimationKeyName];
                animations.ToList().ForEach(ani =>
                {
                    JObject aniNode = ani as JObject;
                    if (condition.Invoke(aniNode) && aniNode.ContainsKey(targetAttrName))
                    {
                        aniNode.Remove(targetAttrName);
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
