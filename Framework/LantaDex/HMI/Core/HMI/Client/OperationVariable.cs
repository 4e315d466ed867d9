namespace LantaDex.HMI.Core.HMI.Client
{
    /// <summary>
    /// An operation variable of the project: writes to <see cref="VariablePath"/> are recorded as operations.
    /// </summary>
    public class OperationVariable
    {
        public string Name { get; set; }

        public string ObjectPath { get; set; }

        /// <summary>
        /// Path of the variable whose writes are recorded.
        /// </summary>
        public string VariablePath { get; set; }
    }
}
