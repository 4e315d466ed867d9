namespace LantaDex.ReportComponent.Helper
{
    /// <summary>
    /// File extensions, folder names and field names shared by the report code.
    /// </summary>
    public static class ConstStatic
    {
        /// <summary>Excel 97-2003 workbook extension.</summary>
        public const string Xls = ".xls";

        /// <summary>Excel 2007 workbook extension.</summary>
        public const string Xlsx = ".xlsx";

        /// <summary>Report template extension.</summary>
        public const string Stl = ".stl";

        /// <summary>PDF extension.</summary>
        public const string Pdf = ".pdf";

        /// <summary>Comma separated text extension.</summary>
        public const string CSV = ".csv";

        /// <summary>Plain text extension.</summary>
        public const string Txt = ".txt";

        /// <summary>The project folder that holds the report templates.</summary>
        public const string ReportTemplates = "ReportTemplates";

        /// <summary>The time column of history data, also the field type that asks for it.</summary>
        public const string TimeColumn = "TriggerTime";

        /// <summary>The field type of a time field.</summary>
        public const string TimeType = "Time";

        /// <summary>The field type that asks for the value column.</summary>
        public const string Value = "Value";
    }
}
