using SCADA.RTDB.Model.History;

namespace SCADA.RTDB.StorageHistoryData
{
    /// <summary>
    /// The database the classic history writes to, and how it buffers.
    /// </summary>
    public class DataAccessConfig
    {
        public string ProviderName { get; set; } = "System.Data.SqlServerCe.4.0";

        public string ConnectionString { get; set; } = string.Empty;

        public string OracleTableSpaceName { get; set; } = string.Empty;

        /// <summary>
        /// Values kept in memory before a write.
        /// </summary>
        public int BufferLength { get; set; } = 20000;

        /// <summary>
        /// How the database is taken when the project opens (an existing one, else a new one).
        /// </summary>
        public SCADA.RTDB.Model.History.ChangeDataBaseMode ChangeDataBaseMode { get; set; } = SCADA.RTDB.Model.History.ChangeDataBaseMode.ExistOrNew;

        /// <summary>
        /// Seconds between two writes.
        /// </summary>
        public int IntervalTime { get; set; } = 10;

        public HistoryStorageMode StorageMode { get; set; }
    }

    public class DataAccessConfiguration
    {
        public DataAccessConfig DataAccessConfig { get; set; } = new DataAccessConfig();
    }
}
