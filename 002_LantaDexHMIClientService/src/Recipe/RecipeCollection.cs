/*
 * Keeps the ordered list of recipes owned by a RecipeGroup. A list holds the order and a
 * case-insensitive name dictionary allows lookup, and every change keeps the two in step. Adding,
 * inserting or replacing requires a non-empty name not already present, sets the recipe's
 * ParentGroup to the owner, and raises the owner's RecipeIsChanged. The non-generic IList members
 * cast their argument to Recipe and forward to the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.ClientService.Recipe
{
    [Serializable]
    public class RecipeCollection : IList, ICollection, IEnumerable
    {
        /// <summary>
        /// Must hold exactly the recipes in _collectionList, keyed by Name; "A" and "a" map to the
        /// same key.
        /// </summary>
        private readonly Dictionary<string, Recipe> _collectionDictionary;

        private readonly List<Recipe> _collectionList;

        /// <summary>
        /// Null after the parameterless constructor; then no change events fire and added recipes
        /// get a null ParentGroup.
        /// </summary>
        [NonSerialized] private readonly RecipeGroup _parent;

        public RecipeCollection() : this(null)
        {
        }

        public RecipeCollection(RecipeGroup parent) 
        {
            _parent = parent;
            _collectionList = new List<Recipe>();
            _collectionDictionary = new Dictionary<string, Recipe>(StringComparer.InvariantCultureIgnoreCase);
        }

        public Recipe this[string key]
        {
            get
            {
                Recipe value;
                _collectionDictionary.TryGetValue(key, out value);
                // An unknown name returns null; a null key makes Dictionary.TryGetValue throw
                // ArgumentNullException.
                return value == null || value.Name == null ? null : value;
            }
        }

        public IEnumerator<Recipe> GetEnumerator()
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
        /// These interface properties are never assigned, so SyncRoot is null and the flags stay
        /// false.
        /// </summary>
        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }

        public int Add(object value)
        {
            // Returns the index the recipe was appended at, as IList.Add requires.
            return AddHelper(Cast(value));
        }

        public bool Contains(object value)
        {
            return _collectionList.Contains(Cast(value));
        }

        public bool ContainsName(string name)
        {
            // Lookup ignores case.
            return _collectionDictionary.ContainsKey(name);
        }

        public void Clear()
        {
            // Raises one change event for the whole clear; the removed recipes keep their
            // ParentGroup.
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
            // A null value is silently ignored here, while the typed Insert throws on null.
            if (value == null) return;
            var modelItem = Cast(value);
            Insert(index, modelItem);
        }

        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        public void RemoveAt(int index)
        {
            // An index past the end is ignored; a negative index still throws from the list
            // indexer.
            if (index >= _collectionList.Count)
                return;
            Remove(_collectionList[index]);
        }

        object IList.this[int index]
        {
            get { return _collectionList[index]; }

            // This replaces the item through the typed indexer, which keeps the name dictionary,
            // ParentGroup and the change event in step.
            set { this[index] = Cast(value); }
        }

        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        /// <summary>
        /// Removes by reference from the list but by name from the dictionary. The change event
        /// fires even when the recipe was not present.
        /// </summary>
        public void Remove(Recipe item)
        {
            _collectionList.Remove(item);
            _collectionDictionary.Remove(item.Name);
            if (_parent != null)
                _parent.FireRecipeIsChanged();
        }

        public void Add(Recipe item)
        {
            AddHelper(item);
        }

        public bool Contains(Recipe item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(Recipe[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(Recipe item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, Recipe item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Because names compare case-insensitively, inserting "a" after "A" throws.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // Parent is set before the recipe becomes visible in the list.
            item.ParentGroup = _parent;
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public Recipe this[int index]
        {
            get
            {
                return _collectionList[index];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // Replacing may reuse the old recipe's own name. If index 0 holds "A", setting a
                // recipe named "a" there passes, but setting "B" while "B" sits at another index
                // throws.
                var old = _collectionList[index];
                Recipe existing;
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && existing != old))
                {
                    throw new Exception("name is null or name already exists");
                }
                // The old name is removed first, so the new entry can take the same key without a
                // duplicate-key error.
                _collectionDictionary.Remove(old.Name);
                value.ParentGroup = _parent;
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private Recipe Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            var result = value as Recipe;
            // Anything that is not a Recipe is rejected with ArgumentException.
            if (!(value is Recipe))
                throw new ArgumentException("Recipe");
            return result;
        }

        private int AddHelper(Recipe item)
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
            // The count is read before the append, so it equals the new recipe's index.
            var i = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return i;
        }

        private void AddItemToDictionary(Recipe item)
        {
            _collectionDictionary.Add(item.Name, item);
            if (_parent != null)
                _parent.FireRecipeIsChanged();
        }

        #region RecipeCollection



        /// <summary>
        /// Reorders only the list; dictionary lookups are unaffected and no change event is raised.
        /// </summary>
        public void Sort(Comparison<Recipe> comparison)
        {
            _collectionList.Sort(comparison);
        }

        public Recipe Find(Predicate<Recipe> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<Recipe> action)
        {
            _collectionList.ForEach(action);
        }
        #endregion


        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        public string[] Keys()
        {
            if (_collectionDictionary == null)
                return null;
            // Names come from the dictionary, so their order is not tied to the list order and
            // keeps the casing each recipe was stored under.
            return _collectionDictionary.Keys.ToArray();
        }
    }
}
