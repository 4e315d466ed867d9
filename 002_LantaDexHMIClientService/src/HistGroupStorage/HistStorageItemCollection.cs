/*
 * Holds the storage items of one group in insertion order and indexes them by name, ignoring case,
 * keeping list and dictionary in step. Untyped IList calls are converted by Cast, which also
 * deserializes Json.NET containers, and then go to the typed members. Those refuse null items,
 * empty names and names another item already holds. Sort, Find and ForEach use only the list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LantaDex.HMI.ClientService.Model;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    [Serializable()]
    public class HistStorageItemCollection : System.Collections.IList
    {
        /// <summary>
        /// Name-keyed view of the same items the list holds, one entry per item.
        /// </summary>
        private readonly Dictionary<string, HistStorageItem> _collectionDictionary;
        private readonly List<HistStorageItem> _collectionList;

        /// <summary>
        /// Not marked NonSerialized, so serializing this collection also takes in the parent group.
        /// </summary>
        private readonly HistStorageGroup _parent;

        #region ctor

        public HistStorageItemCollection()
            : this(null)
        {
        }

        public HistStorageItemCollection(HistStorageGroup parent)
        {
            _parent = parent;
            _collectionList = new List<HistStorageItem>();
            // "Temp" and "temp" are one key under this comparer, so the second add of them throws.
            _collectionDictionary = new Dictionary<string, HistStorageItem>(StringComparer.InvariantCultureIgnoreCase);
        }

        #endregion

        public HistStorageItem this[string key]
        {
            get
            {
                HistStorageItem item;
                _collectionDictionary.TryGetValue(key, out item);
                // Null for an unknown name or for an item whose Name was cleared after adding; a
                // null key throws.
                return null != item && null == item.Name ? null : item;
            }
        }

        public IEnumerator<HistStorageItem> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)_collectionList).CopyTo(array, index);
        }

        public int Count
        {
            get { return _collectionList.Count; }
        }

        /// <summary>
        /// No code here assigns SyncRoot or IsSynchronized, so they stay null and false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        #endregion

        #region IList Members

        public int Add(object value)
        {
            // Null and non-item values throw in Cast; the result is the appended item's index.
            return AddHelper(Cast(value));
        }


        public bool Contains(object value)
        {
            // Cast runs first, so a wrong type throws instead of returning false.
            return _collectionList.Contains(Cast(value));
        }

        public void Clear()
        {
            _collectionList.Clear();
            _collectionDictionary.Clear();
        }
        
        public int IndexOf(object value)
        {
            return _collectionList.IndexOf(Cast(value));
        }

        public void Insert(int index, object value)
        {
            if (null == value)
            {
                // Null is skipped quietly here, whereas Add throws for it.
                return;
            }
            HistStorageItem node = Cast(value);
            Insert(index, node);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // Indexes at or after the end are ignored; negative ones throw in the list indexer.
            if (index >= _collectionList.Count)
            {
                return;
            }
            Remove(_collectionList[index]);
        }

        object System.Collections.IList.this[int index]
        {
            get { return _collectionList[index]; }
            // Passes through the typed setter, keeping the name checks and dictionary sync.
            set { this[index] = Cast(value); }
        }

        /// <summary>
        /// Not assigned here; both IsReadOnly and IsFixedSize read false.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }


        #endregion


        #region Custom IList implementation

        public void Remove(HistStorageItem item)
        {
            // Removed from the list by reference and from the dictionary by name; reading Name
            // means item cannot be null.
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(HistStorageItem item)
        {
            AddHelper(item);
        }

        public bool Contains(HistStorageItem item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(HistStorageItem[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(HistStorageItem item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, HistStorageItem item)
        {
            if ((item == null)) {
                throw new ArgumentNullException("item");
            }

            // Same checks as AddHelper; List.Insert then throws for an index outside 0..Count.
            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public HistStorageItem this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                // The old item is read before the null check, so a bad index throws before a null
                // value is reported.
                HistStorageItem old = _collectionList[index];
                if ((value == null)) {
                    throw new ArgumentNullException("value");
                }
                HistStorageItem existing;
                // The name may already be taken only by the item being replaced, e.g. putting a
                // new "Flow" where "FLOW" was; any other holder of the name causes a throw.
                if (String.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                // The old key is dropped first so that keeping the same name does not collide on
                // add.
                _collectionDictionary.Remove(old.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        #endregion



 

        #region Private methods

        private HistStorageItem Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // A Json.NET JObject or JArray is re-read from its JSON text as a HistStorageItem; any
            // other value must already be one.
            if (value is Newtonsoft.Json.Linq.JContainer)
            {
                value = Newtonsoft.Json.JsonConvert.DeserializeObject<HistStorageItem>(value.ToString());
            }
            var item = value as HistStorageItem;
            if ((!(value is HistStorageItem)))
                throw new ArgumentException("HistRecordItem");
            return item;
        }

        private int AddHelper(HistStorageItem item)
        {
            if ((item == null))
            {
                throw new ArgumentNullException("item");
            }

            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // The count before appending is the index the new item gets.
            int index = _collectionList.Count;

            _collectionList.Add(item);
            AddItemToDictionary(item);
            return index;
        }

        private void AddItemToDictionary(HistStorageItem item)
        {
            // Dictionary.Add throws on duplicates; callers check the name before calling.
            _collectionDictionary.Add(item.Name, item);
        }

        public void Sort(Comparison<HistStorageItem> comparison)
        {
            // Only the list order changes; name lookup is unchanged.
            _collectionList.Sort(comparison);
        }

        public HistStorageItem Find(Predicate<HistStorageItem> match)
        {
            return _collectionList.Find(match);
        }
        public void ForEach(Action<HistStorageItem> action)
        {
            _collectionList.ForEach(action);
        }
        #endregion




        #region IList members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }
        #endregion
    }
}
