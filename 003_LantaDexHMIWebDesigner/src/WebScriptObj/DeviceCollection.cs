/*
 * Keeps an ordered set of IODevice objects that can be reached by position or by name. Each device
 * is held twice: _collectionList keeps the order, and _collectionDictionary maps its Name,
 * compared case-insensitively, to the same instance. Every add, insert, replace, remove and clear
 * updates both stores. No path stores a null device, a null or empty Name, or a Name already held
 * by another device. Sort, Find and ForEach work on the list alone. The non-generic IList members
 * go through Cast before reaching the typed ones.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 设备集合定义
    /// </summary>
    public class DeviceCollection : IList
    {
        /// <summary>
        /// This is a name-keyed view of the devices in _collectionList. It is built with
        /// InvariantCultureIgnoreCase, so Pump1 and PUMP1 count as the same key.
        /// </summary>
        private readonly Dictionary<String, IODevice> _collectionDictionary;
        /// <summary>
        /// Holds the devices in insertion order, and positions, Count and enumeration all come from
        /// here.
        /// </summary>
        private readonly List<IODevice> _collectionList;

        /// <summary>
        /// Creates both stores, and the other constructor chains here so the two are never missing.
        /// </summary>
        public DeviceCollection()
        {
            _collectionList = new List<IODevice>();
            _collectionDictionary = new Dictionary<String, IODevice>(StringComparer.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// The parent argument is not stored or read, so this behaves exactly like the
        /// parameterless constructor.
        /// </summary>
        public DeviceCollection(IOModel parent) : this()
        {

        }
        public IODevice this[String key]
        {
            get
            {
                IODevice device;
                // A name with no entry leaves device null rather than throwing. A null key throws
                // ArgumentNullException from the dictionary.
                _collectionDictionary.TryGetValue(key, out device);

                // A device whose Name was set to null after it was stored still sits under its old
                // key. This check returns null for it instead of the device.
                if (device != null && device.Name == null)
                {
                    return null;
                }
                return device;
            }
        }

        /// <summary>
        /// An index outside 0..Count-1 throws from the list. The setter goes through SetHelper so
        /// the dictionary stays in step with the list.
        /// </summary>
        public IODevice this[Int32 index]
        {
            get { return _collectionList[index]; }
            set { SetHelper(index, value); }
        }

        Object IList.this[Int32 index]
        {
            get { return _collectionList[index]; }
            // Cast runs first, so a null or non-IODevice value throws before either store changes.
            set { SetHelper(index, Cast(value)); }
        }

        /// <summary>
        /// SetHelper
        /// </summary>
        /// <param name="index">Int32</param>
        /// <param name="item">IODevice</param>
        private void SetHelper(Int32 index, IODevice item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // Reading the old entry first means a bad index throws before either store is touched.
            IODevice old = _collectionList[index];
            IODevice existing;
            // Keeping the old device's own name is allowed because existing then equals old. Take
            // the list A named p and B named q. Setting index 0 to C named q throws, since q maps
            // to B. Setting index 0 to C named P passes, since P matches A case-insensitively.
            if (String.IsNullOrEmpty(item.Name) ||
                (_collectionDictionary.TryGetValue(item.Name, out existing) && !ReferenceEquals(existing, old)))
            {
                throw new Exception("name is null or name already exists");
            }

            // The old key is dropped before the new one is added. Otherwise replacing A named p
            // with C named P would collide in Dictionary.Add.
            if (old.Name != null)
            {
                _collectionDictionary.Remove(old.Name);
            }
            _collectionList[index] = item;
            AddItemToDictionary(item);
        }

        /// <summary>
        /// IsReadOnly, IsSynchronized, SyncRoot and IsFixedSize are never assigned in this class.
        /// They therefore read false, false, null and false.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsSynchronized { get; private set; }

        public object SyncRoot { get; private set; }

        public int Count
        {
            get { return _collectionList.Count; }
        }

        public bool IsFixedSize { get; private set; }

        #region List<>

        /// <summary>
        /// Add(Object)
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>结果返回</returns>
        public Int32 Add(Object value)
        {
            // Cast throws for a null or non-IODevice value, and the index of the new item is
            // returned.
            return AddHelper(Cast(value));
        }

        /// <summary>
        /// Add(IODevice)
        /// </summary>
        /// <param name="item">数据值</param>
        public void Add(IODevice item)
        {
            // Runs the same checks as the object overload but discards the returned index.
            AddHelper(item);
        }

        /// <summary>
        /// AddHelper
        /// </summary>
        /// <param name="item">IODevice</param>
        /// <returns>Int32</returns>
        private Int32 AddHelper(IODevice item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // The name check runs before the list is touched. Dictionary.Add would reject a
            // duplicate anyway, but only after the list had already grown.
            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // The count is taken before the add, so it equals the new item's position. With 3
            // devices stored, the returned value is 3.
            Int32 returnValue = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);

            return returnValue;
        }

        /// <summary>
        /// AddItemToDictionary
        /// </summary>
        /// <param name="item">IODevice Item</param>
        private void AddItemToDictionary(IODevice item)
        {
            // Dictionary.Add throws on an existing key, so every caller validates the name before
            // reaching here.
            _collectionDictionary.Add(item.Name, item);
        }

        /// <summary>
        /// Cast Object to IODevice
        /// </summary>
        /// <param name="value">Kes值</param>
        /// <returns>返回值</returns>
        private IODevice Cast(Object value)
        {
            if (value == null)
            {
                // A null value throws ArgumentNullException, and a value of another type throws
                // ArgumentException below.
                throw new ArgumentNullException("value");
            }

            IODevice returnValue = value as IODevice;

            if (returnValue == null) throw new ArgumentException("IODevice");

            return returnValue;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Enumerates in list order, the same order as the generic GetEnumerator.
            return _collectionList.GetEnumerator();
        }

        /// <summary>
        /// Clear()
        /// </summary>
        public void Clear()
        {
            // Both stores are emptied together so name lookups cannot return removed devices.
            _collectionList.Clear();
            _collectionDictionary.Clear();
        }

        /// <summary>
        /// Contains(IODevice)
        /// </summary>
        /// <param name="item">IODevice</param>
        /// <returns>bool</returns>
        public Boolean Contains(IODevice item)
        {
            // IODevice does not override Equals, so this matches by reference. A different device
            // with the same name is not found.
            return _collectionList.Contains(item);
        }

        /// <summary>
        /// Contains(Object)
        /// </summary>
        /// <param name="value">包含的Object</param>
        /// <returns>包含的Object</returns>
        public Boolean Contains(Object value)
        {
            // A null or non-IODevice argument throws from Cast instead of returning false.
            return _collectionList.Contains(Cast(value));
        }

        /// <summary>
        /// CopyTo(IODevice[], Int32)
        /// </summary>
        /// <param name="array">待复制组</param>
        /// <param name="arrayIndex">复制后索引</param>
        public void CopyTo(IODevice[] array, Int32 arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// CopyTo(Array, Int32)
        /// </summary>
        /// <param name="array">array</param>
        /// <param name="index">Int32</param>
        public void CopyTo(Array array, Int32 index)
        {
            // The array must really be an IODevice[]. Any other array type throws
            // InvalidCastException from the cast.
            CopyTo((IODevice[])array, index);
        }

        /// <summary>
        /// Find(Predicate<IODevice>)
        /// </summary>
        /// <param name="match">Predicate</param>
        /// <returns>IODevice</returns>
        public IODevice Find(Predicate<IODevice> match)
        {
            // Searches the list from the start and returns the first match, or null.
            return _collectionList.Find(match);
        }

        /// <summary>
        /// ForEach(Action<IODevice>)
        /// </summary>
        /// <param name="action">Action</param>
        public void ForEach(Action<IODevice> action)
        {
            // Visits devices in list order, and the dictionary is not involved.
            _collectionList.ForEach(action);
        }

        /// <summary>
        /// GetEnumerator()
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator<IODevice> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        /// <summary>
        /// IndexOf(Object)
        /// </summary>
        /// <param name="value">待索引值</param>
        /// <returns>索引</returns>
        public Int32 IndexOf(Object value)
        {
            // A null argument throws from Cast instead of returning -1.
            return _collectionList.IndexOf(Cast(value));
        }

        /// <summary>
        /// IndexOf(IODevice)
        /// </summary>
        /// <param name="item">待索引项</param>
        /// <returns>索引</returns>
        public Int32 IndexOf(IODevice item)
        {
            return _collectionList.IndexOf(item);
        }

        /// <summary>
        /// Insert(Int32, IODevice)
        /// </summary>
        /// <param name="index">待插入位置</param>
        /// <param name="item">待插入值</param>
        public void Insert(Int32 index, IODevice item)
        {
            if (item == null) throw new ArgumentNullException("item");
            // Applies the same null, empty and duplicate checks as AddHelper before either store
            // changes.
            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // The list insert runs before the dictionary update. An index beyond Count therefore
            // throws with neither store changed.
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        /// <summary>
        /// Insert(Int32, Object)
        /// </summary>
        /// <param name="index">待插入位置</param>
        /// <param name="value">待插入值</param>
        public void Insert(Int32 index, Object value)
        {
            // A null value is ignored silently here, whereas Add(Object) throws for null.
            if (value == null)
            {
                return;
            }

            IODevice castValue = Cast(value);
            Insert(index, castValue);
        }

        /// <summary>
        /// Remove(Object)
        /// </summary>
        /// <param name="value">待移除值</param>
        public void Remove(Object value)
        {
            Remove(Cast(value));
        }

        /// <summary>
        /// Remove(IODevice)
        /// </summary>
        /// <param name="item">待移除值</param>
        public void Remove(IODevice item)
        {
            // Removes the first matching entry from the list, then the key of the device's current
            // Name from the dictionary.
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        /// <summary>
        /// RemoveAt(int)
        /// </summary>
        /// <param name="index">待移除索引</param>
        public void RemoveAt(int index)
        {
            // An index at or past Count is silently ignored. A negative index still throws from
            // the list indexer below.
            if (index >= _collectionList.Count)
            {
                return;
            }

            // load in list and call remove
            Remove(_collectionList[index]);
        }

        /// <summary>
        /// Sort(Comparison<IODevice>)
        /// </summary>
        /// <param name="comparison">Comparison</param>
        public void Sort(Comparison<IODevice> comparison)
        {
            // Only the list is reordered. The dictionary is keyed by name, so name lookups are
            // unaffected.
            _collectionList.Sort(comparison);
        }

        #endregion List<>
    }
}
