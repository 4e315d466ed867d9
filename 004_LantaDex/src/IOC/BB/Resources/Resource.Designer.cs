namespace LantaDex.IOC.BB.Resources
{
    /// <summary>
    ///   A strongly typed resource class for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        /// <summary>
        ///   The cached ResourceManager of this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LantaDex.IOC.BB.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture for lookups of this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cell format set.
        /// </summary>
        public static string CellFormat_Set {
            get {
                return ResourceManager.GetString("CellFormat_Set", resourceCulture);
            }
        }

        public static string IOC_BB_WrapTextDes {
            get {
                return ResourceManager.GetString("IOC_BB_WrapTextDes", resourceCulture);
            }
        }

        public static string IOC_BB_WrapText {
            get {
                return ResourceManager.GetString("IOC_BB_WrapText", resourceCulture);
            }
        }

        public static string IOC_BB_UnderlineToolTip1 {
            get {
                return ResourceManager.GetString("IOC_BB_UnderlineToolTip1", resourceCulture);
            }
        }

        public static string IOC_BB_ItalicToolTip1 {
            get {
                return ResourceManager.GetString("IOC_BB_ItalicToolTip1", resourceCulture);
            }
        }

        public static string IOC_BB_BoldToolTip1 {
            get {
                return ResourceManager.GetString("IOC_BB_BoldToolTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area 100.
        /// </summary>
        public static string Guide_Area100 {
            get {
                return ResourceManager.GetString("Guide_Area100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area chart.
        /// </summary>
        public static string Guide_AreaChart {
            get {
                return ResourceManager.GetString("Guide_AreaChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average value.
        /// </summary>
        public static string Guide_AverageValue {
            get {
                return ResourceManager.GetString("Guide_AverageValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axial x content.
        /// </summary>
        public static string Guide_AxialXContent {
            get {
                return ResourceManager.GetString("Guide_AxialXContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axial y content.
        /// </summary>
        public static string Guide_AxialYContent {
            get {
                return ResourceManager.GetString("Guide_AxialYContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bar chart.
        /// </summary>
        public static string Guide_BarChart {
            get {
                return ResourceManager.GetString("Guide_BarChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic value.
        /// </summary>
        public static string Guide_BasicValue {
            get {
                return ResourceManager.GetString("Guide_BasicValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class.
        /// </summary>
        public static string Guide_Class {
            get {
                return ResourceManager.GetString("Guide_Class", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column chart.
        /// </summary>
        public static string Guide_ColumnChart {
            get {
                return ResourceManager.GetString("Guide_ColumnChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please fill in every required field..
        /// </summary>
        public static string Guide_ContentCheckAlert {
            get {
                return ResourceManager.GetString("Guide_ContentCheckAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Day.
        /// </summary>
        public static string Guide_Day {
            get {
                return ResourceManager.GetString("Guide_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device name.
        /// </summary>
        public static string Guide_DeviceName {
            get {
                return ResourceManager.GetString("Guide_DeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downtime loss time.
        /// </summary>
        public static string Guide_Downtime_Loss_Time {
            get {
                return ResourceManager.GetString("Guide_Downtime_Loss_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header content.
        /// </summary>
        public static string Guide_HeaderContent {
            get {
                return ResourceManager.GetString("Guide_HeaderContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History group record.
        /// </summary>
        public static string Guide_HistoryGroupRecord {
            get {
                return ResourceManager.GetString("Guide_HistoryGroupRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History var record.
        /// </summary>
        public static string Guide_HistoryVarRecord {
            get {
                return ResourceManager.GetString("Guide_HistoryVarRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hour.
        /// </summary>
        public static string Guide_Hour {
            get {
                return ResourceManager.GetString("Guide_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line chart.
        /// </summary>
        public static string Guide_LineChart {
            get {
                return ResourceManager.GetString("Guide_LineChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max value.
        /// </summary>
        public static string Guide_MaxValue {
            get {
                return ResourceManager.GetString("Guide_MaxValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min value.
        /// </summary>
        public static string Guide_MinValue {
            get {
                return ResourceManager.GetString("Guide_MinValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minute.
        /// </summary>
        public static string Guide_Minute {
            get {
                return ResourceManager.GetString("Guide_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string Guide_Month {
            get {
                return ResourceManager.GetString("Guide_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oee title.
        /// </summary>
        public static string Guide_OEE_Title {
            get {
                return ResourceManager.GetString("Guide_OEE_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One day.
        /// </summary>
        public static string Guide_OneDay {
            get {
                return ResourceManager.GetString("Guide_OneDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One month.
        /// </summary>
        public static string Guide_OneMonth {
            get {
                return ResourceManager.GetString("Guide_OneMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performance vibration rate.
        /// </summary>
        public static string Guide_Performance_Vibration_Rate {
            get {
                return ResourceManager.GetString("Guide_Performance_Vibration_Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pie chart.
        /// </summary>
        public static string Guide_PieChart {
            get {
                return ResourceManager.GetString("Guide_PieChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plan.
        /// </summary>
        public static string Guide_Plan {
            get {
                return ResourceManager.GetString("Guide_Plan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plan total time.
        /// </summary>
        public static string Guide_Plan_TotalTime {
            get {
                return ResourceManager.GetString("Guide_Plan_TotalTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Production cycle.
        /// </summary>
        public static string Guide_Production_Cycle {
            get {
                return ResourceManager.GetString("Guide_Production_Cycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity of nonconforming products.
        /// </summary>
        public static string Guide_Quantity_Of_Nonconforming_Products {
            get {
                return ResourceManager.GetString("Guide_Quantity_Of_Nonconforming_Products", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quantity of qualified product.
        /// </summary>
        public static string Guide_Quantity_Of_Qualified_Product {
            get {
                return ResourceManager.GetString("Guide_Quantity_Of_Qualified_Product", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarter.
        /// </summary>
        public static string Guide_Quarter {
            get {
                return ResourceManager.GetString("Guide_Quarter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scatter chart.
        /// </summary>
        public static string Guide_ScatterChart {
            get {
                return ResourceManager.GetString("Guide_ScatterChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scheduled down time.
        /// </summary>
        public static string Guide_Scheduled_Down_Time {
            get {
                return ResourceManager.GetString("Guide_Scheduled_Down_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second.
        /// </summary>
        public static string Guide_Second {
            get {
                return ResourceManager.GetString("Guide_Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spline.
        /// </summary>
        public static string Guide_Spline {
            get {
                return ResourceManager.GetString("Guide_Spline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spurt value.
        /// </summary>
        public static string Guide_SpurtValue {
            get {
                return ResourceManager.GetString("Guide_SpurtValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack bar.
        /// </summary>
        public static string Guide_StackBar {
            get {
                return ResourceManager.GetString("Guide_StackBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack bar 100.
        /// </summary>
        public static string Guide_StackBar100 {
            get {
                return ResourceManager.GetString("Guide_StackBar100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack column.
        /// </summary>
        public static string Guide_StackColumn {
            get {
                return ResourceManager.GetString("Guide_StackColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack column 100.
        /// </summary>
        public static string Guide_StackColumn100 {
            get {
                return ResourceManager.GetString("Guide_StackColumn100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time vibration rate.
        /// </summary>
        public static string Guide_Time_Vibration_Rate {
            get {
                return ResourceManager.GetString("Guide_Time_Vibration_Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string Guide_Title {
            get {
                return ResourceManager.GetString("Guide_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unplaned.
        /// </summary>
        public static string Guide_Unplaned {
            get {
                return ResourceManager.GetString("Guide_Unplaned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Week.
        /// </summary>
        public static string Guide_Week {
            get {
                return ResourceManager.GetString("Guide_Week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string Guide_Year {
            get {
                return ResourceManager.GetString("Guide_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yield rate.
        /// </summary>
        public static string Guide_Yield_Rate {
            get {
                return ResourceManager.GetString("Guide_Yield_Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align center.
        /// </summary>
        public static string IOC_BB_Align_Center {
            get {
                return ResourceManager.GetString("IOC_BB_Align_Center", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align text left.
        /// </summary>
        public static string IOC_BB_Align_Text_Left {
            get {
                return ResourceManager.GetString("IOC_BB_Align_Text_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align text right.
        /// </summary>
        public static string IOC_BB_Align_Text_Right {
            get {
                return ResourceManager.GetString("IOC_BB_Align_Text_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom align.
        /// </summary>
        public static string IOC_BB_Bottom_Align {
            get {
                return ResourceManager.GetString("IOC_BB_Bottom_Align", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string IOC_BB_Cancel {
            get {
                return ResourceManager.GetString("IOC_BB_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file is already open..
        /// </summary>
        public static string IOC_BB_CurrentFileHasOpened {
            get {
                return ResourceManager.GetString("IOC_BB_CurrentFileHasOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Days.
        /// </summary>
        public static string IOC_BB_Days {
            get {
                return ResourceManager.GetString("IOC_BB_Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string IOC_BB_Delete {
            get {
                return ResourceManager.GetString("IOC_BB_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font face.
        /// </summary>
        public static string IOC_BB_Font_Face {
            get {
                return ResourceManager.GetString("IOC_BB_Font_Face", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font face change.
        /// </summary>
        public static string IOC_BB_Font_Face_Change {
            get {
                return ResourceManager.GetString("IOC_BB_Font_Face_Change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font size.
        /// </summary>
        public static string IOC_BB_Font_Size {
            get {
                return ResourceManager.GetString("IOC_BB_Font_Size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font size change.
        /// </summary>
        public static string IOC_BB_Font_Size_Change {
            get {
                return ResourceManager.GetString("IOC_BB_Font_Size_Change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Functions.
        /// </summary>
        public static string IOC_BB_Functions {
            get {
                return ResourceManager.GetString("IOC_BB_Functions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History add to real time.
        /// </summary>
        public static string IOC_BB_HistoryAddToRealTime {
            get {
                return ResourceManager.GetString("IOC_BB_HistoryAddToRealTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History time.
        /// </summary>
        public static string IOC_BB_HistoryTime {
            get {
                return ResourceManager.GetString("IOC_BB_HistoryTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable group record.
        /// </summary>
        public static string IOC_BB_HistoryVariableGroupRecord {
            get {
                return ResourceManager.GetString("IOC_BB_HistoryVariableGroupRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable record.
        /// </summary>
        public static string IOC_BB_HistoryVariableRecord {
            get {
                return ResourceManager.GetString("IOC_BB_HistoryVariableRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable record 1.
        /// </summary>
        public static string IOC_BB_HistoryVariableRecord1 {
            get {
                return ResourceManager.GetString("IOC_BB_HistoryVariableRecord1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours.
        /// </summary>
        public static string IOC_BB_Hours {
            get {
                return ResourceManager.GetString("IOC_BB_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert.
        /// </summary>
        public static string IOC_BB_Insert {
            get {
                return ResourceManager.GetString("IOC_BB_Insert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Middle align.
        /// </summary>
        public static string IOC_BB_Middle_Align {
            get {
                return ResourceManager.GetString("IOC_BB_Middle_Align", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minutes.
        /// </summary>
        public static string IOC_BB_Minutes {
            get {
                return ResourceManager.GetString("IOC_BB_Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A workbook needs at least one sheet..
        /// </summary>
        public static string IOC_BB_NeedOneSheet {
            get {
                return ResourceManager.GetString("IOC_BB_NeedOneSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string IOC_BB_OK {
            get {
                return ResourceManager.GetString("IOC_BB_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protect sheet.
        /// </summary>
        public static string IOC_BB_Protect_Sheet {
            get {
                return ResourceManager.GetString("IOC_BB_Protect_Sheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Real time add to history.
        /// </summary>
        public static string IOC_BB_RealTimeAddToHistory {
            get {
                return ResourceManager.GetString("IOC_BB_RealTimeAddToHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sheet cannot be renamed..
        /// </summary>
        public static string IOC_BB_RenameWorkSheetError {
            get {
                return ResourceManager.GetString("IOC_BB_RenameWorkSheetError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alignment.
        /// </summary>
        public static string IOC_BB_Ribbon_Alignment {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Alignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align center.
        /// </summary>
        public static string IOC_BB_Ribbon_AlignTextCenter {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_AlignTextCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align left.
        /// </summary>
        public static string IOC_BB_Ribbon_AlignTextLeft {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_AlignTextLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align right.
        /// </summary>
        public static string IOC_BB_Ribbon_AlignTextRight {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_AlignTextRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All borders.
        /// </summary>
        public static string IOC_BB_Ribbon_AllBorders {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_AllBorders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bold.
        /// </summary>
        public static string IOC_BB_Ribbon_Bold {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Bold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borders.
        /// </summary>
        public static string IOC_BB_Ribbon_Borders {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Borders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom border.
        /// </summary>
        public static string IOC_BB_Ribbon_BottomBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_BottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel freeze.
        /// </summary>
        public static string IOC_BB_Ribbon_CancelFreeze {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_CancelFreeze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cell.
        /// </summary>
        public static string IOC_BB_Ribbon_Cell {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Cell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clipboard.
        /// </summary>
        public static string IOC_BB_Ribbon_Clipboard {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Clipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column count.
        /// </summary>
        public static string IOC_BB_Ribbon_ColumnCounts {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_ColumnCounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column width.
        /// </summary>
        public static string IOC_BB_Ribbon_ColumnWidth {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_ColumnWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string IOC_BB_Ribbon_Copy {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string IOC_BB_Ribbon_Cut {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Cut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        public static string IOC_BB_Ribbon_Data {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data access.
        /// </summary>
        public static string IOC_BB_Ribbon_DataAccess {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_DataAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string IOC_BB_Ribbon_Delete {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete sheet.
        /// </summary>
        public static string IOC_BB_Ribbon_DeleteSheet {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_DeleteSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font color.
        /// </summary>
        public static string IOC_BB_Ribbon_FontColor {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_FontColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font color.
        /// </summary>
        public static string IOC_BB_Ribbon_FontColorGallery {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_FontColorGallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Format.
        /// </summary>
        public static string IOC_BB_Ribbon_Format {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freeze first column.
        /// </summary>
        public static string IOC_BB_Ribbon_FreezeFirstColumn {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_FreezeFirstColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freeze panes.
        /// </summary>
        public static string IOC_BB_Ribbon_FreezePanes {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_FreezePanes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freeze top row.
        /// </summary>
        public static string IOC_BB_Ribbon_FreezeTopRow {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_FreezeTopRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History formula.
        /// </summary>
        public static string IOC_BB_Ribbon_HistoryFormule {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_HistoryFormule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert.
        /// </summary>
        public static string IOC_BB_Ribbon_Insert {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Insert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert image.
        /// </summary>
        public static string IOC_BB_Ribbon_InsertImage {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_InsertImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert sheet.
        /// </summary>
        public static string IOC_BB_Ribbon_InsertSheet {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_InsertSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Italic.
        /// </summary>
        public static string IOC_BB_Ribbon_Italic {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Italic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left border.
        /// </summary>
        public static string IOC_BB_Ribbon_LeftBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_LeftBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merge and center.
        /// </summary>
        public static string IOC_BB_Ribbon_MergeAndCenter {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_MergeAndCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No border.
        /// </summary>
        public static string IOC_BB_Ribbon_NoBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_NoBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string IOC_BB_Ribbon_Open {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outside borders.
        /// </summary>
        public static string IOC_BB_Ribbon_OutsideBorders {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_OutsideBorders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page setting.
        /// </summary>
        public static string IOC_BB_Ribbon_PageSetting {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_PageSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string IOC_BB_Ribbon_Paste {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF range.
        /// </summary>
        public static string IOC_BB_Ribbon_PdfRange {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_PdfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF setting.
        /// </summary>
        public static string IOC_BB_Ribbon_PdfSetting {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_PdfSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string IOC_BB_Ribbon_Print {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print range.
        /// </summary>
        public static string IOC_BB_Ribbon_PrintRange {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_PrintRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print setting.
        /// </summary>
        public static string IOC_BB_Ribbon_PrintSetting {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_PrintSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protect sheet.
        /// </summary>
        public static string IOC_BB_Ribbon_ProtectSheet {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_ProtectSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Real time variable.
        /// </summary>
        public static string IOC_BB_Ribbon_RealTimeVariable {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_RealTimeVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        public static string IOC_BB_Ribbon_Redo {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Redo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right border.
        /// </summary>
        public static string IOC_BB_Ribbon_RightBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_RightBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row count.
        /// </summary>
        public static string IOC_BB_Ribbon_RowCounts {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_RowCounts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row height.
        /// </summary>
        public static string IOC_BB_Ribbon_RowHeight {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_RowHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string IOC_BB_Ribbon_Save {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        public static string IOC_BB_Ribbon_SaveAs {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text highlight color.
        /// </summary>
        public static string IOC_BB_Ribbon_TextHighlightColor {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_TextHighlightColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text highlight color.
        /// </summary>
        public static string IOC_BB_Ribbon_TextHighlightColorGallery {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_TextHighlightColorGallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick bottom border.
        /// </summary>
        public static string IOC_BB_Ribbon_ThickBottomBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_ThickBottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick box border.
        /// </summary>
        public static string IOC_BB_Ribbon_ThickBoxBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_ThickBoxBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top and bottom border.
        /// </summary>
        public static string IOC_BB_Ribbon_TopAndBottomBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_TopAndBottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top and thick bottom border.
        /// </summary>
        public static string IOC_BB_Ribbon_TopAndThickBottomBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_TopAndThickBottomBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top border.
        /// </summary>
        public static string IOC_BB_Ribbon_TopBorder {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_TopBorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Underline.
        /// </summary>
        public static string IOC_BB_Ribbon_Underline {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Underline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string IOC_BB_Ribbon_Undo {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unmerge cells.
        /// </summary>
        public static string IOC_BB_Ribbon_UnMergeCell {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_UnMergeCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear PDF range.
        /// </summary>
        public static string IOC_BB_Ribbon_UnPdfRange {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_UnPdfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear print range.
        /// </summary>
        public static string IOC_BB_Ribbon_UnPrintRange {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_UnPrintRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap text.
        /// </summary>
        public static string IOC_BB_Ribbon_WrapText {
            get {
                return ResourceManager.GetString("IOC_BB_Ribbon_WrapText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        public static string IOC_BB_Seconds {
            get {
                return ResourceManager.GetString("IOC_BB_Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sheet.
        /// </summary>
        public static string IOC_BB_Sheet {
            get {
                return ResourceManager.GetString("IOC_BB_Sheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The time is out of range..
        /// </summary>
        public static string IOC_BB_TimeBeyondRange {
            get {
                return ResourceManager.GetString("IOC_BB_TimeBeyondRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tip caption.
        /// </summary>
        public static string IOC_BB_TipCaption {
            get {
                return ResourceManager.GetString("IOC_BB_TipCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top align.
        /// </summary>
        public static string IOC_BB_Top_Align {
            get {
                return ResourceManager.GetString("IOC_BB_Top_Align", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Un protect sheet.
        /// </summary>
        public static string IOC_BB_UnProtectSheet {
            get {
                return ResourceManager.GetString("IOC_BB_UnProtectSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This value cannot be empty..
        /// </summary>
        public static string NOT_BE_EMPTY {
            get {
                return ResourceManager.GetString("NOT_BE_EMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual total output.
        /// </summary>
        public static string Oee_Actual_Total_Output {
            get {
                return ResourceManager.GetString("Oee_Actual_Total_Output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load time.
        /// </summary>
        public static string Oee_Load_Time {
            get {
                return ResourceManager.GetString("Oee_Load_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report title.
        /// </summary>
        public static string Oee_Report_Title {
            get {
                return ResourceManager.GetString("Oee_Report_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Theoretical total output.
        /// </summary>
        public static string Oee_Theoretical_Total_Output {
            get {
                return ResourceManager.GetString("Oee_Theoretical_Total_Output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OEE data full.
        /// </summary>
        public static string OeeDataFull {
            get {
                return ResourceManager.GetString("OeeDataFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string Oee_Time {
            get {
                return ResourceManager.GetString("Oee_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration time.
        /// </summary>
        public static string Oee_Vibration_Time {
            get {
                return ResourceManager.GetString("Oee_Vibration_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The print area is not valid..
        /// </summary>
        public static string Print_Area_Error {
            get {
                return ResourceManager.GetString("Print_Area_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sheet already holds a guided report. Clear it and start again?.
        /// </summary>
        public static string RestMessage {
            get {
                return ResourceManager.GetString("RestMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Col index.
        /// </summary>
        public static string SqlConfig_ColIndex {
            get {
                return ResourceManager.GetString("SqlConfig_ColIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the query {0}?.
        /// </summary>
        public static string SqlConfig_ConfirmDelete {
            get {
                return ResourceManager.GetString("SqlConfig_ConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The query fills reports. Delete it anyway?.
        /// </summary>
        public static string SqlConfig_ConfirmDelete2 {
            get {
                return ResourceManager.GetString("SqlConfig_ConfirmDelete2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string SqlConfig_Delete {
            get {
                return ResourceManager.GetString("SqlConfig_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        public static string SqlConfig_Edit {
            get {
                return ResourceManager.GetString("SqlConfig_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A query with this name already exists..
        /// </summary>
        public static string SqlConfig_Error_UniqueName {
            get {
                return ResourceManager.GetString("SqlConfig_Error_UniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report SQL queries.
        /// </summary>
        public static string SqlConfig_Manage {
            get {
                return ResourceManager.GetString("SqlConfig_Manage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string SqlConfig_Name {
            get {
                return ResourceManager.GetString("SqlConfig_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string SqlConfig_New {
            get {
                return ResourceManager.GetString("SqlConfig_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string SqlConfig_Reports {
            get {
                return ResourceManager.GetString("SqlConfig_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row index.
        /// </summary>
        public static string SqlConfig_RowIndex {
            get {
                return ResourceManager.GetString("SqlConfig_RowIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string SqlConfig_Save {
            get {
                return ResourceManager.GetString("SqlConfig_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Struct var.
        /// </summary>
        public static string StructVar {
            get {
                return ResourceManager.GetString("StructVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string System_Common_Import {
            get {
                return ResourceManager.GetString("System_Common_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string System_Common_Open {
            get {
                return ResourceManager.GetString("System_Common_Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        public static string System_Common_SaveAs {
            get {
                return ResourceManager.GetString("System_Common_SaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable dictionary.
        /// </summary>
        public static string VariableDictionary {
            get {
                return ResourceManager.GetString("VariableDictionary", resourceCulture);
            }
        }
    }
}
