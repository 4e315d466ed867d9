/*
 * Turns a rectangular cell range of a grid model into chart data points. GetValues copies each
 * cell's value, as text, into a 2-D array whose origin is the range's top-left cell. Convert
 * builds a DataTable from that array and picks each column's type from its first row.
 * ConvertDataTableToDataPoints pairs a category table with a values table to make ChartDataPoint
 * objects. Each ChartDataPoint keeps its category label and, when the label parses, a numeric copy
 * of it.
 */
using System;
using LantaDex.ReportComponent.GridControl;
using NPOI.SS.Util;
using System.Collections.ObjectModel;
using System.Data;


namespace LantaDex.ReportComponent.Chart
{
    public static class ChartExtensions
    {
        private static object GetValues(CellRangeAddress ca, GridModel model)
        {
            int startRow = ca.FirstRow;
            int endRow = ca.LastRow;
            int startColumn = ca.FirstColumn;
            int endColumn = ca.LastColumn;

            // Both bounds are inclusive, so rows 2..4 and column 1..1 give a 3 by 1 array.
            object[,] values = new object[endRow - startRow + 1, endColumn - startColumn + 1];
            for (int r = startRow; r <= endRow; r++)
            {
                for (int c = startColumn; c <= endColumn; c++)
                {
                    // The model is indexed one higher than the range on both axes, so range cell
                    // (0,0) reads model[1,1]. Because ToString is applied to every value, all
                    // array entries are strings.
                    values[r - startRow, c - startColumn] = model[r + 1, c + 1].CellValue.ToString();
                }
            }
            return values;
        }

        private static DataTable Convert(object[,] Arrays)
        {
            DataTable table = new DataTable();
            // A column is typed double only when its first-row value parses. For example, a first
            // row of "12.5" and "Total" makes col0 a double column and col1 a string column.
            for (int i = 0; i < Arrays.GetLength(1); i++)
            {
                double d;
                try
                {
                    d = double.Parse(Arrays[0, i].ToString());
                    table.Columns.Add("col" + i.ToString(), typeof(double));
                }
                catch
                {
                    table.Columns.Add("col" + i.ToString(), typeof(string));
                }
            }

            for (int r = 0; r < Arrays.GetLength(0); r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < Arrays.GetLength(1); c++)
                {
                    // Values are assigned as strings; a double column converts them on assignment,
                    // and a cell there that does not parse is left empty.
                    double v;
                    row[c] = table.Columns[c].DataType == typeof(double) && !double.TryParse(Arrays[r, c].ToString(), out v)
                        ? (object)DBNull.Value
                        : Arrays[r, c];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static ObservableCollection<ChartDataPoint> ConvertDataTableToDataPoints(DataTable CategoryTable, DataTable ValuesTable, bool IsSeriesInRows)
        {
            ObservableCollection<ChartDataPoint> points = new ObservableCollection<ChartDataPoint>();
            if (IsSeriesInRows)
            {
                // With series in rows, only the first row of each table is read, giving one point
                // per category column. A value that does not parse stays 0.
                for (int i = 0; i < CategoryTable.Columns.Count; i++)
                {
                    double value = 0;
                    string category = CategoryTable.Rows[0][i].ToString();
                    double.TryParse(ValuesTable.Rows[0][i].ToString(), out value);
                    points.Add(new ChartDataPoint(category, value));
                }
            }
            else
            {
                for (int r = 0; r < CategoryTable.Rows.Count; r++)
                {
                    // Category rows that have no value row at the same index produce no point.
                    if (r < ValuesTable.Rows.Count)
                    {
                        // When the values table is longer, every value row is paired with the
                        // current category, so 2 category rows and 3 value rows give 6 points.
                        if (CategoryTable.Rows.Count < ValuesTable.Rows.Count)
                        {
                            for (int i = 0; i < ValuesTable.Rows.Count; i++)
                            {
                                double value = 0;
                                string category = CategoryTable.Rows[r][0].ToString();
                                double.TryParse(ValuesTable.Rows[i][0].ToString(), out value);
                                points.Add(new ChartDataPoint(category, value));
                            }
                        }
                        else
                        {
                            // Otherwise rows are paired one to one by index.
                            double value = 0;
                            string category = CategoryTable.Rows[r][0].ToString();
                            double.TryParse(ValuesTable.Rows[r][0].ToString(), out value);
                            points.Add(new ChartDataPoint(category, value));
                        }
                    }

                }
            }
            return points;
        }
    }

    public class ChartDataPoint
    {
        private string x;
        public ChartDataPoint(string x, double y)
        {
            this.X = x;
            this.Y = y;
        }
        public string X
        {
            get { return x; }
            set
            {
                x = value;
                double xd;
                // XDouble is set only when the label parses as a number. Otherwise it keeps its
                // earlier value, which is 0 for a new point.
                if (double.TryParse(value, out xd))
                {
                    XDouble = xd;
                }
            }
        }
        public double XDouble { get; set; }
        public double Y { get; set; }
    }
}
