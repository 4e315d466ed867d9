/*
 * Keeps the ordered elements of one Recipe, with a list for order and a name dictionary for
 * lookup, kept in step. Adding an element seeds a typed default value under its name in each item
 * of the owning recipe. Clear wipes every item's values. Most changes raise the owning recipe's
 * RecipeIsChanged event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.ClientService.Recipe
{
    public class RecipeElementCollection : IList, ICollection, IEnumerable
    {
        /// <summary>
        /// Uses the default comparer, so element names are case-sensitive: "Temp" and "temp" can
        /// coexist.
        /// </summary>
        private readonly Dictionary<string, RecipeElement> _collectionDictionary;

        private readonly List<RecipeElement> _collectionList;

        /// <summary>
        /// Null after the parameterless constructor; then item values are not seeded and no events
        /// fire.
        /// </summary>
        [NonSerialized] private readonly Recipe _parent;

        public RecipeElementCollection()
            : this(null)
        {
        }

        public RecipeElementCollection(Recipe parent)
        {
            _parent = parent;
            _collectionList = new List<RecipeElement>();
            _collectionDictionary = new Dictionary<string, RecipeElement>();
        }

        public RecipeElement this[string key]
        {
            get
            {
                RecipeElement value;
                _collectionDictionary.TryGetValue(key, out value);
                // Unknown names return null; a null key throws.
                return value == null || value.Name == null ? null : value;
            }
        }

        public IEnumerator<RecipeElement> GetEnumerator()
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
        /// Never assigned, so SyncRoot is null and the flags below stay false.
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
            // When a parent exists, every item loses all its values, not only element keys, and
            // then one change event fires.
            _collectionList.Clear();
            _collectionDictionary.Clear();
            if (_parent != null)
            {
                foreach (RecipeItem childRecipeItem in _parent.ChildRecipeItems)
                {
                    childRecipeItem.RecipeValues.Clear();
                }
                _parent.FireRecipeIsChanged();
            }
        }

        public int IndexOf(object value)
        {
            return _collectionList.IndexOf(Cast(value));
        }

        public void Insert(int index, object value)
        {
            // A null value is ignored, while the typed Insert throws.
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
            // An index past the end is ignored; a negative index throws from the list indexer.
            if (index >= _collectionList.Count)
                return;
            Remove(_collectionList[index]);
        }

        object IList.this[int index]
        {
            get { return _collectionList[index]; }

            // Goes through the typed indexer so the name checks and dictionary update still apply.
            set { this[index] = Cast(value); }
        }

        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        /// <summary>
        /// Removes the first exact-name match and the dictionary entry. No event is raised, and
        /// items keep their values under that name.
        /// </summary>
        public void Remove(string itemName)
        {
            var index = _collectionList.FindIndex(m => m.Name == itemName);
            if (index >= 0)
                _collectionList.RemoveAt(index);
            _collectionDictionary.Remove(itemName);
        }

        /// <summary>
        /// Removal is by name, so a different instance with the same name is removed too.
        /// </summary>
        public void Remove(RecipeElement item)
        {
            Remove(item.Name);
            if (_parent != null)
                _parent.FireRecipeIsChanged();
        }

        public void Add(RecipeElement item)
        {
            AddHelper(item);
        }

        public bool Contains(RecipeElement item)
        {
            return _collectionList.Contains(item);
        }

        public void CopyTo(RecipeElement[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }

        public int IndexOf(RecipeElement item)
        {
            return _collectionList.IndexOf(item);
        }

        public void Insert(int index, RecipeElement item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // Unlike AddHelper, this path seeds no default values into the parent's items.
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }

        public RecipeElement this[int index]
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
                RecipeElement existing;
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && existing != old))
                {
                    throw new Exception("name is null or name already exists");
                }
                // Items keep their values under the old name; only the collection entries change.
                _collectionDictionary.Remove(old.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        private RecipeElement Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            var result = value as RecipeElement;
            if (!(value is RecipeElement))
                throw new ArgumentException("RecipeElement");
            return result;
        }

        /// <summary>
        /// Seeds missing values into each item first, then appends and indexes the element; an
        /// element whose name already exists throws before anything is seeded.
        /// </summary>
        private int AddHelper(RecipeElement item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            // Read before the append, so it is the new element's index.
            var i = _collectionList.Count;
            if (_parent != null)
            {
                foreach (var parentChildRecipeItem in _parent.ChildRecipeItems)
                {
                    if (!parentChildRecipeItem.RecipeValues.ContainsKey(item.Name))
                    {
                        // The default comes from converting null: false for digital, MinValue or 0
                        // for analog, "" otherwise. Existing values under that name are kept.
                        parentChildRecipeItem.RecipeValues.Add(item.Name, ConverToRecipeValue(item, null));
                    }
                }
            }
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return i;
        }

        private void AddItemToDictionary(RecipeElement item)
        {
            _collectionDictionary.Add(item.Name, item);
            // The event fires only after both list and dictionary hold the element.
            if (_parent == null) return;
            _parent.FireRecipeIsChanged();
        }

        #region RecipeElementCollection



        /// <summary>
        /// Only the list order changes; no event.
        /// </summary>
        public void Sort(Comparison<RecipeElement> comparison)
        {
            _collectionList.Sort(comparison);
        }

        public RecipeElement Find(Predicate<RecipeElement> match)
        {
            return _collectionList.Find(match);
        }

        public void ForEach(Action<RecipeElement> action)
        {
            _collectionList.ForEach(action);
        }
        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        /// <summary>
        /// Acts only when the old name exists and the new one is free, both compared
        /// case-sensitively. The same instance stays at its list position. Item values are not
        /// re-keyed and no event is raised.
        /// </summary>
        public void RenameChildName(string oldName, string newName)
        {
            if (!_collectionDictionary.ContainsKey(newName) && _collectionDictionary.ContainsKey(oldName))
            {
                var recipeElement = _collectionDictionary[oldName];
                _collectionDictionary.Remove(oldName);
                recipeElement.Name = newName;
                _collectionDictionary[newName] = recipeElement;
            }
        }

        /// <summary>
        /// Same rules as the edit action's converter. With type "DigitalVariable", "True" gives
        /// true. With "AnalogVariable" and Max 100, "150" gives 100. Null input is treated as "",
        /// which gives false, MinValue or 0, or "".
        /// </summary>
        private object ConverToRecipeValue(RecipeElement recipeElement,  object value)
        {
            var v = string.Empty;
            if (value != null)
            {
                v = value.ToString();
            }
            double dValue;
            switch (recipeElement.RecipeElementType)
            {
                case "DigitalVariable":
                    bool bValue;
                    Boolean.TryParse(v, out bValue);
                    return bValue;
                case "AnalogVariable":
                    if (Double.TryParse(v, out dValue))
                    {
                        if (recipeElement.MinValue.HasValue && recipeElement.MinValue.Value > dValue)
                        {
                            return recipeElement.MinValue;
                        }

                        if (recipeElement.MaxValue.HasValue && recipeElement.MaxValue.Value < dValue)
                        {
                            return recipeElement.MaxValue;
                        }

                        return dValue;
                    }

                    return recipeElement.MinValue.HasValue
                        ? recipeElement.MinValue
                        : new double?(0);
                default:
                    return v;
            }
        }
    }
}
