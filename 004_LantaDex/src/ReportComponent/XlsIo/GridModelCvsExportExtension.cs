using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Reads and writes comma-separated files (RFC 4180 quoting).
    /// </summary>
    public static class GridModelCvsExportExtension
    {
        /// <summary>
        /// Reads a CSV file into a table of text columns (Column1, Column2, ...), one table row per
        /// line; null when the file is missing.
        /// </summary>
        public static DataTable ImportFromCSV(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            DataTable table = new DataTable();
            foreach (List<string> fields in ReadRecords(File.ReadAllText(fileName, Encoding.UTF8)))
            {
                while (table.Columns.Count < fields.Count)
                {
                    table.Columns.Add("Column" + (table.Columns.Count + 1), typeof(string));
                }
                table.Rows.Add(fields.Cast<object>().ToArray());
            }
            return table;
        }

        /// <summary>
        /// Writes the rows of a table to a CSV file (no header line), quoting fields as needed.
        /// </summary>
        public static void ExportToCSV(DataTable table, string fileName)
        {
            StringBuilder text = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                text.AppendLine(string.Join(",", row.ItemArray.Select(v => Quote(v == null ? string.Empty : v.ToString()))));
            }
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(true));
        }

        private static string Quote(string field)
        {
            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return field;
            }
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        private static IEnumerable<List<string>> ReadRecords(string text)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    fields.Add(field.ToString());
                    field.Clear();
                    yield return fields;
                    fields = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                yield return fields;
            }
        }
    }
}
