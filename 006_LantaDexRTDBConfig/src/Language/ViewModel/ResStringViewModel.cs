/*
 * Keeps the editable table of user string resources. Each row of ResourceDt holds a name and
 * per-culture values, and RowNameIndex maps each name to a generated Guid and to that row's
 * position. Adding, inserting and Excel import all update the table and the index together, so
 * every stored RowIndex must match the row's real position in ResourceDt. Every change sets
 * IsChanged. Excel import also records the Guids of existing rows it overwrites in
 * ChangedCacheList. Close removes the view model from ResourceManagerment.ResourceViewModels under
 * its resource type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public sealed class ResStringViewModel : ResourceViewModelBase
    {
        /// <summary>
        /// Base name used when the caller passes a null or empty name.
        /// </summary>
        private const string _name = "String";

        internal ResStringViewModel(ResourceManagerment resourceManagerment,
                                    SCADA.RTDB.Model.Resource.ResourceGroup resourceGroup)
        {
            ResourceManagerment = resourceManagerment;
            Type = DIAView.Common.Helpers.ResourceHelpers.ResourceType.String;
            ResourceGroup = resourceGroup;
            Init();
        }

        public override void AddResItem(string name)
        {
            if (string.IsNullOrEmpty(name)) name = _name;

            // The name returned by GenerateUniqueName, not the requested one, becomes the row key.
            // For example, an empty request becomes "String" before this call.
            name = ResourceManagerment.GenerateUniqueName(name);

            // The row gets the name and an empty second column. Any further culture columns keep
            // their default value.
            ResourceDt.Rows.Add(name, "");

            // The row was appended, so its index is Count - 1. For example, with 5 rows before the
            // add, the new entry maps to index 5.
            RowNameIndex.Add(name, new ResRowMap(Guid.NewGuid().ToString(), ResourceDt.Rows.Count - 1));

            IsChanged = true;
        }

        public override void InsertResItem(string name, int index)
        {
            if (string.IsNullOrEmpty(name)) name = _name;

            name = ResourceManagerment.GenerateUniqueName(name);

            var row = ResourceDt.NewRow();
            // As in AddResItem, only the name and the second column are filled.
            row.ItemArray = new object[] {name, ""};

            // InsertAt pushes every row at or after index down by one, so the loop bumps each
            // stored RowIndex that is >= index. For example, inserting at 2 into rows 0..4 moves
            // the old rows 2, 3 and 4 to 3, 4 and 5.
            ResourceDt.Rows.InsertAt(row, index);
            foreach (var resIndex in RowNameIndex)
            {
                if (resIndex.Value.RowIndex >= index) resIndex.Value.RowIndex++;
            }
            // The new entry is added after the shift loop, so it keeps index instead of being
            // bumped to index + 1.
            RowNameIndex.Add(name, new ResRowMap(Guid.NewGuid().ToString(), index));

            IsChanged = true;
        }

        public override void ImportFromExcel(string filePath, bool isMerge = false)
        {
            // A missing path or file, a null import or a sheet with no columns leaves the table
            // untouched and IsChanged unset.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return;
            var dt = ImportExportExcelNew.ImportFromExcel(filePath);
            if (dt == null || dt.Columns.Count < 1) return;

            // Each header is renamed to a culture Name so it lines up with ResourceDt's columns.
            // Text inside square brackets, such as "Value [fr-FR]", is used as a culture name.
            // Otherwise a header equal to a culture's EnglishName in AllCultureInfos is renamed to
            // that culture's Name. An unknown bracketed name makes the CultureInfo constructor
            // throw, and the exception is not caught here.
            foreach (DataColumn column in dt.Columns)
            {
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

            var isExist = false;
            // The first cell of each sheet row is the resource name, trimmed. Blank names are
            // skipped.
            foreach (DataRow sourceRow in dt.Rows)
            {
                #region 判断是否为Existrow

                var name = sourceRow[0].ToString().Trim();
                if (name.Trim() == "") { }
                else
                {
                    DataRow destinationRow;
                    // A new name must pass IsValidName. An existing name is overwritten only when
                    // isMerge is true; otherwise the row is skipped.
                    if (!RowNameIndex.ContainsKey(name))
                    {
                        if (!IsValidName(name))
                        {
                            continue;
                        }

                        // isExist is set for every row that gets this far, so it always describes
                        // the current row.
                        isExist = false;
                        destinationRow = ResourceDt.NewRow();
                    }
                    else
                    {
                        if (!isMerge)
                        {
                            continue;
                        }
                        destinationRow = ResourceDt.Rows[RowNameIndex[name].RowIndex];
                        isExist = true;
                    }

                    #endregion

                    // Only columns present in both tables are copied, so unknown headers are
                    // ignored. For an existing row this writes straight into the live row.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        if (ResourceDt.Columns.Contains(dc.ColumnName))
                        {
                            destinationRow[dc.ColumnName] = sourceRow[dc.ColumnName];
                        }
                    }

                    if (!isExist)
                    {
                        #region 如果是新导入导入字符串，需要名称不为空， 并且合法

                        // A new row is dropped when its Name column is missing or empty after the
                        // copy, even though its first cell was not blank.
                        if (!ResourceDt.Columns.Contains(Resource.Name) ||
                            destinationRow[Resource.Name] == null ||
                            string.IsNullOrEmpty(destinationRow[Resource.Name].ToString()))
                        {
                            continue;
                        }

                        ResourceDt.Rows.Add(destinationRow);
                        // The row is indexed under the trimmed name at its appended position.
                        RowNameIndex.Add(name,
                                         new ResRowMap(Guid.NewGuid().ToString(), ResourceDt.Rows.Count - 1));

                        #endregion

                    }
                    else
                    {
                        var guid = RowNameIndex[name].Guid;
                        // Each overwritten existing row records its Guid in ChangedCacheList once.
                        if (!ChangedCacheList.Contains(guid)) ChangedCacheList.Add(guid);
                    }
                }
            }
            // IsChanged is set even when no row was imported.
            IsChanged = true;
        }

        public override void Close()
        {
            ResourceManagerment.ResourceViewModels.Remove(Type);
        }
    }
}
