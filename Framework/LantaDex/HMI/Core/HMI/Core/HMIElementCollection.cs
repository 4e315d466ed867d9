using System.Collections.ObjectModel;

namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// The child elements of a window or group; each child's Parent is the owner.
    /// </summary>
    public class HMIElementCollection : ObservableCollection<HMIElement>
    {
        private readonly HMIElement _owner;
        
        /// <summary>
        /// Creates the collection of the given owner.
        /// </summary>
        public HMIElementCollection(HMIElement owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Raised after an element was added, removed or replaced.
        /// </summary>
        public event System.EventHandler Changed;

        /// <summary>
        /// The element of that name among these; null when there is none.
        /// </summary>
        public HMIElement this[string name]
        {
            get
            {
                foreach (var item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            var handler = Changed;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Adds an element and makes the owner its parent.
        /// </summary>
        protected override void InsertItem(int index, HMIElement item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
        
        /// <summary>
        /// Replaces an element; the old one loses its parent.
        /// </summary>
        protected override void SetItem(int index, HMIElement item)
        {
            this[index].Parent = null;
            item.Parent = _owner;
            base.SetItem(index, item);
        }
        
        /// <summary>
        /// Removes an element; it loses its parent.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
        
        /// <summary>
        /// Removes every element; they lose their parent.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
        }
    }
}
