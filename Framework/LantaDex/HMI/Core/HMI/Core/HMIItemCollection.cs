using System.Collections;
using System.Collections.Generic;

namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// The items of a combo box. It is a list of its items but no <see cref="IList"/>, so a window
    /// file holds it as the combo box's content under its own tag, &lt;HMIItemCollection&gt;.
    /// </summary>
    public class HMIItemCollection : IList<HMIComboItem>
    {
        private readonly List<HMIComboItem> _items = new List<HMIComboItem>();

        public HMIComboItem this[int index] { get { return _items[index]; } set { _items[index] = value; } }

        public int Count { get { return _items.Count; } }

        public bool IsReadOnly { get { return false; } }

        public void Add(HMIComboItem item) { _items.Add(item); }

        public void Clear() { _items.Clear(); }

        public bool Contains(HMIComboItem item) { return _items.Contains(item); }

        public void CopyTo(HMIComboItem[] array, int arrayIndex) { _items.CopyTo(array, arrayIndex); }

        public IEnumerator<HMIComboItem> GetEnumerator() { return _items.GetEnumerator(); }

        public int IndexOf(HMIComboItem item) { return _items.IndexOf(item); }

        public void Insert(int index, HMIComboItem item) { _items.Insert(index, item); }

        public bool Remove(HMIComboItem item) { return _items.Remove(item); }

        public void RemoveAt(int index) { _items.RemoveAt(index); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
