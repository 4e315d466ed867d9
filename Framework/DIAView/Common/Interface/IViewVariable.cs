namespace DIAView.Common.Interface
{
    /// <summary>
    /// A variable as an editor row shows it: its start value and range, read and set by type.
    /// </summary>
    public interface IViewVariable
    {
        /// <summary>
        /// The start value, of the variable's type.
        /// </summary>
        object InitValue { get; set; }

        /// <summary>
        /// Writes the row back to its variable.
        /// </summary>
        void Save();

        double GetMaxValue();

        double GetMinValue();

        /// <summary>
        /// Sets the maximum of a number variable; false for other types.
        /// </summary>
        bool SetMaxValue(double value);

        /// <summary>
        /// Sets the minimum of a number variable; false for other types.
        /// </summary>
        bool SetMinValue(double value);

        /// <summary>
        /// The type name ("AnalogVariable"...).
        /// </summary>
        string GetVariableType();
    }
}
