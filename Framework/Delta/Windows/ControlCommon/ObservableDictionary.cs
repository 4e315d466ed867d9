using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Delta.Windows.ControlCommon
{
    /// <summary>
    /// A dictionary that keeps its insertion order and tells bound views of its changes.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly List<KeyValuePair<TKey, TValue>> _items = new List<KeyValuePair<TKey, TValue>>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public TValue this[TKey key]
        {
            get
            {
                int index = IndexOf(key);
                if (index < 0)
                {
                    throw new KeyNotFoundException();
                }
                return _items[index].Value;
            }
            set
            {
                int index = IndexOf(key);
                if (index < 0)
                {
                    Add(key, value);
                    return;
                }
                var old = _items[index];
                _items[index] = new KeyValuePair<TKey, TValue>(key, value);
                OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, _items[index], old, index));
            }
        }

        public ICollection<TKey> Keys
        {
            get { return _items.Select(i => i.Key).ToList(); }
        }

        public ICollection<TValue> Values
        {
            get { return _items.Select(i => i.Value).ToList(); }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            if (IndexOf(key) >= 0)
            {
                throw new ArgumentException("An item with the same key has already been added.");
            }
            var item = new KeyValuePair<TKey, TValue>(key, value);
            _items.Add(item);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _items.Count - 1));
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            int index = IndexOf(key);
            if (index < 0)
            {
                return false;
            }
            var item = _items[index];
            _items.RemoveAt(index);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return Contains(item) && Remove(item.Key);
        }

        public void Clear()
        {
            _items.Clear();
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool ContainsKey(TKey key)
        {
            return IndexOf(key) >= 0;
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            int index = IndexOf(item.Key);
            return index >= 0 && EqualityComparer<TValue>.Default.Equals(_items[index].Value, item.Value);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            int index = IndexOf(key);
            value = index >= 0 ? _items[index].Value : default(TValue);
            return index >= 0;
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int IndexOf(TKey key)
        {
            var comparer = EqualityComparer<TKey>.Default;
            return _items.FindIndex(i => comparer.Equals(i.Key, key));
        }

        private void OnChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Keys"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Values"));
        }
    }
}
