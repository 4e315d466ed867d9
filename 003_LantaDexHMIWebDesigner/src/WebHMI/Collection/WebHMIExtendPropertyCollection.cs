/*
 * Stores ExtendProperty objects in a private list and exposes them through the non-generic IList
 * members and through typed overloads. Members that take object convert with the private Cast
 * helper, which yields null for a value of any other type instead of throwing. A string indexer
 * adds lookup by name: reading returns the first case-insensitive match or null, and writing
 * replaces that match in place or appends. The collection does no duplicate checking, so several
 * items can share a name, and only the first is reachable by name.
 */
using LantaDex.HMI.WebDesigner.WebHMI.Extend;
using System;
using System.Collections;
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.WebHMI.Collection
{
    public class WebHMIExtendPropertyCollection : IList
    {
        #region Fields
        /// <summary>
        /// Backing list for every member, created empty in the constructor; order of insertion is
        /// kept.
        /// </summary>
        private List<ExtendProperty> _extendProperties;
        #endregion

        #region Construct Method
        public WebHMIExtendPropertyCollection()
        {
            _extendProperties = new List<ExtendProperty>();
        }
        #endregion

        #region ICollection
        public void CopyTo(Array array, int index) { }
        public int Count
        {
            get { return _extendProperties.Count; }
        }

        public object SyncRoot { get; private set; }

        public bool IsSynchronized { get; private set; }
        #endregion

        #region IList
        public bool IsReadOnly { get; private set; }

        public bool IsFixedSize { get; private set; }

        /// <summary>
        /// Out-of-range indexes throw as the underlying List does.
        /// </summary>
        public ExtendProperty this[int index]
        {
            get { return _extendProperties[index]; }
            set { _extendProperties[index] = value; }
        }

        public ExtendProperty this[string name]
        {
            get
            {
                foreach (ExtendProperty extendProperty in _extendProperties)
                {
                    // Case-insensitive, so looking up "color" finds an item named "Color"; the
                    // first match in list order wins.
                    if (extendProperty.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return extendProperty;
                }
                return null;
            }

            set
            {
                // -1 means no item with this name was found.
                int i = -1;
                for (int j = 0; j < _extendProperties.Count; j++)
                {
                    // This lookup compares names case-insensitively, matching the getter.
                    if (_extendProperties[j].Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        i = j;
                        break;
                    }
                }

                // With no match the value is appended unchanged; the name argument is not written
                // onto it, so the added item keeps its own Name.
                if (i < 0)
                {
                    _extendProperties.Add(value);
                    return;
                }

                // Removing and inserting at the same index keeps the position, e.g. a match at
                // index 2 is replaced and the new value sits at index 2 with the other items in
                // their old order.
                _extendProperties.RemoveAt(i);
                _extendProperties.Insert(i, value);
            }
        }

        object IList.this[int index]
        {
            get { return _extendProperties[index]; }

            // A non-ExtendProperty value is stored as null, because Cast does not throw.
            set { _extendProperties[index] = Cast(value); }
        }
        /// <summary>
        /// The typed enumerator is what foreach uses over this collection, yielding ExtendProperty
        /// items directly.
        /// </summary>
        public IEnumerator<ExtendProperty> GetEnumerator()
        {
            return _extendProperties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the typed one, so both walk the same list in
            // the same order.
            return GetEnumerator();
        }

        public void Add(ExtendProperty item)
        {
            _extendProperties.Add(item);
        }

        public int Add(object value)
        {
            _extendProperties.Add(Cast(value));
            // Returns the Count after adding, e.g. 1 after adding to an empty collection.
            return _extendProperties.Count;
        }

        public bool Contains(object value)
        {
            // Because Cast turns a foreign type into null, this reports whether the list holds a
            // null entry in that case.
            return _extendProperties.Contains(Cast(value));
        }

        public void Clear()
        {
            _extendProperties.Clear();
        }

        public int IndexOf(object value)
        {
            return _extendProperties.IndexOf(Cast(value));
        }

        public void Insert(int index, object value)
        {
            _extendProperties.Insert(index, Cast(value));
        }

        public void Remove(object value)
        {
            _extendProperties.Remove(Cast(value));
        }

        public bool Contains(ExtendProperty item)
        {
            return _extendProperties.Contains(item);
        }

        public void CopyTo(ExtendProperty[] array, int arrayIndex)
        {
            _extendProperties.CopyTo(array, arrayIndex);
        }

        public bool Remove(ExtendProperty item)
        {
            return _extendProperties.Remove(item);
        }

        public int IndexOf(ExtendProperty item)
        {
            return _extendProperties.IndexOf(item);
        }

        public void Insert(int index, ExtendProperty item)
        {
            _extendProperties.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _extendProperties.RemoveAt(index);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// The "as" conversion returns null for null or for an object of another type rather than
        /// raising an exception; the catch block only rethrows.
        /// </summary>
        private ExtendProperty Cast(object obj)
        {
            try
            {
                return obj as ExtendProperty;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
