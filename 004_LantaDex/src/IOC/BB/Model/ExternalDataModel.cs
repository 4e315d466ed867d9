using System.Data;

namespace LantaDex.IOC.BB.Model
{
    /// <summary>
    /// Data a script hands to a sheet: the table, where it goes, and how it looks. The behaviour
    /// showing it fills in the range it takes (Top, Left, Bottom, Right).
    /// </summary>
    public class ExternalDataModel
    {
        /// <summary>The data.</summary>
        public DataTable DtStorage { get; set; }

        /// <summary>First row, 1-based.</summary>
        public int StartRow { get; set; }

        /// <summary>First column, 1-based.</summary>
        public int StartColumn { get; set; }

        /// <summary>True writes the column names above the data.</summary>
        public bool IsShowHeader { get; set; }

        /// <summary>How time columns are written (a .NET date format; empty: as stored).</summary>
        public string DateTimeFormat { get; set; }

        /// <summary>True styles the data rows like a template row.</summary>
        public bool IsInheritedStyle { get; set; }

        /// <summary>The template row whose style the data rows take.</summary>
        public int InheritedStyleRowIndex { get; set; }

        /// <summary>First row the data takes.</summary>
        public int Top { get; set; }

        /// <summary>First column the data takes.</summary>
        public int Left { get; set; }

        /// <summary>Last row the data takes.</summary>
        public int Bottom { get; set; }

        /// <summary>Last column the data takes.</summary>
        public int Right { get; set; }

        /// <summary>The columns the patterns apply to (0-based data columns).</summary>
        public int[] ColumnArray { get; set; }

        /// <summary>For each column of ColumnArray, its patterns joined by '#'.</summary>
        public string[] RegexStrs { get; set; }

        /// <summary>For each column, the font colour of each pattern joined by '|'.</summary>
        public string[] FontColors { get; set; }

        /// <summary>For each column, the fill colour of each pattern joined by '|'.</summary>
        public string[] BackgroundColors { get; set; }
    }

    /// <summary>
    /// One of several tables a script hands to a sheet.
    /// </summary>
    public class ExternalDataModelExt : ExternalDataModel
    {
        /// <summary>Names the data of this entry (its table) in the sheet's set; unique.</summary>
        public string Id { get; set; } = System.Guid.NewGuid().ToString();
    }
}
