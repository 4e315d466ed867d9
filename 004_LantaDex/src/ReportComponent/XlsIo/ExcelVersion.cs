namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// The two workbook formats. The callers name each under several spellings; the spellings of
    /// one format share its value, so any of them selects it.
    /// </summary>
    public enum ExcelVersion
    {
        /// <summary>Excel 97-2003 (.xls, HSSF).</summary>
        Xls = 0,
        Excel97to2003 = Xls,
        Excel97To2003 = Xls,
        Excel97 = Xls,
        Excel2003 = Xls,
        XLS = Xls,

        /// <summary>Excel 2007 and later (.xlsx, XSSF).</summary>
        Xlsx = 1,
        Excel2007 = Xlsx,
        Excel2007Later = Xlsx,
        XLSX = Xlsx
    }
}
