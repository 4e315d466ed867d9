namespace SCADA.RTDB.Model.Enums
{
    /// <summary>
    /// The rules a password can be made to follow (a password rule lists them by name, comma separated).
    /// </summary>
    public enum StrengthOption
    {
        Number,
        Specific,
        UperAndLower,
        LimitLength
    }
}
