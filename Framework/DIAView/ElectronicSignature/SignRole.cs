namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// The part a user may take in signing.
    /// </summary>
    public enum SignRole
    {
        Operator,
        Verifier
    }
}
