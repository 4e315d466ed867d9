namespace DIAView.Common.Project
{
    /// <summary>
    /// What an operation record is about.
    /// </summary>
    public enum OperationRecordType
    {
        /// <summary>A write to an operation variable.</summary>
        OperateVariable
    }
}
