/*
 * Provides the default converter, whose five JObject editing methods all throw
 * NotSupportedException, and a factory that picks a subclass by ConvertType. Subclasses override
 * these methods to walk a node and its "Children" array recursively. Callers get an instance from
 * GetInstance and then call the editing method they need on a root node.
 */
using Newtonsoft.Json.Linq;
using System;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class BaseConvert : iConvert
    {
        /// <summary>
        /// Key of the nested child-element array that every subclass follows when it recurses.
        /// </summary>
        protected static readonly string ChildrenKeyName = "Children";

        public virtual void AddAttributeName(
                JObject node,
                Func<JObject, bool> condition,
                string addAttrName,
                object defValue)
        {
            // Reached whenever a subclass does not override the method, and always on a plain
            // BaseConvert.
            throw new NotSupportedException();
        }

        public virtual void ChangeAttributeName(
                JObject node,
                Func<JObject, bool> condition,
                string targetAttrName,
                string replaceAttrName)
        {
            throw new NotSupportedException();
        }

        public virtual void CustomChange(
                JObject node,
                Func<JObject, bool> condition,
                Action<JObject> action)
        {
            throw new NotSupportedException();
        }

        public virtual void ChangeAttributeValue(JObject node,
                Func<JObject, bool> condition,
                string targetAttrName, object changeValue)
        {
            throw new NotSupportedException();
        }
        public virtual void DeleteAttributeName(JObject node,
                Func<JObject, bool> condition,
                string targetAttrName)
        {
            throw new NotSupportedException();
        }

        public static BaseConvert GetInstance(ConvertType cType)
        {
            switch (cType)
            {
                case ConvertType.HMIElement:
                    return new HMIElementConvert();
                case ConvertType.HMIAnimation:
                    return new HMIAnimationConvert();
                case ConvertType.HMIAction:
                    return new HMIActionConvert();
                // Any other ConvertType yields a plain BaseConvert, so every editing call on it
                // throws NotSupportedException.
                default:
                    return new BaseConvert();
            }
        }
    }
}
