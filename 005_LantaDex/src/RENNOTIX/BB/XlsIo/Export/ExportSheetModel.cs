/*
 * Builds an export-side snapshot of a SheetModel, so the copy can be changed during export without
 * touching the source. The constructor copies the sheet name and column count, takes the DataTable
 * and both DataSets with Copy, and rebuilds the single external-data block and the list of
 * external-data blocks field by field. It also clones the model object and keeps each SQL config
 * only as a position plus the config's name. FillExternalDataSet later reads SheetName, Model and
 * ExternalDataSet from this snapshot.
 */
using System.Collections.Generic;
using System.Data;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;

// ReSharper disable once CheckNamespace
namespace LantaDex.RENNOTIX.BB.XlsIo.Export
{
    internal class ExportSheetModel
    {
        /// <summary>
        /// The source must have non-null Model, DtStorage, DsStorage, SubDsStorage, ExternalData
        /// (with its DtStorage), ExternalDataSet and ModelObject, because the copy dereferences
        /// each one without a check.
        /// </summary>
        public ExportSheetModel(SheetModel sheetModel)
        {
            CopyFromSheetModel(sheetModel);
        }
        /// <summary>
        /// SheetName
        /// </summary>
        public string SheetName { get; set; }
        /// <summary>
        /// Excel共几列
        /// </summary>
        public int ColumnCount { get; set; }
        /// <summary>
        /// DataModel
        /// </summary>
        public DataTable DtStorage { get; set; }
        /// <summary>
        /// Sqlconfig模式运行时保存输出下拉列表的DataSet集合
        /// </summary>
        public DataSet DsStorage { get; set; }
        /// <summary>
        /// Sqlconfig模式运行时保存子DataSet集合
        /// </summary>
        public DataSet SubDsStorage { get; set; }

        /// <summary>
        /// ExternalData holds the settings for one block; ExternalDataSet holds several blocks,
        /// each with its own Id and table.
        /// </summary>
        public ExternalDataModel ExternalData { get; set; }
        public List<ExternalDataModelExt> ExternalDataSet { get; set; }

        /// <summary>
        /// ModelObject
        /// </summary>
        public ModelObject Model { get; set; }

        /// <summary>
        /// 要显示SQL数据的坐标
        /// </summary>
        public List<ExportSqlConfig> SqlConfigs { get; set; }

        private void CopyFromSheetModel(SheetModel sheetModel)
        {
            SheetName = sheetModel.SheetName;
            // The column count is read from the source's Model, while Model here is taken from
            // ModelObject.
            ColumnCount = sheetModel.Model.ColumnCount;
            DtStorage = sheetModel.DtStorage.Copy();
            DsStorage = sheetModel.DsStorage.Copy();
            SubDsStorage = sheetModel.SubDsStorage.Copy();
            // The four arrays are copied through ?. so that a null array stays null instead of
            // throwing.
            ExternalData = new ExternalDataModel() { StartRow = sheetModel.ExternalData.StartRow, StartColumn = sheetModel.ExternalData.StartColumn, IsInheritedStyle = sheetModel.ExternalData.IsInheritedStyle, InheritedStyleRowIndex = sheetModel.ExternalData.InheritedStyleRowIndex, IsShowHeader = sheetModel.ExternalData.IsShowHeader, DateTimeFormat = sheetModel.ExternalData.DateTimeFormat, DtStorage = sheetModel.ExternalData.DtStorage.Copy(), ColumnArray = (int[])sheetModel.ExternalData.ColumnArray?.Clone(), RegexStrs = (string[])sheetModel.ExternalData.RegexStrs?.Clone(), BackgroundColors = (string[])sheetModel.ExternalData.BackgroundColors?.Clone(), FontColors = (string[])sheetModel.ExternalData.FontColors?.Clone() };
            ExternalDataSet = CopyExternalDataModelExtList(sheetModel.ExternalDataSet);
            Model = (ModelObject)sheetModel.ModelObject.Clone();
            // SqlConfigs is never null after construction; it stays empty when the source has no
            // configs.
            SqlConfigs = new List<ExportSqlConfig>();
            if (sheetModel.SqlConfigs == null)
                return;
            foreach (var item in sheetModel.SqlConfigs)
            {
                // Only the config's Name is kept, so every item.SqlConfig must be non-null.
                SqlConfigs.Add(new ExportSqlConfig() { IsShowColumnName = item.IsShowColumnName, ColumnIndex = item.ColumnIndex, RowIndex = item.RowIndex, SqlConfigName = item.SqlConfig.Name });
            }
        }

        /// <summary>
        /// Builds a new list of new blocks, giving each one its own DataTable copy. An empty input
        /// returns an empty list, and a null input throws.
        /// </summary>
        private List<ExternalDataModelExt> CopyExternalDataModelExtList(List<ExternalDataModelExt> modelExts)
        {
            var result = new List<ExternalDataModelExt>();
            foreach (var m in modelExts)
            {
                var em = new ExternalDataModelExt
                {
                    Id = m.Id,
                    StartRow = m.StartRow,
                    StartColumn = m.StartColumn,
                    IsInheritedStyle = m.IsInheritedStyle,
                    InheritedStyleRowIndex = m.InheritedStyleRowIndex,
                    IsShowHeader = m.IsShowHeader,
                    DateTimeFormat = m.DateTimeFormat,
                    DtStorage = m.DtStorage.Copy()
                };
                result.Add(em);
            }
            return result;
        }
    }
}
