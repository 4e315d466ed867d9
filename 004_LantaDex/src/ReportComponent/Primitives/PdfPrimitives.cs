using System.Collections;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.Primitives
{
    /// <summary>
    /// An object of a PDF file's object model.
    /// </summary>
    public interface IPdfPrimitive
    {
    }

    /// <summary>
    /// A PDF number.
    /// </summary>
    public class PdfNumber : IPdfPrimitive
    {
        public PdfNumber(int value)
        {
            IntValue = value;
        }

        public int IntValue { get; set; }
    }

    /// <summary>
    /// A PDF string.
    /// </summary>
    public class PdfString : IPdfPrimitive
    {
        public PdfString(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }

    /// <summary>
    /// A PDF array.
    /// </summary>
    public class PdfArray : IPdfPrimitive, IEnumerable<IPdfPrimitive>
    {
        private readonly List<IPdfPrimitive> items = new List<IPdfPrimitive>();

        public PdfArray()
        {
        }

        /// <summary>An array of numbers.</summary>
        public PdfArray(int[] values)
        {
            foreach (int value in values)
            {
                items.Add(new PdfNumber(value));
            }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IPdfPrimitive this[int index]
        {
            get { return items[index]; }
        }

        public void Add(IPdfPrimitive item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<IPdfPrimitive> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// A PDF dictionary.
    /// </summary>
    public class PdfDictionary : IPdfPrimitive
    {
        private readonly Dictionary<string, IPdfPrimitive> items = new Dictionary<string, IPdfPrimitive>();

        public bool ContainsKey(string key)
        {
            return items.ContainsKey(key);
        }

        /// <summary>The value of the key, or null.</summary>
        public IPdfPrimitive this[string key]
        {
            get
            {
                IPdfPrimitive value;
                return items.TryGetValue(key, out value) ? value : null;
            }
            set { items[key] = value; }
        }

        /// <summary>Sets the value of the key.</summary>
        public void SetProperty(string key, IPdfPrimitive value)
        {
            items[key] = value;
        }

        /// <summary>Sets the key to a string.</summary>
        public void SetString(string key, string value)
        {
            items[key] = new PdfString(value);
        }
    }
}
