namespace DIAView.Common.Interface
{
    /// <summary>
    /// A value carried in a <see cref="DIAView.Common.Project.Message"/> between the server and its clients.
    /// </summary>
    public interface ITransferObject
    {
    }
}
