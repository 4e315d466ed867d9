using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace DVStudio.Utils
{
    /// <summary>
    /// Packs and unpacks the project templates (zip archives).
    /// </summary>
    public static class ZipHelper
    {
        /// <summary>
        /// Packs a folder into a zip file; the entries keep the folder's own name as their root.
        /// </summary>
        public static void Zip(string sourceDirectory, string zipFile, int level)
        {
            string root = Path.GetFullPath(sourceDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string baseDirectory = Path.GetDirectoryName(root);
            using (var stream = new ZipOutputStream(File.Create(zipFile)))
            {
                stream.SetLevel(level);
                foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                {
                    string name = file.Substring(baseDirectory.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    stream.PutNextEntry(new ZipEntry(ZipEntry.CleanName(name)) { DateTime = File.GetLastWriteTime(file) });
                    using (var input = File.OpenRead(file))
                    {
                        input.CopyTo(stream);
                    }
                    stream.CloseEntry();
                }
            }
        }

        /// <summary>
        /// Unpacks a zip file into a folder, creating the folder when missing.
        /// </summary>
        public static void UnZip(string zipFile, string targetDirectory)
        {
            Directory.CreateDirectory(targetDirectory);
            new FastZip().ExtractZip(zipFile, targetDirectory, null);
        }
    }
}
