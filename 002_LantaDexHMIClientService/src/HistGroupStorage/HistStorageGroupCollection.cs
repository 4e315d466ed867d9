/*
 * Holds storage groups in a list for order and in a dictionary keyed by name, ignoring case, for
 * lookup, and keeps both in step. Untyped IList calls pass through Cast, which also deserializes
 * Json.NET containers into groups, before reaching the typed Add, Insert, indexer and Remove.
 * Adding, inserting or replacing refuses a null group, an empty name or a name held by another
 * group. Keys() returns a copy of the names held.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LantaDex.HMI.ClientService.Model;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    public class HistStorageGroupCollection : System.Collections.IList
    {
        /// <summary>
        /// Must hold exactly the groups in _collectionList, each under its Name.
        /// </summary>
        private readonly Dictionary<string, HistStorageGroup> _collectionDictionary;
        private readonly List<HistStorageGroup> _collectionList;

        /// <summary>
        /// Keeps the owning service out of binary serialization.
        /// </summary>
        [NonSerialized]
        private readonly HistGroupsStorageService _parent;

        #region ctor

        public HistStorageGroupCollection()
            : this(null)
        {
        }

        public HistStorageGroupCollection(HistGroupsStorageService parent)
        {
            _parent = parent;
            _collectionList = new List<HistStorageGroup>();
            // With this comparer "Line1" and "LINE1" count as the same name.
            _collectionDictionary = new Dictionary<string, HistStorageGroup>(StringComparer.InvariantCultureIgnoreCase);
        }

        #endregion

        public HistStorageGroup this[string key]
        {
            get
            {
                HistStorageGroup item;
                _collectionDictionary.TryGetValue(key, out item);
                // Returns null both when the name is missing and when the found group's Name is
                // now null; a null key throws from TryGetValue.
                return null != item && null == item.Name ? null : item;
            }
        }

        public IEnumerator<HistStorageGroup> GetEnumerator()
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
        /// Never set in this class, so SyncRoot is null and IsSynchronized is false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        #endregion

        #region IList Members

        public int Add(object value)
        {
            // Cast rejects null and foreign types with exceptions; the returned value is the
            // appended group's index.
            return AddHelper(Cast(value));
        }


        public bool Contains(object value)
        {
            // Casting first means a wrong-typed argument throws rather than giving false.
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
                // A null value is ignored here, unlike Add, which throws for it.
                return;
            }
            HistStorageGroup node = Cast(value);
            Insert(index, node);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // Past-the-end indexes do nothing; negative ones throw from the list.
            if (index >= _collectionList.Count)
            {
                return;
            }
            Remove(_collectionList[index]);
        }

        object System.Collections.IList.this[int index]
        {
            get { return _collectionList[index]; }
            // Uses the typed setter so the name rules and dictionary sync are kept.
            set { this[index] = Cast(value); }
        }

        /// <summary>
        /// Not set anywhere here; IsReadOnly and IsFixedSize both stay false.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }


        #endregion


        #region Custom IList implementation

        /// <summary>
        /// The list is searched by reference and the dictionary by name, so a null item throws when
        /// Name is read.
        /// </summary>
        public void Remove(HistStorageGroup item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(HistStorageGroup item)
        {
            AddHelper(item);
        }

        public bool Contains(HistStorageGroup item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(HistStorageGroup[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(HistStorageGroup item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, HistStorageGroup item)
        {
            if ((item == null)) {
                throw new ArgumentNullException("item");
            }

            // The same check as AddHelper runs before List.Insert, which throws for an index
            // outside 0..Count.
            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public HistStorageGroup this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if ((value == null))
                {
                    throw new ArgumentNullException("value");
                }
                HistStorageGroup old = _collectionList[index];
                HistStorageGroup existing;
                // A taken name is accepted only if it is held by the group being replaced, e.g.
                // renaming "Shift" to "SHIFT" in place, because the lookup finds that same old
                // object.
                if (String.IsNullOrEmpty(value.Name) || (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                // Removing the old key before adding avoids a duplicate-key throw when the name is
                // kept.
                _collectionDictionary.Remove(old.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        #endregion



 

        #region Private methods

        private HistStorageGroup Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // JSON containers from Json.NET are re-read from their text as a HistStorageGroup;
            // other values must already be that type.
            if (value is Newtonsoft.Json.Linq.JContainer)
            {
                value = Newtonsoft.Json.JsonConvert.DeserializeObject<HistStorageGroup>(value.ToString());
            }
            var item = value as HistStorageGroup;
            if ((!(value is HistStorageGroup)))
                throw new ArgumentException("HistRecordGroup");
            return item;
        }

        private int AddHelper(HistStorageGroup item)
        {
            if ((item == null))
            {
                throw new ArgumentNullException("item");
            }

            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // The count taken before appending equals the new group's position.
            int index = _collectionList.Count;

            _collectionList.Add(item);
            AddItemToDictionary(item);
            return index;
        }

        private void AddItemToDictionary(HistStorageGroup item)
        {
            // Throws on a duplicate key; callers check the name beforehand.
            _collectionDictionary.Add(item.Name, item);
        }

        /// <summary>
        /// Changes list order only; name lookup is unaffected.
        /// </summary>
        public void Sort(Comparison<HistStorageGroup> comparison)
        {
            _collectionList.Sort(comparison);
        }

        public HistStorageGroup Find(Predicate<HistStorageGroup> match)
        {
            return _collectionList.Find(match);
        }
        public void ForEach(Action<HistStorageGroup> action)
        {
            _collectionList.ForEach(action);
        }
        #endregion




        #region IList members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        public string[] Keys()
        {
            // A new array each call, so later changes to the collection do not show in it; names
            // keep the case they were added with.
            return null == _collectionDictionary ? null : _collectionDictionary.Keys.ToArray();
        }


        #endregion
    }
}
