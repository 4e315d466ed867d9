/*
 * Ordered, name-indexed collection of the child groups of one user script group. A list holds
 * order and positions, a case-insensitive dictionary maps each Name to its group, and each add,
 * insert, replace and remove updates both. Only groups with a non-empty Name not yet present,
 * ignoring case, are accepted, and each one accepted gets its ParentGroup set to the owning group.
 * The non-generic IList members first pass the value through Cast, which also turns Json.NET
 * JObject values into groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using Newtonsoft.Json.Linq;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    /// 用户脚本组合
    /// </summary>
    public class UserScriptGroupCollection : IList
    {
        private readonly Dictionary<string, UserScriptGroup> _collectionDictionary;
        private readonly List<UserScriptGroup> _collectionList;
        private readonly UserScriptGroup _parent;

        public UserScriptGroupCollection() : this(null)
        {

        }


        public UserScriptGroupCollection(UserScriptGroup parent)
        {
            _parent = parent;
            _collectionList = new List<UserScriptGroup>();
            _collectionDictionary = new Dictionary<string, UserScriptGroup>(StringComparer.InvariantCultureIgnoreCase);
        }

        public UserScriptGroup this[string key]
        {
            get
            {
                UserScriptGroup task;
                _collectionDictionary.TryGetValue(key, out task);

                // Gives null for a missing key and for a group whose Name was set to null after it
                // was added; a null key throws from the dictionary.
                return (task != null && task.Name == null) ? null : task;
            }
        }

        #region IEnumerable Members

        public IEnumerator<UserScriptGroup> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_collectionList).CopyTo(array, index);
        }

        public int Count
        {
            get { return _collectionList.Count; }
        }

        /// <summary>
        /// SyncRoot and IsSynchronized are never assigned, so they read null and false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        #endregion

        #region IList Members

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
            // A null value is ignored here, while the typed Insert throws.
            if (value == null)
                return;
            UserScriptGroup task = Cast(value);
            Insert(index, task);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // An index at or past the end is ignored; a negative one still throws from the list.
            if (index >= _collectionList.Count)
                return;
            Remove(_collectionList[index]);
        }

        object IList.this[int index]
        {
            get { return _collectionList[index]; }
            set { this[index] = Cast(value); }
        }

        /// <summary>
        /// IsReadOnly and IsFixedSize are never assigned and read false.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        #endregion

        public void Remove(UserScriptGroup item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(UserScriptGroup item)
        {
            AddHelper(item);
        }

        public bool Contains(UserScriptGroup item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(UserScriptGroup[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(UserScriptGroup item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, UserScriptGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Names compare ignoring case, so "Main" is refused when "main" is present.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // Setting the parent before storing makes the group's AbsolutePath extend the path of
            // this collection's owner.
            item.ParentGroup = _parent;

            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public UserScriptGroup this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                var old = _collectionList[index];
                // A new group may take the name of the one it replaces, since the name then maps
                // to that same old object; a name owned by another entry throws. The checks come
                // before any change, so a rejected value leaves the collection untouched.
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.ContainsKey(value.Name) && !ReferenceEquals(_collectionDictionary[value.Name], old)))
                    throw new Exception("name is null or name already exists");

                // The old name goes first, so adding the new one cannot collide when both names
                // match.
                _collectionDictionary.Remove(old.Name);
                value.ParentGroup = _parent;
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private UserScriptGroup Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // A JObject, e.g. a group read as raw JSON, is converted with Json.NET before the type
            // check.
            if (value is JObject)
                value = (value as JObject).ToObject<UserScriptGroup>();

            var result = value as UserScriptGroup;
            // Anything that is not a UserScriptGroup after conversion throws ArgumentException.
            if (value is UserScriptGroup == false)
                throw new ArgumentException("Task");
            return result;
        }

        private int AddHelper(UserScriptGroup item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
                throw new Exception("name is null or name already exists");

            item.ParentGroup = _parent;

            // The count before adding is the new item's index, which IList.Add returns: with two
            // groups present, the new one is at index 2.
            var result = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return result;
        }

        private void AddItemToDictionary(UserScriptGroup item)
        {
            _collectionDictionary.Add(item.Name, item);
        }

        public void Sort(Comparison<UserScriptGroup> comparison)
        {
            // Sorting reorders only the list; name lookups stay as they were.
            _collectionList.Sort(comparison);
        }

        public UserScriptGroup Find(Predicate<UserScriptGroup> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<UserScriptGroup> action)
        {
            _collectionList.ForEach(action);
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        #endregion
    }
}
