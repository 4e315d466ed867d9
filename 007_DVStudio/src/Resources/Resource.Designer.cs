namespace DVStudio.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DVStudio.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap AddFolder {
            get {
                object obj = ResourceManager.GetObject("AddFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addor replace template.
        /// </summary>
        public static string AddorReplaceTemplate {
            get {
                return ResourceManager.GetString("AddorReplaceTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add struct type.
        /// </summary>
        public static string AddStructType {
            get {
                return ResourceManager.GetString("AddStructType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced axis display.
        /// </summary>
        public static string AdvancedAxisDisplay {
            get {
                return ResourceManager.GetString("AdvancedAxisDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced category axis.
        /// </summary>
        public static string AdvancedCategoryAxis {
            get {
                return ResourceManager.GetString("AdvancedCategoryAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced collection.
        /// </summary>
        public static string AdvancedCollection {
            get {
                return ResourceManager.GetString("AdvancedCollection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced date condition.
        /// </summary>
        public static string AdvancedDateCondition {
            get {
                return ResourceManager.GetString("AdvancedDateCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced datetime axis.
        /// </summary>
        public static string AdvancedDatetimeAxis {
            get {
                return ResourceManager.GetString("AdvancedDatetimeAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced horizontal axis.
        /// </summary>
        public static string AdvancedHorizontalAxis {
            get {
                return ResourceManager.GetString("AdvancedHorizontalAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced max line var.
        /// </summary>
        public static string AdvancedMaxLineVar {
            get {
                return ResourceManager.GetString("AdvancedMaxLineVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced min line var.
        /// </summary>
        public static string AdvancedMinLineVar {
            get {
                return ResourceManager.GetString("AdvancedMinLineVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced numerical axis.
        /// </summary>
        public static string AdvancedNumericalAxis {
            get {
                return ResourceManager.GetString("AdvancedNumericalAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced pie chart collection.
        /// </summary>
        public static string AdvancedPieChartCollection {
            get {
                return ResourceManager.GetString("AdvancedPieChartCollection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced series collection.
        /// </summary>
        public static string AdvancedSeriesCollection {
            get {
                return ResourceManager.GetString("AdvancedSeriesCollection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced var exp max.
        /// </summary>
        public static string AdvancedVarExpMax {
            get {
                return ResourceManager.GetString("AdvancedVarExpMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced var exp min.
        /// </summary>
        public static string AdvancedVarExpMin {
            get {
                return ResourceManager.GetString("AdvancedVarExpMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced var expression.
        /// </summary>
        public static string AdvancedVarExpression {
            get {
                return ResourceManager.GetString("AdvancedVarExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced var exp x.
        /// </summary>
        public static string AdvancedVarExpX {
            get {
                return ResourceManager.GetString("AdvancedVarExpX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced var exp y.
        /// </summary>
        public static string AdvancedVarExpY {
            get {
                return ResourceManager.GetString("AdvancedVarExpY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced vertical axis.
        /// </summary>
        public static string AdvancedVerticalAxis {
            get {
                return ResourceManager.GetString("AdvancedVerticalAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced x axis.
        /// </summary>
        public static string AdvancedXAxis {
            get {
                return ResourceManager.GetString("AdvancedXAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced XY history series.
        /// </summary>
        public static string AdvancedXYHistorySeries {
            get {
                return ResourceManager.GetString("AdvancedXYHistorySeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced XY series.
        /// </summary>
        public static string AdvancedXYSeries {
            get {
                return ResourceManager.GetString("AdvancedXYSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced y axis.
        /// </summary>
        public static string AdvancedYAxis {
            get {
                return ResourceManager.GetString("AdvancedYAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Alarm {
            get {
                object obj = ResourceManager.GetObject("Alarm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap AlarmGroup {
            get {
                object obj = ResourceManager.GetObject("AlarmGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm group base name.
        /// </summary>
        public static string AlarmGroupBaseName {
            get {
                return ResourceManager.GetString("AlarmGroupBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm group node caption.
        /// </summary>
        public static string AlarmGroupNodeCaption {
            get {
                return ResourceManager.GetString("AlarmGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm handle node config caption.
        /// </summary>
        public static string AlarmHandleNodeConfigCaption {
            get {
                return ResourceManager.GetString("AlarmHandleNodeConfigCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm node caption.
        /// </summary>
        public static string AlarmNodeCaption {
            get {
                return ResourceManager.GetString("AlarmNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap AlarmSetting {
            get {
                object obj = ResourceManager.GetObject("AlarmSetting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup alarm msg 1.
        /// </summary>
        public static string BackupAlarmMsg1 {
            get {
                return ResourceManager.GetString("BackupAlarmMsg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup path.
        /// </summary>
        public static string BackupPath {
            get {
                return ResourceManager.GetString("BackupPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic arch text.
        /// </summary>
        public static string BasicArchText {
            get {
                return ResourceManager.GetString("BasicArchText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic arc text.
        /// </summary>
        public static string BasicArcText {
            get {
                return ResourceManager.GetString("BasicArcText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic bezier curve text.
        /// </summary>
        public static string BasicBezierCurveText {
            get {
                return ResourceManager.GetString("BasicBezierCurveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic closed curve text.
        /// </summary>
        public static string BasicClosedCurveText {
            get {
                return ResourceManager.GetString("BasicClosedCurveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic ellipse text.
        /// </summary>
        public static string BasicEllipseText {
            get {
                return ResourceManager.GetString("BasicEllipseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic fold line text.
        /// </summary>
        public static string BasicFoldLineText {
            get {
                return ResourceManager.GetString("BasicFoldLineText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic label text.
        /// </summary>
        public static string BasicLabelText {
            get {
                return ResourceManager.GetString("BasicLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic line text.
        /// </summary>
        public static string BasicLineText {
            get {
                return ResourceManager.GetString("BasicLineText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic pie text.
        /// </summary>
        public static string BasicPieText {
            get {
                return ResourceManager.GetString("BasicPieText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic pipe text.
        /// </summary>
        public static string BasicPipeText {
            get {
                return ResourceManager.GetString("BasicPipeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic pointer text.
        /// </summary>
        public static string BasicPointerText {
            get {
                return ResourceManager.GetString("BasicPointerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic polygon text.
        /// </summary>
        public static string BasicPolygonText {
            get {
                return ResourceManager.GetString("BasicPolygonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic rect text.
        /// </summary>
        public static string BasicRectText {
            get {
                return ResourceManager.GetString("BasicRectText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic rounded rect text.
        /// </summary>
        public static string BasicRoundedRectText {
            get {
                return ResourceManager.GetString("BasicRoundedRectText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call stack trace.
        /// </summary>
        public static string CallStackTrace {
            get {
                return ResourceManager.GetString("CallStackTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change password box message 1.
        /// </summary>
        public static string ChangePasswordBoxMessage1 {
            get {
                return ResourceManager.GetString("ChangePasswordBoxMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change password box message 2.
        /// </summary>
        public static string ChangePasswordBoxMessage2 {
            get {
                return ResourceManager.GetString("ChangePasswordBoxMessage2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ConditionalScript {
            get {
                object obj = ResourceManager.GetObject("ConditionalScript", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap copybig {
            get {
                object obj = ResourceManager.GetObject("copybig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DatabaseAccess {
            get {
                object obj = ResourceManager.GetObject("DatabaseAccess", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database access node caption.
        /// </summary>
        public static string DatabaseAccessNodeCaption {
            get {
                return ResourceManager.GetString("DatabaseAccessNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Db config.
        /// </summary>
        public static string DbConfig {
            get {
                return ResourceManager.GetString("DbConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete info.
        /// </summary>
        public static string DeleteInfo {
            get {
                return ResourceManager.GetString("DeleteInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DV studio search and replace report.
        /// </summary>
        public static string DVStudio_SearchAndReplace_Report {
            get {
                return ResourceManager.GetString("DVStudio_SearchAndReplace_Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Edit {
            get {
                object obj = ResourceManager.GetObject("Edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password box message 1.
        /// </summary>
        public static string EnterPasswordBoxMessage1 {
            get {
                return ResourceManager.GetString("EnterPasswordBoxMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error project name msg.
        /// </summary>
        public static string ErrorProjectNameMsg {
            get {
                return ResourceManager.GetString("ErrorProjectNameMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E sign.
        /// </summary>
        public static string ESign {
            get {
                return ResourceManager.GetString("ESign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E sign comment.
        /// </summary>
        public static string ESign_Comment {
            get {
                return ResourceManager.GetString("ESign_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E sign config.
        /// </summary>
        public static string ESignConfig {
            get {
                return ResourceManager.GetString("ESignConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event script group node base name.
        /// </summary>
        public static string EventScriptGroupNodeBaseName {
            get {
                return ResourceManager.GetString("EventScriptGroupNodeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event user script group node caption.
        /// </summary>
        public static string EventUserScriptGroupNodeCaption {
            get {
                return ResourceManager.GetString("EventUserScriptGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exceed max user script group count {0}.
        /// </summary>
        public static string ExceedMaxUserScriptGroupCount {
            get {
                return ResourceManager.GetString("ExceedMaxUserScriptGroupCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Export {
            get {
                object obj = ResourceManager.GetObject("Export", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export excel.
        /// </summary>
        public static string ExportExcel {
            get {
                return ResourceManager.GetString("ExportExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export windows list.
        /// </summary>
        public static string ExportWindowsList {
            get {
                return ResourceManager.GetString("ExportWindowsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression.
        /// </summary>
        public static string Expression {
            get {
                return ResourceManager.GetString("Expression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend advanced alarm window.
        /// </summary>
        public static string ExtendAdvancedAlarmWindow {
            get {
                return ResourceManager.GetString("ExtendAdvancedAlarmWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend advanced recipe browser.
        /// </summary>
        public static string ExtendAdvancedRecipeBrowser {
            get {
                return ResourceManager.GetString("ExtendAdvancedRecipeBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend circle gauge.
        /// </summary>
        public static string ExtendCircleGauge {
            get {
                return ResourceManager.GetString("ExtendCircleGauge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend column chart text.
        /// </summary>
        public static string ExtendColumnChartText {
            get {
                return ResourceManager.GetString("ExtendColumnChartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend custom curve text.
        /// </summary>
        public static string ExtendCustomCurveText {
            get {
                return ResourceManager.GetString("ExtendCustomCurveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend history curve text.
        /// </summary>
        public static string ExtendHistoryCurveText {
            get {
                return ResourceManager.GetString("ExtendHistoryCurveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend ht column chart.
        /// </summary>
        public static string ExtendHtColumnChart {
            get {
                return ResourceManager.GetString("ExtendHtColumnChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend line gauge.
        /// </summary>
        public static string ExtendLineGauge {
            get {
                return ResourceManager.GetString("ExtendLineGauge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend pie chart text.
        /// </summary>
        public static string ExtendPieChartText {
            get {
                return ResourceManager.GetString("ExtendPieChartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend pointer text.
        /// </summary>
        public static string ExtendPointerText {
            get {
                return ResourceManager.GetString("ExtendPointerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend real time curve text.
        /// </summary>
        public static string ExtendRealTimeCurveText {
            get {
                return ResourceManager.GetString("ExtendRealTimeCurveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend record box.
        /// </summary>
        public static string ExtendRecordBox {
            get {
                return ResourceManager.GetString("ExtendRecordBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend reporter text.
        /// </summary>
        public static string ExtendReporterText {
            get {
                return ResourceManager.GetString("ExtendReporterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend rt pie chart 3 d.
        /// </summary>
        public static string ExtendRtPieChart3D {
            get {
                return ResourceManager.GetString("ExtendRtPieChart3D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend rtsp video browser text.
        /// </summary>
        public static string ExtendRtspVideoBrowserText {
            get {
                return ResourceManager.GetString("ExtendRtspVideoBrowserText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend trend chart text.
        /// </summary>
        public static string ExtendTrendChartText {
            get {
                return ResourceManager.GetString("ExtendTrendChartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend trend curve text.
        /// </summary>
        public static string ExtendTrendCurveText {
            get {
                return ResourceManager.GetString("ExtendTrendCurveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend video browser text.
        /// </summary>
        public static string ExtendVideoBrowserText {
            get {
                return ResourceManager.GetString("ExtendVideoBrowserText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend web browser.
        /// </summary>
        public static string ExtendWebBrowser {
            get {
                return ResourceManager.GetString("ExtendWebBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend xy chart text.
        /// </summary>
        public static string ExtendXyChartText {
            get {
                return ResourceManager.GetString("ExtendXyChartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Extract {
            get {
                object obj = ResourceManager.GetObject("Extract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extract multi language.
        /// </summary>
        public static string ExtractMultiLanguage {
            get {
                return ResourceManager.GetString("ExtractMultiLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File exists {0}.
        /// </summary>
        public static string File_Exists {
            get {
                return ResourceManager.GetString("File_Exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Find {
            get {
                object obj = ResourceManager.GetObject("Find", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt.
        /// </summary>
        public static string Fpt {
            get {
                return ResourceManager.GetString("Fpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt config pnl.
        /// </summary>
        public static string Fpt_ConfigPnl {
            get {
                return ResourceManager.GetString("Fpt_ConfigPnl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt config pnl var.
        /// </summary>
        public static string Fpt_ConfigPnlVar {
            get {
                return ResourceManager.GetString("Fpt_ConfigPnlVar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt custom pnl.
        /// </summary>
        public static string Fpt_CustomPnl {
            get {
                return ResourceManager.GetString("Fpt_CustomPnl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt export pnl.
        /// </summary>
        public static string Fpt_ExportPnl {
            get {
                return ResourceManager.GetString("Fpt_ExportPnl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt import pnl.
        /// </summary>
        public static string Fpt_ImportPnl {
            get {
                return ResourceManager.GetString("Fpt_ImportPnl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt new pnl.
        /// </summary>
        public static string Fpt_NewPnl {
            get {
                return ResourceManager.GetString("Fpt_NewPnl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fpt not exist on import {0}.
        /// </summary>
        public static string Fpt_NotExistOnImport {
            get {
                return ResourceManager.GetString("Fpt_NotExistOnImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap History {
            get {
                object obj = ResourceManager.GetObject("History", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap HistoryGroups {
            get {
                object obj = ResourceManager.GetObject("HistoryGroups", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap HistoryVariable {
            get {
                object obj = ResourceManager.GetObject("HistoryVariable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable caption.
        /// </summary>
        public static string HistoryVariableCaption {
            get {
                return ResourceManager.GetString("HistoryVariableCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable group record.
        /// </summary>
        public static string HistoryVariableGroupRecord {
            get {
                return ResourceManager.GetString("HistoryVariableGroupRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable node str 1.
        /// </summary>
        public static string HistoryVariableNodeStr1 {
            get {
                return ResourceManager.GetString("HistoryVariableNodeStr1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to History variable store name.
        /// </summary>
        public static string HistoryVariableStoreName {
            get {
                return ResourceManager.GetString("HistoryVariableStoreName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Image {
            get {
                object obj = ResourceManager.GetObject("Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Import {
            get {
                object obj = ResourceManager.GetObject("Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import AX struct.
        /// </summary>
        public static string ImportAXStruct {
            get {
                return ResourceManager.GetString("ImportAXStruct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import AX struct tip 1.
        /// </summary>
        public static string ImportAXStructTip1 {
            get {
                return ResourceManager.GetString("ImportAXStructTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import AX struct tip 2.
        /// </summary>
        public static string ImportAXStructTip2 {
            get {
                return ResourceManager.GetString("ImportAXStructTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import excel.
        /// </summary>
        public static string ImportExcel {
            get {
                return ResourceManager.GetString("ImportExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing.
        /// </summary>
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap io {
            get {
                object obj = ResourceManager.GetObject("io", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Label {
            get {
                object obj = ResourceManager.GetObject("Label", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language font.
        /// </summary>
        public static string LanguageFont {
            get {
                return ResourceManager.GetString("LanguageFont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap LangurageFontIco {
            get {
                object obj = ResourceManager.GetObject("LangurageFontIco", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last save time.
        /// </summary>
        public static string LastSaveTime {
            get {
                return ResourceManager.GetString("LastSaveTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main view model filter.
        /// </summary>
        public static string MainViewModelFilter {
            get {
                return ResourceManager.GetString("MainViewModelFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main view model pos.
        /// </summary>
        public static string MainViewModelPos {
            get {
                return ResourceManager.GetString("MainViewModelPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main window message 1.
        /// </summary>
        public static string MainWindowMessage1 {
            get {
                return ResourceManager.GetString("MainWindowMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box version.
        /// </summary>
        public static string MessageBox_Version {
            get {
                return ResourceManager.GetString("MessageBox_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 1.
        /// </summary>
        public static string MessageBoxContent1 {
            get {
                return ResourceManager.GetString("MessageBoxContent1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 12.
        /// </summary>
        public static string MessageBoxContent12 {
            get {
                return ResourceManager.GetString("MessageBoxContent12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 14.
        /// </summary>
        public static string MessageBoxContent14 {
            get {
                return ResourceManager.GetString("MessageBoxContent14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 15.
        /// </summary>
        public static string MessageBoxContent15 {
            get {
                return ResourceManager.GetString("MessageBoxContent15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 16.
        /// </summary>
        public static string MessageBoxContent16 {
            get {
                return ResourceManager.GetString("MessageBoxContent16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 2.
        /// </summary>
        public static string MessageBoxContent2 {
            get {
                return ResourceManager.GetString("MessageBoxContent2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 5.
        /// </summary>
        public static string MessageBoxContent5 {
            get {
                return ResourceManager.GetString("MessageBoxContent5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 7.
        /// </summary>
        public static string MessageBoxContent7 {
            get {
                return ResourceManager.GetString("MessageBoxContent7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content 8.
        /// </summary>
        public static string MessageBoxContent8 {
            get {
                return ResourceManager.GetString("MessageBoxContent8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box content faceplate name error.
        /// </summary>
        public static string MessageBoxContentFaceplateNameError {
            get {
                return ResourceManager.GetString("MessageBoxContentFaceplateNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box header.
        /// </summary>
        public static string MessageBoxHeader {
            get {
                return ResourceManager.GetString("MessageBoxHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message box header 2.
        /// </summary>
        public static string MessageBoxHeader2 {
            get {
                return ResourceManager.GetString("MessageBoxHeader2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobile pointer text.
        /// </summary>
        public static string MobilePointerText {
            get {
                return ResourceManager.GetString("MobilePointerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Module {
            get {
                object obj = ResourceManager.GetObject("Module", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module base name.
        /// </summary>
        public static string ModuleBaseName {
            get {
                return ResourceManager.GetString("ModuleBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap mqtt {
            get {
                object obj = ResourceManager.GetObject("mqtt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Msg tips.
        /// </summary>
        public static string Msg_Tips {
            get {
                return ResourceManager.GetString("Msg_Tips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap MutiLanguage {
            get {
                object obj = ResourceManager.GetObject("MutiLanguage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language browser.
        /// </summary>
        public static string MutiLanguageBrowser {
            get {
                return ResourceManager.GetString("MutiLanguageBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language config.
        /// </summary>
        public static string MutiLanguageConfig {
            get {
                return ResourceManager.GetString("MutiLanguageConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language global.
        /// </summary>
        public static string MutiLanguageGlobal {
            get {
                return ResourceManager.GetString("MutiLanguageGlobal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language image.
        /// </summary>
        public static string MutiLanguageImage {
            get {
                return ResourceManager.GetString("MutiLanguageImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language sound.
        /// </summary>
        public static string MutiLanguageSound {
            get {
                return ResourceManager.GetString("MutiLanguageSound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language string.
        /// </summary>
        public static string MutiLanguageString {
            get {
                return ResourceManager.GetString("MutiLanguageString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Muti language system.
        /// </summary>
        public static string MutiLanguageSystem {
            get {
                return ResourceManager.GetString("MutiLanguageSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New history variable group node caption.
        /// </summary>
        public static string NewHistoryVariableGroupNodeCaption {
            get {
                return ResourceManager.GetString("NewHistoryVariableGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node base str 1.
        /// </summary>
        public static string NodeBaseStr1 {
            get {
                return ResourceManager.GetString("NodeBaseStr1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node base str 2.
        /// </summary>
        public static string NodeBaseStr2 {
            get {
                return ResourceManager.GetString("NodeBaseStr2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node name global shortcut.
        /// </summary>
        public static string NodeName_GlobalShortcut {
            get {
                return ResourceManager.GetString("NodeName_GlobalShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Null reference exception.
        /// </summary>
        public static string NullReferenceException {
            get {
                return ResourceManager.GetString("NullReferenceException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old history variable group node caption.
        /// </summary>
        public static string OldHistoryVariableGroupNodeCaption {
            get {
                return ResourceManager.GetString("OldHistoryVariableGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap opcua {
            get {
                object obj = ResourceManager.GetObject("opcua", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap openProjectFolder {
            get {
                object obj = ResourceManager.GetObject("openProjectFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap OperatingVariables {
            get {
                object obj = ResourceManager.GetObject("OperatingVariables", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation exception.
        /// </summary>
        public static string OperationException {
            get {
                return ResourceManager.GetString("OperationException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation group node base name.
        /// </summary>
        public static string OperationGroupNodeBaseName {
            get {
                return ResourceManager.GetString("OperationGroupNodeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation group node caption.
        /// </summary>
        public static string OperationGroupNodeCaption {
            get {
                return ResourceManager.GetString("OperationGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pack.
        /// </summary>
        public static string Pack {
            get {
                return ResourceManager.GetString("Pack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Package {
            get {
                object obj = ResourceManager.GetObject("Package", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap password {
            get {
                object obj = ResourceManager.GetObject("password", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pastebig {
            get {
                object obj = ResourceManager.GetObject("pastebig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Persistent button.
        /// </summary>
        public static string PersistentButton {
            get {
                return ResourceManager.GetString("PersistentButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program error info.
        /// </summary>
        public static string ProgramErrorInfo {
            get {
                return ResourceManager.GetString("ProgramErrorInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ProjectConfig {
            get {
                object obj = ResourceManager.GetObject("ProjectConfig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project config node caption.
        /// </summary>
        public static string ProjectConfigNodeCaption {
            get {
                return ResourceManager.GetString("ProjectConfigNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project node close header.
        /// </summary>
        public static string ProjectNodeCloseHeader {
            get {
                return ResourceManager.GetString("ProjectNodeCloseHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project node context menu 0.
        /// </summary>
        public static string ProjectNodeContextMenu0 {
            get {
                return ResourceManager.GetString("ProjectNodeContextMenu0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project node context menu 1.
        /// </summary>
        public static string ProjectNodeContextMenu1 {
            get {
                return ResourceManager.GetString("ProjectNodeContextMenu1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project node context menu 2.
        /// </summary>
        public static string ProjectNodeContextMenu2 {
            get {
                return ResourceManager.GetString("ProjectNodeContextMenu2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project node password header.
        /// </summary>
        public static string ProjectNodePasswordHeader {
            get {
                return ResourceManager.GetString("ProjectNodePasswordHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ProjectView {
            get {
                object obj = ResourceManager.GetObject("ProjectView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Property {
            get {
                object obj = ResourceManager.GetObject("Property", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title chart header.
        /// </summary>
        public static string PropertyTitle_ChartHeader {
            get {
                return ResourceManager.GetString("PropertyTitle_ChartHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title content.
        /// </summary>
        public static string PropertyTitle_Content {
            get {
                return ResourceManager.GetString("PropertyTitle_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title extend header.
        /// </summary>
        public static string PropertyTitle_ExtendHeader {
            get {
                return ResourceManager.GetString("PropertyTitle_ExtendHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title header.
        /// </summary>
        public static string PropertyTitle_Header {
            get {
                return ResourceManager.GetString("PropertyTitle_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title image path.
        /// </summary>
        public static string PropertyTitle_ImagePath {
            get {
                return ResourceManager.GetString("PropertyTitle_ImagePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title text.
        /// </summary>
        public static string PropertyTitle_Text {
            get {
                return ResourceManager.GetString("PropertyTitle_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property title tool tip.
        /// </summary>
        public static string PropertyTitle_ToolTip {
            get {
                return ResourceManager.GetString("PropertyTitle_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Property window header.
        /// </summary>
        public static string PropertyWindowHeader {
            get {
                return ResourceManager.GetString("PropertyWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick maintained button text.
        /// </summary>
        public static string QuickMaintainedButtonText {
            get {
                return ResourceManager.GetString("QuickMaintainedButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick minus value button text.
        /// </summary>
        public static string QuickMinusValueButtonText {
            get {
                return ResourceManager.GetString("QuickMinusValueButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick momentary button text.
        /// </summary>
        public static string QuickMomentaryButtonText {
            get {
                return ResourceManager.GetString("QuickMomentaryButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick plus value button text.
        /// </summary>
        public static string QuickPlusValueButtonText {
            get {
                return ResourceManager.GetString("QuickPlusValueButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick set OFF button text.
        /// </summary>
        public static string QuickSetOFFButtonText {
            get {
                return ResourceManager.GetString("QuickSetOFFButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick set ON button text.
        /// </summary>
        public static string QuickSetONButtonText {
            get {
                return ResourceManager.GetString("QuickSetONButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap recipe {
            get {
                object obj = ResourceManager.GetObject("recipe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe base name.
        /// </summary>
        public static string RecipeBaseName {
            get {
                return ResourceManager.GetString("RecipeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RecipeGroup {
            get {
                object obj = ResourceManager.GetObject("RecipeGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe group node caption.
        /// </summary>
        public static string RecipeGroupNodeCaption {
            get {
                return ResourceManager.GetString("RecipeGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipe group node new.
        /// </summary>
        public static string RecipeGroupNodeNew {
            get {
                return ResourceManager.GetString("RecipeGroupNodeNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap rename {
            get {
                object obj = ResourceManager.GetObject("rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repeated control name.
        /// </summary>
        public static string RepeatedControlName {
            get {
                return ResourceManager.GetString("RepeatedControlName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ribbon bar window header.
        /// </summary>
        public static string RibbonBarWindowHeader {
            get {
                return ResourceManager.GetString("RibbonBarWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ribbon copyright text.
        /// </summary>
        public static string RibbonCopyrightText {
            get {
                return ResourceManager.GetString("RibbonCopyrightText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ribbon import template title.
        /// </summary>
        public static string RibbonImportTemplateTitle {
            get {
                return ResourceManager.GetString("RibbonImportTemplateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string RibbonOpenProjectBtnLabel {
            get {
                return ResourceManager.GetString("RibbonOpenProjectBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toolbox.
        /// </summary>
        public static string ToolboxWindowHeader {
            get {
                return ResourceManager.GetString("ToolboxWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gallery.
        /// </summary>
        public static string GraphicWindowHeader {
            get {
                return ResourceManager.GetString("GraphicWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string SolutionWindowHeader {
            get {
                return ResourceManager.GetString("SolutionWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Element browser.
        /// </summary>
        public static string HmiBrowserWindowHeader {
            get {
                return ResourceManager.GetString("HmiBrowserWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended properties.
        /// </summary>
        public static string ExtendPropertyWindowHeader {
            get {
                return ResourceManager.GetString("ExtendPropertyWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Events.
        /// </summary>
        public static string EventWindowHeader {
            get {
                return ResourceManager.GetString("EventWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Animations.
        /// </summary>
        public static string AnimationWindowHeader {
            get {
                return ResourceManager.GetString("AnimationWindowHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        public static string OutputHeader {
            get {
                return ResourceManager.GetString("OutputHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string RibbonFileTabHeader {
            get {
                return ResourceManager.GetString("RibbonFileTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string RibbonHomeTabHeader {
            get {
                return ResourceManager.GetString("RibbonHomeTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string RibbonViewTabHeader {
            get {
                return ResourceManager.GetString("RibbonViewTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web page.
        /// </summary>
        public static string RibbonWebTabHeader {
            get {
                return ResourceManager.GetString("RibbonWebTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string RibbonReportTabHeader {
            get {
                return ResourceManager.GetString("RibbonReportTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string RibbonHelpTabHeader {
            get {
                return ResourceManager.GetString("RibbonHelpTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        public static string RibbonBackBtnLabel {
            get {
                return ResourceManager.GetString("RibbonBackBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string RibbonNewProjectBtnLabel {
            get {
                return ResourceManager.GetString("RibbonNewProjectBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string RibbonCloseProjectBtnLabel {
            get {
                return ResourceManager.GetString("RibbonCloseProjectBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade dongle key.
        /// </summary>
        public static string RibbonUpgradeDongleKeyBtnLabel {
            get {
                return ResourceManager.GetString("RibbonUpgradeDongleKeyBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save all.
        /// </summary>
        public static string RibbonSaveAllBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSaveAllBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run.
        /// </summary>
        public static string RibbonRunBtnLabel {
            get {
                return ResourceManager.GetString("RibbonRunBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto save.
        /// </summary>
        public static string RibbonAutoSaveBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAutoSaveBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pan.
        /// </summary>
        public static string RibbonPanBtnLabel {
            get {
                return ResourceManager.GetString("RibbonPanBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ruler.
        /// </summary>
        public static string RibbonRulerChkLabel {
            get {
                return ResourceManager.GetString("RibbonRulerChkLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snap.
        /// </summary>
        public static string RibbonSnapChkLabel {
            get {
                return ResourceManager.GetString("RibbonSnapChkLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full screen.
        /// </summary>
        public static string RibbonFullScreenBtnLabel {
            get {
                return ResourceManager.GetString("RibbonFullScreenBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save layout.
        /// </summary>
        public static string RibbonSaveLayoutBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSaveLayoutBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset layout.
        /// </summary>
        public static string RibbonResetLayoutBtnLabel {
            get {
                return ResourceManager.GetString("RibbonResetLayoutBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download templates.
        /// </summary>
        public static string RibbonDownloadTemplatesBtnLabel {
            get {
                return ResourceManager.GetString("RibbonDownloadTemplatesBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Support.
        /// </summary>
        public static string RibbonSupportBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSupportBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learning.
        /// </summary>
        public static string RibbonLearningBtnLabel {
            get {
                return ResourceManager.GetString("RibbonLearningBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Revision history.
        /// </summary>
        public static string RibbonRevisionHistoryBtnLabel {
            get {
                return ResourceManager.GetString("RibbonRevisionHistoryBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online.
        /// </summary>
        public static string RibbonOnlineMenuHeader {
            get {
                return ResourceManager.GetString("RibbonOnlineMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic.
        /// </summary>
        public static string ToolboxBasicHeader {
            get {
                return ResourceManager.GetString("ToolboxBasicHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window.
        /// </summary>
        public static string ToolboxWindowGroupHeader {
            get {
                return ResourceManager.GetString("ToolboxWindowGroupHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extend.
        /// </summary>
        public static string ToolboxExtendHeader {
            get {
                return ResourceManager.GetString("ToolboxExtendHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobile.
        /// </summary>
        public static string ToolboxMobileHeader {
            get {
                return ResourceManager.GetString("ToolboxMobileHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick.
        /// </summary>
        public static string ToolboxQuickHeader {
            get {
                return ResourceManager.GetString("ToolboxQuickHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string ReportGroupNodeCaption {
            get {
                return ResourceManager.GetString("ReportGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New report.
        /// </summary>
        public static string ReportGroupNodeNew {
            get {
                return ResourceManager.GetString("ReportGroupNodeNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New device.
        /// </summary>
        public static string IoDataExchangerNodeNew {
            get {
                return ResourceManager.GetString("IoDataExchangerNodeNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit full screen.
        /// </summary>
        public static string FullScreenModeBarExit {
            get {
                return ResourceManager.GetString("FullScreenModeBarExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string ButtonOK {
            get {
                return ResourceManager.GetString("ButtonOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string ButtonSave {
            get {
                return ResourceManager.GetString("ButtonSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        public static string ReplaceWindowFind {
            get {
                return ResourceManager.GetString("ReplaceWindowFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        public static string ReplaceWindowSearch {
            get {
                return ResourceManager.GetString("ReplaceWindowSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace.
        /// </summary>
        public static string ReplaceWindowReplace {
            get {
                return ResourceManager.GetString("ReplaceWindowReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string ReplaceWindowType {
            get {
                return ResourceManager.GetString("ReplaceWindowType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match case.
        /// </summary>
        public static string ReplaceWindowMatchCase {
            get {
                return ResourceManager.GetString("ReplaceWindowMatchCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Match whole word.
        /// </summary>
        public static string ReplaceWindowMatchWholeWord {
            get {
                return ResourceManager.GetString("ReplaceWindowMatchWholeWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as template.
        /// </summary>
        public static string SaveAsTemplate {
            get {
                return ResourceManager.GetString("SaveAsTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ScriptModule {
            get {
                object obj = ResourceManager.GetObject("ScriptModule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script module group node caption.
        /// </summary>
        public static string ScriptModuleGroupNodeCaption {
            get {
                return ResourceManager.GetString("ScriptModuleGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scroll alarm text.
        /// </summary>
        public static string ScrollAlarmText {
            get {
                return ResourceManager.GetString("ScrollAlarmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search view model tip.
        /// </summary>
        public static string Search_ViewModelTip {
            get {
                return ResourceManager.GetString("Search_ViewModelTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search and replace.
        /// </summary>
        public static string SearchAndReplace {
            get {
                return ResourceManager.GetString("SearchAndReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search replace replace count.
        /// </summary>
        public static string SearchReplace_ReplaceCount {
            get {
                return ResourceManager.GetString("SearchReplace_ReplaceCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search replace search count.
        /// </summary>
        public static string SearchReplace_SearchCount {
            get {
                return ResourceManager.GetString("SearchReplace_SearchCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap SecurityArea {
            get {
                object obj = ResourceManager.GetObject("SecurityArea", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Securityarea browser.
        /// </summary>
        public static string SecurityareaBrowser {
            get {
                return ResourceManager.GetString("SecurityareaBrowser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security area group node caption.
        /// </summary>
        public static string SecurityAreaGroupNodeCaption {
            get {
                return ResourceManager.GetString("SecurityAreaGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select auto save path.
        /// </summary>
        public static string SelectAutoSavePath {
            get {
                return ResourceManager.GetString("SelectAutoSavePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start page header.
        /// </summary>
        public static string StartPageHeader {
            get {
                return ResourceManager.GetString("StartPageHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start run.
        /// </summary>
        public static string StartRun {
            get {
                return ResourceManager.GetString("StartRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage group node new.
        /// </summary>
        public static string StorageGroupNodeNew {
            get {
                return ResourceManager.GetString("StorageGroupNodeNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Struct variable.
        /// </summary>
        public static string StructVariable {
            get {
                return ResourceManager.GetString("StructVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Struct var list {0}.
        /// </summary>
        public static string StructVarList {
            get {
                return ResourceManager.GetString("StructVarList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap sum {
            get {
                object obj = ResourceManager.GetObject("sum", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template delete info {0}.
        /// </summary>
        public static string TemplateDeleteInfo {
            get {
                return ResourceManager.GetString("TemplateDeleteInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template empty.
        /// </summary>
        public static string TemplateEmpty {
            get {
                return ResourceManager.GetString("TemplateEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template empty 1.
        /// </summary>
        public static string TemplateEmpty1 {
            get {
                return ResourceManager.GetString("TemplateEmpty1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template import result info file illegal.
        /// </summary>
        public static string TemplateImportResultInfo_FileIllegal {
            get {
                return ResourceManager.GetString("TemplateImportResultInfo_FileIllegal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template import result info incompatible.
        /// </summary>
        public static string TemplateImportResultInfo_Incompatible {
            get {
                return ResourceManager.GetString("TemplateImportResultInfo_Incompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template import result info success.
        /// </summary>
        public static string TemplateImportResultInfo_Success {
            get {
                return ResourceManager.GetString("TemplateImportResultInfo_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template window.
        /// </summary>
        public static string TemplateWindow {
            get {
                return ResourceManager.GetString("TemplateWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template window 1.
        /// </summary>
        public static string TemplateWindow1 {
            get {
                return ResourceManager.GetString("TemplateWindow1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap thirdservice {
            get {
                object obj = ResourceManager.GetObject("thirdservice", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third service mqtt node caption.
        /// </summary>
        public static string ThirdServiceMqttNodeCaption {
            get {
                return ResourceManager.GetString("ThirdServiceMqttNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third service node caption.
        /// </summary>
        public static string ThirdServiceNodeCaption {
            get {
                return ResourceManager.GetString("ThirdServiceNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third service OPCUA node caption.
        /// </summary>
        public static string ThirdServiceOPCUANodeCaption {
            get {
                return ResourceManager.GetString("ThirdServiceOPCUANodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third service web API node caption.
        /// </summary>
        public static string ThirdServiceWebAPINodeCaption {
            get {
                return ResourceManager.GetString("ThirdServiceWebAPINodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TimerScript {
            get {
                object obj = ResourceManager.GetObject("TimerScript", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timer script group node base name.
        /// </summary>
        public static string TimerScriptGroupNodeBaseName {
            get {
                return ResourceManager.GetString("TimerScriptGroupNodeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timer user script group node caption.
        /// </summary>
        public static string TimerUserScriptGroupNodeCaption {
            get {
                return ResourceManager.GetString("TimerUserScriptGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu copy.
        /// </summary>
        public static string TreeContextMenuCopy {
            get {
                return ResourceManager.GetString("TreeContextMenuCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu delete.
        /// </summary>
        public static string TreeContextMenuDelete {
            get {
                return ResourceManager.GetString("TreeContextMenuDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu extract multi language.
        /// </summary>
        public static string TreeContextMenuExtractMultiLanguage {
            get {
                return ResourceManager.GetString("TreeContextMenuExtractMultiLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu modify.
        /// </summary>
        public static string TreeContextMenuModify {
            get {
                return ResourceManager.GetString("TreeContextMenuModify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new.
        /// </summary>
        public static string TreeContextMenuNew {
            get {
                return ResourceManager.GetString("TreeContextMenuNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new alarm.
        /// </summary>
        public static string TreeContextMenuNewAlarm {
            get {
                return ResourceManager.GetString("TreeContextMenuNewAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new event script group.
        /// </summary>
        public static string TreeContextMenuNewEventScriptGroup {
            get {
                return ResourceManager.GetString("TreeContextMenuNewEventScriptGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new operation group.
        /// </summary>
        public static string TreeContextMenuNewOperationGroup {
            get {
                return ResourceManager.GetString("TreeContextMenuNewOperationGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new timer script group.
        /// </summary>
        public static string TreeContextMenuNewTimerScriptGroup {
            get {
                return ResourceManager.GetString("TreeContextMenuNewTimerScriptGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new variable group.
        /// </summary>
        public static string TreeContextMenuNewVariableGroup {
            get {
                return ResourceManager.GetString("TreeContextMenuNewVariableGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new web window.
        /// </summary>
        public static string TreeContextMenuNewWebWindow {
            get {
                return ResourceManager.GetString("TreeContextMenuNewWebWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new web window group.
        /// </summary>
        public static string TreeContextMenuNewWebWindowGroup {
            get {
                return ResourceManager.GetString("TreeContextMenuNewWebWindowGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new window.
        /// </summary>
        public static string TreeContextMenuNewWindow {
            get {
                return ResourceManager.GetString("TreeContextMenuNewWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu new window group.
        /// </summary>
        public static string TreeContextMenuNewWindowGroup {
            get {
                return ResourceManager.GetString("TreeContextMenuNewWindowGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu paste.
        /// </summary>
        public static string TreeContextMenuPaste {
            get {
                return ResourceManager.GetString("TreeContextMenuPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context menu rename.
        /// </summary>
        public static string TreeContextMenuRename {
            get {
                return ResourceManager.GetString("TreeContextMenuRename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context new script module.
        /// </summary>
        public static string TreeContextNewScriptModule {
            get {
                return ResourceManager.GetString("TreeContextNewScriptModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context password.
        /// </summary>
        public static string TreeContextPassword {
            get {
                return ResourceManager.GetString("TreeContextPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context property.
        /// </summary>
        public static string TreeContextProperty {
            get {
                return ResourceManager.GetString("TreeContextProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context script module group export.
        /// </summary>
        public static string TreeContextScriptModuleGroupExport {
            get {
                return ResourceManager.GetString("TreeContextScriptModuleGroupExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context script module group import.
        /// </summary>
        public static string TreeContextScriptModuleGroupImport {
            get {
                return ResourceManager.GetString("TreeContextScriptModuleGroupImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tree context script module group reference.
        /// </summary>
        public static string TreeContextScriptModuleGroupReference {
            get {
                return ResourceManager.GetString("TreeContextScriptModuleGroupReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Un install.
        /// </summary>
        public static string UnInstall {
            get {
                return ResourceManager.GetString("UnInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap User {
            get {
                object obj = ResourceManager.GetObject("User", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User authority node caption.
        /// </summary>
        public static string UserAuthorityNodeCaption {
            get {
                return ResourceManager.GetString("UserAuthorityNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User group node caption.
        /// </summary>
        public static string UserGroupNodeCaption {
            get {
                return ResourceManager.GetString("UserGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap UserScript {
            get {
                object obj = ResourceManager.GetObject("UserScript", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User script node caption.
        /// </summary>
        public static string UserScriptNodeCaption {
            get {
                return ResourceManager.GetString("UserScriptNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap UserSetting {
            get {
                object obj = ResourceManager.GetObject("UserSetting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap UserType {
            get {
                object obj = ResourceManager.GetObject("UserType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User type group node caption.
        /// </summary>
        public static string UserTypeGroupNodeCaption {
            get {
                return ResourceManager.GetString("UserTypeGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Variable {
            get {
                object obj = ResourceManager.GetObject("Variable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node base name.
        /// </summary>
        public static string VariableGroupNodeBaseName {
            get {
                return ResourceManager.GetString("VariableGroupNodeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node caption.
        /// </summary>
        public static string VariableGroupNodeCaption {
            get {
                return ResourceManager.GetString("VariableGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node context menu header 1.
        /// </summary>
        public static string VariableGroupNodeContextMenuHeader1 {
            get {
                return ResourceManager.GetString("VariableGroupNodeContextMenuHeader1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node context menu header 2.
        /// </summary>
        public static string VariableGroupNodeContextMenuHeader2 {
            get {
                return ResourceManager.GetString("VariableGroupNodeContextMenuHeader2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node context menu header 3.
        /// </summary>
        public static string VariableGroupNodeContextMenuHeader3 {
            get {
                return ResourceManager.GetString("VariableGroupNodeContextMenuHeader3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node export group.
        /// </summary>
        public static string VariableGroupNodeExportGroup {
            get {
                return ResourceManager.GetString("VariableGroupNodeExportGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable group node import group.
        /// </summary>
        public static string VariableGroupNodeImportGroup {
            get {
                return ResourceManager.GetString("VariableGroupNodeImportGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable param setting.
        /// </summary>
        public static string VariableParamSetting {
            get {
                return ResourceManager.GetString("VariableParamSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap webapi {
            get {
                object obj = ResourceManager.GetObject("webapi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web window export.
        /// </summary>
        public static string WebWindowExport {
            get {
                return ResourceManager.GetString("WebWindowExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web window group node caption.
        /// </summary>
        public static string WebWindowGroupNodeCaption {
            get {
                return ResourceManager.GetString("WebWindowGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web window import.
        /// </summary>
        public static string WebWindowImport {
            get {
                return ResourceManager.GetString("WebWindowImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web window node caption.
        /// </summary>
        public static string WebWindowNodeCaption {
            get {
                return ResourceManager.GetString("WebWindowNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web window root node caption.
        /// </summary>
        public static string WebWindowRootNodeCaption {
            get {
                return ResourceManager.GetString("WebWindowRootNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whether to replace.
        /// </summary>
        public static string WhetherToReplace {
            get {
                return ResourceManager.GetString("WhetherToReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Window {
            get {
                object obj = ResourceManager.GetObject("Window", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window analog indicator text.
        /// </summary>
        public static string WindowAnalogIndicatorText {
            get {
                return ResourceManager.GetString("WindowAnalogIndicatorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window button text.
        /// </summary>
        public static string WindowButtonText {
            get {
                return ResourceManager.GetString("WindowButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window calendar text.
        /// </summary>
        public static string WindowCalendarText {
            get {
                return ResourceManager.GetString("WindowCalendarText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window check box text.
        /// </summary>
        public static string WindowCheckBoxText {
            get {
                return ResourceManager.GetString("WindowCheckBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window combo box text.
        /// </summary>
        public static string WindowComboBoxText {
            get {
                return ResourceManager.GetString("WindowComboBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window curved ruler.
        /// </summary>
        public static string WindowCurvedRuler {
            get {
                return ResourceManager.GetString("WindowCurvedRuler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window date picker text.
        /// </summary>
        public static string WindowDatePickerText {
            get {
                return ResourceManager.GetString("WindowDatePickerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window date time picker text.
        /// </summary>
        public static string WindowDateTimePickerText {
            get {
                return ResourceManager.GetString("WindowDateTimePickerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window digital text.
        /// </summary>
        public static string WindowDigitalText {
            get {
                return ResourceManager.GetString("WindowDigitalText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window discrete indicator text.
        /// </summary>
        public static string WindowDiscreteIndicatorText {
            get {
                return ResourceManager.GetString("WindowDiscreteIndicatorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window export.
        /// </summary>
        public static string WindowExport {
            get {
                return ResourceManager.GetString("WindowExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window gif image.
        /// </summary>
        public static string WindowGifImage {
            get {
                return ResourceManager.GetString("WindowGifImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WindowGroup {
            get {
                object obj = ResourceManager.GetObject("WindowGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window group node base name.
        /// </summary>
        public static string WindowGroupNodeBaseName {
            get {
                return ResourceManager.GetString("WindowGroupNodeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window group node caption.
        /// </summary>
        public static string WindowGroupNodeCaption {
            get {
                return ResourceManager.GetString("WindowGroupNodeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window image text.
        /// </summary>
        public static string WindowImageText {
            get {
                return ResourceManager.GetString("WindowImageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window import.
        /// </summary>
        public static string WindowImport {
            get {
                return ResourceManager.GetString("WindowImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window label text.
        /// </summary>
        public static string WindowLabelText {
            get {
                return ResourceManager.GetString("WindowLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window member.
        /// </summary>
        public static string WindowMember {
            get {
                return ResourceManager.GetString("WindowMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window node base name.
        /// </summary>
        public static string WindowNodeBaseName {
            get {
                return ResourceManager.GetString("WindowNodeBaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window password box text.
        /// </summary>
        public static string WindowPasswordBoxText {
            get {
                return ResourceManager.GetString("WindowPasswordBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window pointer text.
        /// </summary>
        public static string WindowPointerText {
            get {
                return ResourceManager.GetString("WindowPointerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window QR code text.
        /// </summary>
        public static string WindowQRCodeText {
            get {
                return ResourceManager.GetString("WindowQRCodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WindowRedCross {
            get {
                object obj = ResourceManager.GetObject("WindowRedCross", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window scitpt type name shortcut program.
        /// </summary>
        public static string WindowScitptTypeName_ShortcutProgram {
            get {
                return ResourceManager.GetString("WindowScitptTypeName_ShortcutProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window scitpt type name window program.
        /// </summary>
        public static string WindowScitptTypeName_WindowProgram {
            get {
                return ResourceManager.GetString("WindowScitptTypeName_WindowProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows export path cannot be null.
        /// </summary>
        public static string WindowsExportPathCannotBeNull {
            get {
                return ResourceManager.GetString("WindowsExportPathCannotBeNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows export path non existent.
        /// </summary>
        public static string WindowsExportPathNonExistent {
            get {
                return ResourceManager.GetString("WindowsExportPathNonExistent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows list.
        /// </summary>
        public static string WindowsList {
            get {
                return ResourceManager.GetString("WindowsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window sub groups.
        /// </summary>
        public static string WindowSubGroups {
            get {
                return ResourceManager.GetString("WindowSubGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window table.
        /// </summary>
        public static string WindowTable {
            get {
                return ResourceManager.GetString("WindowTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window text box text.
        /// </summary>
        public static string WindowTextBoxText {
            get {
                return ResourceManager.GetString("WindowTextBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window uni barcode text.
        /// </summary>
        public static string WindowUniBarcodeText {
            get {
                return ResourceManager.GetString("WindowUniBarcodeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window variable animation searh window script.
        /// </summary>
        public static string WindowVariableAnimationSearh_WindowScript {
            get {
                return ResourceManager.GetString("WindowVariableAnimationSearh_WindowScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Win extract multi language.
        /// </summary>
        public static string WinExtractMultiLanguage {
            get {
                return ResourceManager.GetString("WinExtractMultiLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade the licence key.
        /// </summary>
        public static string DongleKeyUpgradeTitle {
            get {
                return ResourceManager.GetString("DongleKeyUpgradeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade file:.
        /// </summary>
        public static string DongleKeyUpgradeFile {
            get {
                return ResourceManager.GetString("DongleKeyUpgradeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upgrade.
        /// </summary>
        public static string DongleKeyUpgradeButton {
            get {
                return ResourceManager.GetString("DongleKeyUpgradeButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licence upgrade files (*.upg)|*.upg|All files (*.*)|*.*.
        /// </summary>
        public static string DongleKeyUpgradeFilter {
            get {
                return ResourceManager.GetString("DongleKeyUpgradeFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence key was upgraded..
        /// </summary>
        public static string DongleKeyUpgradeDone {
            get {
                return ResourceManager.GetString("DongleKeyUpgradeDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The licence key could not be upgraded: no licence key was found..
        /// </summary>
        public static string DongleKeyUpgradeFailed {
            get {
                return ResourceManager.GetString("DongleKeyUpgradeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string RibbonCutBtnLabel {
            get {
                return ResourceManager.GetString("RibbonCutBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string RibbonCopyBtnLabel {
            get {
                return ResourceManager.GetString("RibbonCopyBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string RibbonPasteBtnLabel {
            get {
                return ResourceManager.GetString("RibbonPasteBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align left.
        /// </summary>
        public static string RibbonAlignLeftBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignLeftBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align centers.
        /// </summary>
        public static string RibbonAlignCentersBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignCentersBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align right.
        /// </summary>
        public static string RibbonAlignRightBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignRightBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align top.
        /// </summary>
        public static string RibbonAlignTopBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignTopBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align middles.
        /// </summary>
        public static string RibbonAlignMiddlesBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignMiddlesBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align bottom.
        /// </summary>
        public static string RibbonAlignBottomBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignBottomBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribute vertically.
        /// </summary>
        public static string RibbonVerDistributionBtnLabel {
            get {
                return ResourceManager.GetString("RibbonVerDistributionBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribute horizontally.
        /// </summary>
        public static string RibbonHorDistributionBtnLabel {
            get {
                return ResourceManager.GetString("RibbonHorDistributionBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same center.
        /// </summary>
        public static string RibbonSameCenterBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSameCenterBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same width.
        /// </summary>
        public static string RibbonSameWidthBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSameWidthBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same height.
        /// </summary>
        public static string RibbonSameHeightBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSameHeightBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same size.
        /// </summary>
        public static string RibbonSameSizeBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSameSizeBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group.
        /// </summary>
        public static string RibbonGroupBtnLabel {
            get {
                return ResourceManager.GetString("RibbonGroupBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungroup.
        /// </summary>
        public static string RibbonUngroupBtnLabel {
            get {
                return ResourceManager.GetString("RibbonUngroupBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bring to front.
        /// </summary>
        public static string RibbonBringToFrontBtnLabel {
            get {
                return ResourceManager.GetString("RibbonBringToFrontBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send to back.
        /// </summary>
        public static string RibbonSendToBackBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSendToBackBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bring forward.
        /// </summary>
        public static string RibbonBringForwardBtnLabel {
            get {
                return ResourceManager.GetString("RibbonBringForwardBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send backward.
        /// </summary>
        public static string RibbonSendBackwardBtnLabel {
            get {
                return ResourceManager.GetString("RibbonSendBackwardBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bold.
        /// </summary>
        public static string RibbonBoldBtnLabel {
            get {
                return ResourceManager.GetString("RibbonBoldBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Italic.
        /// </summary>
        public static string RibbonItalicBtnLabel {
            get {
                return ResourceManager.GetString("RibbonItalicBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Underline.
        /// </summary>
        public static string RibbonUnderlineBtnLabel {
            get {
                return ResourceManager.GetString("RibbonUnderlineBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Borders.
        /// </summary>
        public static string RibbonBordersBtnLabel {
            get {
                return ResourceManager.GetString("RibbonBordersBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom border.
        /// </summary>
        public static string RibbonBottomBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonBottomBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top border.
        /// </summary>
        public static string RibbonTopBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonTopBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left border.
        /// </summary>
        public static string RibbonLeftBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonLeftBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right border.
        /// </summary>
        public static string RibbonRightBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonRightBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No border.
        /// </summary>
        public static string RibbonNoBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonNoBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All borders.
        /// </summary>
        public static string RibbonAllBordersMenuHeader {
            get {
                return ResourceManager.GetString("RibbonAllBordersMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outside borders.
        /// </summary>
        public static string RibbonOutsideBordersMenuHeader {
            get {
                return ResourceManager.GetString("RibbonOutsideBordersMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick box border.
        /// </summary>
        public static string RibbonThickBoxBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonThickBoxBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick bottom border.
        /// </summary>
        public static string RibbonThickBottomBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonThickBottomBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top and bottom border.
        /// </summary>
        public static string RibbonTopAndBottomBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonTopAndBottomBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top and thick bottom border.
        /// </summary>
        public static string RibbonTopAndThickBottomBorderMenuHeader {
            get {
                return ResourceManager.GetString("RibbonTopAndThickBottomBorderMenuHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align middle.
        /// </summary>
        public static string RibbonAlignMiddleBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignMiddleBtnLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Center.
        /// </summary>
        public static string RibbonAlignCenterBtnLabel {
            get {
                return ResourceManager.GetString("RibbonAlignCenterBtnLabel", resourceCulture);
            }
        }
    }
}
