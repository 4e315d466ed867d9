using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SCADA.RTDB.Model
{
    /// <summary>
    /// An object of the database model known by its name within its group.
    /// </summary>
    public interface INamedObject
    {
        string Name { get; }
    }

    /// <summary>
    /// The children of a group: kept in order, found by name (case-insensitive); an added child is joined to
    /// the owner through <see cref="OnJoin"/>.
    /// </summary>
    public class NamedCollection<T> : ObservableCollection<T> where T : class, INamedObject
    {
        private readonly Action<T> _join;
        private readonly Action<T> _leave;

        public NamedCollection()
        {
        }

        /// <summary>
        /// A collection that calls join for each added child and leave for each removed one.
        /// </summary>
        public NamedCollection(Action<T> join, Action<T> leave)
        {
            _join = join;
            _leave = leave;
        }

        /// <summary>
        /// The child of that name; null when there is none.
        /// </summary>
        public T this[string name]
        {
            get { return this.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// The first child that matches; null when none does.
        /// </summary>
        public T Find(Predicate<T> match)
        {
            return this.FirstOrDefault(i => match(i));
        }

        /// <summary>
        /// The names of the children, in order.
        /// </summary>
        public System.Collections.Generic.List<string> GetNameList()
        {
            return this.Select(i => i.Name).ToList();
        }

        /// <summary>
        /// True when a child has that name.
        /// </summary>
        public bool ContainsKey(string name)
        {
            return this[name] != null;
        }

        /// <summary>
        /// Removes the child of that name; false when there is none.
        /// </summary>
        public bool Remove(string name)
        {
            T item = this[name];
            return item != null && Remove(item);
        }

        /// <summary>
        /// Removes the child given as an object (as a group's name indexer returns it); false when it is none.
        /// </summary>
        public bool Remove(object item)
        {
            var child = item as T;
            return child != null && Remove(child);
        }

        /// <summary>
        /// Called for each added child.
        /// </summary>
        protected virtual void OnJoin(T item)
        {
            _join?.Invoke(item);
        }

        /// <summary>
        /// Called for each removed child.
        /// </summary>
        protected virtual void OnLeave(T item)
        {
            _leave?.Invoke(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnJoin(item);
        }

        protected override void SetItem(int index, T item)
        {
            OnLeave(this[index]);
            base.SetItem(index, item);
            OnJoin(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            OnLeave(item);
        }

        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var item in items)
            {
                OnLeave(item);
            }
        }
    }

    /// <summary>
    /// The rule of default names: the base name followed by the first free number from 1.
    /// </summary>
    public static class UniqueName
    {
        /// <summary>
        /// baseName + n for the smallest n from 1 such that isUsed(name) is false.
        /// </summary>
        public static string Generate(string baseName, Func<string, bool> isUsed)
        {
            for (int i = 1; ; i++)
            {
                string name = baseName + i;
                if (!isUsed(name))
                {
                    return name;
                }
            }
        }
    }
}
