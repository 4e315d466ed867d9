namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// The signature an operation or an alarm acknowledgement needs.
    /// </summary>
    public enum SignConfirmType
    {
        None = 0,
        Operator = 1,
        OperatorAndMonitor = 2
    }
}
