namespace DIAView.Common.Interface
{
    /// <summary>
    /// A variable record: which variable's values are stored, and by which rules.
    /// </summary>
    public interface IVarRecord
    {
        string Name { get; set; }

        /// <summary>
        /// Path of the recorded variable.
        /// </summary>
        string VariablePath { get; set; }
    }
}
