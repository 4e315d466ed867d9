/*
 * Keeps named script functions in insertion order and also indexes them by name, ignoring case.
 * Every add, insert, replace, remove and clear updates the list, the name-to-function dictionary
 * and FunctionDictionary together, so the last one always maps each held name to that function's
 * Content. Untyped IList calls first go through Cast, which also rebuilds Json.NET JSON containers
 * as ScriptFunction objects. They then reach the typed members, which reject empty or duplicate
 * names before touching any store. Sort, Find and ForEach work on the list alone and leave the
 * name maps as they are.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace LantaDex.HMI.ClientService.GlobalFunction
{
    [Serializable()]
    public class FunctionCollection : System.Collections.IList
    {
        /// <summary>
        /// Name lookup for the same objects the list holds; entries are added and removed in step
        /// with _collectionList.
        /// </summary>
        private readonly Dictionary<string, ScriptFunction> _collectionDictionary;
        /// <summary>
        /// Holds the order; Count, positional indexing, enumeration and CopyTo all read this list.
        /// </summary>
        private readonly List<ScriptFunction> _collectionList;

        /// <summary>
        /// Keeps the owning module out of the binary-serialized graph.
        /// </summary>
        [NonSerialized]
        private readonly ScriptModule _parent;

        #region ctor

        public FunctionCollection()
            : this(null)
        {
        }

        public FunctionCollection(ScriptModule parent)
        {
            _parent = parent;
            _collectionList = new List<ScriptFunction>();
            // Because the comparer ignores case, "Init" and "INIT" are one key, so adding the
            // second is refused as a duplicate.
            _collectionDictionary = new Dictionary<string, ScriptFunction>(StringComparer.InvariantCultureIgnoreCase);
            FunctionDictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        }

        #endregion

        public ScriptFunction this[string key]
        {
            get
            {
                ScriptFunction item;
                _collectionDictionary.TryGetValue(key, out item);
                // Gives null for an unknown name and also when the stored function's Name has
                // since become null; a null key makes TryGetValue throw.
                return null != item && null == item.Name ? null : item;
            }
        }

        public IEnumerator<ScriptFunction> GetEnumerator()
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
        /// Not assigned in this class, so SyncRoot stays null and IsSynchronized stays false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        #endregion

        #region IList Members

        public int Add(object value)
        {
            // Cast throws on null or a wrong type; AddHelper returns the position the item was
            // appended at.
            return AddHelper(Cast(value));
        }


        public bool Contains(object value)
        {
            // The value is cast first, so null or a non-function argument throws instead of giving
            // false.
            return _collectionList.Contains(Cast(value));
        }

        public void Clear()
        {
            _collectionList.Clear();
            _collectionDictionary.Clear();
            FunctionDictionary.Clear();
        }

        public int IndexOf(object value)
        {
            return _collectionList.IndexOf(Cast(value));
        }

        public void Insert(int index, object value)
        {
            // Unlike Add, a null value is silently ignored here.
            if (null == value)
            {
                return;
            }
            ScriptFunction node = Cast(value);
            Insert(index, node);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // An index at or past the end does nothing; a negative one still throws from the list
            // indexer.
            if (index >= _collectionList.Count)
            {
                return;
            }
            Remove(_collectionList[index]);
        }

        object System.Collections.IList.this[int index]
        {
            get { return _collectionList[index]; }
            // Goes through the typed setter so the name checks and both dictionary updates still
            // apply.
            set { this[index] = Cast(value); }
        }

        /// <summary>
        /// Never assigned here, so both IsReadOnly and IsFixedSize report false.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }


        #endregion


        #region Custom IList implementation

        /// <summary>
        /// Removes from the list by reference but from both dictionaries by name; item's Name is
        /// read, so item must not be null.
        /// </summary>
        public void Remove(ScriptFunction item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
            FunctionDictionary.Remove(item.Name);
        }

        public void Add(ScriptFunction item)
        {
            AddHelper(item);
        }

        public bool Contains(ScriptFunction item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(ScriptFunction[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(ScriptFunction item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, ScriptFunction item)
        {
            if ((item == null)) {
                throw new ArgumentNullException("item");
            }

            // Same name rules as AddHelper; the index is then checked by List.Insert, which throws
            // outside 0..Count.
            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public ScriptFunction this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                ScriptFunction old = _collectionList[index];
                // A name already in the map passes only when it belongs to the function being
                // replaced: replacing "Calc" at index 2 with a new "calc" works because the map's
                // "calc" entry is that old object, while a name held by any other function throws.
                if (String.IsNullOrEmpty(value.Name) || (_collectionDictionary.ContainsKey(value.Name) && !ReferenceEquals(_collectionDictionary[value.Name], old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                // The old entries go first, so giving the new function the old name does not make
                // Dictionary.Add throw.
                _collectionDictionary.Remove(old.Name);
                FunctionDictionary.Remove(old.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        #endregion



 

        #region Private methods

        private ScriptFunction Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // A JObject or JArray is turned back into text and deserialized as a ScriptFunction;
            // any other value must already be one.
            if (value is Newtonsoft.Json.Linq.JContainer)
            {
                value = Newtonsoft.Json.JsonConvert.DeserializeObject(value.ToString(), typeof(ScriptFunction));
            }
            var item = value as ScriptFunction;
            if ((!(value is ScriptFunction)))
                throw new ArgumentException("ScriptFunction");
            return item;
        }

        private int AddHelper(ScriptFunction item)
        {
            if ((item == null))
            {
                throw new ArgumentNullException("item");
            }

            if (String.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // Count before the append is the new item's index, which IList.Add must return.
            int index = _collectionList.Count;

            _collectionList.Add(item);
            AddItemToDictionary(item);
            return index;
        }

        private void AddItemToDictionary(ScriptFunction item)
        {
                // Dictionary.Add throws on a duplicate key, which is why every caller checks the
                // name first.
                _collectionDictionary.Add(item.Name, item);
            FunctionDictionary.Add(item.Name, item.Content);
        }

        /// <summary>
        /// Only the list order changes; name lookups and FunctionDictionary stay the same.
        /// </summary>
        public void Sort(Comparison<ScriptFunction> comparison)
        {
            _collectionList.Sort(comparison);
        }

        public ScriptFunction Find(Predicate<ScriptFunction> match)
        {
            return _collectionList.Find(match);
        }
        public void ForEach(Action<ScriptFunction> action)
        {
            _collectionList.ForEach(action);
        }
        #endregion




        #region IList members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        /// <summary>
        /// 函数与内容键值对
        /// </summary>
        public Dictionary<string, string> FunctionDictionary
        {
            set;
            get;
        }
        #endregion
    }
}
