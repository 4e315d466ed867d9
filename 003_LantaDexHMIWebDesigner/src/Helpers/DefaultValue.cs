namespace LantaDex.HMI.WebDesigner.Helpers
{
    /// <summary>
    /// Fixed names of the web designer's paths.
    /// </summary>
    public static class DefaultValue
    {
        /// <summary>
        /// The project's image folder.
        /// </summary>
        public const string Image = "Image";

        /// <summary>
        /// The slash that starts a path of the web page.
        /// </summary>
        public const string XieGang = "/";
    }
}
