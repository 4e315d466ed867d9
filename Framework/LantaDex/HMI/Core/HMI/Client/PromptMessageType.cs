namespace LantaDex.HMI.Core.HMI.Client
{
    /// <summary>
    /// The server's answer to a login or a user check.
    /// </summary>
    public enum PromptMessageType
    {
        Success,
        Fail
    }
}
