using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace DIAViewUpdate.Component
{
    /// <summary>
    /// Reads the patch zip embedded in this program.
    /// </summary>
    public static class ZipHelper
    {
        private static ZipArchive OpenResource(string resourceName)
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            if (stream == null)
            {
                throw new FileNotFoundException("Embedded resource not found", resourceName);
            }
            return new ZipArchive(stream, ZipArchiveMode.Read);
        }

        /// <summary>
        /// Paths of the files in the embedded zip, relative to its root.
        /// </summary>
        public static List<string> GetZipResourceFileNames(string resourceName)
        {
            using (ZipArchive zip = OpenResource(resourceName))
            {
                return zip.Entries.Where(e => e.Name.Length > 0).Select(e => e.FullName.Replace('\\', '/')).ToList();
            }
        }

        /// <summary>
        /// Extracts the embedded zip over the folder, reporting each file and the percent done.
        /// Stops when cancelled.
        /// </summary>
        public static void ExtractZipResourceFile(string resourceName, string directory, CancellationToken token, Action<string, int> progress)
        {
            using (ZipArchive zip = OpenResource(resourceName))
            {
                List<ZipArchiveEntry> entries = zip.Entries.Where(e => e.Name.Length > 0).ToList();
                for (int i = 0; i < entries.Count && !token.IsCancellationRequested; i++)
                {
                    string name = entries[i].FullName.Replace('\\', '/');
                    string target = Path.Combine(directory, name);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entries[i].ExtractToFile(target, true);
                    progress?.Invoke(name, (i + 1) * 100 / entries.Count);
                }
            }
        }
    }
}
