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

        /// <summary>
        /// The image of the file, read into memory so that the file stays free.
        /// </summary>
        public static System.Drawing.Image ToImage(string path)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
            {
                return new System.Drawing.Bitmap(System.Drawing.Image.FromStream(stream));
            }
        }
    }
}
