/*
 * Ordered, name-indexed collection of the user scripts that belong to one group. A list keeps
 * order and positions, while a case-insensitive dictionary maps each Name to its script, and every
 * add, insert, replace and remove updates both. Each script accepted must have a non-empty Name
 * not already present, ignoring case. It gets its ParentGroup set to the owning group, which is
 * how its AbsolutePath is formed. The non-generic IList members pass their argument through Cast
 * and then use the same logic as the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Helper;
using DIAView.Common.Interface;
using LantaDex.HMI.ClientService.Loggers;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.UserScript
{
    public partial class UserScriptCollection : IList
    {
        private readonly Dictionary<string, UserScript> _collectionDictionary;
        private readonly List<UserScript> _collectionList;
        private readonly UserScriptGroup _parent;

        public UserScriptCollection() : this(null)
        {
        }

        public UserScriptCollection(UserScriptGroup parent)
        {
            _parent = parent;
            _collectionList = new List<UserScript>();
            _collectionDictionary = new Dictionary<string, UserScript>(StringComparer.InvariantCultureIgnoreCase);
        }

        public UserScript this[string key]
        {
            get
            {
                UserScript script;
                _collectionDictionary.TryGetValue(key, out script);

                // Returns null for an unknown key, and also for an entry whose Name has been set
                // to null since it was added. The key itself must not be null, since Dictionary
                // rejects null keys.
                return (script != null && script.Name == null) ? null : script;
            }
        }

        #region IEnumerable Members

        public IEnumerator<UserScript> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        #endregion

        #region ICollection Members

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
            // A null value is ignored here, while the typed Insert throws for null.
            if (value == null)
                return;
            UserScript script = Cast(value);
            Insert(index, script);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // An index at or past the end is ignored; a negative index still throws from the list.
            if (index >= _collectionList.Count)
                return;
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

        public void Remove(UserScript item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
        }

        public void Add(UserScript item)
        {
            AddHelper(item);
        }

        public bool Contains(UserScript item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(UserScript[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(UserScript item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, UserScript item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Names are compared ignoring case, so "Run" is rejected when "run" is already
            // present.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // The parent link is set before storing, so the script's AbsolutePath reflects this
            // group.
            item.ParentGroup = _parent;

            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public UserScript this[int index]
        {
            get { return _collectionList[index]; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                UserScript old = _collectionList[index];
                UserScript existing;
                // Replacing a script with one of the same name is allowed, because the name then
                // maps to the old script itself. Putting a new "A" over "a" at index 0 passes,
                // while a name held by another entry throws. All checks run before anything
                // changes, so a rejected value leaves the collection as it was.
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                    throw new Exception("name is null or name already exists");

                // The old name is removed before the new one is added, so the dictionary's Add
                // does not meet a duplicate when the names match.
                _collectionDictionary.Remove(old.Name);
                value.ParentGroup = _parent;
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private int AddHelper(UserScript item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
                throw new Exception("name is null or name already exists");

            item.ParentGroup = _parent;

            // The position is the count before adding, which is the index the item lands at and
            // what IList.Add must return: with three items present, the new one is at index 3.
            var result = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return result;
        }

        private void AddItemToDictionary(UserScript item)
        {
            _collectionDictionary.Add(item.Name, item);
        }

        public void Sort(Comparison<UserScript> comparison)
        {
            // Only the list is reordered; name lookups are unaffected.
            _collectionList.Sort(comparison);
        }

        public UserScript Find(Predicate<UserScript> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<UserScript> action)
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
