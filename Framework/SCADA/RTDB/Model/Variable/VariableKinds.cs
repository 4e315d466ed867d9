namespace SCADA.RTDB.Model.Variable
{
    /// <summary>
    /// The type names of the basic variables.
    /// </summary>
    public static class Variable
    {
        public const string AnalogVariableKind = "AnalogVariable";

        public const string DigitalVariableKind = "DigitalVariable";

        public const string TextVariableKind = "TextVariable";
    }
}
