namespace DIAView.Common.DataMember
{
    /// <summary>
    /// The kinds of variable.
    /// </summary>
    public enum VariableType
    {
        Analog,
        Digital,
        TextList
    }
}
