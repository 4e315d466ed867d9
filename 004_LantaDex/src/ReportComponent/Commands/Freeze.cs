namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The frozen panes the ribbon offers (named as its items).
    /// </summary>
    public enum Freeze
    {
        FreezePanes,
        FreezeTopRow,
        FreezeFirstColumn,
        CancelFreeze
    }
}
