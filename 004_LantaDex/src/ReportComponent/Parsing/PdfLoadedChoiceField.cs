using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.ReportComponent.IO;
using LantaDex.ReportComponent.Primitives;

namespace LantaDex.ReportComponent.Parsing
{
    public class PdfLoadedChoiceField : PdfLoadedStyledField
    {
        #region public properties  
        /// <summary>
        /// A new collection is parsed from Opt on every read, so each use of this property repeats
        /// that parsing.
        /// </summary>
        public PdfLoadedListItemCollection Values
        {
            get
            {
                return GetListItemCollection();
            }
        }

        public int[] SelectedIndex
        {
            get
            {
                return GetSelectedIndex();
            }
            set
            {
                SetSelectedIndex(value);
            }
            
        }

        public string[] SelectedValue
        {
            get
            {
                return GetSelectedValue();
            }
            set
            {
                SetSelectedValue(value);
            }
        }

        /// <summary>
        /// Builds a new collection of the options at the indices in SelectedIndex, skipping -1, so
        /// a field with no selection yields an empty collection.
        /// </summary>
        public PdfLoadedListItemCollection SelectedItem
        {
            get
            {
                PdfLoadedListItemCollection items = new PdfLoadedListItemCollection(this);
                int[] index = SelectedIndex;
                foreach (int i in index)
                {
                    if (i > -1)
                        items.Add(this.Values[i]);
                }
                return items;
            }
        }

        #endregion

        #region constructors    
        internal PdfLoadedChoiceField(PdfDictionary dictionary, PdfCrossTable crossTable)
            : base(dictionary, crossTable)
        {
        }

        #endregion

        #region intrenal Get and Set methods		
        protected int[] GetSelectedIndex()
        {
            List<int> intCollection = new List<int>();
            if (Dictionary.ContainsKey("I"))
            {
                PdfArray array = CrossTable.GetObject(Dictionary["I"]) as PdfArray;
                if (array != null)
                {
                    if (array.Count > 0)
                    {
                        for (int i = 0; i < array.Count; i++)
                        {
                            PdfNumber value = CrossTable.GetObject(array[i]) as PdfNumber;
                            intCollection.Add(value.IntValue);
                        }
                    }
                }
                else
                {
                    PdfNumber number = CrossTable.GetObject(Dictionary["I"]) as PdfNumber;
                    if (number != null)
                        intCollection.Add(number.IntValue);
                }
            }
            if (intCollection.Count == 0)
            {
                intCollection.Add(-1);
            }
            return intCollection.ToArray();

        }
        /// <summary>
        /// Requires between one and Values.Count indices, each within the option range, and throws
        /// before touching the dictionary otherwise; on a read-only field nothing is written and no
        /// error is raised.
        /// </summary>
        protected void SetSelectedIndex(int[] value)
        {
            if (value.Length == 0 || value.Length > this.Values.Count)
            {
                throw new ArgumentOutOfRangeException("SelectedIndex");
            }
            foreach (int i in value)
            {
                if (i < 0 || i >= this.Values.Count)
                {
                    throw new ArgumentOutOfRangeException("SelectedIndex");
                }
            }
            if (!ReadOnly)
            {
                Dictionary.SetProperty("I", new PdfArray(value));
                List<string> values = new List<string>();
                foreach (int i in value)
                {
                    values.Add(Values[i].Value);
                }
                SetSelectedValue(values.ToArray());
                this.Changed = true;
            }
        }

        /// <summary>
        /// Prefers V, taking a single string or each string of an array; only when V is absent are
        /// the values derived from SelectedIndex and the option list.
        /// </summary>
        protected string[] GetSelectedValue()
        {
            List<string> selectedValue = new List<string>();
            if (Dictionary.ContainsKey("V"))
            {
                IPdfPrimitive value = CrossTable.GetObject(this.Dictionary["V"]);
                if (value is PdfString)
                {
                    selectedValue.Add((value as PdfString).Value);
                }
                else
                {
                    PdfArray array = value as PdfArray;
                    for (int i = 0; i < array.Count; i++)
                    {
                        PdfString sVal = array[i] as PdfString;
                        selectedValue.Add(sVal.Value);
                    }
                }
            }
            else
            {
                int[] index = SelectedIndex;
                foreach (int i in index)
                {
                    if (i > -1)
                        selectedValue.Add(Values[i].Value);
                }
            }
            return selectedValue.ToArray();
        }
        protected void SetSelectedValue(string[] values)
        {
            List<int> index = new List<int>();
            List<string> vals = new List<string>();
            PdfLoadedListItemCollection items = Values;
            // Maps each string to the index of the first option whose value equals it; vals
            // gathers the option values scanned so far, so a string that matches no option is
            // never added and triggers the exception.
            foreach (string s in values)
            {
                int i = 0;
                foreach (PdfLoadedListItem item in items)
                {
                    vals.Add(item.Value);
                    if (item.Value == s)
                    {
                        index.Add(i);
                        break;
                    }
                    i++;
                }
                if (!vals.Contains(s))
                    throw new ArgumentOutOfRangeException("index");
            }
            // Compares element by element with the current indices; for example, with options a,
            // b, c and current {-1}, setting {"c"} gives index {2}, which differs, so
            // SetSelectedIndex writes I = [2] and calls back here, where {2} now matches and the
            // calls stop.
            int[] selIndex = SelectedIndex;
            bool isEqual = false;
            if (selIndex.Length == index.Count)
            {
                for (int i = 0; i < selIndex.Length; i++)
                {
                    if (selIndex[i] == index.ToArray()[i])
                        isEqual = true;
                    else
                    {
                        isEqual = false;
                        break;
                    }
                }
            }
            if (!isEqual && index.Count > 0)
                SetSelectedIndex(index.ToArray());
            if (Dictionary.ContainsKey("V"))
            {
                IPdfPrimitive value = CrossTable.GetObject(Dictionary["V"]);
                // An existing single-string V keeps that form and receives only the first value;
                // an existing array is cleared and refilled in the given order.
                if (value == null || (value is PdfString))
                {
                    Dictionary.SetString("V", values[0]);
                }
                else
                {
                    PdfArray array = value as PdfArray;
                    array.Clear();
                    foreach (string s in values)
                    {
                        array.Add(new PdfString(s));
                    }
                    Dictionary.SetProperty("V", array);
                }
            }
            else
            {
                // When V is absent a new array is created, even for a single value.
                PdfArray array = new PdfArray();
                foreach (string s in values)
                {
                    array.Add(new PdfString(s));
                }
                Dictionary.SetProperty("V", array);
            }
            Changed = true;
        }

        internal PdfLoadedListItemCollection GetListItemCollection()
        {
            PdfLoadedListItemCollection items = new PdfLoadedListItemCollection(this);
            // Each Opt entry is either a plain string or a two-element array, which PDF defines as
            // export value followed by display text; element 1 is passed as the first constructor
            // argument and element 0 as the second, while a plain string passes null as the
            // second.
            PdfArray opt = GetValue(Dictionary, CrossTable, "Opt", true) as PdfArray;
            for (int i = 0, count = opt.Count; i < count; i++)
            {
                IPdfPrimitive primitive = CrossTable.GetObject(opt[i]);
                PdfLoadedListItem item = null;
                if (primitive is PdfString)
                    item = new PdfLoadedListItem((primitive as PdfString).Value, null, this, CrossTable);
                else
                {
                    PdfArray array = primitive as PdfArray;
                    PdfString exportValue = CrossTable.GetObject(array[0]) as PdfString;
                    item = new PdfLoadedListItem((CrossTable.GetObject(array[1]) as PdfString).Value, exportValue.Value, this, CrossTable);
                }
                items.AddItem(item);
            }
            return items;
        }

        #endregion	 
    }
}
