/*
 * Keeps an ordered, name-indexed set of alarms belonging to one alarm group. A list holds the
 * order and serves every index-based, enumeration, sort and search call. A case-insensitive
 * dictionary maps each name to its alarm, so names must be unique regardless of case. Every add,
 * insert and replace writes to both stores and sets the item's ParentGroup to the owning group.
 * Every remove and clear takes the item out of both, which keeps the list and the dictionary
 * holding the same items.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LantaDex.HMI.ClientService.Alarm
{
    public class AlarmCollection : IList
    {
        /// <summary>
        /// Keys compare ignoring case, so "Pump1" and "PUMP1" count as the same name and cannot
        /// both be stored.
        /// </summary>
        private readonly Dictionary<string, AlarmBase> _collectionDictionary;
        private readonly List<AlarmBase> _collectionList;

        /// <summary>
        /// Copied into ParentGroup of each alarm that is added, inserted or set. The parameterless
        /// constructor leaves it null, so items added there get a null parent.
        /// </summary>
        private readonly AlarmGroup _parent;

        public AlarmCollection() : this(null)
        {
        }

        public AlarmCollection(AlarmGroup parent)
        {
            _parent = parent;
            _collectionList = new List<AlarmBase>();
            _collectionDictionary = new Dictionary<string, AlarmBase>(StringComparer.InvariantCultureIgnoreCase);
        }

        public AlarmBase this[string key]
        {
            // A missing key yields null through TryGetValue. A stored alarm whose Name is now null
            // is also reported as null.
            get
            {
                AlarmBase alarm;
                _collectionDictionary.TryGetValue(key, out alarm);
                if (alarm != null && alarm.Name == null)
                {
                    //alarmBase 为空
                    return null;
                }

                return alarm;
            }
        }


        public IEnumerator<AlarmBase> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection) _collectionList).CopyTo(array, index);
        }

        public int Count
        {
            get { return _collectionList.Count; }
        }

        public object SyncRoot { get; private set; }
        public bool IsSynchronized { get; private set; }

        /// <summary>
        /// Non-generic IList entry point; a value that is not an AlarmBase throws in Cast before
        /// any change.
        /// </summary>
        public int Add(object value)
        {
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

        /// <summary>
        /// A null value is silently ignored here, while the typed Insert throws for null.
        /// </summary>
        public void Insert(int index, object value)
        {
            if (value == null)
            {
                return;
            }
            var alarm = Cast(value);
            Insert(index, alarm);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        /// <summary>
        /// An index at or past Count is ignored. A negative index still throws from the list
        /// indexer.
        /// </summary>
        public void RemoveAt(int index)
        {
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

        /// <summary>
        /// Removes from the list by reference and from the dictionary by the item's current Name.
        /// </summary>
        public void Remove(AlarmBase item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(AlarmBase item)
        {
            AddHelper(item);
        }

        public bool Contains(AlarmBase item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(AlarmBase[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(AlarmBase item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, AlarmBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Unlike Add, a missing name or a duplicate name throws here instead of being skipped.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            item.ParentGroup = _parent;
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public AlarmBase this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                var old = _collectionList[index];
                AlarmBase existing;
                // Reusing a name is allowed only when it belongs to the element being replaced.
                // Swapping the alarm at index 0 named "P1" for another "P1" passes, but using a
                // name held by index 1 throws.
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }

                // The old name is dropped before the new entry is added, so replacing with the
                // same name does not collide in Dictionary.Add.
                _collectionDictionary.Remove(old.Name);
                value.ParentGroup = _parent;
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private AlarmBase Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var alarm = value as AlarmBase;
            if (!(value is AlarmBase))
            {
                throw new ArgumentException("AlarmBase");
            }
            return alarm;
        }

        /// <summary>
        /// Returns the new item's index, which is the count before adding: with 3 alarms the result
        /// is 3. An empty or duplicate name returns -1 and changes nothing.
        /// </summary>
        private int AddHelper(AlarmBase item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                return -1;
            }

            item.ParentGroup = _parent;
            var result = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return result;
        }

        private void AddItemToDictionary(AlarmBase item)
        {
            _collectionDictionary.Add(item.Name, item);
        }

        public void Sort(Comparison<AlarmBase> comparison)
        {
            // Reorders only the list. The dictionary is keyed by name, so lookups stay valid.
            _collectionList.Sort(comparison);
        }

        public AlarmBase Find(Predicate<AlarmBase> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<AlarmBase> action)
        {
            _collectionList.ForEach(action);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }
    }
}
