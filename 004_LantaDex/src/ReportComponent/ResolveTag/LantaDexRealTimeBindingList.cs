using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Tells that an item of a real-time list changed.
    /// </summary>
    public delegate void NotityItemChanged<T>(T item);

    /// <summary>
    /// A list of real-time items that raises OnNotityItemChangedEvent when a property of one of
    /// its items changes.
    /// </summary>
    public class LantaDexRealTimeBindingList<T> : Collection<T> where T : INotifyPropertyChanged
    {
        /// <summary>Raised with the item whose property changed.</summary>
        public event NotityItemChanged<T> OnNotityItemChangedEvent;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item != null)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        protected override void SetItem(int index, T item)
        {
            Unhook(this[index]);
            base.SetItem(index, item);
            if (item != null)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        protected override void RemoveItem(int index)
        {
            Unhook(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                Unhook(item);
            }
            base.ClearItems();
        }

        private void Unhook(T item)
        {
            if (item != null)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotityItemChanged<T> handler = OnNotityItemChangedEvent;
            if (handler != null)
            {
                handler((T)sender);
            }
        }
    }
}
