namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// Who must sign an operation or an alarm acknowledgement: nobody, the operator, or the operator and a verifier.
    /// </summary>
    public enum SignConfirmType
    {
        None,
        Operate,
        OperateAndVerify
    }
}
