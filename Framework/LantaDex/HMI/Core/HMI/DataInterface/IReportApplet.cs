namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's report templates.
    /// </summary>
    public interface IReportApplet
    {
        string[] GetReportNames();
    }
}
