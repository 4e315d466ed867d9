/*
 * Converts between a filter string and the selected items of a ComboBoxAdv. The string holds
 * semicolon-separated "name=v1|v2" segments, and the converter parameter is an object array of
 * {segment name, ComboBoxAdv, Dictionary of display key to stored value}. Convert maps one
 * segment's stored values back to keys and pushes them into the combo box. ConvertBack rebuilds
 * that segment from the current selection. The two share the static IsChangeFilter flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Delta.Windows.Tools.Controls;

namespace LantaDex.RTDB.Config.VariableBrowser.View
{
    [ValueConversion(typeof(ObservableCollection<string>), typeof(string))]
    public class FilterToSelectedItemsConvert : IValueConverter
    {
        /// <summary>
        /// Static and shared by every instance; Convert clears it while it assigns SelectedItems,
        /// so ConvertBack returns the last Filter unchanged instead of rebuilding from a half-set
        /// selection.
        /// </summary>
        internal static bool IsChangeFilter = true;
        public string Filter { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) value = string.Empty;
            Filter = value.ToString();
            if (!(parameter is object[]))
            {
                return null;
            }
            object[] paras = parameter as object[];
            if (paras.Length < 2 || string.IsNullOrEmpty(paras[0].ToString()))
            {
                return null;
            }
            // Picks the first segment whose text begins with the configured name plus '='; for
            // "Mode=1|2;Name=x" and name "Mode" this yields "Mode=1|2".
            string filterByName = value.ToString().Split(';').FirstOrDefault(m => m.StartsWith(paras[0] + "="));
            if (string.IsNullOrEmpty(filterByName))
            {
                return null;
            }
            try
            {
                string[] filterValues = filterByName.Split('=')[1].Split('|');
                Dictionary<string, string> items = (Dictionary<string, string>)paras[2];
                // Each stored value is mapped to the first dictionary key holding it; a value with
                // no matching key throws, which the catch turns into an empty collection.
                List<string> strs = filterValues.Select(v => items.First(m => m.Value == v).Key).ToList();
                ObservableCollection<string> collection = new ObservableCollection<string>(strs);
                // set no change when set selected item
                IsChangeFilter = false;
                ((ComboBoxAdv)paras[1]).SelectedItems = collection;
                IsChangeFilter = true;
                return collection;
            }
            catch (Exception)
            {
                return new ObservableCollection<string>();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!IsChangeFilter || !(parameter is object[]))
            {
                return Filter;
            }
            object[] paras = parameter as object[];
            if (paras.Length < 3)
            {
                return Filter;
            }
            string name = paras[0].ToString();
            Dictionary<string, string> items = (Dictionary<string, string>)paras[2];
            // Keys not in the dictionary are dropped; with selection {"A","B"}, items A→1, B→2 and
            // name "Mode" the result is "Mode=1|2", replacing the whole bound string with this one
            // segment.
            string valueString = ((ComboBoxAdv)paras[1]).SelectedItems.Cast<string>().Where(items.ContainsKey)
                .Aggregate("", (current, v) => current + items[v] + "|");
            return name + "=" + valueString.Trim('|');
        }
    }
}
