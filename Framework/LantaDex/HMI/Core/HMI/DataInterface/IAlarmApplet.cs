namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's alarms.
    /// </summary>
    public interface IAlarmApplet
    {
        /// <summary>The id of the alarm group of the path.</summary>
        int GetAlarmGroupId(string path);
    }
}
