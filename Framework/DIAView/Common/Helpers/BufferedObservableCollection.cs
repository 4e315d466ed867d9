using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// A collection whose changes are applied at once but told to the bound views only on <see cref="Flush"/>:
    /// one notice for a single change, a Reset for several.
    /// </summary>
    [Serializable]
    public class BufferedObservableCollection<T> : ObservableCollection<T>
    {
        [NonSerialized]
        private List<NotifyCollectionChangedEventArgs> _buffer = new List<NotifyCollectionChangedEventArgs>();

        public BufferedObservableCollection()
        {
        }

        public BufferedObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>
        /// Raised after each flush with the notice that was given (Reset when the views had to be rebuilt).
        /// </summary>
        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler UpdateError;

        private List<NotifyCollectionChangedEventArgs> Buffer
        {
            get { return _buffer ?? (_buffer = new List<NotifyCollectionChangedEventArgs>()); }
        }

        /// <summary>
        /// Keeps the notice until the next flush.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Buffer.Add(e);
        }

        /// <summary>
        /// Tells the views the changes made since the last flush.
        /// </summary>
        public void Flush()
        {
            if (Buffer.Count == 0)
            {
                return;
            }
            var args = Buffer.Count == 1 ? Buffer[0] : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            Buffer.Clear();
            try
            {
                base.OnCollectionChanged(args);
            }
            catch (InvalidOperationException)
            {
                // A view that can't take the single change is rebuilt.
                args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                base.OnCollectionChanged(args);
            }
            UpdateError?.Invoke(this, args);
        }

        /// <summary>
        /// Drops the kept notices: the views are rebuilt from the present items.
        /// </summary>
        public void ClearBuffer()
        {
            Buffer.Clear();
            base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Runs the action on each item.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            foreach (var item in this.ToList())
            {
                action(item);
            }
        }
    }
}
