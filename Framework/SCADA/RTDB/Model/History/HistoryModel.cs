using SCADA.RTDB.Framework;
using SCADA.RTDB.StorageHistoryData;

namespace SCADA.RTDB.Model.History
{
    /// <summary>
    /// Where the classic history keeps values before they reach the database.
    /// </summary>
    public enum HistoryStorageMode
    {
        UnLimited,
        MemoryOnly,
        DatabaseOnly,
        Hybrid,
        Mode
    }

    /// <summary>
    /// What a change of the history database does with the existing tables.
    /// </summary>
    public enum ChangeDataBaseMode
    {
        ClosedSetHistoryTrend,
        ChangeDataBase,
        OpenReplaceDataBaseTable,
        CreateNewTable,
        NotCreatNewTable,
        TableCreatedByDefault,
        DataTableIsShifted
    }

    /// <summary>
    /// The classic history of a project (the "History" applet): its database settings.
    /// </summary>
    public class HistoryApplet : ServerApplet
    {
        /// <summary>
        /// The settings of the applet (a <see cref="DataAccessConfiguration"/>).
        /// </summary>
        public object AppletConfiguration { get; set; } = new DataAccessConfiguration();
    }
}
