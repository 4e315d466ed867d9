/*
 * Keeps an ordered list of variables together with a case-insensitive name index, so items can be
 * reached by position or by name. Every add, insert or indexed set stamps the item's ParentGroup
 * with the owning group passed to the constructor. The name rules are loose. Add silently skips a
 * null, empty or already indexed name. Insert and the indexed setter put any non-null item into
 * the list and index it only if its name is free. Count, Sort, Find and enumeration all work on
 * the list, in its current order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// 变量集合
    /// </summary>
    public class VariableCollection : IList
    {
        /// <summary>
        /// Built with InvariantCultureIgnoreCase, so "Pump1" and "PUMP1" are one key; it holds at
        /// most one item per name and never a null name.
        /// </summary>
        readonly Dictionary<string, VariableBase> _collectionDictionary;
        /// <summary>
        /// Holds every item, including unnamed ones and repeated names, and fixes the order used by
        /// enumeration and positional access.
        /// </summary>
        readonly List<VariableBase> _collectionList;

        [NonSerialized]
        readonly VariableGroup _parent;

        public VariableCollection()
            : this(null)
        {
        }

        /// <summary>
        /// A null parent is allowed; items added then get a null ParentGroup.
        /// </summary>
        public VariableCollection(VariableGroup parent)
        {
            this._parent = parent;
            this._collectionList = new List<VariableBase>();
            this._collectionDictionary = new Dictionary<string, VariableBase>(StringComparer.InvariantCultureIgnoreCase);
        }


        /// <summary>
        /// Returns null both for an unknown name and when the indexed item's Name is null at lookup
        /// time; there is no setter by name.
        /// </summary>
        public VariableBase this[string key]
        {
            get
            {
                VariableBase e;
                this._collectionDictionary.TryGetValue(key, out e);
                if (e != null && e.Name == null)
                {
                    return null;
                }
                return e;
            }
        }

        public IEnumerator<VariableBase> GetEnumerator()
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
        /// SyncRoot, IsSynchronized, IsReadOnly and IsFixedSize are never set in this class, so
        /// they read null, false, false and false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        /// <summary>
        /// Unlike the typed Add, this returns a position: the new one, or 0 when the item was
        /// skipped for its name. Non-VariableBase values throw from Cast.
        /// </summary>
        public int Add(object value)
        {
            return this.AddHelper(this.Cast(value));
        }

        /// <summary>
        /// Goes through Cast, so a null or a value of another type throws instead of returning
        /// false.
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
            // A null value is ignored here, whereas the typed Insert throws for null.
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
            // An index at or past Count is ignored; a negative one still throws from the list
            // indexer.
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

        /// <summary>
        /// List.Remove drops only the first reference-equal entry, and the name entry goes only if
        /// it belongs to this item.
        /// </summary>
        public void Remove(VariableBase item)
        {
            this._collectionList.Remove(item);
            this.RemoveItemFromDictionary(item);
        }

        public void Add(VariableBase item)
        {
            this.AddHelper(item);
        }

        public bool Contains(VariableBase item)
        {
            return this._collectionList.Contains(item);
        }

        public void CopyTo(VariableBase[] array, int arrayIndex)
        {
            this._collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(VariableBase item)
        {
            return this._collectionList.IndexOf(item);
        }

        /// <summary>
        /// There is no name check here. A second item named "A" is placed in the list, but lookup
        /// by "A" still finds the first one.
        /// </summary>
        public void Insert(int index, VariableBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            item.ParentGroup = this._parent;
            this._collectionList.Insert(index, item);
            this.AddItemToDictionary(item);
        }

        public VariableBase this[int index]
        {
            get
            {
                return this._collectionList[index];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Reading the old item first makes an out-of-range index throw before anything
                // changes. Its name entry is then released so the new item can take the same name.
                this.RemoveItemFromDictionary(this._collectionList[index]);
                value.ParentGroup = this._parent;
                this._collectionList[index] = value;
                this.AddItemToDictionary(value);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentException for any value that is not a
        /// VariableBase.
        /// </summary>
        private VariableBase Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            var item = value as VariableBase;
            if (!(value is VariableBase))
            {
                throw new ArgumentException("VariableBase");
            }
            return item;
        }

        private int AddHelper(VariableBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // A null, empty or already indexed name makes the call return 0 without adding
            // anything or setting ParentGroup.
            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                return 0;
            }
            item.ParentGroup = this._parent;
            // Captured before the add, so it is the new item's position, e.g. 3 when the list
            // already held three items.
            var index = this._collectionList.Count;
            this._collectionList.Add(item);
            this.AddItemToDictionary(item);
            return index;
        }

        private void AddItemToDictionary(VariableBase item)
        {
            // Dictionary.Add throws on an existing key, so a repeated name keeps the first item. An
            // item without a name stays in the list only.
            if (item.Name == null || this._collectionDictionary.ContainsKey(item.Name))
            {
                return;
            }
            this._collectionDictionary.Add(item.Name, item);
        }

        private void RemoveItemFromDictionary(VariableBase item)
        {
            // Only the item its name maps to loses the entry, so an earlier item of the same name
            // is still found by it.
            VariableBase e;
            if (item.Name != null && this._collectionDictionary.TryGetValue(item.Name, out e) && e == item)
            {
                this._collectionDictionary.Remove(item.Name);
            }
        }

        /// <summary>
        /// Reorders only the list; name lookups are unaffected.
        /// </summary>
        public void Sort(Comparison<VariableBase> comparison)
        {
            this._collectionList.Sort(comparison);
        }

        public VariableBase Find(Predicate<VariableBase> match)
        {
            return this._collectionList.Find(match);
        }

        public void ForEach(Action<VariableBase> action)
        {
            this._collectionList.ForEach(action);
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }
    }
}
