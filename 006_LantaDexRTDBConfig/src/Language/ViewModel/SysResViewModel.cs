/*
 * Edits the system resource group as a table. ResourceDt has a Name column, then the default
 * culture, then the other cultures in ResCultureInfo.CultureInfos, and RowNameIndex maps each name
 * to a Guid and a row. Rows are never added or inserted; only values change, through Excel import,
 * restoring from the ResourceBak backup, or adding culture columns. Save first notifies
 * ResourceManagerment of the changed Guids, then writes every row back into
 * ResourceGroup.ResourceItmes, matching items by Guid. Close removes the view model from
 * SysResourceViewModels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using DIAView.Common;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    internal sealed class SysResViewModel : ResourceViewModelBase
    {
        internal SysResViewModel(ResourceManagerment resourceManagerment, ResourceGroup resourceGroup)
        {
            ResourceManagerment = resourceManagerment;
            Type = DIAView.Common.Helpers.ResourceHelpers.ResourceType.String;
            IsSysResource = true;
            ResourceGroup = resourceGroup;
            Init();
        }
        protected override void Init()
        {
            #region 判断系统资源文件是否为空，空的话，赋默认值
            // An empty group gets an empty collection for the default culture, so the table below
            // always has at least that culture to read.
            var resceneItem = ResourceGroup.ResourceItmes;
            if (resceneItem.Count == 0)
            {
                resceneItem.Add(ResourceManagerment.GetDefaultCulture(), new ResourceItemCollection(ResourceGroup));
            }
            #endregion
            // The table and the index are rebuilt from scratch, so calling Init again discards any
            // unsaved edits.
            RowNameIndex.Clear();

            ResourceDt = new DataTable();
            ResourceDt.Columns.Add(Resource.Name);
            ResourceDt.Columns.Add(ResourceManagerment.GetDefaultCulture()); //defaultCultrue
            // Cultures that are in the group but not in CultureInfos get no column, and their
            // items are skipped below.
            foreach (var key in ResCultureInfo.CultureInfos.Keys)
            {
                if (string.Equals(key, ResourceManagerment.GetDefaultCulture())) continue;
                ResourceDt.Columns.Add(key);
            }
            foreach (var cultrueValue in resceneItem)
            {
                if (!ResCultureInfo.CultureInfos.ContainsKey(cultrueValue.Key)) continue;
                foreach (var value in cultrueValue.Value)
                {
                    // Items without a Guid get a new one. The first culture that lists a name
                    // creates the row and fixes its Guid; later cultures with the same name fill
                    // their own column and take that Guid. For example, "Title" with Guid A in one
                    // culture and Guid B in another ends as one row, and the second item is
                    // rewritten to A.
                    if (string.IsNullOrEmpty(value.Guid)) value.Guid = Guid.NewGuid().ToString();
                    if (!RowNameIndex.ContainsKey(value.Name))
                    {
                        ResourceDt.Rows.Add(value.Name);
                        ResourceDt.Rows[ResourceDt.Rows.Count - 1][cultrueValue.Key] = value.Value;
                        RowNameIndex.Add(value.Name, new ResRowMap(value.Guid, ResourceDt.Rows.Count - 1));
                    }
                    else
                    {
                        var rownumber = RowNameIndex[value.Name].RowIndex;
                        ResourceDt.Rows[rownumber][cultrueValue.Key] = value.Value;
                        value.Guid = RowNameIndex[value.Name].Guid;
                    }
                }
            }
            // Loading the table does not count as a change.
            IsChanged = false;
        }

        /// <summary>
        /// Empty on purpose: this view model never adds or inserts rows.
        /// </summary>
        public override void AddResItem(string name)
        {
        }
        public override void InsertResItem(string name, int index)
        {
        }

        public override bool CanChangeDefaultLanguage(string cultureName)
        {
            // Changing the default language is always allowed for system resources.
            return true;
        }
        internal override void RestoreInitialValue()
        {
            // Returns null when the backup has no files, and then nothing is restored.
            var itemscol = ResourceHelper.GetSysResourceItemBak();
            if (itemscol != null)
            {
                // Making Name the primary key lets Rows.Contains and Rows.Find look rows up by
                // name. Init keeps names unique through RowNameIndex.
                ResourceDt.PrimaryKey = new[] { ResourceDt.Columns[0] };
                try
                {
                    foreach (var resourceItemCollection in itemscol)
                    {
                        if (ResourceDt.Columns.Contains(resourceItemCollection.Key))
                        {
                            foreach (var resourceItem in resourceItemCollection.Value)
                            {
                                // Only names and culture columns already in the table are
                                // restored; other entries in the backup are ignored. IsChanged is
                                // not set here.
                                if (ResourceDt.Rows.Contains(resourceItem.Name))
                                {
                                    var row = ResourceDt.Rows.Find(resourceItem.Name);
                                    var index = ResourceDt.Rows.IndexOf(row);
                                    ResourceDt.Rows[index][resourceItemCollection.Key] = resourceItem.Value;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Warn(ex.Message);
                }
            }
        }

        public override void ImportFromExcel(string filePath, bool ismerge = false)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return;
            var dt = ImportExportExcelNew.ImportFromExcel(filePath);
            if (dt.Columns.Count < 1) return;
            //因为系统资源不存在新增加的
            foreach (DataColumn column in dt.Columns)
            {
                // Uses the same header normalisation as the string import: a bracketed culture
                // name first, then a match on EnglishName.
                var regex = new Regex(@"(?<=\[).+(?=\])");
                var match = regex.Match(column.ColumnName);
                if (match.Success)
                {
                    var culture = new System.Globalization.CultureInfo(match.Value);
                    if (culture != null && !string.IsNullOrEmpty(culture.Name))
                        column.ColumnName = culture.Name;
                }
                else
                {
                    foreach (var cultureInfo in ResourceConfigViewModel.AllCultureInfos.Where(
                        cultureInfo => cultureInfo.EnglishName == column.ColumnName))
                    {
                        column.ColumnName = cultureInfo.Name;
                    }
                }
            }
            foreach (DataRow sourceRow in dt.Rows)
            {
                var name = sourceRow[0].ToString();
                // Names not already in the table are skipped, since system rows are never created.
                // Unlike the string import, the name is not trimmed.
                if (!RowNameIndex.ContainsKey(name)) continue;
                var destinationRow = ResourceDt.Rows[RowNameIndex[name].RowIndex];
                foreach (DataColumn dc in dt.Columns)
                {
                    //只导入非常见语言的值
                    if (ResourceDt.Columns.Contains(dc.ColumnName) &&
                        !SoftSuppertLanguages.Contains(dc.ColumnName))
                    {
                        // Columns named in SoftSuppertLanguages keep their current values.
                        destinationRow[dc.ColumnName] = sourceRow[dc.ColumnName];
                    }
                }
            }
            IsChanged = true;
        }

        public override void Save()
        {
            // Nothing happens unless IsChanged is set. The change notification in
            // ReplaceResourceRef runs before the values are written back.
            if (!IsChanged) return;
            ReplaceResourceRef();
            for (int i = 0; i < ResourceDt.Rows.Count; i++)
            {
                var name = ResourceDt.Rows[i][0].ToString();
                var row = ResourceDt.Rows[i];
                // The Guid is found by scanning RowNameIndex for the entry that points at row i,
                // so the stored row indexes must match the row positions.
                var guid = RowNameIndex.FirstOrDefault(m => m.Value.RowIndex == i).Value.Guid;
                foreach (DataColumn column in ResourceDt.Columns)
                {
                    var cultrue = column.ColumnName;
                    // Columns that are not known cultures, including Name, are skipped.
                    if (!ResCultureInfo.CultureInfos.ContainsKey(cultrue))
                    {
                        continue;
                    }

                    var type = Type;
                    //保存本区语言中的数据
                    if (!ResourceGroup.ResourceItmes.ContainsKey(cultrue)) ResourceGroup.AddCulture(cultrue);
                    // A culture missing from the group is added first. Then the item with this
                    // row's Guid is updated in place, or created if absent.
                    var cultrueCol = ResourceGroup.ResourceItmes[cultrue];
                    var item = cultrueCol.Find(m => m.Guid == guid);
                    if (item == null)
                    {
                        cultrueCol.Add(new ResourceItem(type, guid, name, row[column].ToString())
                        {
                            CurrentCulture = cultrue,
                        });
                    }
                    else
                    {
                        item.Name = name;
                        item.ResType = type;
                        item.Value = row[column].ToString();
                    }
                }
            }
            // OnSave runs once after all rows are written, and then IsChanged is cleared.
            ResourceGroup.ResourceAppletContext.ResourceApplet.OnSave();
            IsChanged = false;
        }

        /// <summary>
        ///     1、系统资源
        /// </summary>
        /// <param name="isChangeDevOrDefaultCulutre">改变开发区语言还是默认语言，如果改变了，所有的语言观看需要改变</param>
        public override void ReplaceResourceRef(bool isChangeDevOrDefaultCulutre = false)
        {
            //替换资源引用
            if (isChangeDevOrDefaultCulutre)
            {
                // With the flag set, the notification carries null instead of the Guid list.
                // Without it, nothing is sent while the cache is empty. After sending, the cache
                // is cleared.
                ResourceManagerment.FireOnNotifySysResourceChanged(null);            
            }
            else
            {
                if (ChangedCacheList.Count <= 0) return;
                ResourceManagerment.FireOnNotifySysResourceChanged(ChangedCacheList);  
            }
            ChangedCacheList.Clear();
        }

        internal override void AddCulture(string culture)
        {
            // For a culture the group already holds, a column is filled from its items by name,
            // and those items take the row's Guid; names not in the table are ignored. A new
            // culture gets an empty column and is added to the group.
            if (ResourceGroup.ResourceItmes.ContainsKey(culture))
            {
                var re = ResourceGroup.ResourceItmes[culture];
                if (!ResourceDt.Columns.Contains(culture)) ResourceDt.Columns.Add(new DataColumn(culture));
                foreach (var resourceItem in re)
                {
                    if (RowNameIndex.ContainsKey(resourceItem.Name))
                    {
                        ResourceDt.Rows[RowNameIndex[resourceItem.Name].RowIndex][culture] =
                            resourceItem.Value;
                        resourceItem.Guid = RowNameIndex[resourceItem.Name].Guid;
                    }
                }
            }
            else
            {
                if (!ResourceDt.Columns.Contains(culture)) ResourceDt.Columns.Add(new DataColumn(culture));

                ResourceGroup.AddCulture(culture);
            }
        }

        internal override void RemoveCulture(string culture)
        {
            // The column is always dropped. The group keeps the culture's items when it is in
            // SysResourceSupportCultureInfos.
            if (ResourceDt.Columns.Contains(culture)) ResourceDt.Columns.Remove(ResourceDt.Columns[culture]);
            //不同正在编辑的区域语言，系统资源中添加了新的语言， 不同步其他平台语言
            if (!ResCultureInfo.SysResourceSupportCultureInfos.ContainsKey(culture))
                ResourceGroup.RemoveCulture(culture);
        }

        public override void Close()
        {
            ResourceManagerment.SysResourceViewModels.Remove(Type);
        }

        internal override DataTable GetResDataTable()
        {
            // Clone copies only the schema. Rows are copied value by value, so changes to rows of
            // the returned table do not reach ResourceDt.
            var dt = ResourceDt.Clone();
            foreach (DataRow row in ResourceDt.Rows)
            {
                var newRow = dt.NewRow();
                newRow.ItemArray = row.ItemArray;
                dt.Rows.Add(newRow);
            }
            return dt;
        }
    }
}
