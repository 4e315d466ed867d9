namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The bit flags of a template sheet's Type: the data it shows (see QueryDataBehavior; the
    /// runtime reads them as 005's ReportTemplateType, where exactly 1 is an external sheet).
    /// </summary>
    public enum DiaViewSheetType
    {
        NormalReport = 0x0,
        DataTableReport = 0x2,
        OeeReport = 0x4,
        SubReport = 0x8,
        SqlReport = 0x10,
        GuideReport = 0x20,
        ExternalDataReport = 0x40,
        ExternalDataSetReport = 0x80
    }

    /// <summary>
    /// The Type flags the report wizard reads and writes, as plain numbers.
    /// </summary>
    public static class ReportType
    {
        /// <summary>A sheet with no wizard report; the runtime judges its type from its cells.</summary>
        public const int NormalReport = (int)DiaViewSheetType.NormalReport;

        /// <summary>A sheet the report wizard built.</summary>
        public const int GuideReport = (int)DiaViewSheetType.GuideReport;
    }
}
