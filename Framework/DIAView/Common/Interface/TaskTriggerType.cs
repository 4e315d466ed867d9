namespace DIAView.Common.Interface
{
    /// <summary>
    /// How often a scheduled task (e.g. a backup) runs.
    /// </summary>
    public enum TaskTriggerType
    {
        Daily,
        Weekly,
        Monthly
    }
}
