namespace LantaDex.ReportComponent.Interfaces
{
    /// <summary>
    /// Writes a cell's edited text to the variable the cell is bound to (the runtime supplies it).
    /// </summary>
    public interface IVariableChangeBinding
    {
        /// <summary>The bound cell's text was committed.</summary>
        void NotifyHMIReport(string value, string variablePath);
    }
}
