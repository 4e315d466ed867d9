namespace DIAView.Common.Interface
{
    /// <summary>
    /// A cycle rule: the period at which variable records store values.
    /// </summary>
    public interface ICycleRule
    {
        string Name { get; set; }

        /// <summary>
        /// The period in milliseconds.
        /// </summary>
        long GetIntervalTime();
    }
}
