using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace DIAView.Common.DataMember
{
    /// <summary>
    /// Lists of objects as DataTables: a column per public instance property, a row per object.
    /// </summary>
    public static class DataTableToListHelper
    {
        /// <summary>
        /// A table named after <typeparamref name="T"/>, with a column per property (nullable types unwrapped)
        /// and a row per item.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            var table = new DataTable(typeof(T).Name);
            foreach (var property in Properties<T>())
            {
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }

            if (items != null)
            {
                foreach (var item in items)
                {
                    table.Rows.Add(ToDataRow(item, table));
                }
            }

            return table;
        }

        /// <summary>
        /// A new row of <paramref name="template"/> (not added to it) holding the item's values of the
        /// properties the table has columns for.
        /// </summary>
        public static DataRow ToDataRow<T>(T item, DataTable template)
        {
            var row = template.NewRow();
            foreach (var property in Properties<T>())
            {
                if (template.Columns.Contains(property.Name))
                {
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                }
            }

            return row;
        }

        private static PropertyInfo[] Properties<T>()
        {
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }
    }
}
