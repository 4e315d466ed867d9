/*
 * Keeps the ordered items of one Recipe, with a list and a case-insensitive name dictionary kept
 * in step. Adding an item fills it with 0d for every element of the owning recipe it lacks. Most
 * changes raise the owning recipe's RecipeIsChanged event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.ClientService.Recipe
{
    [Serializable]
    public class RecipeItemCollection : IList, ICollection, IEnumerable
    {
        private readonly Dictionary<string, RecipeItem> _collectionDictionary;

        private readonly List<RecipeItem> _collectionList;

        /// <summary>
        /// Null after the parameterless constructor; then no values are seeded and no events fire.
        /// </summary>
        [NonSerialized] private readonly Recipe _parent;

        public RecipeItemCollection() : this((Recipe)null)
        {
        }

        public RecipeItemCollection(Recipe parent)
        {
            _parent = parent;
            _collectionList = new List<RecipeItem>();
            // Item names ignore case, so "Batch1" and "batch1" collide.
            _collectionDictionary = new Dictionary<string, RecipeItem>(StringComparer.InvariantCultureIgnoreCase);
        }

        public RecipeItem this[string key]
        {
            get
            {
                RecipeItem value;
                _collectionDictionary.TryGetValue(key, out value);
                // Unknown names return null; a null key throws.
                return value == null || value.Name == null ? null : value;
            }
        }

        public IEnumerator<RecipeItem> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_collectionList).CopyTo(array, index);
        }

        public int Count
        {
            get { return _collectionList.Count; }
        }

        /// <summary>
        /// Never assigned, so SyncRoot is null and the flags stay false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        public int Add(object value)
        {
            return AddHelper(Cast(value));
        }

        public bool Contains(object value)
        {
            return _collectionList.Contains(Cast(value));
        }

        public bool ContainsName(string name)
        {
            return _collectionDictionary.ContainsKey(name);
        }

        public void Clear()
        {
            _collectionList.Clear();
            _collectionDictionary.Clear();
            if (_parent != null)
                _parent.FireRecipeIsChanged();
        }

        public int IndexOf(object value)
        {
            return _collectionList.IndexOf(Cast(value));
        }

        public void Insert(int index, object value)
        {
            // Null is ignored here, while the typed Insert throws.
            if (value == null)
                return;
            var modelItem = Cast(value);
            Insert(index, modelItem);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // An index past the end is ignored; a negative index throws.
            if (index >= _collectionList.Count)
                return;
            Remove(_collectionList[index]);
        }

        object IList.this[int index]
        {
            get { return _collectionList[index]; }

            // Forwards to the typed indexer so the name checks still run.
            set { this[index] = Cast(value); }
        }

        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        /// <summary>
        /// Removes by name, ignoring case, so any item with that name is removed; the change event
        /// fires even if none matched.
        /// </summary>
        public void Remove(RecipeItem item)
        {
            Remove(item.Name);
            if (_parent != null)
                _parent.FireRecipeIsChanged();
        }

        /// <summary>
        /// Removes the first list match and the dictionary entry, ignoring case, without raising an
        /// event.
        /// </summary>
        public void Remove(string itemName)
        {
            var index = _collectionList.FindIndex(m => string.Equals(m.Name, itemName, StringComparison.InvariantCultureIgnoreCase));
            if (index >= 0)
                _collectionList.RemoveAt(index);
            _collectionDictionary.Remove(itemName);
        }


        public void Add(RecipeItem item)
        {
            AddHelper(item);
        }

        public bool Contains(RecipeItem item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(RecipeItem[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(RecipeItem item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, RecipeItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // Unlike AddHelper, this path fills in no element values.
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public RecipeItem this[int index]
        {
            get
            {
                return _collectionList[index];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                var old = _collectionList[index];
                RecipeItem existing;
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && existing != old))
                {
                    throw new Exception("name is null or name already exists");
                }
                // The old key is removed first so a replacement with the same name does not
                // collide.
                _collectionDictionary.Remove(old.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private RecipeItem Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            var result = value as RecipeItem;
            if (!(value is RecipeItem))
                throw new ArgumentException("RecipeItem");
            return result;
        }

        /// <summary>
        /// Name checks run before any change. Element values are seeded next, then the item is
        /// appended and indexed, and the parent's event fires last.
        /// </summary>
        private int AddHelper(RecipeItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            if (_parent != null)
            {
                foreach (var parentChildRecipeElement in _parent.ChildRecipeElements)
                {
                    if (!item.RecipeValues.ContainsKey(parentChildRecipeElement.Name))
                    {
                        // Every missing element gets 0d whatever its type, so a digital element
                        // starts as 0d rather than false. Keys the item already has are left
                        // alone.
                        item.RecipeValues.Add(parentChildRecipeElement.Name, 0d);
                    }
                }
            }
            // Read before the append, so it equals the new item's index.
            var i = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return i;
        }

        private void AddItemToDictionary(RecipeItem item)
        {
            _collectionDictionary.Add(item.Name, item);
            if (_parent != null)
                _parent.FireRecipeIsChanged();
        }

        #region RecipeItemCollection
        public void Sort(Comparison<RecipeItem> comparison)
        {
            // Only the list order changes; no event.
            _collectionList.Sort(comparison);
        }

        public RecipeItem Find(Predicate<RecipeItem> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<RecipeItem> action)
        {
            _collectionList.ForEach(action);
        }
        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        /// <summary>
        /// Acts only when the new name is free. Because keys ignore case, renaming "A" to "a" is
        /// refused since "a" already finds "A". Neither ObjectPath nor list position changes, and
        /// no event fires.
        /// </summary>
        public void RenameChildName(string oldName, string newName)
        {
            if (!_collectionDictionary.ContainsKey(newName) && _collectionDictionary.ContainsKey(oldName))
            {
                var recipeItem = _collectionDictionary[oldName];
                _collectionDictionary.Remove(oldName);
                recipeItem.Name = newName;
                _collectionDictionary[newName] = recipeItem;
            }
        }
    }
}
