namespace DIAView.Common.DataMember
{
    /// <summary>
    /// The type of the values a variable record stores.
    /// </summary>
    public enum DataType
    {
        Double,
        Boolean,
        String,
        Actual,
        Sum,
        Average,
        Min,
        Max,
        Delta
    }
}
