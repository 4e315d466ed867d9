namespace DIAView.Common.Report
{
    /// <summary>
    /// The Excel file format to write.
    /// </summary>
    public enum ExcelVersion
    {
        /// <summary>.xls</summary>
        Excel97To2003,

        /// <summary>.xlsx</summary>
        Excel2007Later
    }
}
