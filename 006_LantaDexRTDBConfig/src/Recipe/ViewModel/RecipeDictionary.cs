/*
 * Provides a Dictionary that writes and reads itself as XML and raises a CollectionChanged event
 * when entries are added, removed, changed or cleared. WriteXml emits each pair as a KeyValue
 * element holding the serialized key and then the serialized value, and ReadXml reads that same
 * layout back through Add. Add, Clear, Remove and the key indexer hide the base members with new.
 * Their events and relaxed rules therefore apply only through a RecipeDictionary reference; calls
 * through Dictionary or IDictionary go straight to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;

namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
    /// <summary>
    /// 字典发生改变时的参数
    /// </summary>
    public class CollectionChangedArgs<T> : EventArgs
    {
        /// <summary>
        /// 元素名称
        /// </summary>
        public T ElementName { get; set; }

        /// <summary>
        /// 是添加、删除、还是改变
        /// </summary>
        public CollectionFlag Flag { get; set; }

        /// <summary>
        /// Clear passes default(TKey) as the element name, since no single key applies.
        /// </summary>
        public CollectionChangedArgs(T elmentName, CollectionFlag flag)
        {
            this.ElementName = elmentName;
            this.Flag = flag;
        }

    }


    /// <summary>
    /// DiaView的字典类集合，主要目的是实现序列化和反序列化功能
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    [Serializable]
    public class RecipeDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        /// <summary>
        /// 字典改变的事件
        /// </summary>
        [field: NonSerializedAttribute()]
        public event EventHandler<CollectionChangedArgs<TKey>> CollectionChanged;

        /// <summary>
        /// 触发字典改变事件
        /// </summary>
        /// <param name="elmentName"></param>
        /// <param name="flag"></param>
        protected void OnCollectionChanged(TKey elmentName, CollectionFlag flag)
        {
            // The delegate is copied to a local before the null test, so a handler removed in
            // between cannot cause a call on null.
            EventHandler<CollectionChangedArgs<TKey>> handler = CollectionChanged;
            if (handler != null) handler(this, new CollectionChangedArgs<TKey>(elmentName, flag));
        }


        /// <summary>
        /// 将字典节点以xml方式输出
        /// </summary>
        /// <param name="write"></param>
        public void WriteXml(System.Xml.XmlWriter write)
        {
            // Writes only the pair elements; the caller writes the surrounding element, as
            // IXmlSerializable expects. New serializers are created on every call.
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> keyValue in this)
            {
                write.WriteStartElement("KeyValue");

                keySerializer.Serialize(write, keyValue.Key);
                valueSerializer.Serialize(write, keyValue.Value);
                write.WriteEndElement();
            }
        }


        /// <summary>
        /// 从xml文件里反序列化成实体
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // An empty, self-closing container has no end tag to consume, so the reader is moved
            // past it and nothing is added.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty) return;

            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // Reads KeyValue elements until the container's end tag, and MoveToContent skips
            // whitespace between pairs. Each pair goes through the hiding Add, so a repeated key
            // keeps its first value and every new pair raises an Add event.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("KeyValue");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                Add(key, value);
                reader.MoveToContent();

            }
            reader.ReadEndElement();

        }

        /// <summary>
        /// 这个方法并没有被使用
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // IXmlSerializable allows null here.
            return null;
        }

        /// <summary>
        /// 添加key-value对，如果已经包含此key就返回
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public new void Add(TKey key, TValue value)
        {
            // A duplicate key is skipped with no exception and no event, unlike Dictionary.Add.
            if (this.ContainsKey(key)) return;
            base.Add(key, value);
            OnCollectionChanged(key, CollectionFlag.Add);
        }


        /// <summary>
        /// 清除所有元素
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            OnCollectionChanged(default(TKey), CollectionFlag.Clear);
        }


        /// <summary>
        /// 移除元素
        /// </summary>
        /// <param name="key"></param>
        public new bool Remove(TKey key)
        {
            // The Delete event is raised whether or not the key was present; the returned result
            // tells which.
            bool result = base.Remove(key);
            OnCollectionChanged(key, CollectionFlag.Delete);
            return result;
        }


        /// <summary>
        /// get,set字典属性,set时如果key不存在或value没发生变化则直接返回
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public new TValue this[TKey key]
        {
            get
            {
                // A missing key reads as default(TValue) instead of throwing.
                return this.ContainsKey(key) ? base[key] : default(TValue);
            }
            set
            {
                // The setter never adds a key: a missing key is ignored, and a value equal by
                // Object.Equals raises no event.
                if (!ContainsKey(key)) return;
                if (!Object.Equals(base[key], value))
                {
                    base[key] = value;
                    OnCollectionChanged(key, CollectionFlag.Change);
                }
            }
        }


        /// <summary>
        /// 根据索引查找值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TValue this[int index]
        {
            get
            {
                // Position follows the enumeration order of Values, and a new list is built on
                // each call; an index outside 0 to Count-1 gives default(TValue).
                return index >= 0 && index < Count ? this.Values.ToList()[index] : default(TValue);
            }
        }


        /// <summary>
        /// 与set属性不同的是value为值类型，不设置修改事件，set时如果key不存在或value没发生变化则直接返回
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        internal void SetValue(TKey key, TValue value)
        {

            // Same rules as the key setter, but no CollectionChanged event is raised.
            if (!this.ContainsKey(key)) return;
            if (!Object.Equals(base[key], value))
            {
                base[key] = value;
            }
        }
    }
}
