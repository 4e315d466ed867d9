/*
 * Defines the shared model for editing localized resources. ResourceDt holds one row per resource:
 * column 0 is the name, column 1 the default culture, and the later columns are other cultures.
 * RowNameIndex maps each name to its GUID and current row index, so every row insert, delete or
 * reorder has to update it. Init loads rows from the ResourceGroup, and edits set IsChanged.
 * Deleted GUIDs are collected in ChangedCacheList. Save writes every culture back to the group,
 * then rewrites cross references for the collected GUIDs and clears the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ResourceHelpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    /// <summary>
    /// Links a resource's persistent GUID to its current position in ResourceDt; RowIndex is
    /// mutable because inserts and deletes move rows.
    /// </summary>
    public class ResRowMap
    {
        public string Guid { get; set; }
        public int RowIndex { get; set; }

        public ResRowMap(string guid, int index)
        {
            this.Guid = guid;
            this.RowIndex = index;
        }

    }

    public  abstract class ResourceViewModelBase : NotificationObject, IDisposable
    {
        internal ResourceManagerment ResourceManagerment;
        internal ResourceGroup ResourceGroup;

        protected ResourceViewModelBase()
        {
        }

        /// <summary>
        /// Keyed by the value in column 0, so names must be unique within one table.
        /// </summary>
        internal Dictionary<string, ResRowMap> RowNameIndex = new Dictionary<string, ResRowMap>(); 

        /// <summary>
        /// GUIDs whose cross references must be refreshed; emptied by ReplaceResourceRef and
        /// GetResourceRefCrossInfos.
        /// </summary>
        private List<string> _changedCacheList;

        public List<string> ChangedCacheList
        {
            get { return _changedCacheList ?? (_changedCacheList = new List<string>()); }
        }

        public DataTable ResourceDt { get; set; }

        public bool IsChanged { get; set; }
        public ResourceType Type { get; set; }

        public bool IsPreview { get; set; }

        public bool IsSysResource { get; set; }

        private string _dataFilter;

        public string DataFilter
        {
            // An unset or null filter reads back as an empty string.
            get { return string.IsNullOrEmpty(_dataFilter)?string.Empty:_dataFilter; }
            set
            {
                _dataFilter = value;
                // Every assignment re-applies the row filter to ResourceDt.DefaultView.
                Filter(_dataFilter);
                RaisePropertyChanged("DataFilter");
            }
        }

        internal event EventHandler RefreshView;

        internal void NotifyRefreshView()
        {
            if (RefreshView != null) RefreshView(this, new EventArgs());
        }

        protected virtual void Init()
        {
            // Any type other than String is always previewable.
            if (Type != ResourceType.String) IsPreview = true;

            var allRes = ResourceGroup.GetResourceItemsByType(Type);

            this.RowNameIndex.Clear();
            this.ResourceDt = new DataTable();
            ResourceDt.Columns.Add(Resource.Name);
            // The default culture is added second, so it always sits at column 1; other code
            // relies on the name being column 0.
            ResourceDt.Columns.Add(this.ResourceManagerment.GetDefaultCulture());
            var cultures = this.ResourceManagerment.GetLanguageSort();
            foreach (var culture in cultures)
            {
                // Skips the default culture, which is already present, and culture names not
                // listed in ResCultureInfo.CultureInfos.
                if (culture != this.ResourceManagerment.GetDefaultCulture() && ResCultureInfo.CultureInfos.ContainsKey(culture))
                {
                    ResourceDt.Columns.Add(culture);
                }
            }
          
            // allRes is keyed by culture. Items sharing a name merge into one row, so "Title" in
            // en and de gives a single row with both columns filled.
            foreach (var resDic in allRes)
            {
                foreach (var resItem in resDic.Value)
                {
                    // Items stored without a GUID are given a new one here.
                    if (string.IsNullOrEmpty(resItem.Guid)) resItem.Guid = System.Guid.NewGuid().ToString();
                    if (!RowNameIndex.ContainsKey(resItem.Name))
                    {
                        ResourceDt.Rows.Add(resItem.Name);
                        ResourceDt.Rows[ResourceDt.Rows.Count - 1][resDic.Key] = resItem.Value;
                        RowNameIndex.Add(resItem.Name, new ResRowMap(resItem.Guid, ResourceDt.Rows.Count - 1));
                    }
                    else
                    {
                        int index = RowNameIndex[resItem.Name].RowIndex;
                        ResourceDt.Rows[index][resDic.Key] = resItem.Value;
                        // Later cultures take the GUID of the first item seen with that name, so
                        // all cultures of one resource share one GUID.
                        resItem.Guid = RowNameIndex[resItem.Name].Guid;
                    }
                }
            }
            // Loading is not an edit, so Save stays a no-op until something changes.
            IsChanged = false;
        }

        /// <summary>
        /// Returns a resource reference string for the value. If a row already has this value in
        /// the default culture, that row's reference is returned and nothing is added. System
        /// resources return an empty string and are never edited.
        /// </summary>
        public virtual string AddResItem(string name, string value, bool isNotify = true)
        {
            if (IsSysResource) return string.Empty;
            var dftCulture = this.ResourceManagerment.GetDefaultCulture();
            foreach (DataRow dr in ResourceDt.Rows)
            {
                // Equals(object, object) compares the stored cell with the string, so a DBNull
                // cell never matches.
                if (Equals(dr[dftCulture], value))
                    return AnalyzeResourceHelper.GenerateResourceFormat(value, RowNameIndex[dr[0].ToString()].Guid);
            }
            // With no name given, the type name (such as "String") is used and then made unique.
            if (string.IsNullOrEmpty(name)) name = Type.ToString();
            name = this.ResourceManagerment.GenerateUniqueName(name);
            ResourceDt.Rows.Add(name, value);
            RowNameIndex.Add(name, new ResRowMap(System.Guid.NewGuid().ToString(), ResourceDt.Rows.Count - 1));
            IsChanged = true;
            if (isNotify) NotifyRefreshView();
            return AnalyzeResourceHelper.GenerateResourceFormat(value, RowNameIndex[name].Guid);
        }

        /// <summary>
        /// Collects the row indices of the given GUIDs and removes them from highest to lowest, so
        /// each removal leaves the indices still pending unchanged. For example, with indices 1 and
        /// 3, row 3 is removed first and then row 1.
        /// </summary>
        public virtual void DeleteResItems(List<string> guidItem)
        {
            List<int> deleteIndexs = new List<int>();
            
            foreach (var resMap in RowNameIndex.Values)
            {
                if (guidItem.Contains(resMap.Guid))
                    deleteIndexs.Add(resMap.RowIndex);
            }

            deleteIndexs.Sort();
            for (int i = deleteIndexs.Count - 1; i >= 0; i--)
            {
                // The name is read before the row is removed, because it is needed afterwards to
                // find the map entry.
                var resName = ResourceDt.Rows[deleteIndexs[i]][0].ToString();
                ResourceDt.Rows.RemoveAt(deleteIndexs[i]);
                ResourceDt.AcceptChanges();
                var guid = RowNameIndex[resName].Guid;
                // Recorded so the next Save rewrites references to this resource.
                if (!ChangedCacheList.Contains(guid))
                    ChangedCacheList.Add(guid);
                RowNameIndex.Remove(resName);
            }
            // Rows below each deleted one have moved up, so every index is renumbered from the
            // table.
            UpdataRowNameIndex();
            IsChanged = true;
        }

        /// <summary>
        /// Resets each map's RowIndex to the row's actual position, found by name; every row name
        /// must be present in RowNameIndex, because a missing key makes the indexer throw.
        /// </summary>
        private void UpdataRowNameIndex()
        {
            if (ResourceDt.Rows.Count <= 0) return;
            for (int i = 0; i < ResourceDt.Rows.Count; i++)
            {
                var resName = ResourceDt.Rows[i][0].ToString();
                RowNameIndex[resName].RowIndex = i;
            }
        }

        /// <summary>
        /// The base version does nothing; importing is left to subclasses.
        /// </summary>
        public virtual void ImportFromExcel(string filePath, bool ismerge = false)
        {
        }

        public virtual void ExportToExcel(string filePath)
        {
            // Clone copies only the schema; rows are copied below. Culture columns are renamed to
            // "EnglishName[code]" so the exported sheet shows readable headers.
            DataTable dt = ResourceDt.Clone();
            foreach (DataColumn dtColumn in dt.Columns)
            {
                if (ResCultureInfo.CultureInfos.ContainsKey(dtColumn.ColumnName))
                    dtColumn.ColumnName = string.Format("{0}[{1}]", ResCultureInfo.CultureInfos[dtColumn.ColumnName].EnglishName, dtColumn.ColumnName);
            }

            foreach (DataRow t in ResourceDt.Rows)
            {
                dt.Rows.Add(t.ItemArray);
            }

            DIAView.Common.Helpers.ImportExportExcelNew.ExportToExcel(filePath,dt);
        }

        /// <summary>
        /// An empty table can switch to any default culture. Otherwise the culture must be known
        /// and have a non-empty value in every row.
        /// </summary>
        public virtual bool CanChangeDefaultLanguage(string cultureName)
        {
            if (ResourceDt.Rows.Count == 0) return true;
            if (!ResCultureInfo.CultureInfos.ContainsKey(cultureName)) return false;
            return ResourceDt.Rows.Cast<DataRow>().All(row => !string.IsNullOrEmpty(row[cultureName].ToString()));
        }

        /// <summary>
        /// The base version offers no selector, so subclasses that do not override it never add
        /// rows through it.
        /// </summary>
        public virtual bool OpenSelectWindow(ref string path)
        {
            return false;
        }

        internal void Filter(string filter)
        {
            string text = GetTextFilter(filter);
            // An empty filter sets RowFilter to null, which shows all rows.
            ResourceDt.DefaultView.RowFilter = string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>
        /// Builds one DataView expression that ORs a LIKE test over every column. With columns Name
        /// and en and the input "ab", the result is (Name LIKE '%ab%' OR [en] LIKE '%ab%'). Empty
        /// input returns "", which clears the filter.
        /// </summary>
        private string GetTextFilter(string filter)
        {
            var sb = new StringBuilder();
            sb.Append("(");

            if (String.IsNullOrEmpty(filter))
            {
                return "";
            }

            filter = EscapeLikeValue(filter);

            var columns = ResourceDt.Columns.Count;
            for (int i = 0; i < columns; i++)
            {
                string columnName = ResourceDt.Columns[i].ColumnName;
                string filterstr = i == 0 ? columnName + " LIKE '%" + filter + "%'" : " OR [" + columnName + "] LIKE '%" + filter + "%'";
                sb.Append(filterstr);
            }
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Wraps [, ], * and % in brackets so LIKE matches them literally, and doubles single
        /// quotes so the quoted literal stays closed. For example, "50%" becomes "50[[]%]" only for
        /// brackets, and "50[%]" for the percent sign.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%') sb.Append('[').Append(c).Append(']');
                else if (c == '\'') sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Does nothing when unchanged. Otherwise it creates one ResourceItemCollection per known
        /// culture column and fills it with one item per row, keyed by the row's GUID. It passes
        /// them to ResourceGroup.Save, then refreshes cross references.
        /// </summary>
        public virtual void Save()
        {
            if (!IsChanged) return;
            var resItem = new Dictionary<string, ResourceItemCollection>();
            string culture;
            foreach (DataColumn dt in this.ResourceDt.Columns)
            {
                culture = dt.ColumnName;
                if (ResCultureInfo.CultureInfos.ContainsKey(culture))
                {
                    resItem.Add(culture, new ResourceItemCollection(ResourceGroup));
                }
            }

            for (var i = 0; i < ResourceDt.Rows.Count; i++)
            {
                var row = ResourceDt.Rows[i];
                // The GUID is found by looking for the map whose RowIndex equals i, so
                // RowNameIndex must match the current row order.
                var guid = RowNameIndex.FirstOrDefault(m=>m.Value.RowIndex==i).Value.Guid;
                foreach (DataColumn dt in ResourceDt.Columns)
                {
                    culture = dt.ColumnName;
                    if (!ResCultureInfo.CultureInfos.ContainsKey(culture)) continue;
                    var nameItem = row[0].ToString();
                    var type = Type;
                    var item = resItem[culture];
                    var rItem = item.Find(m => m.Guid == guid);
                    if (rItem == null)
                    {
                        item.Add(new ResourceItem(type, guid, nameItem, row[dt].ToString()) { CurrentCulture = culture });
                    }
                    else
                    {
                        rItem.Name = nameItem;
                        rItem.ResType = type;
                        rItem.Value = row[dt].ToString();
                    }
                }
            }
            ResourceGroup.Save(Type, resItem);
            // Runs after the group is saved so that rewritten references use the saved
            // default-culture text.
            ReplaceResourceRef(false);
            IsChanged = false;
        }

        /// <summary>
        /// Selects the same references as ReplaceResourceRef but returns them paired with their new
        /// reference string instead of applying them, using terminals supplied by the caller. It
        /// also clears ChangedCacheList.
        /// </summary>
        public List<Tuple<IList<CrossRefInfo>, string>> GetResourceRefCrossInfos(Dictionary<string, List<CrossRefInfo>> resTerminals,bool isChangeDevOrDefaultCulutre=false)
        {
            var result = new List<Tuple<IList<CrossRefInfo>, string>>();

            if (isChangeDevOrDefaultCulutre)
            {
                // With the flag set, every current GUID is treated as changed.
                ChangedCacheList.AddRange(GetGuidList());
            }
            // about crossRef
            if (ChangedCacheList.Count <= 0) return result;
            // Reverse map used to find a GUID's row; Add throws if two names share one GUID.
            Dictionary<string, string> guidToName = new Dictionary<string, string>();
            foreach(var map in RowNameIndex)
            {
                guidToName.Add(map.Value.Guid, map.Key);
            }

            foreach (var guid in ChangedCacheList)
            {
                if (!resTerminals.ContainsKey(guid)||resTerminals[guid]==null)
                    continue;
                var visibleCrossInfos = new List<CrossRefInfo>();
                var crossInfos = resTerminals[guid];
                foreach (var crossInfo in crossInfos)
                {
                    // Keeps only references whose type carries the Folder bit.
                    var crossType = crossInfo.Terminal.ModelInfo.TypeInfo.CrossRefType & CrossRefType.Folder;
                    if (crossType > 0)
                    {
                        visibleCrossInfos.Add(crossInfo);
                    }
                }
                if (visibleCrossInfos.Count <= 0) continue;
                // The string is built from the default-culture value and the GUID. A GUID no
                // longer in the table, such as a deleted resource, gets an empty string.
                var resourceString = guidToName.ContainsKey(guid) ? AnalyzeResourceHelper.GenerateResourceFormat(ResourceDt.Rows[RowNameIndex[guidToName[guid]].RowIndex][this.ResourceManagerment.GetDefaultCulture()].ToString(), guid) : string.Empty;
                result.Add(new Tuple<IList<CrossRefInfo>, string>(visibleCrossInfos, resourceString));
            }
            // Cleared so the same changes are not processed twice.
            ChangedCacheList.Clear();
            return result;
        }

        public virtual  void ReplaceResourceRef(bool isChangeDevOrDefaultCulutre = false)
        {
            if (isChangeDevOrDefaultCulutre)
            {
                ChangedCacheList.AddRange(GetGuidList());
            }
            // about crossRef
            if (ChangedCacheList.Count <= 0) return;

            Dictionary<string, string> guidToName = new Dictionary<string, string>();
            foreach (var map in RowNameIndex)
            {
                guidToName.Add(map.Value.Guid, map.Key);
            }

            // Looks up the terminals that reference the current GUIDs of this resource type.
            var cc = new CrossRefResourceList(ResourceGroup, guidToName.Keys.ToList(), this.Type);
            var resTerminals = cc.GetTerminalDic();

            foreach (var guid in ChangedCacheList)
            {
                if (!resTerminals.ContainsKey(guid) || resTerminals[guid] == null)
                    continue;
                var visibleCrossInfos = new List<CrossRefInfo>();
                var crossInfos = resTerminals[guid];
                foreach (var crossInfo in crossInfos)
                {
                    var crossType = crossInfo.Terminal.ModelInfo.TypeInfo.CrossRefType & CrossRefType.Folder;
                    if (crossType > 0)
                    {
                        visibleCrossInfos.Add(crossInfo);
                    }
                }
                if (visibleCrossInfos.Count <= 0) continue;
                var resourceString = guidToName.ContainsKey(guid) ? AnalyzeResourceHelper.GenerateResourceFormat(ResourceDt.Rows[RowNameIndex[guidToName[guid]].RowIndex][this.ResourceManagerment.GetDefaultCulture()].ToString(), guid) : string.Empty;
                // Points every kept reference at the new reference string.
                CrossRefMap.Replace(visibleCrossInfos, resourceString);
            }
            ChangedCacheList.Clear();
        }

        #region internal method
        internal virtual void MouseEnter(string path)
        {
        }

        internal virtual void MouseLeave()
        {
        }

        internal virtual void MouseMove()
        {
        }

        public bool IsValidName(string name)
        {
            return this.ResourceManagerment.IsValidName(name);
        }

        internal virtual void RestoreInitialValue()
        {
        }

        /// <summary>
        /// Returns null when no row has that GUID, because the default KeyValuePair has a null key.
        /// </summary>
        internal string GetResNameByGuid(string guid)
        {
            return RowNameIndex.FirstOrDefault(o => string.Equals(o.Value.Guid, guid)).Key;
        }

        internal string GetResGuidByName(string name)
        {
            // Unknown names yield an empty string rather than null.
            return RowNameIndex.ContainsKey(name) ? RowNameIndex[name].Guid : string.Empty;
        }

        /// <summary>
        /// Saves first, then returns a compact copy with the name, the default culture, and the
        /// development culture only when it differs. Headers are CultureInfo English names, and the
        /// name column is the primary key, which works because names are unique.
        /// </summary>
        internal virtual DataTable GetResDataTable()
        {
            if (ResourceDt == null) return null;
            Save();
            var dt = new DataTable();
            dt.Columns.Add(Resource.Name);
            string defaultCulture = this.ResourceManagerment.GetDefaultCulture();
            dt.Columns.Add(new System.Globalization.CultureInfo(defaultCulture).EnglishName);
            string devCulture = this.ResourceManagerment.GetDevCulture();
            if (!string.Equals(defaultCulture,devCulture))
                dt.Columns.Add(new System.Globalization.CultureInfo(devCulture).EnglishName);
            foreach (DataRow row in ResourceDt.Rows)
            {
                var newRow = dt.NewRow();
                newRow[0] = row[0];
                newRow[1] = row[defaultCulture];
                if (!string.Equals(defaultCulture, devCulture))
                {
                    newRow[2] = row[devCulture];
                }
                dt.Rows.Add(newRow);
            }
            dt.PrimaryKey = new DataColumn[] {dt.Columns[0]};
            return dt;
        }

        internal List<string> GetGuidList()
        {
            return RowNameIndex.Values.Select(o => o.Guid).ToList();
        }
        #endregion

        /// <summary>
        /// Fixed list of three culture codes, created on first read.
        /// </summary>
        public static List<string> SoftSuppertLanguages
        {
      
            get { return _softSuppertLanguages ?? (_softSuppertLanguages = new List<string> { "zh-CN", "zh-CHT", "en" }); }
        }

        private static List<string> _softSuppertLanguages;

        #region About Model

        internal virtual void AddCulture(string culture)
        {
            // The column is only added when missing, but the group is always told about the
            // culture.
            if (!ResourceDt.Columns.Contains(culture)) ResourceDt.Columns.Add(new DataColumn(culture));
            this.ResourceGroup.AddCulture(culture);
        }

        internal void UpdataColumnIndex(string culture, int index)
        {
            // Requiring index > 0 keeps the name column at position 0.
            if (ResourceDt.Columns.Contains(culture) && index > 0)
            {
                var col = ResourceDt.Columns[culture];
                ResourceDt.Columns[culture].SetOrdinal(index);
            }
        }

        internal virtual void  RemoveCulture(string culture)
        {
            if (ResourceDt.Columns.Contains(culture)) ResourceDt.Columns.Remove(ResourceDt.Columns[culture]);
            this.ResourceGroup.RemoveCulture(culture);
        }

        internal void ChangeDefaultCulture(string culture)
        {
            if (ResourceDt.Columns.Contains(culture))
            {
                var col = ResourceDt.Columns[culture];
                // Moves the culture to position 1, where Init places the default culture.
                ResourceDt.Columns[culture].SetOrdinal(1);
            }  
        }

        /// <summary>
        /// Writes the value for the GUID in the given culture into value. An empty result falls
        /// back to the default culture. Returns false and leaves value untouched when the GUID is
        /// unknown.
        /// </summary>
        public bool GetValueById(string guid, ref string value, string culture = "")
        {
            var rowMap = RowNameIndex.FirstOrDefault(o => string.Equals(o.Value.Guid, guid)).Value;
            if (rowMap == null) return false;
            value = ResourceDt.Rows[rowMap.RowIndex][culture].ToString();
            if (string.IsNullOrEmpty(value)) 
            {
                culture = this.ResourceManagerment.GetDefaultCulture();
                value = ResourceDt.Rows[rowMap.RowIndex][culture].ToString();
            }
            return true;
        }

        public void Dispose()
        {
            // Disposal runs the subclass's Close.
            Close();
        }

        public abstract void AddResItem(string name);

        public abstract void InsertResItem(string name, int index);

        public abstract void Close();

      
        #endregion

        protected static readonly object SynLockObject = new object();

        /// <summary>
        /// Copies the rows for the given GUIDs into dt in the order of guidItem and records them in
        /// resMap with fresh indices. Unknown GUIDs are skipped and do not use up an index, so [g3,
        /// gX, g1] with gX unknown puts g3 at 0 and g1 at 1. dt must have columns matching
        /// ResourceDt.
        /// </summary>
        internal void GetResClearData(List<string> guidItem, DataTable dt, Dictionary<string, ResRowMap> resMap)
        {
            Dictionary<string, string> guidToName = new Dictionary<string, string>();
            foreach (var map in RowNameIndex)
            {
                guidToName.Add(map.Value.Guid, map.Key);
            }

            int index = 0;
            foreach (var guid in guidItem)
            {
                if (guidToName.ContainsKey(guid))
                {
                    var resName = guidToName[guid];
                    var sourceRowMap = RowNameIndex[resName];
                    var newRow = dt.NewRow();
                    var oldRow = ResourceDt.Rows[sourceRowMap.RowIndex];
                    newRow.ItemArray = oldRow.ItemArray;
                    dt.Rows.Add(newRow);
                    resMap.Add(resName, new ResRowMap(guid, index));
                    index++;
                }
            }
        }
    }
}
