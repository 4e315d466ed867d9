namespace DIAView.Common.ModelConfig.ValueType.History
{
    /// <summary>
    /// The value type a variable's history is recorded with.
    /// </summary>
    public enum VarType
    {
        DOUBLE,
        BOOL,
        STRING
    }
}
