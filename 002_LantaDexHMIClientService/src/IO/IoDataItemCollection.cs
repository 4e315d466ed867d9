using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.HMI.ClientService.IO
{
    /// <summary>
    /// Keeps every item twice: the list holds the order and the positions, and the dictionary maps
    /// each name to its item. Add, Insert, Remove, RemoveAt and Clear update both, so the two stay
    /// in step.
    /// </summary>
    public class IoDataItemCollection : IList, INotifyCollectionChanged
    {
        /// <summary>
        /// Gets the collection dictionary.
        /// </summary>
        /// <value>
        /// The collection dictionary.
        /// </value>
        private readonly Dictionary<string, IoDataItem> _collectionDictionary;
        /// <summary>
        /// Gets the collection list.
        /// </summary>
        /// <value>
        /// The collection list.
        /// </value>
        private readonly List<IoDataItem> _collectionList;
        /// <summary>
        /// Gets or sets the io device parent.
        /// </summary>
        /// <value>
        /// The io device parent.
        /// </value>
        private readonly IoDevice ioDeviceParent = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoDataItemCollection"/> class.
        /// </summary>
        public IoDataItemCollection() 
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IoDataItemCollection"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public IoDataItemCollection(IoDevice parent)
        {
            ioDeviceParent = parent;
            _collectionList = new List<IoDataItem>();
            // Names compare ignoring case under the invariant culture, so "Pump1" and "PUMP1" are
            // the same key. Add and Insert refuse the second one, and this[string] finds the item
            // under either spelling.
            _collectionDictionary = new Dictionary<string, IoDataItem>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the <see cref="ClientService.IO.IoDataItem"/> with the specified key.
        /// </summary>
        /// <value>
        /// The <see cref="ClientService.IO.IoDataItem"/>.
        /// </value>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public IoDataItem this[string key]
        {
            get
            {
                IoDataItem item;
                // A name that is not present gives null instead of throwing. A null key still
                // throws, because Dictionary rejects null keys.
                _collectionDictionary.TryGetValue(key, out item);
                return item;
            }
        }


        #region IEnumerable<IoDataItem> Members
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<IoDataItem> GetEnumerator()
        {
            // Enumerates in list order: the order of adding and inserting, or the last Sort.
            return _collectionList.GetEnumerator();
        }
        #endregion

        #region ICollection Members
        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(Array array, int index)
        {
            ((ICollection)_collectionList).CopyTo(array, index);

        }

        /// <summary>
        /// Gets the number of elements actually contained in the <see cref="T:System.Collections.ICollection"/>.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The number of elements actually contained in the <see cref="T:System.Collections.ICollection"/>.
        /// </returns>
        public int Count => _collectionList.Count;
        
        /// <summary>
        /// Gets the useful count.
        /// </summary>
        /// <returns></returns>
        public int UsefulCount
        {
            get
            {
                // Counts only items whose VariablePath is neither null nor empty. With 5 items of
                // which 2 have an empty path, this gives 3.
                return _collectionList.Count(n => !string.IsNullOrEmpty(n.VariablePath));
            }
        }


        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"/>.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// An object that can be used to synchronize access to the <see cref="T:System.Collections.ICollection"/>.
        /// </returns>
        public object SyncRoot { get; private set; }

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="T:System.Collections.ICollection"/> is synchronized (thread safe).
        /// </summary>
        /// <value></value>
        /// <returns>true if access to the <see cref="T:System.Collections.ICollection"/> is synchronized (thread safe); otherwise, false.
        /// </returns>
        public bool IsSynchronized { get; private set; }
        #endregion

        #region IList Members

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to add to the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// The position into which the new element was inserted, or -1 to indicate that the item was not inserted into the collection.
        /// </returns>
        public int Add(object value)
        {
            return AddHelper(Cast(value));
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.IList"/> contains a specific value.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// true if the <see cref="T:System.Object"/> is found in the <see cref="T:System.Collections.IList"/>; otherwise, false.
        /// </returns>
        public bool Contains(object value)
        {
            return _collectionList.Contains(Cast(value));
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        public void Clear()
        {
            _collectionList.Clear();
            // Both stores are emptied together so that every name becomes free for reuse. The
            // removed items keep their ParentIoDevice.
            _collectionDictionary.Clear();
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="T:System.Collections.IList"/>.</param>
        /// <returns>
        /// The index of value if found in the list; otherwise, -1.
        /// </returns>
        public int IndexOf(object value)
        {
            return _collectionList.IndexOf(Cast(value));
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.IList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be inserted.</param>
        /// <param name="value">The object to insert into the <see cref="T:System.Collections.IList"/>.</param>
        public void Insert(int index, object value)
        {
            // A null value passed here is silently ignored. A null passed to Add(object) throws
            // through Cast.
            if (value == null)
                return;

            IoDataItem item = Cast(value);
            Insert(index, item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.IList"/>.
        /// </summary>
        /// <param name="value">The object to remove from the <see cref="T:System.Collections.IList"/>.</param>
        public void Remove(object value)
        {
            Remove(Cast(value));
        }

        /// <summary>
        /// Removes at.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            // Indexes at or past Count are ignored without an error.
            if (index >= _collectionList.Count)
                return;

            IoDataItem item = _collectionList[index];

            // Removal goes through Remove(IoDataItem) so the name is also dropped from the
            // dictionary and can be reused.
            Remove(item);
        }


        /// <summary>
        /// Gets or sets the <see cref="T:System.Object"/> at the specified index.
        /// </summary>
        /// <value></value>
        object IList.this[int index]
        {
            get { return _collectionList[index]; }
            set { this[index] = Cast(value); }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.IList"/> is read-only.
        /// </summary>
        /// <value></value>
        /// <returns>true if the <see cref="T:System.Collections.IList"/> is read-only; otherwise, false.
        /// </returns>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.IList"/> has a fixed size.
        /// </summary>
        /// <value></value>
        /// <returns>true if the <see cref="T:System.Collections.IList"/> has a fixed size; otherwise, false.
        /// </returns>
        public bool IsFixedSize { get; private set; }

        #endregion

        #region IList<IoDataItem> Members

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Remove(IoDataItem item)
        {
            _collectionList.Remove(item);
            // The dictionary entry is removed by the item's name, matching it ignoring case, as it
            // was added.
            _collectionDictionary.Remove(item.Name);
        }

        /// <summary>
        /// Determines whether [contains] [the specified column].
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified column]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(IoDataItem column)
        {
            return _collectionList.Contains(column);
        }
        /// <summary>
        /// Copies the specified column array.
        /// </summary>
        /// <param name="columnArray">The column array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(IoDataItem[] columnArray, int arrayIndex)
        {
            _collectionList.CopyTo(columnArray, arrayIndex);
        }

        /// <summary>
        /// Indexes the of.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int IndexOf(IoDataItem value)
        {
            return _collectionList.IndexOf(value);
        }

        /// <summary>
        /// Adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void Add(IoDataItem value)
        {
            AddHelper(value);
        }

        /// <summary>
        /// Inserts the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, IoDataItem item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // Both checks run before anything changes. A refused name, or an index that
            // List.Insert rejects, leaves the list and the dictionary untouched.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
                throw new Exception("name is null or name already exists");

            _collectionList.Insert(index, item);
            // This runs only after the list insert succeeds, so an out-of-range index cannot leave
            // a dictionary entry without a list position.
            AddItemToDictionary(item);
        }

        /// <summary>
        /// Gets or sets the <see cref="DiaView.HMI.ClientService.IO.IoDataItem"/> at the specified index.
        /// </summary>
        /// <value>
        /// The <see cref="DiaView.HMI.ClientService.IO.IoDataItem"/>.
        /// </value>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public IoDataItem this[int index]
        {
            get
            {
                return _collectionList[index];
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                IoDataItem oldItem = _collectionList[index];
                IoDataItem existing;
                if (string.IsNullOrEmpty(value.Name) ||
                    (_collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, oldItem)))
                    throw new Exception("name is null or name already exists");

                _collectionDictionary.Remove(oldItem.Name);
                _collectionList[index] = value;
                AddItemToDictionary(value);
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// Casts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">IoDataItem</exception>
        private IoDataItem Cast(object value)
        {
            if (value == null) throw new ArgumentNullException("value");

            IoDataItem item = value as IoDataItem;

            // Any value that is not an IoDataItem throws ArgumentException. So Contains(object),
            // IndexOf(object) and Remove(object) throw on null or a wrong type, rather than
            // returning false, -1 or doing nothing.
            if (!(value is IoDataItem)) throw new ArgumentException("IoDataItem");

            return item;
        }

        /// <summary>
        /// Adds the helper.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">item</exception>
        private int AddHelper(IoDataItem item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // Names must be non-empty and unique ignoring case. Breaking this throws a plain
            // Exception, not an ArgumentException.
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
                throw new Exception("name is null or name already exists");

            // The count is taken before appending, so it is the new item's position. With 3 items,
            // the added item lands at index 3 and 3 is returned.
            int index = _collectionList.Count;
            if ((!_collectionDictionary.ContainsKey(item.Name) && (!string.IsNullOrEmpty(item.Name))))
            {
                _collectionList.Add(item);
                AddItemToDictionary(item);
            }
            return index;
        }

        /// <summary>
        /// Adds the item to dictionary.
        /// </summary>
        /// <param name="item">The item.</param>
        private void AddItemToDictionary(IoDataItem item)
        {
            // Every item added through Add or Insert is linked to this collection's device. Any
            // earlier parent is overwritten, with null when the parameterless constructor was
            // used.
            item.ParentIoDevice = ioDeviceParent;
            _collectionDictionary.Add(item.Name, item);
        }
        #endregion

        public void Sort(Comparison<IoDataItem> comparison)
        {
            // Only the list is reordered. Positions change, but lookups by name still find the
            // same items.
            _collectionList.Sort(comparison);
        }

        public IoDataItem Find(Predicate<IoDataItem> match)
        {
            // Searches in list order and returns the first match, or null when none matches.
            return _collectionList.Find(match);
        }

        public void ForEach(Action<IoDataItem> action)
        {
            _collectionList.ForEach(action);
        }

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }

        #endregion

        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion

        protected void NotifyItemRenamed(NotifyCollectionChangedAction action)
        {
        }

    }

}
