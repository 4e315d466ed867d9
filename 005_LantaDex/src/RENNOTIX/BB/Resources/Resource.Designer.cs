namespace LantaDex.RENNOTIX.BB.Resources
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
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
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LantaDex.RENNOTIX.BB.Resources.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   重写当前线程的 CurrentUICulture 属性，对
        ///   使用此强类型资源类的所有资源查找执行重写。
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
        ///   查找类似 AlarmLevel 的本地化字符串。
        /// </summary>
        public static string Advance_AlarmLevel {
            get {
                return ResourceManager.GetString("Advance_AlarmLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 UserName 的本地化字符串。
        /// </summary>
        public static string Advance_UserName {
            get {
                return ResourceManager.GetString("Advance_UserName", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Ack 的本地化字符串。
        /// </summary>
        public static string Advanced_Ack {
            get {
                return ResourceManager.GetString("Advanced_Ack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Alarm 的本地化字符串。
        /// </summary>
        public static string Advanced_Alarm {
            get {
                return ResourceManager.GetString("Advanced_Alarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmAckTime 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmAckTime {
            get {
                return ResourceManager.GetString("Advanced_AlarmAckTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmRecoverTime 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmRecoverTime {
            get {
                return ResourceManager.GetString("Advanced_AlarmRecoverTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmRecoverType 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmRecoverType {
            get {
                return ResourceManager.GetString("Advanced_AlarmRecoverType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmSource 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmSource {
            get {
                return ResourceManager.GetString("Advanced_AlarmSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmText 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmText {
            get {
                return ResourceManager.GetString("Advanced_AlarmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmTriggerTime 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmTriggerTime {
            get {
                return ResourceManager.GetString("Advanced_AlarmTriggerTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmType 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmType {
            get {
                return ResourceManager.GetString("Advanced_AlarmType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 AlarmValue 的本地化字符串。
        /// </summary>
        public static string Advanced_AlarmValue {
            get {
                return ResourceManager.GetString("Advanced_AlarmValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ChangeRate 的本地化字符串。
        /// </summary>
        public static string Advanced_ChangeRate {
            get {
                return ResourceManager.GetString("Advanced_ChangeRate", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Common 的本地化字符串。
        /// </summary>
        public static string Advanced_Common {
            get {
                return ResourceManager.GetString("Advanced_Common", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Data is Large 的本地化字符串。
        /// </summary>
        public static string Advanced_DataIsLarge {
            get {
                return ResourceManager.GetString("Advanced_DataIsLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 DoubleHigh 的本地化字符串。
        /// </summary>
        public static string Advanced_DoubleHigh {
            get {
                return ResourceManager.GetString("Advanced_DoubleHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 DoubleLow 的本地化字符串。
        /// </summary>
        public static string Advanced_DoubleLow {
            get {
                return ResourceManager.GetString("Advanced_DoubleLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 High 的本地化字符串。
        /// </summary>
        public static string Advanced_High {
            get {
                return ResourceManager.GetString("Advanced_High", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Higher 的本地化字符串。
        /// </summary>
        public static string Advanced_Higher {
            get {
                return ResourceManager.GetString("Advanced_Higher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 LargeDeviation 的本地化字符串。
        /// </summary>
        public static string Advanced_LargeDeviation {
            get {
                return ResourceManager.GetString("Advanced_LargeDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Light 的本地化字符串。
        /// </summary>
        public static string Advanced_Light {
            get {
                return ResourceManager.GetString("Advanced_Light", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Lighter 的本地化字符串。
        /// </summary>
        public static string Advanced_Lighter {
            get {
                return ResourceManager.GetString("Advanced_Lighter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 LimitValue 的本地化字符串。
        /// </summary>
        public static string Advanced_LimitValue {
            get {
                return ResourceManager.GetString("Advanced_LimitValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Low 的本地化字符串。
        /// </summary>
        public static string Advanced_Low {
            get {
                return ResourceManager.GetString("Advanced_Low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 NewValue 的本地化字符串。
        /// </summary>
        public static string Advanced_NewValue {
            get {
                return ResourceManager.GetString("Advanced_NewValue", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 OFF 的本地化字符串。
        /// </summary>
        public static string Advanced_Off {
            get {
                return ResourceManager.GetString("Advanced_Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 OldValue 的本地化字符串。
        /// </summary>
        public static string Advanced_OldValue {
            get {
                return ResourceManager.GetString("Advanced_OldValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ON 的本地化字符串。
        /// </summary>
        public static string Advanced_On {
            get {
                return ResourceManager.GetString("Advanced_On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 OnOff 的本地化字符串。
        /// </summary>
        public static string Advanced_OnOff {
            get {
                return ResourceManager.GetString("Advanced_OnOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 OperaSource 的本地化字符串。
        /// </summary>
        public static string Advanced_OperaSource {
            get {
                return ResourceManager.GetString("Advanced_OperaSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Quary 的本地化字符串。
        /// </summary>
        public static string Advanced_Quary {
            get {
                return ResourceManager.GetString("Advanced_Quary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Recover 的本地化字符串。
        /// </summary>
        public static string Advanced_Recover {
            get {
                return ResourceManager.GetString("Advanced_Recover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 RecoverValue 的本地化字符串。
        /// </summary>
        public static string Advanced_RecoverValue {
            get {
                return ResourceManager.GetString("Advanced_RecoverValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Serious 的本地化字符串。
        /// </summary>
        public static string Advanced_Serious {
            get {
                return ResourceManager.GetString("Advanced_Serious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 SmallDeviation 的本地化字符串。
        /// </summary>
        public static string Advanced_SmallDeviation {
            get {
                return ResourceManager.GetString("Advanced_SmallDeviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 TriggerTime 的本地化字符串。
        /// </summary>
        public static string Advanced_TriggerTime {
            get {
                return ResourceManager.GetString("Advanced_TriggerTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Variable 的本地化字符串。
        /// </summary>
        public static string Advanced_Variable {
            get {
                return ResourceManager.GetString("Advanced_Variable", resourceCulture);
            }
        }


        /// <summary>
        ///   查找类似 Bs_Dis_IsShowToolBar 的本地化字符串。
        /// </summary>
        public static string Bs_Dis_IsShowToolBar {
            get {
                return ResourceManager.GetString("Bs_Dis_IsShowToolBar", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Exporting!!! 的本地化字符串。
        /// </summary>
        public static string Exporting {
            get {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Time 的本地化字符串。
        /// </summary>
        public static string HistoryTime {
            get {
                return ResourceManager.GetString("HistoryTime", resourceCulture);
            }
        }

        public static string IOC_BB_SqlCancel {
            get {
                return ResourceManager.GetString("IOC_BB_SqlCancel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 System memory occupancy has exceeded 70%!!! 的本地化字符串。
        /// </summary>
        public static string RENNOTIX_BB_Tip_Exceed {
            get {
                return ResourceManager.GetString("RENNOTIX_BB_Tip_Exceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 out 的本地化字符串。
        /// </summary>
        public static string LogonOff {
            get {
                return ResourceManager.GetString("LogonOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 on 的本地化字符串。
        /// </summary>
        public static string LogonOn {
            get {
                return ResourceManager.GetString("LogonOn", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Common 的本地化字符串。
        /// </summary>
        public static string PropertyCa_Common {
            get {
                return ResourceManager.GetString("PropertyCa_Common", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 DataTemplate 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_DataTemplate {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_DataTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 DesignColumn 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_DesignColumn {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_DesignColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 FooterTemplate 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_FooterTemplate {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_FooterTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 HeaderTemplate 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_HeaderTemplate {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_HeaderTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Display the function menu? 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_IsStartFunctionBar {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_IsStartFunctionBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Display the navigation or not? 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_IsStartNavigation {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_IsStartNavigation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Start the main menu or not? 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_IsStartupMenu {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_IsStartupMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ToolBarVisibility 的本地化字符串。
        /// </summary>
        public static string PropertyCa_HMISsC_ToolBarVisibility {
            get {
                return ResourceManager.GetString("PropertyCa_HMISsC_ToolBarVisibility", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 GMP 的本地化字符串。
        /// </summary>
        public static string PropertyCa_Report_GMP {
            get {
                return ResourceManager.GetString("PropertyCa_Report_GMP", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Template 的本地化字符串。
        /// </summary>
        public static string PropertyCa_Report_Template {
            get {
                return ResourceManager.GetString("PropertyCa_Report_Template", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Name of table bound to report 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMIReport_DataTemplate {
            get {
                return ResourceManager.GetString("PropertyDes_HMIReport_DataTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Display the bottom area of the project 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMISsC_FooterTemplate {
            get {
                return ResourceManager.GetString("PropertyDes_HMISsC_FooterTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Display project header or not. 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMISsC_HeaderTemplate {
            get {
                return ResourceManager.GetString("PropertyDes_HMISsC_HeaderTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Display the function menu or not on the project 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMISsC_IsStartFunctionBar {
            get {
                return ResourceManager.GetString("PropertyDes_HMISsC_IsStartFunctionBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Display Navigation or not in project. 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMISsC_IsStartNavigation {
            get {
                return ResourceManager.GetString("PropertyDes_HMISsC_IsStartNavigation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Open main menu or not in project. 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMISsC_IsStartupMenu {
            get {
                return ResourceManager.GetString("PropertyDes_HMISsC_IsStartupMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Shows the main menu hide/invisibility state 的本地化字符串。
        /// </summary>
        public static string PropertyDes_HMISsC_ToolBarVisibility {
            get {
                return ResourceManager.GetString("PropertyDes_HMISsC_ToolBarVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Md5 of project file content 的本地化字符串。
        /// </summary>
        public static string PropertyDes_MD5 {
            get {
                return ResourceManager.GetString("PropertyDes_MD5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Icon in the toolbar 的本地化字符串。
        /// </summary>
        public static string PropertyDes_ToolBarIcoImage {
            get {
                return ResourceManager.GetString("PropertyDes_ToolBarIcoImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 File Md5 for project. 的本地化字符串。
        /// </summary>
        public static string PropertyDis_MD5 {
            get {
                return ResourceManager.GetString("PropertyDis_MD5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Toolbar icon(Options) 的本地化字符串。
        /// </summary>
        public static string PropertyDis_ToolBarIcoImage {
            get {
                return ResourceManager.GetString("PropertyDis_ToolBarIcoImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Interval time of query cannot be 0 的本地化字符串。
        /// </summary>
        public static string QueryIntervalTimeIsZero {
            get {
                return ResourceManager.GetString("QueryIntervalTimeIsZero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 startTime beyond the end time of query 的本地化字符串。
        /// </summary>
        public static string QueryStartTimeBeyondEndTime {
            get {
                return ResourceManager.GetString("QueryStartTimeBeyondEndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 startTime invalidate 的本地化字符串。
        /// </summary>
        public static string QueryStartTimeInvalidate {
            get {
                return ResourceManager.GetString("QueryStartTimeInvalidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Excel中插人单元格内容 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_AddFormularByRowFormatter {
            get {
                return ResourceManager.GetString("Script_HMISsC_AddFormularByRowFormatter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Insert cell contents in excel. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_AddFormularByRowFormatter1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_AddFormularByRowFormatter1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 添加实时子报表 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_AddRealTimeSubReport {
            get {
                return ResourceManager.GetString("Script_HMISsC_AddRealTimeSubReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Add real-time sub-picture report their tasks. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_AddRealTimeSubReport1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_AddRealTimeSubReport1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 单元格绑定变量 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_CellBindingToVariable {
            get {
                return ResourceManager.GetString("Script_HMISsC_CellBindingToVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Bind the cell to the variable. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_CellBindingToVariable1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_CellBindingToVariable1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 See the name of the current Worksheet 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearCellContentForSheet {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearCellContentForSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 See the name of the current Worksheet. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearCellContentForSheet1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearCellContentForSheet1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 清空全表数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearContent {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Empty table data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearContent1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearContent1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 清除全表数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearData {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Clear all the table data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 清除全表数据除名称和列名 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearSheetData {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearSheetData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Clear out name and column name all table data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearSheetData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearSheetData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 清空子图形报表历史数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearSubReportHisData {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearSubReportHisData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Clear child pictorial report historical data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ClearSubReportHisData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ClearSubReportHisData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 根据起始时间生成日志或历史趋势表格 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ComplexReportQuery {
            get {
                return ResourceManager.GetString("Script_HMISsC_ComplexReportQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 The start time generation log or historical trends table. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ComplexReportQuery1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ComplexReportQuery1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 0221L中导出表格 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExcelExportData {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExcelExportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export tables in excel. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExcelExportData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExcelExportData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格数据和图片为PDF文件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataPdf {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataPdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export data and image for PDF files. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataPdf1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataPdf1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格数据到Excel文件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXls {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export data to Excel file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXls1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXls1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格数据到Excel文件浏览模式 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXlsByDialog {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXlsByDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Excel files browsing mode in export data tables. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXlsByDialog1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXlsByDialog1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格数据到Excel文件浏览模式根据文件名 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXlsByDialogWithFileName {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXlsByDialogWithFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Based on the file name browsing mode export data to Excel file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXlsByDialogWithFileName1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXlsByDialogWithFileName1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 导出表格数据到Excel文件浏览模式 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXlsBySaveAsDialog {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXlsBySaveAsDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Excel files browsing mode in export data tables. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportDataToXlsBySaveAsDialog1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportDataToXlsBySaveAsDialog1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 导出历史表格数据到Excel文件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportSubReport {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportSubReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export historical tables into Excel file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportSubReport1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportSubReport1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格到Excel文件后台 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportToXlsBackground {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportToXlsBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export the table to Excel file background. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportToXlsBackground1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportToXlsBackground1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格到Excel文件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportToXlsForDataTable {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportToXlsForDataTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export the tables to the Excel file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportToXlsForDataTable1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportToXlsForDataTable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出表格数据到Excel文件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportToXlsPagesDlg {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportToXlsPagesDlg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Export table data to Excel file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ExportToXlsPagesDlg1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ExportToXlsPagesDlg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 填充单元格数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_FillCellValue {
            get {
                return ResourceManager.GetString("Script_HMISsC_FillCellValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Filling cell data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_FillCellValue1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_FillCellValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 填充单元格行列的颜色 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_FillSelectedCellsRowColumnColor {
            get {
                return ResourceManager.GetString("Script_HMISsC_FillSelectedCellsRowColumnColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Fill the cell line color. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_FillSelectedCellsRowColumnColor1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_FillSelectedCellsRowColumnColor1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取单元格的内容 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetCellValue {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetCellValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Access to the cell contents. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetCellValue1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetCellValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取整列的内容 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetColumnValue {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetColumnValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Access to a column of the content. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetColumnValue1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetColumnValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取统计方式和数据列 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetDataColumnStaticsValue {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetDataColumnStaticsValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Statistical methods and access data columns. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetDataColumnStaticsValue1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetDataColumnStaticsValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取排出批量数据的列表 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetDataTableExcludeHistoryData {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetDataTableExcludeHistoryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Batch data is discharged from the list. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetDataTableExcludeHistoryData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetDataTableExcludeHistoryData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取当前Excel中的数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetDataTableFromExcel {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetDataTableFromExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Obtain data from current Excel. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetDataTableFromExcel1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetDataTableFromExcel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取时间关键词的值 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetKeyValue {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetKeyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Time of keyword value of. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetKeyValue1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetKeyValue1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取当前项目中的报表模板 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetProjectReportTemplates {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetProjectReportTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Current report templates. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetProjectReportTemplates1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetProjectReportTemplates1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 按选中的模式查询历史数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryDataByMode {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryDataByMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Selected mode historical data queries. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryDataByMode1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryDataByMode1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取数据库表中的数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryDataFromDs {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryDataFromDs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Obtain the data base table data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryDataFromDs1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryDataFromDs1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查询历史数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryHistoryData {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryHistoryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query the historical data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryHistoryData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryHistoryData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取拓扑日归档数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryHistoryGroupData {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryHistoryGroupData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Group topology daily archived data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetQueryHistoryGroupData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetQueryHistoryGroupData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取表格的数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetReportDataTable {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetReportDataTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Data the table. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetReportDataTable1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetReportDataTable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取选中单元格的范围 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetSelectedCellsRange {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetSelectedCellsRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Access to the selected cell range. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetSelectedCellsRange1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetSelectedCellsRange1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取sheet的数量 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetSheetNumber {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetSheetNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 To obtain the amount of sheet. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_GetSheetNumber1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_GetSheetNumber1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 隐藏历史报警的列 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_HiddenHistoryAlarmColumns {
            get {
                return ResourceManager.GetString("Script_HMISsC_HiddenHistoryAlarmColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Hide column of historical alarm. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_HiddenHistoryAlarmColumns1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_HiddenHistoryAlarmColumns1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 隐藏报表的列 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_HiddenReportColumns {
            get {
                return ResourceManager.GetString("Script_HMISsC_HiddenReportColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Hide list of report. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_HiddenReportColumns1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_HiddenReportColumns1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入数据到控件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ImportDataToControl {
            get {
                return ResourceManager.GetString("Script_HMISsC_ImportDataToControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Import data into the control. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ImportDataToControl1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ImportDataToControl1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入数据到控件浏览模式 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ImportDataToControlByDialog {
            get {
                return ResourceManager.GetString("Script_HMISsC_ImportDataToControlByDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Import data into the browser control mode. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ImportDataToControlByDialog1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ImportDataToControlByDialog1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 打开excel数据模板 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_OpenDataTemplate {
            get {
                return ResourceManager.GetString("Script_HMISsC_OpenDataTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Open the excel data template. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_OpenDataTemplate1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_OpenDataTemplate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Open Excel Template 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_OpenDataTemplatetemplatePath {
            get {
                return ResourceManager.GetString("Script_HMISsC_OpenDataTemplatetemplatePath", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Open sql language query tool 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_OpenSqlConfig {
            get {
                return ResourceManager.GetString("Script_HMISsC_OpenSqlConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Open the SQL language data query tool. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_OpenSqlConfig1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_OpenSqlConfig1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 打印表格当前内容 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_Print {
            get {
                return ResourceManager.GetString("Script_HMISsC_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Print the table content. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_PrintDataTable {
            get {
                return ResourceManager.GetString("Script_HMISsC_PrintDataTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印表格数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_PrintDataTable1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_PrintDataTable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Excel packages that contain the file by X、Y and to zoom to print the data of the table. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_PrintExcelFile {
            get {
                return ResourceManager.GetString("Script_HMISsC_PrintExcelFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Print excel file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_PrintExcelFile1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_PrintExcelFile1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印模板 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_PrintTemplate {
            get {
                return ResourceManager.GetString("Script_HMISsC_PrintTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Current project folder 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ProjectDirectory {
            get {
                return ResourceManager.GetString("Script_HMISsC_ProjectDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Current project folder. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ProjectDirectory1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ProjectDirectory1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 获取报警数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryAlarmData {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryAlarmData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 All the alarm data that has been archived, according to the start time to get alarm information from the database. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryAlarmData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryAlarmData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query the alarm information. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryAlarmData2 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryAlarmData2", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 获取表格数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryData {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Access to table data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 从可编程表定义中获取数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryDataFromExtern {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryDataFromExtern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Obtain data from programmable table definitions. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryDataFromExtern1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryDataFromExtern1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 根据时间查询历史数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryData {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 According to start time and trends tasks to inquire the historical data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Historical data query variable assigned 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryData2 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryData2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Historical data query variable into the table 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryData3 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryData3", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查询历史数据直接赋值 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataByCommon {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataByCommon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 According to start time query historical data and complete historical trend assigned. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataByCommon1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataByCommon1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 According to start time query historical data and complete historical trend assigned. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataByCommon2 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataByCommon2", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查询历史数据在历史趋势表赋值 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataForSheet {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataForSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Historical data query in the historical trends table assignment. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataForSheet1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataForSheet1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 通过起始时间和趋势任务查询历史数据在历史趋势表赋值 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataOverlay {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataOverlay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query historical data by start time and trends task in historical trends form assignment. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataOverlay1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataOverlay1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query historical data of time interval and tasks within the trend history trend table assigned 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataTimeDifferent {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataTimeDifferent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query historical data of a time interval and trends task within the trend history trend table assigned. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryHistoryDataTimeDifferent1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryHistoryDataTimeDifferent1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查询数据到具体的SHEET 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QuerySheetHistoryData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QuerySheetHistoryData1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查询子图形报表历史数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QuerySubReportHisData {
            get {
                return ResourceManager.GetString("Script_HMISsC_QuerySubReportHisData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query sub graphic report historical data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QuerySubReportHisData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QuerySubReportHisData1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 系统事件查询 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QuerySystemEventData {
            get {
                return ResourceManager.GetString("Script_HMISsC_QuerySystemEventData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 View the specified period of system event data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QuerySystemEventData1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QuerySystemEventData1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query system events. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QuerySystemEventData2 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QuerySystemEventData2", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查询变量操作记录 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryVariableOperations {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryVariableOperations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Viewing variable operation record. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryVariableOperations1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryVariableOperations1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query variable operation record. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_QueryVariableOperations2 {
            get {
                return ResourceManager.GetString("Script_HMISsC_QueryVariableOperations2", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 变量绑定单元格 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_RegisterVariableToCell {
            get {
                return ResourceManager.GetString("Script_HMISsC_RegisterVariableToCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Variables Binding cell. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_RegisterVariableToCell1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_RegisterVariableToCell1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 移除实时子报表 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_RemoveRealTimeSubReport {
            get {
                return ResourceManager.GetString("Script_HMISsC_RemoveRealTimeSubReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Remove the real-time sub-picture report their tasks. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_RemoveRealTimeSubReport1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_RemoveRealTimeSubReport1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 变量关联绑定控件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ReplaceCellVariableToControl {
            get {
                return ResourceManager.GetString("Script_HMISsC_ReplaceCellVariableToControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Control binding variables associated. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ReplaceCellVariableToControl1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ReplaceCellVariableToControl1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 保存图形报表并且打开新的报表 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SaveReportAndOpenToCurrentTemplate {
            get {
                return ResourceManager.GetString("Script_HMISsC_SaveReportAndOpenToCurrentTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Graphic report the preservation and new report. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SaveReportAndOpenToCurrentTemplate1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SaveReportAndOpenToCurrentTemplate1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 向下滚动 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollDown {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Scroll down. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollDown1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollDown1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 向左滚动 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollLeft {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Scroll left. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollLeft1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollLeft1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 向右滚动 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollRight {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Scroll right. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollRight1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollRight1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 向上滚动 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollUp {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Scroll up. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ScrollUp1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ScrollUp1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置活动列数 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetActiveGridColumnCount {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetActiveGridColumnCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set column activity. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetActiveGridColumnCount1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetActiveGridColumnCount1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置活动行数 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetActiveGridRowCount {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetActiveGridRowCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Settings number of rows. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetActiveGridRowCount1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetActiveGridRowCount1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 切换WorkSheet(输入Name) 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetActiveWorkSheet {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetActiveWorkSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Switching WorkSheet (entering the name). 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetActiveWorkSheet1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetActiveWorkSheet1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置单元格的背景颜色 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellBackgroundColor {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellBackgroundColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the cell background color. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellBackgroundColor1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellBackgroundColor1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置单元格的base64格式的图片（导出报表用） 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellBase64Images {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellBase64Images", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set cell picture base64 format (export report use). 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellBase64Images1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellBase64Images1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置单元格的前景色（字体颜色） 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellFontColor {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellFontColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set foreground color cell (font color). 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellFontColor1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellFontColor1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 按正则表达式指定单元格颜色 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellsColorByRegex {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellsColorByRegex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Based on regular expressions specified cell color. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCellsColorByRegex1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCellsColorByRegex1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置整列隐藏 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetColumnHidden {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetColumnHidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set up a hidden. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetColumnHidden1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetColumnHidden1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置列的别名 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetColumnNames {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetColumnNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the alias of the list. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetColumnNames1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetColumnNames1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置组合报表起始时间 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetComplexReportStartTime {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetComplexReportStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set start time. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetComplexReportStartTime1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetComplexReportStartTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置当前报表模板 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCurrentReportTemplate {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCurrentReportTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the current report template. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetCurrentReportTemplate1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetCurrentReportTemplate1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 以dataTable为数据源赋值表格 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetDataSourceFromDataTable {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetDataSourceFromDataTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set form. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetDataSourceFromDataTable1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetDataSourceFromDataTable1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置日期格式 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetDateFormat {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetDateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the date format. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetDateFormat1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetDateFormat1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置结束时间 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetEndTime {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetEndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the end time. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetEndTime1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetEndTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置组合报表时间间隔 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetInternelTime {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetInternelTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the time interval. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetInternelTime1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetInternelTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为天 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalDay {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalDay", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为小时 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalHour {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalHour", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为毫秒 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalMillisecond {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalMillisecond", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为分钟 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalMinute {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalMinute", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为月 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalMonth {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalMonth", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为季 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalQuarter {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalQuarter", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为秒 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalSecond {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalSecond", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔的单位 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalUnit {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置报表查询时间间隔，时间单位为年 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetIntervalYear {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetIntervalYear", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置pdf文件属性 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetPdfSetting {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetPdfSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the properties of the PDF file. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetPdfSetting1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetPdfSetting1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置查询数据的其实位置 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetQueryDataStartPosition {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetQueryDataStartPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetQueryDataStartPosition1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetQueryDataStartPosition1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置实时数据是否覆盖旧数据 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRealTimeClearOld {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRealTimeClearOld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Whether the real-time data in the cover old data. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRealTimeClearOld1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRealTimeClearOld1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置实时数据的时间间隔(秒） 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRealTimeSeconds {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRealTimeSeconds", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 实时报表设置时间间隔 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRealTimeVariableChange {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRealTimeVariableChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Real-time report to set the time interval. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRealTimeVariableChange1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRealTimeVariableChange1", resourceCulture);
            }
        }
 
        /// <summary>
        ///   查找类似 设置整行隐藏 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRowHidden {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRowHidden", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Set hidden. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetRowHidden1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetRowHidden1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 查询历史数据并且赋值 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetStartTime {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Query the historical data and then to the value of. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetStartTime1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetStartTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置子图形报表主图形变量 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetSubReportMainVariable {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetSubReportMainVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set sub-graph the main graphic variables. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetSubReportMainVariable1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetSubReportMainVariable1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置表格关键词列 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetTableKeys {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetTableKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set the table keyword column. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetTableKeys1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetTableKeys1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置历史数据采集源 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetVariablePath {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetVariablePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 To obtain historical data source. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetVarRecordRulerName {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetVarRecordRulerName", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 整行数据赋值到各个单元格 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetWholeRowValueToCells {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetWholeRowValueToCells", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Row is assigned to the individual cell value. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetWholeRowValueToCells1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetWholeRowValueToCells1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 设置组合报表总的时间间隔 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetWorkSheetTotalInternelTime {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetWorkSheetTotalInternelTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Set total combo report time interval. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_SetWorkSheetTotalInternelTime1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_SetWorkSheetTotalInternelTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 显示实时报表区域 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ShowDataTableForReport {
            get {
                return ResourceManager.GetString("Script_HMISsC_ShowDataTableForReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Displays the real-time area. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ShowDataTableForReport1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ShowDataTableForReport1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 显示实时报表区域 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_ShowDataTableForReport2 {
            get {
                return ResourceManager.GetString("Script_HMISsC_ShowDataTableForReport2", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 启动子报表的更新任务 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StartSubReportRT {
            get {
                return ResourceManager.GetString("Script_HMISsC_StartSubReportRT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Launch child list of related updates. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StartSubReportRT1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_StartSubReportRT1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 从历史数据到实时报表 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StartUpdateDataFromRT {
            get {
                return ResourceManager.GetString("Script_HMISsC_StartUpdateDataFromRT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Report from historical data to real-time. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StartUpdateDataFromRT1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_StartUpdateDataFromRT1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 停止实时报表变量值更新 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StopRealTimeVariableChange {
            get {
                return ResourceManager.GetString("Script_HMISsC_StopRealTimeVariableChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Stop real-time reporting of variable value updates. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StopRealTimeVariableChange1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_StopRealTimeVariableChange1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 停止变量的值变更触发 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StopRegisterVaraibleChange {
            get {
                return ResourceManager.GetString("Script_HMISsC_StopRegisterVaraibleChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Stop variable change value trigger. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StopRegisterVaraibleChange1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_StopRegisterVaraibleChange1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 停止子报表的更新任务 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StopSubReportRT {
            get {
                return ResourceManager.GetString("Script_HMISsC_StopSubReportRT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Stop the task update child list. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_StopSubReportRT1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_StopSubReportRT1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 触发文本更改 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_TriggerTextChange {
            get {
                return ResourceManager.GetString("Script_HMISsC_TriggerTextChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Trigger text change. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_TriggerTextChange1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_TriggerTextChange1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 按时间排序 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_TriggerTimeOrder {
            get {
                return ResourceManager.GetString("Script_HMISsC_TriggerTimeOrder", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 变量移除关联监控的控件 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_UnRegisterVariableToCell {
            get {
                return ResourceManager.GetString("Script_HMISsC_UnRegisterVariableToCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Structure removing associated monitoring device. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_UnRegisterVariableToCell1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_UnRegisterVariableToCell1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 显示报表列 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_VisiableReportColumns {
            get {
                return ResourceManager.GetString("Script_HMISsC_VisiableReportColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Tables show that list. 的本地化字符串。
        /// </summary>
        public static string Script_HMISsC_VisiableReportColumns1 {
            get {
                return ResourceManager.GetString("Script_HMISsC_VisiableReportColumns1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 报表打印 的本地化字符串。
        /// </summary>
        public static string ScriptDes_ReportCmd_CommonPrint {
            get {
                return ResourceManager.GetString("ScriptDes_ReportCmd_CommonPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 报表输出Excel文件 的本地化字符串。
        /// </summary>
        public static string ScriptDes_ReportCmd_ExcelExport {
            get {
                return ResourceManager.GetString("ScriptDes_ReportCmd_ExcelExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出历史表格数据到Excel文件 的本地化字符串。
        /// </summary>
        public static string ScriptDes_ReportCmd_ExportHistoryData {
            get {
                return ResourceManager.GetString("ScriptDes_ReportCmd_ExportHistoryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入Excel文件创建报表模版文件 的本地化字符串。
        /// </summary>
        public static string ScriptDes_ReportCmd_ImportExcel {
            get {
                return ResourceManager.GetString("ScriptDes_ReportCmd_ImportExcel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 First WorkSheet 的本地化字符串。
        /// </summary>
        public static string Sheet {
            get {
                return ResourceManager.GetString("Sheet", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Project Started 的本地化字符串。
        /// </summary>
        public static string StartProject {
            get {
                return ResourceManager.GetString("StartProject", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Project Stopped 的本地化字符串。
        /// </summary>
        public static string StopProject {
            get {
                return ResourceManager.GetString("StopProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 System 的本地化字符串。
        /// </summary>
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Failure 的本地化字符串。
        /// </summary>
        public static string SystemEventFailure {
            get {
                return ResourceManager.GetString("SystemEventFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Success 的本地化字符串。
        /// </summary>
        public static string SystemEventSuccess {
            get {
                return ResourceManager.GetString("SystemEventSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 System Event 的本地化字符串。
        /// </summary>
        public static string SystemEventType {
            get {
                return ResourceManager.GetString("SystemEventType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 successed 的本地化字符串。
        /// </summary>
        public static string SystemIsSuccessed {
            get {
                return ResourceManager.GetString("SystemIsSuccessed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Variable 的本地化字符串。
        /// </summary>
        public static string VariableDictionary {
            get {
                return ResourceManager.GetString("VariableDictionary", resourceCulture);
            }
        }
    }
}
