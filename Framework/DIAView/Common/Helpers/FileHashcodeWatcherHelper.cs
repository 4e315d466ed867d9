using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The MD5 hash of each file of a folder with one of the given extensions, by path relative to the folder.
    /// </summary>
    public class FileHashcodeWatcherHelper
    {
        public FileHashcodeWatcherHelper(string directory, List<string> extensions, bool includeSubdirectories)
        {
            FileHashMaps = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!Directory.Exists(directory))
            {
                return;
            }

            var root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var option = includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            foreach (var file in Directory.GetFiles(root, "*", option))
            {
                if (extensions != null && !extensions.Any(e => string.Equals(Path.GetExtension(file), e, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                FileHashMaps[file.Substring(root.Length)] = GetFileHash(file);
            }
        }

        /// <summary>
        /// Relative path and hash of each file found.
        /// </summary>
        public Dictionary<string, string> FileHashMaps { get; private set; }

        /// <summary>
        /// The MD5 hash of the file's bytes, as upper-case hex.
        /// </summary>
        public static string GetFileHash(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }
    }
}
