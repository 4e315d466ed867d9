using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using LantaDex.ReportComponent.Commands;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// How a style property is written when a style is saved as XML.
    /// </summary>
    public enum SerializeXmlBehavior
    {
        /// <summary>The value is written as it is.</summary>
        Default,
        /// <summary>The value is written as its text.</summary>
        SerializeAsString,
        /// <summary>The value is not written.</summary>
        Skip
    }

    /// <summary>
    /// One property of a style store: its name, its type and how it saves.
    /// </summary>
    public sealed class StyleInfoProperty
    {
        internal StyleInfoProperty(StaticData owner, Type propertyType, string propertyName, int index)
        {
            Owner = owner;
            PropertyType = propertyType;
            PropertyName = propertyName;
            Index = index;
        }

        /// <summary>The property table the property belongs to.</summary>
        public StaticData Owner { get; private set; }

        /// <summary>The type of the value.</summary>
        public Type PropertyType { get; private set; }

        /// <summary>The name of the property.</summary>
        public string PropertyName { get; private set; }

        /// <summary>Position in the owner's table.</summary>
        public int Index { get; private set; }

        /// <summary>How the value is written as XML.</summary>
        public SerializeXmlBehavior SerializeXmlBehavior { get; set; }

        /// <summary>True when the value is itself a style (font, borders, margins).</summary>
        public bool IsSubObject
        {
            get { return typeof(StyleInfoBase).IsAssignableFrom(PropertyType); }
        }

        public override string ToString()
        {
            return PropertyName;
        }
    }

    /// <summary>
    /// The table of properties of one kind of style store.
    /// </summary>
    public class StaticData
    {
        private readonly List<StyleInfoProperty> properties = new List<StyleInfoProperty>();

        /// <param name="storeType">The store type the table describes.</param>
        /// <param name="styleType">The style type that reads the store.</param>
        /// <param name="isSubObject">True when the style is a part of another (font, borders).</param>
        public StaticData(Type storeType, Type styleType, bool isSubObject)
        {
            StoreType = storeType;
            StyleType = styleType;
            IsSubObject = isSubObject;
        }

        /// <summary>The store type the table describes.</summary>
        public Type StoreType { get; private set; }

        /// <summary>The style type that reads the store.</summary>
        public Type StyleType { get; private set; }

        /// <summary>True when the style is a part of another.</summary>
        public bool IsSubObject { get; private set; }

        /// <summary>The properties, in the order they were created.</summary>
        public IList<StyleInfoProperty> Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Adds a property to the table.
        /// </summary>
        public StyleInfoProperty CreateStyleInfoProperty(Type type, string name)
        {
            StyleInfoProperty sip = new StyleInfoProperty(this, type, name, properties.Count);
            properties.Add(sip);
            return sip;
        }

        /// <summary>
        /// The property of that name, or null.
        /// </summary>
        public StyleInfoProperty FindStyleInfoProperty(string name)
        {
            return properties.FirstOrDefault(p => p.PropertyName == name);
        }
    }

    /// <summary>
    /// Names the static field that holds the StaticData of a store type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StaticDataFieldAttribute : Attribute
    {
        public StaticDataFieldAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        /// <summary>The name of the field.</summary>
        public string FieldName { get; private set; }
    }

    /// <summary>
    /// The values set on a style; a value not set is taken from the base styles.
    /// </summary>
    [Serializable]
    public abstract class StyleInfoStore : ICloneable
    {
        private Dictionary<int, object> values = new Dictionary<int, object>();

        /// <summary>
        /// The property table of the store type.
        /// </summary>
        protected abstract StaticData StaticDataStore { get; }

        /// <summary>
        /// The property table of the store type.
        /// </summary>
        public StaticData StaticData
        {
            get { return StaticDataStore; }
        }

        /// <summary>
        /// True when no value is set.
        /// </summary>
        public bool IsEmpty
        {
            get { return values.Count == 0; }
        }

        /// <summary>
        /// The properties that hold a value.
        /// </summary>
        public IEnumerable<StyleInfoProperty> SetProperties
        {
            get { return StaticDataStore.Properties.Where(p => values.ContainsKey(p.Index)).ToList(); }
        }

        /// <summary>
        /// True when the property holds a value.
        /// </summary>
        public bool IsValueSet(StyleInfoProperty sip)
        {
            return values.ContainsKey(sip.Index);
        }

        /// <summary>
        /// The value of the property, or null when not set.
        /// </summary>
        public object GetValue(StyleInfoProperty sip)
        {
            object value;
            return values.TryGetValue(sip.Index, out value) ? value : null;
        }

        /// <summary>
        /// Sets the value of the property.
        /// </summary>
        public void SetValue(StyleInfoProperty sip, object value)
        {
            values[sip.Index] = value;
        }

        /// <summary>
        /// Clears the value of the property.
        /// </summary>
        public void ResetValue(StyleInfoProperty sip)
        {
            values.Remove(sip.Index);
        }

        /// <summary>
        /// Clears every value.
        /// </summary>
        public void Clear()
        {
            values.Clear();
        }

        public abstract object Clone();

        /// <summary>
        /// Copies every value into target; part styles are copied, not shared.
        /// </summary>
        public void CopyTo(StyleInfoStore target)
        {
            foreach (KeyValuePair<int, object> pair in values)
            {
                StyleInfoStore sub = pair.Value as StyleInfoStore;
                target.values[pair.Key] = sub != null ? sub.Clone() : pair.Value;
            }
        }

        /// <summary>
        /// Merges the values of source into this store as the modify type says.
        /// </summary>
        public void ModifyStyle(StyleInfoStore source, StyleModifyType type)
        {
            if (type == StyleModifyType.Copy)
            {
                values.Clear();
            }
            foreach (KeyValuePair<int, object> pair in source.values)
            {
                StyleInfoStore sub = pair.Value as StyleInfoStore;
                object current;
                bool isSet = values.TryGetValue(pair.Key, out current);
                switch (type)
                {
                    case StyleModifyType.Remove:
                        values.Remove(pair.Key);
                        break;
                    case StyleModifyType.ApplyNew:
                        if (!isSet)
                        {
                            values[pair.Key] = sub != null ? sub.Clone() : pair.Value;
                        }
                        else if (sub != null && current is StyleInfoStore)
                        {
                            ((StyleInfoStore)current).ModifyStyle(sub, type);
                        }
                        break;
                    default:
                        if (sub != null && current is StyleInfoStore && type == StyleModifyType.Override)
                        {
                            ((StyleInfoStore)current).ModifyStyle(sub, type);
                        }
                        else
                        {
                            values[pair.Key] = sub != null ? sub.Clone() : pair.Value;
                        }
                        break;
                }
            }
        }
    }
}
