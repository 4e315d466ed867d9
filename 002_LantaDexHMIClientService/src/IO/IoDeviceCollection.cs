/*
 * Stores IoDevice objects in a List, which keeps their order and index positions, and in a
 * Dictionary keyed by Name for case-insensitive lookup. Every mutating method updates both stores
 * so they stay in step. Adding a device whose name already exists replaces the earlier one. A
 * device with a null or empty name is skipped by Add, but Insert and the int indexer reject it
 * with an exception. Each device placed in the dictionary gets its ParentGroup set to the
 * IoService passed to the constructor, which may be null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace LantaDex.HMI.ClientService.IO
{

    public class IoDeviceCollection : IList
    {
        /// <summary>
        /// Uses InvariantCultureIgnoreCase, so "PLC1" and "plc1" count as the same key.
        /// </summary>
        private readonly Dictionary<string, IoDevice> _collectionDictionary;
        private readonly List<IoDevice> _collectionList;
        private readonly IoService ioServicePatent;

        public IoDeviceCollection()
            : this(null)
        {
        }

        public IoDeviceCollection(IoService parent)
        {
            ioServicePatent = parent;
            _collectionList = new List<IoDevice>();
            _collectionDictionary = new Dictionary<string, IoDevice>(
                StringComparer.InvariantCultureIgnoreCase);
        }

        public IoDevice this[string key]
        {
            get
            {
                IoDevice io;
                _collectionDictionary.TryGetValue(key, out io);
                // A missing key leaves io null. A device whose Name has since been set to null is
                // also reported as absent. A null key throws from TryGetValue.
                return io != null && io.Name == null ? null : io;
            }
        }

        #region IEnumerable<IoDevice>

        public IEnumerator<IoDevice> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        #endregion

        #region ICollection

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_collectionList).CopyTo(array, index);
        }

        public int Count
        {
            get { return _collectionList.Count; }
        }

        /// <summary>
        /// Never assigned, so SyncRoot is null and IsSynchronized is false. IsReadOnly and
        /// IsFixedSize below are likewise always false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        #endregion

        #region IList

        public int Add(object value)
        {
            // Returns the list count after the add, not the new item's index. A device with an
            // empty name leaves the count unchanged.
            return AddHelper(Cast(value));
        }

        public bool Contains(object value)
        {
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
            // Unlike Add, a null value is ignored here instead of throwing.
            if (value != null)
            {
                IoDevice IODevice = Cast(value);
                Insert(index, IODevice);
            }
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // An index at or past the end returns quietly; a negative index throws from the list
            // indexer.
            if (index >= _collectionList.Count)
            {
                return;
            }
            Remove(_collectionList[index]);
        }

        object IList.this[int index]
        {
            get { return _collectionList[index]; }
            set { this[index] = Cast(value); }
        }

        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        #endregion

        #region IList<IoDevice>

        public void Remove(IoDevice item)
        {
            // The list is searched with exact, case-sensitive ==, while the dictionary removal
            // below uses the case-insensitive comparer. A null item throws NullReferenceException,
            // and a null Name makes Dictionary.Remove throw.
            int inde = _collectionList.FindIndex(m => m.Name == item.Name);
            if (inde >= 0)
            {
                _collectionList.RemoveAt(inde);
            }
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(IoDevice item)
        {
            AddHelper(item);
        }

        public bool Contains(IoDevice item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(IoDevice[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(IoDevice item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, IoDevice item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // The duplicate check is case-insensitive, matching the dictionary comparer.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public IoDevice this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                var old = _collectionList[index];
                IoDevice existing;
                // The replaced device's own name is allowed again. For example, putting a new
                // device named "a" over "A" at index 0 finds existing == old and proceeds. The old
                // key is removed before the new one is added, so Dictionary.Add does not see a
                // duplicate.
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                _collectionDictionary.Remove(old.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        #endregion

        #region HelperMethods

        private IoDevice Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            var device = value as IoDevice;
            // Non-IoDevice values throw ArgumentException; null was handled above.
            if (!(value is IoDevice))
            {
                throw new ArgumentException("IODevice");
            }

            return device;
        }

        private int AddHelper(IoDevice item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Replace step, for example with list [A, B] and a new device named "b". The old B is
            // removed from both stores and the new device is appended, giving [A, b] and returning
            // 2. The new device goes to the end, not to B's old position.
            if (!string.IsNullOrEmpty(item.Name) && _collectionDictionary.ContainsKey(item.Name))
            {
                var t = _collectionDictionary[item.Name];
                _collectionDictionary.Remove(item.Name);
                _collectionList.Remove(t);
            }
            if (!string.IsNullOrEmpty(item.Name) && !_collectionDictionary.ContainsKey(item.Name))
            {
                _collectionList.Add(item);
                AddItemToDictionary(item);
            }

            return _collectionList.Count;
        }

        /// <summary>
        /// Dictionary.Add throws on an existing key, so each caller checks for or removes the name
        /// first.
        /// </summary>
        private void AddItemToDictionary(IoDevice item)
        {
            item.ParentGroup = ioServicePatent;
            _collectionDictionary.Add(item.Name, item);
        }

        #endregion
        /// <summary>
        /// Reorders only the list. The dictionary has no order, so name lookups are unaffected.
        /// </summary>
        public void Sort(Comparison<IoDevice> comparison)
        {
            _collectionList.Sort(comparison);
        }

        public IoDevice Find(Predicate<IoDevice> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<IoDevice> action)
        {
            _collectionList.ForEach(action);
        }



        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        public List<IoDevice> Where(Func<IoDevice, bool> predicate)
        {
            // Builds a new List on each call; changing that list does not affect the collection.
            return (from IoDevice d in _collectionList
                    where predicate(d)
                    select d).ToList();
        }
    }
}
