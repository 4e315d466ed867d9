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

    /// <summary>
    /// A record of a sorted list, holding its data.
    /// </summary>
    public class RecordEntry
    {
        public RecordEntry(object data)
        {
            Data = data;
        }

        /// <summary>The record's data.</summary>
        public object Data { get; private set; }
    }
}
