using System.Collections;
using System.Collections.Generic;
using LantaDex.ReportComponent.IO;
using LantaDex.ReportComponent.Primitives;

namespace LantaDex.ReportComponent.Parsing
{
    /// <summary>
    /// A form field read from a PDF file: its dictionary and the table resolving its references.
    /// </summary>
    public abstract class PdfLoadedStyledField
    {
        internal PdfLoadedStyledField(PdfDictionary dictionary, PdfCrossTable crossTable)
        {
            Dictionary = dictionary;
            CrossTable = crossTable;
        }

        /// <summary>The field's dictionary.</summary>
        internal PdfDictionary Dictionary { get; private set; }

        /// <summary>Resolves the references of the field.</summary>
        internal PdfCrossTable CrossTable { get; private set; }

        /// <summary>True when the field's flags (Ff bit 1) forbid changes.</summary>
        public bool ReadOnly
        {
            get
            {
                PdfNumber flags = GetValue(Dictionary, CrossTable, "Ff", true) as PdfNumber;
                return flags != null && (flags.IntValue & 1) != 0;
            }
        }

        /// <summary>True once the field was changed.</summary>
        public bool Changed { get; set; }

        /// <summary>
        /// The value of the key in the dictionary or, when inheritable, in its parents.
        /// </summary>
        internal static IPdfPrimitive GetValue(PdfDictionary dictionary, PdfCrossTable crossTable, string key, bool inheritable)
        {
            PdfDictionary current = dictionary;
            while (current != null)
            {
                if (current.ContainsKey(key))
                {
                    return crossTable.GetObject(current[key]);
                }
                if (!inheritable)
                {
                    return null;
                }
                current = crossTable.GetObject(current["Parent"]) as PdfDictionary;
            }
            return null;
        }
    }

    /// <summary>
    /// An item of a list field: its text and the value it exports.
    /// </summary>
    public class PdfLoadedListItem
    {
        internal PdfLoadedListItem(string text, string value, PdfLoadedStyledField field, PdfCrossTable crossTable)
        {
            Text = text;
            Value = value ?? text;
            Field = field;
        }

        public string Text { get; private set; }

        public string Value { get; private set; }

        internal PdfLoadedStyledField Field { get; private set; }
    }

    /// <summary>
    /// The items of a list field.
    /// </summary>
    public class PdfLoadedListItemCollection : IEnumerable<PdfLoadedListItem>
    {
        private readonly List<PdfLoadedListItem> items = new List<PdfLoadedListItem>();

        internal PdfLoadedListItemCollection(PdfLoadedStyledField field)
        {
            Field = field;
        }

        internal PdfLoadedStyledField Field { get; private set; }

        public int Count
        {
            get { return items.Count; }
        }

        public PdfLoadedListItem this[int index]
        {
            get { return items[index]; }
        }

        public void Add(PdfLoadedListItem item)
        {
            items.Add(item);
        }

        internal void AddItem(PdfLoadedListItem item)
        {
            items.Add(item);
        }

        public IEnumerator<PdfLoadedListItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
