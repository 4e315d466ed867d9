namespace DIAView.Common.Helpers.ResourceHelpers
{
    /// <summary>
    /// The kinds of multi-language resources.
    /// </summary>
    public enum ResourceType
    {
        ALL,
        String,
        Image,
        Sound
    }
}
