namespace LantaDex.HMI.DataSources.Interface
{
    /// <summary>
    /// The service that knows the project's struct variable types.
    /// </summary>
    public interface IStructVarService
    {
    }
}
