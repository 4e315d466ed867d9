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
        RecipeFlow,
        /// <summary>
        /// An operation the project defines itself.
        /// </summary>
        自定义,
        /// <summary>
        /// Not given (the same as Unknow).
        /// </summary>
        未指定 = Unknow
    }
}
