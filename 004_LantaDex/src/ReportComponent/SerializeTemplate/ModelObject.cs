using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using LantaDex.IOC.BB.Model;

namespace LantaDex.ReportComponent.SerializeTemplate
{
    /// <summary>
    /// The saved settings of one sheet of a report template: size, frozen panes, PDF layout, the
    /// marked cells (functions, variables, images) and the wizard or sub-report it came from.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(OeeReportModel))]
    [XmlInclude(typeof(BasicGuideModel))]
    public class ModelObject : ICloneable
    {
        public ModelObject()
        {
            Cells = new List<CellInfo>();
            RowHeight = new List<RowHeightInfo>();
            ColumnWidth = new List<ColumnWidthInfo>();
            SubReportTemplates = new List<ModelObject>();
            Rulers = new List<string>();
            GridModel = string.Empty;
            PdfColumnCount = -1;
            SheetId = Guid.NewGuid().ToString();
        }

        /// <summary>Id of the sheet, kept across renames.</summary>
        public string SheetId { get; set; }

        /// <summary>Name of the sheet.</summary>
        public string SheetName { get; set; }

        /// <summary>Name of the sub-report when this is one.</summary>
        public string SubReportName { get; set; }

        /// <summary>Bit flags of the data sources the sheet binds (see QueryDataBehavior).</summary>
        public int Type { get; set; }

        /// <summary>Row count of the grid, header row included.</summary>
        public int RowCount { get; set; }

        /// <summary>Column count of the grid, header column included.</summary>
        public int ColumCount { get; set; }

        /// <summary>First row (1-based) of the data area.</summary>
        public int FirstDataIndex { get; set; }

        /// <summary>Last row (1-based) of the data area.</summary>
        public int LastDataIndex { get; set; }

        /// <summary>Frozen rows.</summary>
        public int FrozeRows { get; set; }

        /// <summary>Frozen columns.</summary>
        public int FrozeColumns { get; set; }

        /// <summary>True hides the row and column headers.</summary>
        public bool IsShowRCHeader { get; set; }

        /// <summary>True when the sheet is protected (read only).</summary>
        public bool IsProtectSheet { get; set; }

        /// <summary>PDF page width.</summary>
        public float PdfSizeWidth { get; set; }

        /// <summary>PDF page height.</summary>
        public float PdfSizeHeight { get; set; }

        /// <summary>PDF page margin.</summary>
        public float PdfSizeMargin { get; set; }

        /// <summary>Columns printed to PDF; -1 when no PDF layout was saved.</summary>
        public int PdfColumnCount { get; set; }

        /// <summary>True draws the cell borders in PDF.</summary>
        public bool IsShowPdfBorder { get; set; }

        /// <summary>True shows the interval units instead of the rulers on the toolbar.</summary>
        public bool IsShowFlag { get; set; }

        /// <summary>The interval rulers offered on the toolbar.</summary>
        public List<string> Rulers { get; set; }

        /// <summary>The grid of an old template as text; empty once upgraded.</summary>
        public string GridModel { get; set; }

        /// <summary>The marked cells of the sheet.</summary>
        public List<CellInfo> Cells { get; set; }

        /// <summary>Saved row heights.</summary>
        public List<RowHeightInfo> RowHeight { get; set; }

        /// <summary>Saved column widths.</summary>
        public List<ColumnWidthInfo> ColumnWidth { get; set; }

        /// <summary>True when a cell of the sheet reads real-time values.</summary>
        public bool IsRealTime { get; set; }

        /// <summary>Row of the sub-report's top-left cell on its sheet, 1-based.</summary>
        public int OriginCellRow { get; set; }

        /// <summary>Column of the sub-report's top-left cell on its sheet, 1-based.</summary>
        public int OriginCellColumn { get; set; }

        /// <summary>What a wizard wrote onto the sheet (OeeReportModel, BasicGuideModel), or null.</summary>
        public object ReportWizardModel { get; set; }

        /// <summary>The sub-reports placed on the sheet.</summary>
        public List<ModelObject> SubReportTemplates { get; set; }

        /// <summary>The fields the sheet's history cells query, in cell order (set at run time).</summary>
        [XmlIgnore]
        public List<string> Conditions { get; set; }

        /// <summary>The value type of each of <see cref="Conditions"/> (set at run time).</summary>
        [XmlIgnore]
        public List<string> Types { get; set; }

        /// <summary>The rows the last query gave the sheet (set at run time).</summary>
        [XmlIgnore]
        public int DataRows { get; set; }

        /// <summary>
        /// A copy to change apart from this one: its cells and sub-reports are copied, and its
        /// lists are its own.
        /// </summary>
        public object Clone()
        {
            ModelObject copy = (ModelObject)MemberwiseClone();
            copy.Cells = Cells?.ConvertAll(c => c.Clone());
            copy.RowHeight = RowHeight == null ? null : new List<RowHeightInfo>(RowHeight);
            copy.ColumnWidth = ColumnWidth == null ? null : new List<ColumnWidthInfo>(ColumnWidth);
            copy.Rulers = Rulers == null ? null : new List<string>(Rulers);
            copy.Conditions = Conditions == null ? null : new List<string>(Conditions);
            copy.Types = Types == null ? null : new List<string>(Types);
            copy.SubReportTemplates = SubReportTemplates?.ConvertAll(m => (ModelObject)m.Clone());
            return copy;
        }
    }
}
