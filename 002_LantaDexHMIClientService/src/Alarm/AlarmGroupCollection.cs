/*
 * Keeps the child groups of an alarm group in order and indexed by name. A list holds the order
 * and serves indexing, enumeration, sorting and searching. A case-insensitive dictionary gives
 * lookup by name, which makes names unique ignoring case. Each way of adding, inserting or
 * replacing a group updates both stores and sets its ParentGroup to the owning group. Removal and
 * clearing update both, which keeps the two in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LantaDex.HMI.ClientService.Alarm
{
    public class AlarmGroupCollection : IList
    {
        /// <summary>
        /// Case-insensitive keys: "Line1" and "LINE1" cannot coexist.
        /// </summary>
        private readonly Dictionary<string, AlarmGroup> _collectionDictionary;
        private readonly List<AlarmGroup> _collectionList;

        /// <summary>
        /// Assigned to each stored group's ParentGroup, so AlarmGroup.AbsolutePath and the path
        /// searches can walk upward. It is null when built with the parameterless constructor.
        /// </summary>
        private readonly AlarmGroup _parent;

        public AlarmGroupCollection() : this(null)
        {
        }

        public AlarmGroupCollection(AlarmGroup parent)
        {
            _parent = parent;
            _collectionList = new List<AlarmGroup>();
            _collectionDictionary = new Dictionary<string, AlarmGroup>(StringComparer.InvariantCultureIgnoreCase);
        }

        public AlarmGroup this[string key]
        {
            // Unknown names give null. Because AlarmGroup.Name is settable, a stored group renamed
            // to null afterwards is also treated as absent.
            get
            {
                AlarmGroup alarmGroup;
                _collectionDictionary.TryGetValue(key, out alarmGroup);
                if (alarmGroup != null && alarmGroup.Name == null)
                {
                    //  alarmgroup 为空
                    return null;
                }

                return alarmGroup;
            }
        }

        public IEnumerator<AlarmGroup> GetEnumerator()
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
        /// IList entry point; Cast rejects null and non-AlarmGroup values with an exception before
        /// anything changes.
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

        public void Insert(int index, object value)
        {
            // A null value returns without effect, whereas the typed overload throws.
            if (value == null)
            {
                return;
            }
            var alarmGroup = Cast(value);
            Insert(index, alarmGroup);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // Indexes at or beyond Count are ignored. Negative indexes throw from the list.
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
        /// The dictionary entry is removed under the group's current Name, while the list removes
        /// by reference.
        /// </summary>
        public void Remove(AlarmGroup item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(AlarmGroup item)
        {
            AddHelper(item);
        }

        public bool Contains(AlarmGroup item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(AlarmGroup[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(AlarmGroup item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, AlarmGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // A null or empty name, or a name already stored in any case, throws and leaves both
            // stores unchanged.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            item.ParentGroup = _parent;
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public AlarmGroup this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                var old = _collectionList[index];
                AlarmGroup existing;
                // Allowed when the name is new or belongs to the very group being replaced.
                // Replacing "Line1" with another "Line1" works, but taking a sibling's name
                // throws.
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }

                // Removing the old key first lets a same-named replacement be added without a
                // duplicate-key exception.
                _collectionDictionary.Remove(old.Name);
                value.ParentGroup = _parent;
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private AlarmGroup Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var alarmGroup = value as AlarmGroup;
            if (!(value is AlarmGroup))
            {
                throw new ArgumentException("AlarmGroup");
            }
            return alarmGroup;
        }

        /// <summary>
        /// Returns the index the group lands at, which is the count before the add: with 2 groups
        /// the result is 2. Unlike the alarm collection, duplicates and empty names throw here
        /// instead of returning -1.
        /// </summary>
        private int AddHelper(AlarmGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            item.ParentGroup = _parent;
            var result = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return result;
        }

        private void AddItemToDictionary(AlarmGroup item)
        {
            _collectionDictionary.Add(item.Name, item);
        }

        public void Sort(Comparison<AlarmGroup> comparison)
        {
            // Only the list order changes; name lookups are unaffected.
            _collectionList.Sort(comparison);
        }

        public AlarmGroup Find(Predicate<AlarmGroup> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<AlarmGroup> action)
        {
            _collectionList.ForEach(action);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }
    }
}
