namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// An operation to be signed: what it acts on, how, and the values before and after.
    /// </summary>
    public class SignTarget
    {
        public string TargetName { get; set; }

        public string Description { get; set; }

        public SignOperateType OperateType { get; set; }

        public SignConfirmType ConfirmType { get; set; }

        public string BeforeValue { get; set; }

        public string AfterValue { get; set; }

        /// <summary>
        /// The object that asks for the signature.
        /// </summary>
        public object Target { get; set; }
    }
}
