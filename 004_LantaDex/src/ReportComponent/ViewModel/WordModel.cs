using System.Reflection;
using LantaDex.ReportComponent.Config;

namespace LantaDex.ReportComponent.ViewModel
{
    /// <summary>
    /// The texts of the report ribbon's controls, one entry per control. Each entry holds the
    /// resource keys IOC_BB_Ribbon_&lt;Name&gt; (label and tooltip title) and
    /// IOC_BB_Ribbon_&lt;Name&gt;_Description (tooltip description).
    /// </summary>
    public class WordModel
    {
        public WordModel()
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                if (property.PropertyType == typeof(ControlData))
                {
                    string key = "IOC_BB_Ribbon_" + property.Name;
                    property.SetValue(this, new ControlData
                    {
                        Resource = new ControlResource { Label = key, ToolTipTitle = key, ToolTipDescription = key + "_Description" }
                    });
                }
            }
        }

        public ControlData AlignTextCenter { get; set; }

        public ControlData AlignTextLeft { get; set; }

        public ControlData AlignTextRight { get; set; }

        public ControlData Alignment { get; set; }

        public ControlData AllBorders { get; set; }

        public ControlData Bold { get; set; }

        public ControlData Borders { get; set; }

        public ControlData BottomBorder { get; set; }

        public ControlData CancelFreeze { get; set; }

        public ControlData Cell { get; set; }

        public ControlData Clipboard { get; set; }

        public ControlData ColumnCounts { get; set; }

        public ControlData ColumnWidth { get; set; }

        public ControlData Copy { get; set; }

        public ControlData Cut { get; set; }

        public ControlData Data { get; set; }

        public ControlData DataAccess { get; set; }

        public ControlData Delete { get; set; }

        public ControlData DeleteSheet { get; set; }

        public ControlData FontColor { get; set; }

        public ControlData FontColorGallery { get; set; }

        public ControlData Format { get; set; }

        public ControlData FreezeFirstColumn { get; set; }

        public ControlData FreezePanes { get; set; }

        public ControlData FreezeTopRow { get; set; }

        public ControlData HistoryFormule { get; set; }

        public ControlData Insert { get; set; }

        public ControlData InsertImage { get; set; }

        public ControlData InsertSheet { get; set; }

        public ControlData Italic { get; set; }

        public ControlData LeftBorder { get; set; }

        public ControlData MergeAndCenter { get; set; }

        public ControlData NoBorder { get; set; }

        public ControlData Open { get; set; }

        public ControlData OutsideBorders { get; set; }

        public ControlData PageSetting { get; set; }

        public ControlData Paste { get; set; }

        public ControlData PdfRange { get; set; }

        public ControlData PdfSetting { get; set; }

        public ControlData Print { get; set; }

        public ControlData PrintRange { get; set; }

        public ControlData PrintSetting { get; set; }

        public ControlData ProtectSheet { get; set; }

        public ControlData RealTimeVariable { get; set; }

        public ControlData Redo { get; set; }

        public ControlData RightBorder { get; set; }

        public ControlData RowCounts { get; set; }

        public ControlData RowHeight { get; set; }

        public ControlData Save { get; set; }

        public ControlData SaveAs { get; set; }

        public ControlData TextHighlightColor { get; set; }

        public ControlData TextHighlightColorGallery { get; set; }

        public ControlData ThickBottomBorder { get; set; }

        public ControlData ThickBoxBorder { get; set; }

        public ControlData TopAndBottomBorder { get; set; }

        public ControlData TopAndThickBottomBorder { get; set; }

        public ControlData TopBorder { get; set; }

        public ControlData UnMergeCell { get; set; }

        public ControlData UnPdfRange { get; set; }

        public ControlData UnPrintRange { get; set; }

        public ControlData Underline { get; set; }

        public ControlData Undo { get; set; }

        public ControlData WrapText { get; set; }
    }
}
