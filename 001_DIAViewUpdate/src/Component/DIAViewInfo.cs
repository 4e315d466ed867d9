namespace DIAViewUpdate.Component
{
    /// <summary>
    /// The installed suite that the update applies to.
    /// </summary>
    public class DIAViewInfo
    {
        /// <summary>
        /// Installed version, e.g. "4.1.0".
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Folder the suite is installed in.
        /// </summary>
        public string InstallPath { get; set; }
    }
}
