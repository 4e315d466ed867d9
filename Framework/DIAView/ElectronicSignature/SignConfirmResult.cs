namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// The outcome of a signature check.
    /// </summary>
    public enum SignConfirmResult
    {
        /// <summary>Signed; the operation may go ahead.</summary>
        Successful,

        /// <summary>Signing is turned off; the operation may go ahead.</summary>
        ConfirmFunctionDisabled,

        /// <summary>Not signed; the operation is dropped.</summary>
        Cancel,

        /// <summary>The signature was refused.</summary>
        Failed
    }
}
