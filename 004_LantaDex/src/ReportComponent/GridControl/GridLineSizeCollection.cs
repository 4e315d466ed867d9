using System;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The sizes of the rows (or columns) of a grid: a default size, the sizes set line by line,
    /// and the hidden lines. Line 0 is the header.
    /// </summary>
    [Serializable]
    public class GridLineSizeCollection : LineSizeCollection, IPaddedEditableLineSizeHost
    {
        private readonly Dictionary<int, double> sizes = new Dictionary<int, double>();
        private readonly Dictionary<int, double> charCounts = new Dictionary<int, double>();
        private readonly HashSet<int> hidden = new HashSet<int>();
        private int lineCount;
        private double defaultLineSize;

        public GridLineSizeCollection(double defaultLineSize, int lineCount)
        {
            this.defaultLineSize = defaultLineSize;
            this.lineCount = lineCount;
        }

        /// <summary>Raised when the count, a size or a hidden state changes.</summary>
        [field: NonSerialized]
        public event EventHandler LinesChanged;

        /// <summary>Raised when the default size changes.</summary>
        [field: NonSerialized]
        public event DefaultLineSizeChangedEventHandler DefaultLineSizeChanged;

        /// <summary>Number of lines, the header included.</summary>
        public int LineCount
        {
            get { return lineCount; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value == lineCount)
                {
                    return;
                }
                lineCount = value;
                Trim();
                OnLinesChanged();
            }
        }

        /// <summary>Size of a line not set on its own.</summary>
        public double DefaultLineSize
        {
            get { return defaultLineSize; }
            set
            {
                if (defaultLineSize == value)
                {
                    return;
                }
                double old = defaultLineSize;
                defaultLineSize = value;
                DefaultLineSizeChangedEventHandler handler = DefaultLineSizeChanged;
                if (handler != null)
                {
                    handler(this, new DefaultLineSizeChangedEventArgs(old, value));
                }
                OnLinesChanged();
            }
        }

        /// <summary>The size of a line (a hidden line keeps its size).</summary>
        public double this[int index]
        {
            get
            {
                double size;
                return sizes.TryGetValue(index, out size) ? size : defaultLineSize;
            }
            set
            {
                sizes[index] = value;
                OnLinesChanged();
            }
        }

        /// <summary>Sets the size of the lines from..to.</summary>
        public void SetRange(int from, int to, double size)
        {
            for (int i = from; i <= to; i++)
            {
                sizes[i] = size;
            }
            OnLinesChanged();
        }

        /// <summary>Resets the line to the default size.</summary>
        public void ResetSize(int index)
        {
            sizes.Remove(index);
            OnLinesChanged();
        }

        /// <summary>True when the line has a size of its own.</summary>
        public bool HasSize(int index)
        {
            return sizes.ContainsKey(index);
        }

        /// <summary>Hides or shows the lines from..to.</summary>
        public void SetHidden(int from, int to, bool hide)
        {
            for (int i = from; i <= to; i++)
            {
                if (hide)
                {
                    hidden.Add(i);
                }
                else
                {
                    hidden.Remove(i);
                }
            }
            OnLinesChanged();
        }

        /// <summary>True when the line is hidden.</summary>
        public bool GetHidden(int index, out int repeatValueCount)
        {
            bool hidden = GetHidden(index);
            int next = index + 1;
            while (next < lineCount && GetHidden(next) == hidden)
            {
                next++;
            }
            // The number of lines from index on that share its hidden state.
            repeatValueCount = next - index;
            return hidden;
        }

        /// <summary>True when the line is hidden.</summary>
        public bool GetHidden(int index)
        {
            return hidden.Contains(index);
        }

        /// <summary>True when the line is hidden.</summary>
        public bool IsHidden(int index)
        {
            return hidden.Contains(index);
        }

        /// <summary>The size a line takes on screen: 0 when hidden.</summary>
        public double GetVisibleSize(int index)
        {
            return hidden.Contains(index) ? 0 : this[index];
        }

        /// <summary>The on-screen size of the lines from..to.</summary>
        public double GetTotal(int from, int to)
        {
            double total = 0;
            for (int i = from; i <= to; i++)
            {
                total += GetVisibleSize(i);
            }
            return total;
        }

        /// <summary>The on-screen size of every line.</summary>
        public double TotalExtent
        {
            get { return GetTotal(0, lineCount - 1); }
        }

        /// <summary>The width of a column in characters, as saved with it; 0 when unknown.</summary>
        public double GetCharCount(int index)
        {
            double count;
            return charCounts.TryGetValue(index, out count) ? count : 0;
        }

        /// <summary>Keeps the width in characters of the columns from..to.</summary>
        public void SetCharCount(int from, int to, double count)
        {
            for (int i = from; i <= to; i++)
            {
                charCounts[i] = count;
            }
        }

        /// <summary>Keeps the width of a column in characters.</summary>
        public void SetCharCount(int index, double count)
        {
            charCounts[index] = count;
        }

        /// <summary>
        /// Inserts count lines of default size at index; the lines from index move down.
        /// </summary>
        public void InsertLines(int index, int count)
        {
            Shift(index, count);
            lineCount += count;
            OnLinesChanged();
        }

        /// <summary>
        /// Removes count lines at index; the lines after them move up.
        /// </summary>
        public void RemoveLines(int index, int count)
        {
            for (int i = index; i < index + count; i++)
            {
                sizes.Remove(i);
                charCounts.Remove(i);
                hidden.Remove(i);
            }
            Shift(index + count, -count);
            lineCount = Math.Max(0, lineCount - count);
            OnLinesChanged();
        }

        private void Shift(int from, int delta)
        {
            sizes.Shift(from, delta);
            charCounts.Shift(from, delta);
            List<int> moved = new List<int>();
            foreach (int i in hidden)
            {
                if (i >= from)
                {
                    moved.Add(i);
                }
            }
            foreach (int i in moved)
            {
                hidden.Remove(i);
            }
            foreach (int i in moved)
            {
                hidden.Add(i + delta);
            }
        }

        private void Trim()
        {
            List<int> keys = new List<int>(sizes.Keys);
            foreach (int i in keys)
            {
                if (i >= lineCount)
                {
                    sizes.Remove(i);
                }
            }
            hidden.RemoveWhere(i => i >= lineCount);
        }

        /// <summary>The changes made while suspended are told at once.</summary>
        protected override void OnUpdatesResumed()
        {
            OnLinesChanged();
        }

        private void OnLinesChanged()
        {
            if (IsSuspended)
            {
                return;
            }
            EventHandler handler = LinesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Moves the keys of an index dictionary.
    /// </summary>
    internal static class IndexDictionaryExtensions
    {
        /// <summary>
        /// Adds delta to every key from on.
        /// </summary>
        public static void Shift<T>(this Dictionary<int, T> dictionary, int from, int delta)
        {
            List<KeyValuePair<int, T>> moved = new List<KeyValuePair<int, T>>();
            foreach (KeyValuePair<int, T> pair in dictionary)
            {
                if (pair.Key >= from)
                {
                    moved.Add(pair);
                }
            }
            foreach (KeyValuePair<int, T> pair in moved)
            {
                dictionary.Remove(pair.Key);
            }
            foreach (KeyValuePair<int, T> pair in moved)
            {
                dictionary[pair.Key + delta] = pair.Value;
            }
        }
    }

    /// <summary>
    /// Lines whose sizes can be read and set by index.
    /// </summary>
    public interface IEditableLineSizeHost
    {
        /// <summary>The size of a line.</summary>
        double this[int index] { get; set; }

        /// <summary>Number of lines.</summary>
        int LineCount { get; set; }
    }

    /// <summary>
    /// Editable lines with a default size.
    /// </summary>
    public interface IPaddedEditableLineSizeHost : IEditableLineSizeHost
    {
        /// <summary>Size of a line not set on its own.</summary>
        double DefaultLineSize { get; set; }
    }
}
