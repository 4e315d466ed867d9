namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Where a report export reads and writes live data: the project folder and the variables.
    /// </summary>
    public interface IGetData
    {
        /// <summary>The project's folder (report templates lie under it).</summary>
        string ProjectDirectory { get; }

        /// <summary>The current value of a variable, by path; null when unknown.</summary>
        object GetVariableValue(string path);

        /// <summary>Writes a value to a variable, by path.</summary>
        void SetVariableValue(string path, object value);
    }
}
