using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace LantaDex.HMI.Report.Implement
{
    /// <summary>
    /// Reads a CSV file into a DataTable, one row per line and no header row: line 1 is Rows[0].
    /// Fields are split on commas; a field in double quotes may hold commas, line breaks and
    /// doubled quotes. Columns are named Column1, Column2, ... up to the widest line.
    /// </summary>
    internal class CsvReader
    {
        private readonly string _fileName;

        public CsvReader(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// The file's rows (UTF-8 unless a byte order mark says otherwise); empty lines are skipped.
        /// </summary>
        public DataTable ReadIntoDataTable()
        {
            var rows = new List<List<string>>();
            string text;
            using (var reader = new StreamReader(_fileName, Encoding.UTF8, true))
            {
                text = reader.ReadToEnd();
            }

            var row = new List<string>();
            var field = new StringBuilder();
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
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    EndRow(rows, row, field);
                    row = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }
            EndRow(rows, row, field);

            var table = new DataTable(Path.GetFileNameWithoutExtension(_fileName));
            foreach (var values in rows)
            {
                while (table.Columns.Count < values.Count)
                {
                    table.Columns.Add("Column" + (table.Columns.Count + 1));
                }
                table.Rows.Add(values.ToArray());
            }
            return table;
        }

        private static void EndRow(List<List<string>> rows, List<string> row, StringBuilder field)
        {
            if (row.Count > 0 || field.Length > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            field.Clear();
        }
    }
}
