namespace LantaDex.IOC.BB.Model
{
    /// <summary>
    /// External data a sheet queries itself: the operations on the listed variables.
    /// </summary>
    public class VariableOperationsExternalDataModel : ExternalDataModel
    {
        /// <summary>The variable paths whose operations are listed, comma-separated.</summary>
        public string OperateVarPaths { get; set; }
    }
}
