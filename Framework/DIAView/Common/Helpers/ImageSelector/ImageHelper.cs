using System.IO;

namespace DIAView.Common.Helpers.ImageSelector
{
    /// <summary>
    /// Paths of the images a project uses.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// The path is relative (to the project folder): not empty, not rooted and no URI.
        /// </summary>
        public static bool IsRelativePath(string path)
        {
            return !string.IsNullOrEmpty(path) && !Path.IsPathRooted(path) && !path.Contains("://");
        }
    }
}
