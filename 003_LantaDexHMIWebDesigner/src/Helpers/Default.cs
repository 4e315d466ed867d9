namespace LantaDex.HMI.WebDesigner.Helpers
{
    /// <summary>
    /// Process-wide state of the web designer.
    /// </summary>
    public static class Default
    {
        /// <summary>
        /// Whether the browser engine has been initialised; it may be only once per process.
        /// </summary>
        public static bool Initcefflag { get; set; }
    }
}
