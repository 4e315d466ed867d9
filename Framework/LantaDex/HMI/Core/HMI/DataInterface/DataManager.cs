namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The client library's applets, handed to the runtime when the project starts.
    /// </summary>
    public class DataManager
    {
        public IProjectApplet IProjectApplet { get; set; }

        public IVariableApplet IVariableApplet { get; set; }

        public IAlarmApplet IAlarmApplet { get; set; }

        public IDataBaseApplet IDataBaseApplet { get; set; }

        public IVarRecordApplet IVarRecordApplet { get; set; }

        public IHistGroupsStorageApplet IHistGroupsStorageApplet { get; set; }

        public IRecipeFileApplet IRecipeFileApplet { get; set; }

        public IReportApplet IReportApplet { get; set; }

        public IHistoryApplet IHistoryApplet { get; set; }
    }
}
