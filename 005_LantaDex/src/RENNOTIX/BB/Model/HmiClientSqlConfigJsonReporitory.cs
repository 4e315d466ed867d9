/*
 * Keeps the run-time SQL configs of one report id in a JSON file named _sqlConfigTemp.config under
 * the given folder; that file holds a dictionary with the lists of every id. RunTimeLoad reads the
 * whole file, keeps the dictionary in _dicData and caches this id's list in _dataRun. Find,
 * FindByName, Load and Update all read through RunTimeLoad. RunTimeSave writes the full dictionary
 * back, so entries for other ids survive. Find must come before Save: it records the chosen entry
 * and its SQL, and Save writes only when that entry's SQL text has changed since.
 */
using System.Linq;
using LantaDex.IOC.BB.Helper;
using LantaDex.IOC.BB.Model.SqlConfig;
using System;
using System.IO;

namespace LantaDex.RENNOTIX.BB.Model
{
    public class HmiClientSqlConfigJsonReporitory:IHmiClientSqlConfigRepository
    {
        private HmiClientReportSqlConfigData _dataRun;

        private HmiClientDicReportSqlConfigData _dicData;
        private string _id;

        /// <summary>
        /// SQL text of the entry last returned by Find; Save compares against it.
        /// </summary>
        private string _oldSql = string.Empty;

        private string _path = null;

        private const string SqlConfigFile = "_sqlConfigTemp.config";

        private HmiClientReportSqlConfig _reportSqlConfig = null;

        public HmiClientSqlConfigJsonReporitory(string id,string path)
        {
            _id = id;
            _path = path;

            _dicData = new HmiClientDicReportSqlConfigData();
        }

        public ReportSqlConfig Find(string id)
        {
            var sqlConfigDataStatic = RunTimeLoad();

            if (sqlConfigDataStatic == null)
            {
                _reportSqlConfig = null;
                return null;
            }

            // SingleOrDefault throws when two entries share the id.
            _reportSqlConfig= sqlConfigDataStatic.HmiClientSqlConfigs.SingleOrDefault(it => it.SqlConfig.Id == id);

            if (_reportSqlConfig == null)
            {
                return null;
            }

            _oldSql = _reportSqlConfig.SqlConfig.Sql;
            
            return _reportSqlConfig.SqlConfig;
        }

        private string GetFile()
        {
            return Path.Combine(_path, SqlConfigFile);
        }

        public ReportSqlConfigData Load()
        {
            RunTimeLoad();

            // Only fills the cache; the returned ReportSqlConfigData is always new and empty.
            return new ReportSqlConfigData();
        }

        public void Save(ReportSqlConfigData data)
        {
            if (_oldSql!=_reportSqlConfig.SqlConfig.Sql)
            {
                _reportSqlConfig.IsChanged = true;

                RunTimeSave(_dataRun);
            }
        }

        public ReportSqlConfig FindByName(string name)
        {
            var runTimeLoad = RunTimeLoad();

            if (runTimeLoad == null)
            {
                return null;
            }

            // Unlike Find, this leaves _reportSqlConfig and _oldSql alone, so it does not prepare
            // a Save.
            var found = runTimeLoad.HmiClientSqlConfigs.SingleOrDefault(it => it.SqlConfig.Name == name);

            return found == null ? null : found.SqlConfig;
        }

        public ReportSqlConfigData Reload()
        {
            _dataRun = null;

            return Load();
        }

        public void Update(HmiClientReportSqlConfigData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Read the file first so that entries for other ids are kept in _dicData.
            RunTimeLoad();

            _dataRun = data;

            // Changes memory only; the file keeps its old content until RunTimeSave runs.
            _dicData.DicSqlConfigs[_id] = data;
        }

        public HmiClientReportSqlConfigData RunTimeReload()
        {
            _dataRun = null;
            return RunTimeLoad();
        }

        public HmiClientReportSqlConfigData RunTimeLoad()
        {
            // Only a non-null list is cached, so a missing file, an empty file or an absent id
            // makes every later call read the file again.
            if (_dataRun!=null)
            {
                return _dataRun;
            }

            string file = GetFile();

            if (File.Exists(file))
            {
                string content = File.ReadAllText(file);

                if (!string.IsNullOrEmpty(content))
                {
                    // Replaces _dicData wholesale, dropping any in-memory entries that were not
                    // yet written.
                    _dicData = JsonHelper.JsonDeserialize<HmiClientDicReportSqlConfigData>(content);

                    if (_dicData.DicSqlConfigs.ContainsKey(_id))
                    {
                        var data = _dicData.DicSqlConfigs[_id];
                        _dataRun = data;
                    }
                }
            }

            return _dataRun;
        }

        public void RunTimeSave(HmiClientReportSqlConfigData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            _dataRun = data;

            _dicData.DicSqlConfigs[_id] = _dataRun;

            string file = GetFile();

            string content = JsonHelper.JsonSerialize(_dicData);

            File.WriteAllText(file, content);
        }
    }
}
