namespace LantaDex.RENNOTIX.BB
{
    /// <summary>
    /// The data a report sheet binds, as bit flags in ModelObject.Type (the values the report
    /// designer writes: 0x4 OEE, 0x20 report wizard, 0x40 external data, 0x80 external chart).
    /// </summary>
    public enum ReportTemplateType
    {
        /// <summary>No flag: a sheet whose type is judged from its cells (alarms unless it reads history).</summary>
        Alarm = 0x00,

        /// <summary>A report of external variables, filled by the sheet itself.</summary>
        External = 0x01,

        History = 0x02,

        OEE = 0x04,

        SubSheet = 0x08,

        Sql = 0x10,

        ReportSetup = 0x20,

        EXTERNALDATA = 0x40,

        ExternalChart = 0x80
    }
}
