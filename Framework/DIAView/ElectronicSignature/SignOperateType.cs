namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// The kind of operation that is signed.
    /// </summary>
    public enum SignOperateType
    {
        Unknow,
        UserEdit,
        OperateVar,
        ReceipWrite,
        ReceipSave,
        WindowOpen,
        AckAlarm,
        SystemExit,
        Audit,
        RecipeFlow
    }
}
