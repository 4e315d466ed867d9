namespace LantaDex.RTDB.Config.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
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
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LantaDex.RTDB.Config.src.Resources.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to A has exists.
        /// </summary>
        public static string AHasExists {
            get {
                return ResourceManager.GetString("AHasExists", resourceCulture);
            }
        }

        public static string ExtractSuccess {
            get {
                return ResourceManager.GetString("ExtractSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Actual value.
        /// </summary>
        public static string ActualValue {
            get {
                return ResourceManager.GetString("ActualValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add expression user script failed.
        /// </summary>
        public static string AddExpressionUserScriptFailed {
            get {
                return ResourceManager.GetString("AddExpressionUserScriptFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add timer user script failed.
        /// </summary>
        public static string AddTimerUserScriptFailed {
            get {
                return ResourceManager.GetString("AddTimerUserScriptFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add variable error.
        /// </summary>
        public static string AddVariableError {
            get {
                return ResourceManager.GetString("AddVariableError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Added rows has exceeded upper limit and can not add new vairable.
        /// </summary>
        public static string AddedRowsHasExceededUpperLimitAndCanNotAddNewVairable {
            get {
                return ResourceManager.GetString("AddedRowsHasExceededUpperLimitAndCanNotAddNewVairable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding alarms.
        /// </summary>
        public static string AddingAlarms {
            get {
                return ResourceManager.GetString("AddingAlarms", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding history variables.
        /// </summary>
        public static string AddingHistoryVariables {
            get {
                return ResourceManager.GetString("AddingHistoryVariables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding io.
        /// </summary>
        public static string AddingIO {
            get {
                return ResourceManager.GetString("AddingIO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding operation variables.
        /// </summary>
        public static string AddingOperationVariables {
            get {
                return ResourceManager.GetString("AddingOperationVariables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adding variables.
        /// </summary>
        public static string AddingVariables {
            get {
                return ResourceManager.GetString("AddingVariables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Admin.
        /// </summary>
        public static string Admin {
            get {
                return ResourceManager.GetString("Admin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm.
        /// </summary>
        public static string Alarm {
            get {
                return ResourceManager.GetString("Alarm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm dead band.
        /// </summary>
        public static string AlarmDeadBand {
            get {
                return ResourceManager.GetString("AlarmDeadBand", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm handle.
        /// </summary>
        public static string AlarmHandle {
            get {
                return ResourceManager.GetString("AlarmHandle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm text.
        /// </summary>
        public static string AlarmText {
            get {
                return ResourceManager.GetString("AlarmText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm variable1.
        /// </summary>
        public static string AlarmVariable1 {
            get {
                return ResourceManager.GetString("AlarmVariable1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm variable had been config.
        /// </summary>
        public static string AlarmVariableHadBeenConfig {
            get {
                return ResourceManager.GetString("AlarmVariableHadBeenConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm expression.
        /// </summary>
        public static string Alarm_Expression {
            get {
                return ResourceManager.GetString("Alarm_Expression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm expression content.
        /// </summary>
        public static string Alarm_ExpressionContent {
            get {
                return ResourceManager.GetString("Alarm_ExpressionContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All methods.
        /// </summary>
        public static string AllMethods {
            get {
                return ResourceManager.GetString("AllMethods", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All resources.
        /// </summary>
        public static string AllResources {
            get {
                return ResourceManager.GetString("AllResources", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All securityarea.
        /// </summary>
        public static string AllSecurityarea {
            get {
                return ResourceManager.GetString("AllSecurityarea", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Already exists.
        /// </summary>
        public static string AlreadyExists {
            get {
                return ResourceManager.GetString("AlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analog.
        /// </summary>
        public static string Analog {
            get {
                return ResourceManager.GetString("Analog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analog alarm.
        /// </summary>
        public static string AnalogAlarm {
            get {
                return ResourceManager.GetString("AnalogAlarm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content l1.
        /// </summary>
        public static string AuthorizedStaticsContent_L1 {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_L1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content l2.
        /// </summary>
        public static string AuthorizedStaticsContent_L2 {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_L2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content l3.
        /// </summary>
        public static string AuthorizedStaticsContent_L3 {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_L3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content opc ua server.
        /// </summary>
        public static string AuthorizedStaticsContent_OpcUaServer {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_OpcUaServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content opc ua server para disabled.
        /// </summary>
        public static string AuthorizedStaticsContent_OpcUaServer_Para_Disabled {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_OpcUaServer_Para_Disabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content opc ua server para enabled.
        /// </summary>
        public static string AuthorizedStaticsContent_OpcUaServer_Para_Enabled {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_OpcUaServer_Para_Enabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content web api.
        /// </summary>
        public static string AuthorizedStaticsContent_WebApi {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_WebApi", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content web api para disabled.
        /// </summary>
        public static string AuthorizedStaticsContent_WebApi_Para_Disabled {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_WebApi_Para_Disabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Authorized statics content web api para enabled.
        /// </summary>
        public static string AuthorizedStaticsContent_WebApi_Para_Enabled {
            get {
                return ResourceManager.GetString("AuthorizedStaticsContent_WebApi_Para_Enabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Average.
        /// </summary>
        public static string Average {
            get {
                return ResourceManager.GetString("Average", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Back up projecting.
        /// </summary>
        public static string BackUpProjecting {
            get {
                return ResourceManager.GetString("BackUpProjecting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup complete and ask if you want to openthe folder.
        /// </summary>
        public static string BackupCompleteAndAskIfYouWantToOpentheFolder {
            get {
                return ResourceManager.GetString("BackupCompleteAndAskIfYouWantToOpentheFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Beep.
        /// </summary>
        public static string Beep {
            get {
                return ResourceManager.GetString("Beep", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot open port.
        /// </summary>
        public static string CannotOpenPort {
            get {
                return ResourceManager.GetString("CannotOpenPort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change.
        /// </summary>
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change sampling.
        /// </summary>
        public static string ChangeSampling {
            get {
                return ResourceManager.GetString("ChangeSampling", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change to false.
        /// </summary>
        public static string ChangeToFalse {
            get {
                return ResourceManager.GetString("ChangeToFalse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change to true.
        /// </summary>
        public static string ChangeToTrue {
            get {
                return ResourceManager.GetString("ChangeToTrue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Changed.
        /// </summary>
        public static string Changed {
            get {
                return ResourceManager.GetString("Changed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose analog.
        /// </summary>
        public static string Choose_Analog {
            get {
                return ResourceManager.GetString("Choose_Analog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose digital.
        /// </summary>
        public static string Choose_Digital {
            get {
                return ResourceManager.GetString("Choose_Digital", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose text.
        /// </summary>
        public static string Choose_Text {
            get {
                return ResourceManager.GetString("Choose_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close1.
        /// </summary>
        public static string Close1 {
            get {
                return ResourceManager.GetString("Close1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connect device.
        /// </summary>
        public static string ConnectDevice {
            get {
                return ResourceManager.GetString("ConnectDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connecting.
        /// </summary>
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection test failed and failure reason is.
        /// </summary>
        public static string ConnectionTestFailedAndFailureReasonIs {
            get {
                return ResourceManager.GetString("ConnectionTestFailedAndFailureReasonIs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection test success.
        /// </summary>
        public static string ConnectionTestSuccess {
            get {
                return ResourceManager.GetString("ConnectionTestSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create alarm group.
        /// </summary>
        public static string CreateAlarmGroup {
            get {
                return ResourceManager.GetString("CreateAlarmGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create operation group.
        /// </summary>
        public static string CreateOperationGroup {
            get {
                return ResourceManager.GetString("CreateOperationGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current projectis running cannot modify.
        /// </summary>
        public static string CurrentProjectisRunningCannotModify {
            get {
                return ResourceManager.GetString("CurrentProjectisRunningCannotModify", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Customer expression content.
        /// </summary>
        public static string CustomerExpressionContent {
            get {
                return ResourceManager.GetString("CustomerExpressionContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Customer expression value.
        /// </summary>
        public static string CustomerExpressionValue {
            get {
                return ResourceManager.GetString("CustomerExpressionValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Customer expression value on off.
        /// </summary>
        public static string CustomerExpressionValueOnOff {
            get {
                return ResourceManager.GetString("CustomerExpressionValueOnOff", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data base name invalid.
        /// </summary>
        public static string DataBaseNameInvalid {
            get {
                return ResourceManager.GetString("DataBaseNameInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data type.
        /// </summary>
        public static string DataType {
            get {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database access.
        /// </summary>
        public static string DatabaseAccess {
            get {
                return ResourceManager.GetString("DatabaseAccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database file has been used.
        /// </summary>
        public static string DatabaseFileHasBeenUsed {
            get {
                return ResourceManager.GetString("DatabaseFileHasBeenUsed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date1.
        /// </summary>
        public static string Date1 {
            get {
                return ResourceManager.GetString("Date1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Day.
        /// </summary>
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dead band.
        /// </summary>
        public static string DeadBand {
            get {
                return ResourceManager.GetString("DeadBand", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delay.
        /// </summary>
        public static string Delay {
            get {
                return ResourceManager.GetString("Delay", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete timer details.
        /// </summary>
        public static string DeleteTimerDetails {
            get {
                return ResourceManager.GetString("DeleteTimerDetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delta.
        /// </summary>
        public static string Delta {
            get {
                return ResourceManager.GetString("Delta", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Detailsof file occupied.
        /// </summary>
        public static string DetailsofFileOccupied {
            get {
                return ResourceManager.GetString("DetailsofFileOccupied", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Determine back up.
        /// </summary>
        public static string DetermineBackUp {
            get {
                return ResourceManager.GetString("DetermineBackUp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Devation alarm dead band.
        /// </summary>
        public static string DevationAlarmDeadBand {
            get {
                return ResourceManager.GetString("DevationAlarmDeadBand", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital.
        /// </summary>
        public static string Digital {
            get {
                return ResourceManager.GetString("Digital", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital alarm.
        /// </summary>
        public static string DigitalAlarm {
            get {
                return ResourceManager.GetString("DigitalAlarm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Displacement.
        /// </summary>
        public static string Displacement {
            get {
                return ResourceManager.GetString("Displacement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E sign backup path tips.
        /// </summary>
        public static string ESignBackupPathTips {
            get {
                return ResourceManager.GetString("ESignBackupPathTips", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E sign database installation path tips.
        /// </summary>
        public static string ESignDatabaseInstallationPathTips {
            get {
                return ResourceManager.GetString("ESignDatabaseInstallationPathTips", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E sign specify path empty error.
        /// </summary>
        public static string ESignSpecifyPathEmptyError {
            get {
                return ResourceManager.GetString("ESignSpecifyPathEmptyError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit element.
        /// </summary>
        public static string EditElement {
            get {
                return ResourceManager.GetString("EditElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit variable.
        /// </summary>
        public static string EditVariable {
            get {
                return ResourceManager.GetString("EditVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Element.
        /// </summary>
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Email test.
        /// </summary>
        public static string EmailTest {
            get {
                return ResourceManager.GetString("EmailTest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End time1.
        /// </summary>
        public static string EndTime1 {
            get {
                return ResourceManager.GetString("EndTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every monthly.
        /// </summary>
        public static string EveryMonthly {
            get {
                return ResourceManager.GetString("EveryMonthly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every monthly1.
        /// </summary>
        public static string EveryMonthly1 {
            get {
                return ResourceManager.GetString("EveryMonthly1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every weekly.
        /// </summary>
        public static string EveryWeekly {
            get {
                return ResourceManager.GetString("EveryWeekly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Every weekly1.
        /// </summary>
        public static string EveryWeekly1 {
            get {
                return ResourceManager.GetString("EveryWeekly1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Excel cannot support too much please select better.
        /// </summary>
        public static string ExcelCannotSupportTooMuchPleaseSelectBetter {
            get {
                return ResourceManager.GetString("ExcelCannotSupportTooMuchPleaseSelectBetter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Excel files (*.xls;*.xlsx)|*.xls;*.xlsx.
        /// </summary>
        public static string ExcelInfo {
            get {
                return ResourceManager.GetString("ExcelInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Excel not the same as recipe content.
        /// </summary>
        public static string ExcelNotTheSameAsRecipeContent {
            get {
                return ResourceManager.GetString("ExcelNotTheSameAsRecipeContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Existed.
        /// </summary>
        public static string Existed {
            get {
                return ResourceManager.GetString("Existed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export alarm variable.
        /// </summary>
        public static string ExportAlarmVariable {
            get {
                return ResourceManager.GetString("ExportAlarmVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export history variable.
        /// </summary>
        public static string ExportHistoryVariable {
            get {
                return ResourceManager.GetString("ExportHistoryVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export operation variable.
        /// </summary>
        public static string ExportOperationVariable {
            get {
                return ResourceManager.GetString("ExportOperationVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export recipe.
        /// </summary>
        public static string ExportRecipe {
            get {
                return ResourceManager.GetString("ExportRecipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export variable.
        /// </summary>
        public static string ExportVariable {
            get {
                return ResourceManager.GetString("ExportVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export count exceed.
        /// </summary>
        public static string Export_Count_Exceed {
            get {
                return ResourceManager.GetString("Export_Count_Exceed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expression1.
        /// </summary>
        public static string Expression1 {
            get {
                return ResourceManager.GetString("Expression1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expression script.
        /// </summary>
        public static string ExpressionScript {
            get {
                return ResourceManager.GetString("ExpressionScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expression script1.
        /// </summary>
        public static string ExpressionScript1 {
            get {
                return ResourceManager.GetString("ExpressionScript1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File had been exist shall we cover it.
        /// </summary>
        public static string FileHadBeenExistShallWeCoverIt {
            get {
                return ResourceManager.GetString("FileHadBeenExistShallWeCoverIt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File name1.
        /// </summary>
        public static string FileName1 {
            get {
                return ResourceManager.GetString("FileName1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File occupied cannot export.
        /// </summary>
        public static string FileOccupiedCannotExport {
            get {
                return ResourceManager.GetString("FileOccupiedCannotExport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File occupied cannot import.
        /// </summary>
        public static string FileOccupiedCannotImport {
            get {
                return ResourceManager.GetString("FileOccupiedCannotImport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to First config variable.
        /// </summary>
        public static string FirstConfigVariable {
            get {
                return ResourceManager.GetString("FirstConfigVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From off to on.
        /// </summary>
        public static string FromOFFToOn {
            get {
                return ResourceManager.GetString("FromOFFToOn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From on to off.
        /// </summary>
        public static string FromONToOFF {
            get {
                return ResourceManager.GetString("FromONToOFF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Function willbe remove please confirm.
        /// </summary>
        public static string FunctionWillbeRemovePleaseConfirm {
            get {
                return ResourceManager.GetString("FunctionWillbeRemovePleaseConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General store.
        /// </summary>
        public static string GeneralStore {
            get {
                return ResourceManager.GetString("GeneralStore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Globle script.
        /// </summary>
        public static string GlobleScript {
            get {
                return ResourceManager.GetString("GlobleScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Globle script referenced browser.
        /// </summary>
        public static string GlobleScriptReferencedBrowser {
            get {
                return ResourceManager.GetString("GlobleScriptReferencedBrowser", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group path.
        /// </summary>
        public static string GroupPath {
            get {
                return ResourceManager.GetString("GroupPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hda files.
        /// </summary>
        public static string HDAFiles {
            get {
                return ResourceManager.GetString("HDAFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Heavy.
        /// </summary>
        public static string Heavy {
            get {
                return ResourceManager.GetString("Heavy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string High {
            get {
                return ResourceManager.GetString("High", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High content.
        /// </summary>
        public static string HighContent {
            get {
                return ResourceManager.GetString("HighContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High high.
        /// </summary>
        public static string HighHigh {
            get {
                return ResourceManager.GetString("HighHigh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High high content.
        /// </summary>
        public static string HighHighContent {
            get {
                return ResourceManager.GetString("HighHighContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History record.
        /// </summary>
        public static string HistoryRecord {
            get {
                return ResourceManager.GetString("HistoryRecord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History variable.
        /// </summary>
        public static string HistoryVariable {
            get {
                return ResourceManager.GetString("HistoryVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History variable compatible.
        /// </summary>
        public static string HistoryVariableCompatible {
            get {
                return ResourceManager.GetString("HistoryVariableCompatible", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History variable root.
        /// </summary>
        public static string HistoryVariableRoot {
            get {
                return ResourceManager.GetString("HistoryVariableRoot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hour.
        /// </summary>
        public static string Hour {
            get {
                return ResourceManager.GetString("Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image fileter.
        /// </summary>
        public static string ImageFileter {
            get {
                return ResourceManager.GetString("ImageFileter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import alarm variable.
        /// </summary>
        public static string ImportAlarmVariable {
            get {
                return ResourceManager.GetString("ImportAlarmVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import error info.
        /// </summary>
        public static string ImportErrorInfo {
            get {
                return ResourceManager.GetString("ImportErrorInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import fail files.
        /// </summary>
        public static string ImportFailFiles {
            get {
                return ResourceManager.GetString("ImportFailFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import failure.
        /// </summary>
        public static string ImportFailure {
            get {
                return ResourceManager.GetString("ImportFailure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import history variable.
        /// </summary>
        public static string ImportHistoryVariable {
            get {
                return ResourceManager.GetString("ImportHistoryVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import operation variable.
        /// </summary>
        public static string ImportOperationVariable {
            get {
                return ResourceManager.GetString("ImportOperationVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import recipe.
        /// </summary>
        public static string ImportRecipe {
            get {
                return ResourceManager.GetString("ImportRecipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import success.
        /// </summary>
        public static string ImportSuccess {
            get {
                return ResourceManager.GetString("ImportSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import tips.
        /// </summary>
        public static string ImportTips {
            get {
                return ResourceManager.GetString("ImportTips", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import variable.
        /// </summary>
        public static string ImportVariable {
            get {
                return ResourceManager.GetString("ImportVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Init value.
        /// </summary>
        public static string InitValue {
            get {
                return ResourceManager.GetString("InitValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Input password err cnt lbl error.
        /// </summary>
        public static string InputPasswordErrCnt_lblError {
            get {
                return ResourceManager.GetString("InputPasswordErrCnt_lblError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Input password err cnt lbl error1.
        /// </summary>
        public static string InputPasswordErrCnt_lblError1 {
            get {
                return ResourceManager.GetString("InputPasswordErrCnt_lblError1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Internal3.
        /// </summary>
        public static string Internal3 {
            get {
                return ResourceManager.GetString("Internal3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Interval time.
        /// </summary>
        public static string IntervalTime {
            get {
                return ResourceManager.GetString("IntervalTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid group name.
        /// </summary>
        public static string InvalidGroupName {
            get {
                return ResourceManager.GetString("InvalidGroupName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid name.
        /// </summary>
        public static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid variable type.
        /// </summary>
        public static string InvalidVariableType {
            get {
                return ResourceManager.GetString("InvalidVariableType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Io and variable dictionary statics content l1.
        /// </summary>
        public static string IoAndVariableDictionaryStaticsContent_L1 {
            get {
                return ResourceManager.GetString("IoAndVariableDictionaryStaticsContent_L1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Io and variable dictionary statics content l2.
        /// </summary>
        public static string IoAndVariableDictionaryStaticsContent_L2 {
            get {
                return ResourceManager.GetString("IoAndVariableDictionaryStaticsContent_L2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Io and variable dictionary statics content l3.
        /// </summary>
        public static string IoAndVariableDictionaryStaticsContent_L3 {
            get {
                return ResourceManager.GetString("IoAndVariableDictionaryStaticsContent_L3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Io and variable dictionary statics content l4.
        /// </summary>
        public static string IoAndVariableDictionaryStaticsContent_L4 {
            get {
                return ResourceManager.GetString("IoAndVariableDictionaryStaticsContent_L4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is enable.
        /// </summary>
        public static string IsEnable {
            get {
                return ResourceManager.GetString("IsEnable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is rename struct variable name.
        /// </summary>
        public static string IsRenameStructVariableName {
            get {
                return ResourceManager.GetString("IsRenameStructVariableName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Is rename variable group name.
        /// </summary>
        public static string IsRenameVariableGroupName {
            get {
                return ResourceManager.GetString("IsRenameVariableGroupName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Keep last value.
        /// </summary>
        public static string KeepLastValue {
            get {
                return ResourceManager.GetString("KeepLastValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Keep the false.
        /// </summary>
        public static string KeepTheFalse {
            get {
                return ResourceManager.GetString("KeepTheFalse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Keep the true.
        /// </summary>
        public static string KeepTheTrue {
            get {
                return ResourceManager.GetString("KeepTheTrue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Large deviation.
        /// </summary>
        public static string LargeDeviation {
            get {
                return ResourceManager.GetString("LargeDeviation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Light.
        /// </summary>
        public static string Light {
            get {
                return ResourceManager.GetString("Light", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low content.
        /// </summary>
        public static string LowContent {
            get {
                return ResourceManager.GetString("LowContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low low.
        /// </summary>
        public static string LowLow {
            get {
                return ResourceManager.GetString("LowLow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low low content.
        /// </summary>
        public static string LowLowContent {
            get {
                return ResourceManager.GetString("LowLowContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lower deviation content.
        /// </summary>
        public static string LowerDeviationContent {
            get {
                return ResourceManager.GetString("LowerDeviationContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error client name duplicate.
        /// </summary>
        public static string MQTT_Error_ClientNameDuplicate {
            get {
                return ResourceManager.GetString("MQTT_Error_ClientNameDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error client not found.
        /// </summary>
        public static string MQTT_Error_ClientNotFound {
            get {
                return ResourceManager.GetString("MQTT_Error_ClientNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error tag duplicate.
        /// </summary>
        public static string MQTT_Error_TagDuplicate {
            get {
                return ResourceManager.GetString("MQTT_Error_TagDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error tag var duplicate.
        /// </summary>
        public static string MQTT_Error_TagVarDuplicate {
            get {
                return ResourceManager.GetString("MQTT_Error_TagVarDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error tag var not found.
        /// </summary>
        public static string MQTT_Error_TagVarNotFound {
            get {
                return ResourceManager.GetString("MQTT_Error_TagVarNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error tag var un set.
        /// </summary>
        public static string MQTT_Error_TagVarUnSet {
            get {
                return ResourceManager.GetString("MQTT_Error_TagVarUnSet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mqtt error topic empty.
        /// </summary>
        public static string MQTT_Error_TopicEmpty {
            get {
                return ResourceManager.GetString("MQTT_Error_TopicEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max countof rules1.
        /// </summary>
        public static string MaxCountofRules1 {
            get {
                return ResourceManager.GetString("MaxCountofRules1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max value.
        /// </summary>
        public static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Message box title.
        /// </summary>
        public static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Min value.
        /// </summary>
        public static string MinValue {
            get {
                return ResourceManager.GetString("MinValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minute.
        /// </summary>
        public static string Minute {
            get {
                return ResourceManager.GetString("Minute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify backup path info.
        /// </summary>
        public static string ModifyBackupPathInfo {
            get {
                return ResourceManager.GetString("ModifyBackupPathInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modify time1.
        /// </summary>
        public static string ModifyTime1 {
            get {
                return ResourceManager.GetString("ModifyTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module willbe remove palease confirm.
        /// </summary>
        public static string ModuleWillbeRemovePaleaseConfirm {
            get {
                return ResourceManager.GetString("ModuleWillbeRemovePaleaseConfirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monthly.
        /// </summary>
        public static string Monthly {
            get {
                return ResourceManager.GetString("Monthly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multi language.
        /// </summary>
        public static string MultiLanguage {
            get {
                return ResourceManager.GetString("MultiLanguage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multi language referenced browser.
        /// </summary>
        public static string MultiLanguageReferencedBrowser {
            get {
                return ResourceManager.GetString("MultiLanguageReferencedBrowser", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name invalid please rename.
        /// </summary>
        public static string NameInvalidPleaseRename {
            get {
                return ResourceManager.GetString("NameInvalidPleaseRename", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name invalid rename it.
        /// </summary>
        public static string NameInvalidRenameIt {
            get {
                return ResourceManager.GetString("NameInvalidRenameIt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No path seleced.
        /// </summary>
        public static string NoPathSeleced {
            get {
                return ResourceManager.GetString("NoPathSeleced", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No record.
        /// </summary>
        public static string NoRecord {
            get {
                return ResourceManager.GetString("NoRecord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No used merhods.
        /// </summary>
        public static string NoUsedMerhods {
            get {
                return ResourceManager.GetString("NoUsedMerhods", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No used resources.
        /// </summary>
        public static string NoUsedResources {
            get {
                return ResourceManager.GetString("NoUsedResources", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No import variable.
        /// </summary>
        public static string No_ImportVariable {
            get {
                return ResourceManager.GetString("No_ImportVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not back up sdf file.
        /// </summary>
        public static string NotBackUpSdfFile {
            get {
                return ResourceManager.GetString("NotBackUpSdfFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not existed.
        /// </summary>
        public static string NotExisted {
            get {
                return ResourceManager.GetString("NotExisted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Numberofparameterschanged.
        /// </summary>
        public static string Numberofparameterschanged {
            get {
                return ResourceManager.GetString("Numberofparameterschanged", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        public static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        public static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Off alarm content.
        /// </summary>
        public static string OffAlarmContent {
            get {
                return ResourceManager.GetString("OffAlarmContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Off to on alarm content.
        /// </summary>
        public static string OffToOnAlarmContent {
            get {
                return ResourceManager.GetString("OffToOnAlarmContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On alarm content.
        /// </summary>
        public static string OnAlarmContent {
            get {
                return ResourceManager.GetString("OnAlarmContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On to off alarm content.
        /// </summary>
        public static string OnToOffAlarmContent {
            get {
                return ResourceManager.GetString("OnToOffAlarmContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to One shot.
        /// </summary>
        public static string OneShot {
            get {
                return ResourceManager.GetString("OneShot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open1.
        /// </summary>
        public static string Open1 {
            get {
                return ResourceManager.GetString("Open1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operate error.
        /// </summary>
        public static string Operate_Error {
            get {
                return ResourceManager.GetString("Operate_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operating.
        /// </summary>
        public static string Operating {
            get {
                return ResourceManager.GetString("Operating", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation variable.
        /// </summary>
        public static string OperationVariable {
            get {
                return ResourceManager.GetString("OperationVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operator.
        /// </summary>
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password error.
        /// </summary>
        public static string PasswordError {
            get {
                return ResourceManager.GetString("PasswordError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password inconsistencies.
        /// </summary>
        public static string PasswordInconsistencies {
            get {
                return ResourceManager.GetString("PasswordInconsistencies", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password not use last three2.
        /// </summary>
        public static string PasswordNotUseLastThree2 {
            get {
                return ResourceManager.GetString("PasswordNotUseLastThree2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password number less than4 bits.
        /// </summary>
        public static string PasswordNumberLessThan4Bits {
            get {
                return ResourceManager.GetString("PasswordNumberLessThan4Bits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password valid days1.
        /// </summary>
        public static string PasswordValidDays1 {
            get {
                return ResourceManager.GetString("PasswordValidDays1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periodic.
        /// </summary>
        public static string Periodic {
            get {
                return ResourceManager.GetString("Periodic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periodicity.
        /// </summary>
        public static string Periodicity {
            get {
                return ResourceManager.GetString("Periodicity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play.
        /// </summary>
        public static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play sound.
        /// </summary>
        public static string PlaySound {
            get {
                return ResourceManager.GetString("PlaySound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Port opened cannot read return value.
        /// </summary>
        public static string PortOpenedCannotReadReturnValue {
            get {
                return ResourceManager.GetString("PortOpenedCannotReadReturnValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project files (*.project)|*.project.
        /// </summary>
        public static string ProjectFileFilter {
            get {
                return ResourceManager.GetString("ProjectFileFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project is null.
        /// </summary>
        public static string ProjectIsNull {
            get {
                return ResourceManager.GetString("ProjectIsNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project path.
        /// </summary>
        public static string ProjectPath {
            get {
                return ResourceManager.GetString("ProjectPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Query device manufacturer info.
        /// </summary>
        public static string QueryDeviceManufacturerInfo {
            get {
                return ResourceManager.GetString("QueryDeviceManufacturerInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Query device message center number.
        /// </summary>
        public static string QueryDeviceMessageCenterNumber {
            get {
                return ResourceManager.GetString("QueryDeviceMessageCenterNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Query device model.
        /// </summary>
        public static string QueryDeviceModel {
            get {
                return ResourceManager.GetString("QueryDeviceModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate.
        /// </summary>
        public static string Rate {
            get {
                return ResourceManager.GetString("Rate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate of change content.
        /// </summary>
        public static string RateOfChangeContent {
            get {
                return ResourceManager.GetString("RateOfChangeContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe.
        /// </summary>
        public static string Recipe {
            get {
                return ResourceManager.GetString("Recipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe element.
        /// </summary>
        public static string RecipeElement {
            get {
                return ResourceManager.GetString("RecipeElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe element error.
        /// </summary>
        public static string RecipeElementError {
            get {
                return ResourceManager.GetString("RecipeElementError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe exceed max data count.
        /// </summary>
        public static string RecipeExceedMaxDataCount {
            get {
                return ResourceManager.GetString("RecipeExceedMaxDataCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe has var.
        /// </summary>
        public static string RecipeHasVar {
            get {
                return ResourceManager.GetString("RecipeHasVar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe item.
        /// </summary>
        public static string RecipeItem {
            get {
                return ResourceManager.GetString("RecipeItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recipe type.
        /// </summary>
        public static string RecipeType {
            get {
                return ResourceManager.GetString("RecipeType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Record mode.
        /// </summary>
        public static string RecordMode {
            get {
                return ResourceManager.GetString("RecordMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recovery.
        /// </summary>
        public static string Recovery {
            get {
                return ResourceManager.GetString("Recovery", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recovery project failed and reason is.
        /// </summary>
        public static string RecoveryProjectFailedAndReasonIs {
            get {
                return ResourceManager.GetString("RecoveryProjectFailedAndReasonIs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recovery projecting.
        /// </summary>
        public static string RecoveryProjecting {
            get {
                return ResourceManager.GetString("RecoveryProjecting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove alarm variable.
        /// </summary>
        public static string RemoveAlarmVariable {
            get {
                return ResourceManager.GetString("RemoveAlarmVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove history variable.
        /// </summary>
        public static string RemoveHistoryVariable {
            get {
                return ResourceManager.GetString("RemoveHistoryVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove operation variable.
        /// </summary>
        public static string RemoveOperationVariable {
            get {
                return ResourceManager.GetString("RemoveOperationVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replace a into b.
        /// </summary>
        public static string ReplaceAIntoB {
            get {
                return ResourceManager.GetString("ReplaceAIntoB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replace variable.
        /// </summary>
        public static string ReplaceVariable {
            get {
                return ResourceManager.GetString("ReplaceVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resource name.
        /// </summary>
        public static string ResourceName {
            get {
                return ResourceManager.GetString("ResourceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Response.
        /// </summary>
        public static string Response {
            get {
                return ResourceManager.GetString("Response", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Row.
        /// </summary>
        public static string Row {
            get {
                return ResourceManager.GetString("Row", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rtsp video source name.
        /// </summary>
        public static string RtspVideoSourceName {
            get {
                return ResourceManager.GetString("RtspVideoSourceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rule.
        /// </summary>
        public static string Rule {
            get {
                return ResourceManager.GetString("Rule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sql identity verification.
        /// </summary>
        public static string SQLIdentityVerification {
            get {
                return ResourceManager.GetString("SQLIdentityVerification", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sql server compact files.
        /// </summary>
        public static string SQLServerCompactFiles {
            get {
                return ResourceManager.GetString("SQLServerCompactFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Same time base and time factor.
        /// </summary>
        public static string SameTimeBaseAndTimeFactor {
            get {
                return ResourceManager.GetString("SameTimeBaseAndTimeFactor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save alarm variable.
        /// </summary>
        public static string SaveAlarmVariable {
            get {
                return ResourceManager.GetString("SaveAlarmVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save history variable.
        /// </summary>
        public static string SaveHistoryVariable {
            get {
                return ResourceManager.GetString("SaveHistoryVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save operation variable.
        /// </summary>
        public static string SaveOperationVariable {
            get {
                return ResourceManager.GetString("SaveOperationVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving.
        /// </summary>
        public static string Saving {
            get {
                return ResourceManager.GetString("Saving", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script content.
        /// </summary>
        public static string ScriptContent {
            get {
                return ResourceManager.GetString("ScriptContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script module message global function script save failed.
        /// </summary>
        public static string ScriptModule_Message_GlobalFunctionScriptSaveFailed {
            get {
                return ResourceManager.GetString("ScriptModule_Message_GlobalFunctionScriptSaveFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Second1.
        /// </summary>
        public static string Second1 {
            get {
                return ResourceManager.GetString("Second1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Security area.
        /// </summary>
        public static string SecurityArea {
            get {
                return ResourceManager.GetString("SecurityArea", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Security area ref view.
        /// </summary>
        public static string SecurityAreaRefView {
            get {
                return ResourceManager.GetString("SecurityAreaRefView", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selec move up row.
        /// </summary>
        public static string SelecMoveUpRow {
            get {
                return ResourceManager.GetString("SelecMoveUpRow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select move down row.
        /// </summary>
        public static string SelectMoveDownRow {
            get {
                return ResourceManager.GetString("SelectMoveDownRow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send faild please check.
        /// </summary>
        public static string SendFaildPleaseCheck {
            get {
                return ResourceManager.GetString("SendFaildPleaseCheck", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send message null.
        /// </summary>
        public static string SendMessageNull {
            get {
                return ResourceManager.GetString("SendMessageNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send success.
        /// </summary>
        public static string SendSuccess {
            get {
                return ResourceManager.GetString("SendSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Senior modify.
        /// </summary>
        public static string SeniorModify {
            get {
                return ResourceManager.GetString("SeniorModify", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Serious.
        /// </summary>
        public static string Serious {
            get {
                return ResourceManager.GetString("Serious", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set default language failure.
        /// </summary>
        public static string SetDefaultLanguageFailure {
            get {
                return ResourceManager.GetString("SetDefaultLanguageFailure", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set default language failure1.
        /// </summary>
        public static string SetDefaultLanguageFailure1 {
            get {
                return ResourceManager.GetString("SetDefaultLanguageFailure1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting value.
        /// </summary>
        public static string SettingValue {
            get {
                return ResourceManager.GetString("SettingValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sign comment.
        /// </summary>
        public static string Sign_Comment {
            get {
                return ResourceManager.GetString("Sign_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sign comment text.
        /// </summary>
        public static string Sign_CommentText {
            get {
                return ResourceManager.GetString("Sign_CommentText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sign order.
        /// </summary>
        public static string Sign_Order {
            get {
                return ResourceManager.GetString("Sign_Order", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sign unique comment.
        /// </summary>
        public static string Sign_UniqueComment {
            get {
                return ResourceManager.GetString("Sign_UniqueComment", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Silence.
        /// </summary>
        public static string Silence {
            get {
                return ResourceManager.GetString("Silence", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slight.
        /// </summary>
        public static string Slight {
            get {
                return ResourceManager.GetString("Slight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Small deviation.
        /// </summary>
        public static string SmallDeviation {
            get {
                return ResourceManager.GetString("SmallDeviation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sound.
        /// </summary>
        public static string Sound {
            get {
                return ResourceManager.GetString("Sound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sound file.
        /// </summary>
        public static string SoundFile {
            get {
                return ResourceManager.GetString("SoundFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Standalone.
        /// </summary>
        public static string Standalone {
            get {
                return ResourceManager.GetString("Standalone", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start time1.
        /// </summary>
        public static string StartTime1 {
            get {
                return ResourceManager.GetString("StartTime1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string Statistics {
            get {
                return ResourceManager.GetString("Statistics", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Storage mode.
        /// </summary>
        public static string StorageMode {
            get {
                return ResourceManager.GetString("StorageMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Storage type.
        /// </summary>
        public static string StorageType {
            get {
                return ResourceManager.GetString("StorageType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String.
        /// </summary>
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Struct type name.
        /// </summary>
        public static string StructTypeName {
            get {
                return ResourceManager.GetString("StructTypeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subtract store.
        /// </summary>
        public static string SubtractStore {
            get {
                return ResourceManager.GetString("SubtractStore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sum.
        /// </summary>
        public static string Sum {
            get {
                return ResourceManager.GetString("Sum", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System admin.
        /// </summary>
        public static string SystemAdmin {
            get {
                return ResourceManager.GetString("SystemAdmin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System sound.
        /// </summary>
        public static string SystemSound {
            get {
                return ResourceManager.GetString("SystemSound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System start time.
        /// </summary>
        public static string SystemStartTime {
            get {
                return ResourceManager.GetString("SystemStartTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Target number null.
        /// </summary>
        public static string TargetNumberNull {
            get {
                return ResourceManager.GetString("TargetNumberNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test email pleae not reply.
        /// </summary>
        public static string TestEmailPleaeNotReply {
            get {
                return ResourceManager.GetString("TestEmailPleaeNotReply", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file is not exist whether remove directory.
        /// </summary>
        public static string TheFileIsNotExistWhetherRemoveDirectory {
            get {
                return ResourceManager.GetString("TheFileIsNotExistWhetherRemoveDirectory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The recovery project file not exist.
        /// </summary>
        public static string TheRecoveryProjectFileNotExist {
            get {
                return ResourceManager.GetString("TheRecoveryProjectFileNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The removed elements referenced cannot change.
        /// </summary>
        public static string TheRemovedElementsReferencedCannotChange {
            get {
                return ResourceManager.GetString("TheRemovedElementsReferencedCannotChange", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The removed elements referenced cannot remove.
        /// </summary>
        public static string TheRemovedElementsReferencedCannotRemove {
            get {
                return ResourceManager.GetString("TheRemovedElementsReferencedCannotRemove", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The removed variable is referenced cannot remove.
        /// </summary>
        public static string TheRemovedVariableIsReferencedCannotRemove {
            get {
                return ResourceManager.GetString("TheRemovedVariableIsReferencedCannotRemove", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time2.
        /// </summary>
        public static string Time2 {
            get {
                return ResourceManager.GetString("Time2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time base.
        /// </summary>
        public static string TimeBase {
            get {
                return ResourceManager.GetString("TimeBase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time factor.
        /// </summary>
        public static string TimeFactor {
            get {
                return ResourceManager.GetString("TimeFactor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time sampling.
        /// </summary>
        public static string TimeSampling {
            get {
                return ResourceManager.GetString("TimeSampling", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time script.
        /// </summary>
        public static string TimeScript {
            get {
                return ResourceManager.GetString("TimeScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timer enable info.
        /// </summary>
        public static string TimerEnableInfo {
            get {
                return ResourceManager.GetString("TimerEnableInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timer name rule details.
        /// </summary>
        public static string TimerNameRuleDetails {
            get {
                return ResourceManager.GetString("TimerNameRuleDetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timer script.
        /// </summary>
        public static string TimerScript {
            get {
                return ResourceManager.GetString("TimerScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tips.
        /// </summary>
        public static string Tips {
            get {
                return ResourceManager.GetString("Tips", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers every10 second.
        /// </summary>
        public static string TriggersEvery10Second {
            get {
                return ResourceManager.GetString("TriggersEvery10Second", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers every30 minute.
        /// </summary>
        public static string TriggersEvery30Minute {
            get {
                return ResourceManager.GetString("TriggersEvery30Minute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers every30 second.
        /// </summary>
        public static string TriggersEvery30Second {
            get {
                return ResourceManager.GetString("TriggersEvery30Second", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers every hour.
        /// </summary>
        public static string TriggersEveryHour {
            get {
                return ResourceManager.GetString("TriggersEveryHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers every minute.
        /// </summary>
        public static string TriggersEveryMinute {
            get {
                return ResourceManager.GetString("TriggersEveryMinute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triggers every second.
        /// </summary>
        public static string TriggersEverySecond {
            get {
                return ResourceManager.GetString("TriggersEverySecond", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Un used securityarea.
        /// </summary>
        public static string UnUsedSecurityarea {
            get {
                return ResourceManager.GetString("UnUsedSecurityarea", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unlimited.
        /// </summary>
        public static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upper deviation content.
        /// </summary>
        public static string UpperDeviationContent {
            get {
                return ResourceManager.GetString("UpperDeviationContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used methods.
        /// </summary>
        public static string UsedMethods {
            get {
                return ResourceManager.GetString("UsedMethods", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used resources.
        /// </summary>
        public static string UsedResources {
            get {
                return ResourceManager.GetString("UsedResources", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Used securityarea.
        /// </summary>
        public static string UsedSecurityarea {
            get {
                return ResourceManager.GetString("UsedSecurityarea", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User defined time accuracy details.
        /// </summary>
        public static string UserDefinedTimeAccuracyDetails {
            get {
                return ResourceManager.GetString("UserDefinedTimeAccuracyDetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User deletion reminder.
        /// </summary>
        public static string UserDeletionReminder {
            get {
                return ResourceManager.GetString("UserDeletionReminder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User lock dt lbl1.
        /// </summary>
        public static string UserLockDt_lbl1 {
            get {
                return ResourceManager.GetString("UserLockDt_lbl1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User name3.
        /// </summary>
        public static string UserName3 {
            get {
                return ResourceManager.GetString("UserName3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User script.
        /// </summary>
        public static string UserScript {
            get {
                return ResourceManager.GetString("UserScript", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User type name.
        /// </summary>
        public static string UserTypeName {
            get {
                return ResourceManager.GetString("UserTypeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid db name.
        /// </summary>
        public static string ValidDbName {
            get {
                return ResourceManager.GetString("ValidDbName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable.
        /// </summary>
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable and variable group duplicate.
        /// </summary>
        public static string VariableAndVariableGroupDuplicate {
            get {
                return ResourceManager.GetString("VariableAndVariableGroupDuplicate", resourceCulture);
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

        /// <summary>
        ///   Looks up a localized string similar to Variable group db name and variable record db name not same.
        /// </summary>
        public static string VariableGroupDbNameAndVariableRecordDbNameNotSame {
            get {
                return ResourceManager.GetString("VariableGroupDbNameAndVariableRecordDbNameNotSame", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable group record.
        /// </summary>
        public static string VariableGroupRecord {
            get {
                return ResourceManager.GetString("VariableGroupRecord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable had been config.
        /// </summary>
        public static string VariableHadBeenConfig {
            get {
                return ResourceManager.GetString("VariableHadBeenConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable is used.
        /// </summary>
        public static string VariableIsUsed {
            get {
                return ResourceManager.GetString("VariableIsUsed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable model changed.
        /// </summary>
        public static string VariableModelChanged {
            get {
                return ResourceManager.GetString("VariableModelChanged", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable name1.
        /// </summary>
        public static string VariableName1 {
            get {
                return ResourceManager.GetString("VariableName1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable no exist.
        /// </summary>
        public static string VariableNoExist {
            get {
                return ResourceManager.GetString("VariableNoExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable path.
        /// </summary>
        public static string VariablePath {
            get {
                return ResourceManager.GetString("VariablePath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable referenced browser.
        /// </summary>
        public static string VariableReferencedBrowser {
            get {
                return ResourceManager.GetString("VariableReferencedBrowser", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable replace.
        /// </summary>
        public static string VariableReplace {
            get {
                return ResourceManager.GetString("VariableReplace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable statics.
        /// </summary>
        public static string VariableStatics {
            get {
                return ResourceManager.GetString("VariableStatics", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable statics content l1.
        /// </summary>
        public static string VariableStaticsContent_L1 {
            get {
                return ResourceManager.GetString("VariableStaticsContent_L1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable statics content l2.
        /// </summary>
        public static string VariableStaticsContent_L2 {
            get {
                return ResourceManager.GetString("VariableStaticsContent_L2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable statics content l3.
        /// </summary>
        public static string VariableStaticsContent_L3 {
            get {
                return ResourceManager.GetString("VariableStaticsContent_L3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable type.
        /// </summary>
        public static string VariableType {
            get {
                return ResourceManager.GetString("VariableType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Week.
        /// </summary>
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Weekly.
        /// </summary>
        public static string Weekly {
            get {
                return ResourceManager.GetString("Weekly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window alarm handle window path is exists.
        /// </summary>
        public static string WindowAlarmHandle_WindowPathIsExists {
            get {
                return ResourceManager.GetString("WindowAlarmHandle_WindowPathIsExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Windows identity verification.
        /// </summary>
        public static string WindowsIdentityVerification {
            get {
                return ResourceManager.GetString("WindowsIdentityVerification", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Excel files (*.xlsx)|*.xlsx.
        /// </summary>
        public static string XlsxExcelInfo {
            get {
                return ResourceManager.GetString("XlsxExcelInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes import variable.
        /// </summary>
        public static string Yes_ImportVariable {
            get {
                return ResourceManager.GetString("Yes_ImportVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You should first edit expression.
        /// </summary>
        public static string YouShouldFirstEditExpression {
            get {
                return ResourceManager.GetString("YouShouldFirstEditExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You should first edit expression element name.
        /// </summary>
        public static string YouShouldFirstEditExpressionElementName {
            get {
                return ResourceManager.GetString("YouShouldFirstEditExpressionElementName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add element.
        /// </summary>
        public static string AddElement {
            get {
                return ResourceManager.GetString("AddElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add recipe.
        /// </summary>
        public static string AddRecipe {
            get {
                return ResourceManager.GetString("AddRecipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm groups.
        /// </summary>
        public static string AlarmGroups {
            get {
                return ResourceManager.GetString("AlarmGroups", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Alarm types.
        /// </summary>
        public static string AlarmTypes {
            get {
                return ResourceManager.GetString("AlarmTypes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Anonymous.
        /// </summary>
        public static string Anonymous {
            get {
                return ResourceManager.GetString("Anonymous", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Areas.
        /// </summary>
        public static string Areas {
            get {
                return ResourceManager.GetString("Areas", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Batch add.
        /// </summary>
        public static string BatchAdd {
            get {
                return ResourceManager.GetString("BatchAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Baud rate.
        /// </summary>
        public static string BaudRate {
            get {
                return ResourceManager.GetString("BaudRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Broker address.
        /// </summary>
        public static string BrokerAddress {
            get {
                return ResourceManager.GetString("BrokerAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Broker port.
        /// </summary>
        public static string BrokerPort {
            get {
                return ResourceManager.GetString("BrokerPort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Buffer length.
        /// </summary>
        public static string BufferLength {
            get {
                return ResourceManager.GetString("BufferLength", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CA file.
        /// </summary>
        public static string CaFile {
            get {
                return ResourceManager.GetString("CaFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check strength.
        /// </summary>
        public static string CheckStrength {
            get {
                return ResourceManager.GetString("CheckStrength", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clean session.
        /// </summary>
        public static string CleanSession {
            get {
                return ResourceManager.GetString("CleanSession", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clean up.
        /// </summary>
        public static string CleanUp {
            get {
                return ResourceManager.GetString("CleanUp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear unreferenced.
        /// </summary>
        public static string ClearUnreferenced {
            get {
                return ResourceManager.GetString("ClearUnreferenced", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client certificate.
        /// </summary>
        public static string ClientCertificate {
            get {
                return ResourceManager.GetString("ClientCertificate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client ID.
        /// </summary>
        public static string ClientId {
            get {
                return ResourceManager.GetString("ClientId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client key.
        /// </summary>
        public static string ClientKey {
            get {
                return ResourceManager.GetString("ClientKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client key password.
        /// </summary>
        public static string ClientKeyPassword {
            get {
                return ResourceManager.GetString("ClientKeyPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirm.
        /// </summary>
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connect timeout.
        /// </summary>
        public static string ConnectTimeout {
            get {
                return ResourceManager.GetString("ConnectTimeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection.
        /// </summary>
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy element.
        /// </summary>
        public static string CopyElement {
            get {
                return ResourceManager.GetString("CopyElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cut element.
        /// </summary>
        public static string CutElement {
            get {
                return ResourceManager.GetString("CutElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data bits.
        /// </summary>
        public static string DataBits {
            get {
                return ResourceManager.GetString("DataBits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data source.
        /// </summary>
        public static string DataSource {
            get {
                return ResourceManager.GetString("DataSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database.
        /// </summary>
        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Days of the month.
        /// </summary>
        public static string DaysOfTheMonth {
            get {
                return ResourceManager.GetString("DaysOfTheMonth", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Days of the week.
        /// </summary>
        public static string DaysOfTheWeek {
            get {
                return ResourceManager.GetString("DaysOfTheWeek", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Decrypt.
        /// </summary>
        public static string Decrypt {
            get {
                return ResourceManager.GetString("Decrypt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default language.
        /// </summary>
        public static string DefaultLanguage {
            get {
                return ResourceManager.GetString("DefaultLanguage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete element.
        /// </summary>
        public static string DeleteElement {
            get {
                return ResourceManager.GetString("DeleteElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete project.
        /// </summary>
        public static string DeleteProject {
            get {
                return ResourceManager.GetString("DeleteProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete recipe.
        /// </summary>
        public static string DeleteRecipe {
            get {
                return ResourceManager.GetString("DeleteRecipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete with its files.
        /// </summary>
        public static string DeleteWithFiles {
            get {
                return ResourceManager.GetString("DeleteWithFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Designer language.
        /// </summary>
        public static string DesignerLanguage {
            get {
                return ResourceManager.GetString("DesignerLanguage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Encrypt.
        /// </summary>
        public static string Encrypt {
            get {
                return ResourceManager.GetString("Encrypt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End time.
        /// </summary>
        public static string EndTime {
            get {
                return ResourceManager.GetString("EndTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Environment version.
        /// </summary>
        public static string EnvironmentVersion {
            get {
                return ResourceManager.GetString("EnvironmentVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event.
        /// </summary>
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expires.
        /// </summary>
        public static string Expires {
            get {
                return ResourceManager.GetString("Expires", resourceCulture);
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
        ///   Looks up a localized string similar to Extended domain.
        /// </summary>
        public static string ExtendedDomain {
            get {
                return ResourceManager.GetString("ExtendedDomain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        public static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A folder of that name is there already.
        /// </summary>
        public static string FolderExists {
            get {
                return ResourceManager.GetString("FolderExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The folder does not exist.
        /// </summary>
        public static string FolderNotExist {
            get {
                return ResourceManager.GetString("FolderNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        public static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Handshake.
        /// </summary>
        public static string Handshake {
            get {
                return ResourceManager.GetString("Handshake", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to History database.
        /// </summary>
        public static string HistoryDatabase {
            get {
                return ResourceManager.GetString("HistoryDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HTTPS.
        /// </summary>
        public static string Https {
            get {
                return ResourceManager.GetString("Https", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert.
        /// </summary>
        public static string Insert {
            get {
                return ResourceManager.GetString("Insert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert element.
        /// </summary>
        public static string InsertElement {
            get {
                return ResourceManager.GetString("InsertElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert recipe.
        /// </summary>
        public static string InsertRecipe {
            get {
                return ResourceManager.GetString("InsertRecipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
        public static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Interval (s).
        /// </summary>
        public static string IntervalSeconds {
            get {
                return ResourceManager.GetString("IntervalSeconds", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IP address.
        /// </summary>
        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Keep alive.
        /// </summary>
        public static string KeepAlive {
            get {
                return ResourceManager.GetString("KeepAlive", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Key.
        /// </summary>
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lock time (min).
        /// </summary>
        public static string LockTimeMinutes {
            get {
                return ResourceManager.GetString("LockTimeMinutes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modal.
        /// </summary>
        public static string Modal {
            get {
                return ResourceManager.GetString("Modal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        public static string Monday {
            get {
                return ResourceManager.GetString("Monday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move left.
        /// </summary>
        public static string MoveLeft {
            get {
                return ResourceManager.GetString("MoveLeft", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move right.
        /// </summary>
        public static string MoveRight {
            get {
                return ResourceManager.GetString("MoveRight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move to bottom.
        /// </summary>
        public static string MoveToBottom {
            get {
                return ResourceManager.GetString("MoveToBottom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move to top.
        /// </summary>
        public static string MoveToTop {
            get {
                return ResourceManager.GetString("MoveToTop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MQTT.
        /// </summary>
        public static string Mqtt {
            get {
                return ResourceManager.GetString("Mqtt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MQTT version.
        /// </summary>
        public static string MqttVersion {
            get {
                return ResourceManager.GetString("MqttVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New project.
        /// </summary>
        public static string NewProject {
            get {
                return ResourceManager.GetString("NewProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OPC UA.
        /// </summary>
        public static string OpcUa {
            get {
                return ResourceManager.GetString("OpcUa", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Page size.
        /// </summary>
        public static string PageSize {
            get {
                return ResourceManager.GetString("PageSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paging.
        /// </summary>
        public static string Paging {
            get {
                return ResourceManager.GetString("Paging", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parity.
        /// </summary>
        public static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password expiry.
        /// </summary>
        public static string PasswordExpiry {
            get {
                return ResourceManager.GetString("PasswordExpiry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password rule.
        /// </summary>
        public static string PasswordRule {
            get {
                return ResourceManager.GetString("PasswordRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The two passwords differ.
        /// </summary>
        public static string PasswordsDiffer {
            get {
                return ResourceManager.GetString("PasswordsDiffer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Passwords remembered.
        /// </summary>
        public static string PasswordsRemembered {
            get {
                return ResourceManager.GetString("PasswordsRemembered", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste element.
        /// </summary>
        public static string PasteElement {
            get {
                return ResourceManager.GetString("PasteElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Phone.
        /// </summary>
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Phone modem.
        /// </summary>
        public static string PhoneModem {
            get {
                return ResourceManager.GetString("PhoneModem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Priorities.
        /// </summary>
        public static string Priorities {
            get {
                return ResourceManager.GetString("Priorities", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project name is not valid.
        /// </summary>
        public static string ProjectNameNotValid {
            get {
                return ResourceManager.GetString("ProjectNameNotValid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Publish interval.
        /// </summary>
        public static string PublishInterval {
            get {
                return ResourceManager.GetString("PublishInterval", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Publish when the project exits.
        /// </summary>
        public static string PublishWhenProjectExits {
            get {
                return ResourceManager.GetString("PublishWhenProjectExits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to QoS.
        /// </summary>
        public static string QoS {
            get {
                return ResourceManager.GetString("QoS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove from the list.
        /// </summary>
        public static string RemoveFromList {
            get {
                return ResourceManager.GetString("RemoveFromList", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rename project.
        /// </summary>
        public static string RenameProject {
            get {
                return ResourceManager.GetString("RenameProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Replace.
        /// </summary>
        public static string Replace {
            get {
                return ResourceManager.GetString("Replace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retain.
        /// </summary>
        public static string Retain {
            get {
                return ResourceManager.GetString("Retain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runtime language.
        /// </summary>
        public static string RuntimeLanguage {
            get {
                return ResourceManager.GetString("RuntimeLanguage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        public static string Saturday {
            get {
                return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script.
        /// </summary>
        public static string Script {
            get {
                return ResourceManager.GetString("Script", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Security areas.
        /// </summary>
        public static string SecurityAreas {
            get {
                return ResourceManager.GetString("SecurityAreas", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Security policy.
        /// </summary>
        public static string SecurityPolicy {
            get {
                return ResourceManager.GetString("SecurityPolicy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select All.
        /// </summary>
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Senior add.
        /// </summary>
        public static string SeniorAdd {
            get {
                return ResourceManager.GetString("SeniorAdd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sound files.
        /// </summary>
        public static string SoundFiles {
            get {
                return ResourceManager.GetString("SoundFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SSL/TLS.
        /// </summary>
        public static string SslTls {
            get {
                return ResourceManager.GetString("SslTls", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start time.
        /// </summary>
        public static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start web server.
        /// </summary>
        public static string StartWebServer {
            get {
                return ResourceManager.GetString("StartWebServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to States.
        /// </summary>
        public static string States {
            get {
                return ResourceManager.GetString("States", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop bits.
        /// </summary>
        public static string StopBits {
            get {
                return ResourceManager.GetString("StopBits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Strength rules.
        /// </summary>
        public static string StrengthRules {
            get {
                return ResourceManager.GetString("StrengthRules", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        public static string Sunday {
            get {
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test connection.
        /// </summary>
        public static string TestConnection {
            get {
                return ResourceManager.GetString("TestConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        public static string Thursday {
            get {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timer.
        /// </summary>
        public static string Timer {
            get {
                return ResourceManager.GetString("Timer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Topic.
        /// </summary>
        public static string Topic {
            get {
                return ResourceManager.GetString("Topic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trigger Mode.
        /// </summary>
        public static string TriggerMode {
            get {
                return ResourceManager.GetString("TriggerMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        public static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User ID.
        /// </summary>
        public static string UserId {
            get {
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User name.
        /// </summary>
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wave (*.wav)|*.wav.
        /// </summary>
        public static string WaveFileFilter {
            get {
                return ResourceManager.GetString("WaveFileFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        public static string Wednesday {
            get {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Window.
        /// </summary>
        public static string Window {
            get {
                return ResourceManager.GetString("Window", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wrong passwords before lock.
        /// </summary>
        public static string WrongPasswordsBeforeLock {
            get {
                return ResourceManager.GetString("WrongPasswordsBeforeLock", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The name is the name of an alarm property; choose another.
        /// </summary>
        public static string NameIsAlarmProperty {
            get {
                return ResourceManager.GetString("NameIsAlarmProperty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The name is the name of an operation variable property; choose another.
        /// </summary>
        public static string NameIsOperationVariableProperty {
            get {
                return ResourceManager.GetString("NameIsOperationVariableProperty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable phone alarm.
        /// </summary>
        public static string EnablePhoneAlarm {
            get {
                return ResourceManager.GetString("EnablePhoneAlarm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable WeChat alarm.
        /// </summary>
        public static string EnableWeChatAlarm {
            get {
                return ResourceManager.GetString("EnableWeChatAlarm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable IFTTT alarm.
        /// </summary>
        public static string EnableIFTTTAlarm {
            get {
                return ResourceManager.GetString("EnableIFTTTAlarm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Advanced config.
        /// </summary>
        public static string AdvancedConfig {
            get {
                return ResourceManager.GetString("AdvancedConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send options.
        /// </summary>
        public static string SendOptions {
            get {
                return ResourceManager.GetString("SendOptions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send in groups.
        /// </summary>
        public static string SendInGroups {
            get {
                return ResourceManager.GetString("SendInGroups", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loop.
        /// </summary>
        public static string Loop {
            get {
                return ResourceManager.GetString("Loop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable OPC UA server.
        /// </summary>
        public static string EnableOpcUaServer {
            get {
                return ResourceManager.GetString("EnableOpcUaServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start index.
        /// </summary>
        public static string StartIndex {
            get {
                return ResourceManager.GetString("StartIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Same as the selected item.
        /// </summary>
        public static string SameAsSelectedItem {
            get {
                return ResourceManager.GetString("SameAsSelectedItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read and write.
        /// </summary>
        public static string ReadWrite {
            get {
                return ResourceManager.GetString("ReadWrite", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read only.
        /// </summary>
        public static string ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Write only.
        /// </summary>
        public static string WriteOnly {
            get {
                return ResourceManager.GetString("WriteOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Linear.
        /// </summary>
        public static string Linear {
            get {
                return ResourceManager.GetString("Linear", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Square.
        /// </summary>
        public static string Square {
            get {
                return ResourceManager.GetString("Square", resourceCulture);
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
        ///   Looks up a localized string similar to Table name.
        /// </summary>
        public static string TableName {
            get {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear expired data.
        /// </summary>
        public static string ClearExpiredData {
            get {
                return ResourceManager.GetString("ClearExpiredData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create table.
        /// </summary>
        public static string CreateTable {
            get {
                return ResourceManager.GetString("CreateTable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other settings.
        /// </summary>
        public static string OtherSettings {
            get {
                return ResourceManager.GetString("OtherSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto fit screen.
        /// </summary>
        public static string AutoFitScreen {
            get {
                return ResourceManager.GetString("AutoFitScreen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto run.
        /// </summary>
        public static string AutoRun {
            get {
                return ResourceManager.GetString("AutoRun", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximize window.
        /// </summary>
        public static string MaximizeWindow {
            get {
                return ResourceManager.GetString("MaximizeWindow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resize.
        /// </summary>
        public static string Resize {
            get {
                return ResourceManager.GetString("Resize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Main menu.
        /// </summary>
        public static string MainMenu {
            get {
                return ResourceManager.GetString("MainMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Full screen.
        /// </summary>
        public static string FullScreen {
            get {
                return ResourceManager.GetString("FullScreen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dialog mode.
        /// </summary>
        public static string DialogMode {
            get {
                return ResourceManager.GetString("DialogMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forbid all.
        /// </summary>
        public static string ForbidAll {
            get {
                return ResourceManager.GetString("ForbidAll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forbid exit.
        /// </summary>
        public static string ForbidExit {
            get {
                return ResourceManager.GetString("ForbidExit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forbid F11.
        /// </summary>
        public static string ForbidF11 {
            get {
                return ResourceManager.GetString("ForbidF11", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forbid start menu.
        /// </summary>
        public static string ForbidStartMenu {
            get {
                return ResourceManager.GetString("ForbidStartMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Forbid switching windows.
        /// </summary>
        public static string ForbidSwitchingWindows {
            get {
                return ResourceManager.GetString("ForbidSwitchingWindows", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runtime image setup.
        /// </summary>
        public static string RuntimeImageSetup {
            get {
                return ResourceManager.GetString("RuntimeImageSetup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading image.
        /// </summary>
        public static string LoadingImage {
            get {
                return ResourceManager.GetString("LoadingImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runtime image.
        /// </summary>
        public static string RuntimeImage {
            get {
                return ResourceManager.GetString("RuntimeImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Electronic signature.
        /// </summary>
        public static string ElectronicSignature {
            get {
                return ResourceManager.GetString("ElectronicSignature", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Script library.
        /// </summary>
        public static string ScriptLibrary {
            get {
                return ResourceManager.GetString("ScriptLibrary", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop file operations.
        /// </summary>
        public static string StopFileOperations {
            get {
                return ResourceManager.GetString("StopFileOperations", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable window permission protection.
        /// </summary>
        public static string EnableWindowPermissionProtection {
            get {
                return ResourceManager.GetString("EnableWindowPermissionProtection", resourceCulture);
            }
        }
    }
}
