/*
 * Keeps child groups in an ordered list plus a case-insensitive name index, and sets each added
 * group's ParentGroup to the owning group. Unlike the variable collection, it enforces unique
 * non-empty names: Add, the typed Insert and the indexed setter throw when a name is null, empty
 * or already taken. Lookup by name goes through the index, while order, enumeration, Sort and Find
 * go through the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// 变量组集合
    /// </summary>
    [Serializable]
    public class VariableGroupCollection : IList
    {
        /// <summary>
        /// Case-insensitive, so "Line1" and "LINE1" clash.
        /// </summary>
        readonly Dictionary<string, VariableGroup> _collectionDictionary;
        readonly List<VariableGroup> _collectionList;
        /// <summary>
        /// Serialization that honors NonSerialized leaves the parent out, so a collection restored
        /// that way has a null parent.
        /// </summary>
        [NonSerialized]
        readonly VariableGroup _parent;
        public VariableGroupCollection()
            : this(null)
        {
        }
        public VariableGroupCollection(VariableGroup parent)
        {
            this._parent = parent;
            this._collectionList = new List<VariableGroup>();
            this._collectionDictionary = new Dictionary<string, VariableGroup>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns null for an unknown name, or when the indexed group's Name is null at lookup
        /// time.
        /// </summary>
        public VariableGroup this[string key]
        {
            get
            {
                VariableGroup group;
                this._collectionDictionary.TryGetValue(key, out group);
                if (group != null && group.Name == null)
                {
                    return null;
                }
                return group;
            }
        }

        public IEnumerator<VariableGroup> GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this._collectionList).CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                return this._collectionList.Count;
            }
        }

        /// <summary>
        /// SyncRoot, IsSynchronized, IsReadOnly and IsFixedSize are never set here, so they read
        /// null, false, false and false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        public int Add(object value)
        {
            return this.AddHelper(this.Cast(value));
        }

        /// <summary>
        /// Goes through Cast, so a null or another type throws instead of returning false.
        /// </summary>
        public bool Contains(object value)
        {
            return this._collectionList.Contains(this.Cast(value));
        }

        public void Clear()
        {
            this._collectionList.Clear();
            this._collectionDictionary.Clear();
        }

        public int IndexOf(object value)
        {
            return this._collectionList.IndexOf(this.Cast(value));
        }

        public void Insert(int index, object value)
        {
            // A null value is ignored here, while the typed Insert throws.
            if (value == null)
                return;
            var item = this.Cast(value);
            this.Insert(index, item);
        }

        public void Remove(object value)
        {
            this.Remove(this.Cast(value));
        }

        public void RemoveAt(int index)
        {
            // Indexes at or past Count are ignored; negative ones throw from the list.
            if (index >= this._collectionList.Count) return;
            this.Remove(this._collectionList[index]);
        }

        object IList.this[int index]
        {
            get
            {
                return this._collectionList[index];
            }
            set
            {
                this[index] = this.Cast(value);
            }
        }

        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        public void Remove(VariableGroup item)
        {
            this._collectionList.Remove(item);
            // The name entry is dropped by the item's Name, after the list removal.
            this._collectionDictionary.Remove(item.Name);
        }

        public void Add(VariableGroup item)
        {
            this.AddHelper(item);
        }

        public bool Contains(VariableGroup item)
        {
            return this._collectionList.Contains(item);
        }

        public void CopyTo(VariableGroup[] array, int arrayIndex)
        {
            this._collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(VariableGroup item)
        {
            return this._collectionList.IndexOf(item);
        }

        public void Insert(int index, VariableGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Checked before any change, so a failed insert leaves both the list and the index
            // untouched.
            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            item.ParentGroup = this._parent;
            this._collectionList.Insert(index, item);
            this.AddItemToDictionary(item);
        }

        public VariableGroup this[int index]
        {
            get
            {
                return _collectionList[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                var old = this._collectionList[index];
                VariableGroup existing;
                // A name already held by the group being replaced is accepted. With [A, B],
                // setting index 0 to a new "A" succeeds, while a new "B" there throws. The check
                // runs before any change.
                if (string.IsNullOrEmpty(value.Name) ||
                    (this._collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                // Frees the old name before the new one is indexed, which lets a same-name
                // replacement pass Dictionary.Add.
                this._collectionDictionary.Remove(old.Name);
                value.ParentGroup = this._parent;
                this._collectionList[index] = value;
                this.AddItemToDictionary(value);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException for a value that is not a
        /// VariableGroup.
        /// </summary>
        private VariableGroup Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            var item = value as VariableGroup;
            if (!(value is VariableGroup))
            {
                throw new ArgumentException("VariableGroup");
            }
            return item;
        }

        private int AddHelper(VariableGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Throws a plain Exception rather than skipping, so callers of Add must handle name
            // clashes.
            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            item.ParentGroup = this._parent;
            // The new group's position, e.g. 2 when two groups were already present.
            var index = this._collectionList.Count;
            this._collectionList.Add(item);
            this.AddItemToDictionary(item);
            return index;
        }

        private void AddItemToDictionary(VariableGroup item)
        {
            // Dictionary.Add throws on an existing key, and every caller checks the name first.
            this._collectionDictionary.Add(item.Name, item);
        }

        /// <summary>
        /// Reorders only the list; name lookup is unchanged.
        /// </summary>
        public void Sort(Comparison<VariableGroup> comparison)
        {
            this._collectionList.Sort(comparison);
        }

        public VariableGroup Find(Predicate<VariableGroup> match)
        {
            return this._collectionList.Find(match);
        }

        public void ForEach(Action<VariableGroup> action)
        {
            this._collectionList.ForEach(action);
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }
    }
}
