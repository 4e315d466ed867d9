using System.IO;
using LantaDex.IOC.BB.Helper;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
    /// <summary>
    /// The project's saved queries, kept as JSON in <see cref="SqlConfigOptions.SqlConfigFilePath"/>
    /// (beside the report templates). Read once, then served from memory until reloaded.
    /// </summary>
    public class SqlConfigJsonReporitory : ISqlConfigRepository
    {
        private ReportSqlConfigData _data;

        /// <summary>
        /// The queries read from the file again; null when there is no file.
        /// </summary>
        public ReportSqlConfigData Reload()
        {
            string file = SqlConfigOptions.Instance.SqlConfigFilePath;
            _data = File.Exists(file) ? JsonHelper.JsonDeserialize<ReportSqlConfigData>(File.ReadAllText(file)) : null;
            return _data;
        }

        /// <summary>
        /// The queries, read from the file on first use; none yet (kept, to be saved) when there is
        /// no file.
        /// </summary>
        public ReportSqlConfigData Load()
        {
            return _data ?? (_data = Reload() ?? new ReportSqlConfigData());
        }

        /// <summary>
        /// Writes the queries to the file and keeps them.
        /// </summary>
        public void Save(ReportSqlConfigData data)
        {
            string file = SqlConfigOptions.Instance.SqlConfigFilePath;
            string directory = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(file, JsonHelper.JsonSerialize(data));
            _data = data;
        }

        /// <summary>The query of the id, or null.</summary>
        public ReportSqlConfig Find(string id)
        {
            return Load()?.SqlConfigs.Find(c => c.Id == id);
        }

        /// <summary>The query of the name, or null.</summary>
        public ReportSqlConfig FindByName(string name)
        {
            return Load()?.SqlConfigs.Find(c => c.Name == name);
        }
    }
}
