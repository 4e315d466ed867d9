/*
 * Turns designer SQL configs into per-report client entries and keeps lists of them by key.
 * FindSqlConfigs and FindSqlConfig build entries from a shared list of ReportSqlConfig. Each entry
 * holds a JSON deep copy of the config with its report references removed, plus the sheet, row and
 * column of the matching reference. UpdateRunTimeConfig rebuilds that list for one report while
 * keeping local edits that are still valid. Both collection getters create and store an empty
 * collection on first read.
 */
using System;
using System.Collections.Generic;
using LantaDex.IOC.BB.Helper;
using LantaDex.IOC.BB.Model.SqlConfig;

namespace LantaDex.RENNOTIX.BB.Model
{
   public class HmiClientDicReportSqlConfigData
    {
        private Dictionary<string, HmiClientReportSqlConfigData> _data;

        public Dictionary<string, HmiClientReportSqlConfigData> DicSqlConfigs
        {
            // The getter never returns null: on first read, or after null was set, it stores and
            // returns a new empty dictionary, so callers can index it directly.
            get { return _data ?? (_data = new Dictionary<string, HmiClientReportSqlConfigData>()); }
            set { _data = value; }
        }
    }

    public class HmiClientReportSqlConfigData
    {
        private List<HmiClientReportSqlConfig> _data;

        public List<HmiClientReportSqlConfig> HmiClientSqlConfigs
        {
            get { return _data ?? (_data = new List<HmiClientReportSqlConfig>()); }
            set { _data = value; }
        }

        /// <summary>
        /// Returns one entry per config whose ReportRefs mention id, in the order of sqlConfigs. An
        /// id that no config references gives an empty list, not null. The position comes from the
        /// first matching reference only, so a config placed twice on the same report still gives
        /// one entry.
        /// </summary>
        public static HmiClientReportSqlConfigData FindSqlConfigs(string id, List<ReportSqlConfig> sqlConfigs)
        {
            if (sqlConfigs == null)
            {
                throw new ArgumentNullException("sqlConfigs");
            }

            var datas = sqlConfigs.FindAll(x => x.ReportRefs.Exists(n => n.ReportId == id));

            var list = new List<HmiClientReportSqlConfig>();

            foreach (var config in datas)
            {
                var reportRefs = config.ReportRefs.Find(x => x.ReportId == id);

                // Copying before clearing leaves the caller's config and its ReportRefs untouched;
                // only the copy loses its references.
                ReportSqlConfig copy = DeepCopy.DeepCopyByJson(config);
                copy.ReportRefs.Clear();

                var hmiClientConifg = new HmiClientReportSqlConfig()
                {
                    IsChanged = false, IsSelected = true, RowIndex = reportRefs.RowIndex,ColumnIndex = reportRefs.ColumnIndex,SheetId = reportRefs.SheetId, SqlConfig = copy
                };

                list.Add(hmiClientConifg);
            }

            return new HmiClientReportSqlConfigData() {HmiClientSqlConfigs = list};
        }

        /// <summary>
        /// Looks up the first config whose Id is sqlId. It returns null when none exists, and also
        /// when one exists but has no reference to report id. Otherwise it builds the same entry
        /// FindSqlConfigs would build for that config.
        /// </summary>
        public static HmiClientReportSqlConfig FindSqlConfig(string id, string sqlId, List<ReportSqlConfig> sqlConfigs)
        {
            if (sqlConfigs == null)
            {
                throw new ArgumentNullException("sqlConfigs");
            }

            var config = sqlConfigs.Find(x => x.Id == sqlId);

            if (config == null || !config.ReportRefs.Exists(x => x.ReportId == id))
            {
                return null;
            }

            var reportRef = config.ReportRefs.Find(x => x.ReportId == id);

            ReportSqlConfig copy = DeepCopy.DeepCopyByJson(config);
            copy.ReportRefs.Clear();

            var hmiClientConifg = new HmiClientReportSqlConfig()
            {
                IsChanged = false,IsSelected = true,RowIndex = reportRef.RowIndex,ColumnIndex = reportRef.ColumnIndex, SheetId = reportRef.SheetId, SqlConfig = copy
            };

            return hmiClientConifg;
        }

        /// <summary>
        /// Merges designer defaults with local edits for one report. The result follows the
        /// designer list: local entries whose config is gone from it are dropped, and an edited
        /// local entry survives only while the designer still places that config on the same sheet;
        /// otherwise the designer's copy takes its place.
        /// </summary>
        public static HmiClientReportSqlConfigData UpdateRunTimeConfig(string id, List<ReportSqlConfig> originalData, List<HmiClientReportSqlConfig> localData)
        {
            if (originalData == null)
            {
                throw new ArgumentNullException("originalData");
            }

            var list = new List<HmiClientReportSqlConfig>();

            var datas = originalData.FindAll(x => x.ReportRefs.Exists(n => n.ReportId == id));

            foreach (var item in datas)
            {
                // localData may be null, in which case every config is rebuilt; when several local
                // entries share an id, only the first is considered.
                var localConfig = localData?.Find(x => x.SqlConfig.Id == item.Id);

                // Missing or unedited local entries, and edited ones the designer has placed on
                // another sheet, are rebuilt from the designer's current copy, so designer changes
                // reach them.
                if (localConfig == null || !localConfig.IsChanged || !item.ReportRefs.Exists(x => x.ReportId == id && x.SheetId == localConfig.SheetId))
                {
                    // A rebuilt entry takes the first reference's position and IsChanged false.
                    // Example: a local entry A edited on sheet S1, while the designer now places A
                    // only on S2, comes back unedited on S2. Had the designer kept a reference on
                    // S1, the local A would be kept.
                    var reportRefs = item.ReportRefs.Find(x => x.ReportId == id);

                    ReportSqlConfig copy = DeepCopy.DeepCopyByJson(item);
                    copy.ReportRefs.Clear();

                    var hmiClientConifg = new HmiClientReportSqlConfig()
                    {
                        IsChanged = false, 
                        IsSelected = true, 
                        RowIndex = reportRefs.RowIndex, 
                        ColumnIndex = reportRefs.ColumnIndex, 
                        SheetId = reportRefs.SheetId, 
                        SqlConfig = copy
                    };

                    list.Add(hmiClientConifg);
                }
                else if( localConfig.IsChanged && item.ReportRefs.Exists(x=>x.ReportId==id && x.SheetId==localConfig.SheetId))
                {
                	
					// The local object itself is added, so its edited SQL, row and column pass
					// through unchanged.
					list.Add(localConfig);
				}
            }

            return new HmiClientReportSqlConfigData() { HmiClientSqlConfigs = list };
        }
    }

    public class HmiClientSheetInfo
    {
        public HmiClientSheetInfo(string id, string sheetName)
        {
            Id = id;
            SheetName = sheetName;
        }

        public string Id { get; set; }

        public string SheetName { get; set; }
    }
}
