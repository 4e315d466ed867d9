namespace SCADA.RTDB.Framework.Configuration
{
    /// <summary>
    /// What an applet knows of the project it belongs to.
    /// </summary>
    public class GlobalConfiguration
    {
        /// <summary>
        /// The project's folder.
        /// </summary>
        public string ProjectDirectory { get; set; }
    }
}
