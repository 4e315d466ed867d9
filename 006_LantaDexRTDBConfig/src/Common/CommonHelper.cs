using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// Small checks and conversions of the configuration screens.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// The kinds of text ValidateString checks.
        /// </summary>
        public enum ValidataType
        {
            Email
        }

        /// <summary>
        /// Whether the text is of that kind.
        /// </summary>
        public static bool ValidateString(string value, ValidataType type)
        {
            switch (type)
            {
                case ValidataType.Email:
                    return value != null && Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
                default:
                    return false;
            }
        }

        /// <summary>
        /// The items joined by commas.
        /// </summary>
        public static string ListToString(IEnumerable<string> items)
        {
            return items == null ? string.Empty : string.Join(",", items);
        }

        /// <summary>
        /// Adds to lockedFiles the files below the folder that another program holds open (folders in
        /// excludeFolders are skipped); true when there are any.
        /// </summary>
        public static bool CheckFilesIsUsed(DirectoryInfo directory, List<string> lockedFiles, List<string> excludeFolders)
        {
            Collect(directory, lockedFiles, excludeFolders);
            return lockedFiles.Count > 0;
        }

        private static void Collect(DirectoryInfo directory, List<string> lockedFiles, List<string> excludeFolders)
        {
            if (!directory.Exists || (excludeFolders != null && excludeFolders.Any(f => string.Equals(Path.GetFullPath(f).TrimEnd('\\', '/'), directory.FullName.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))))
            {
                return;
            }
            foreach (var file in directory.GetFiles())
            {
                if (DIAView.Common.Helpers.ImportExportExcel.IsUsed(file.FullName))
                {
                    lockedFiles.Add(file.FullName);
                }
            }
            foreach (var child in directory.GetDirectories())
            {
                Collect(child, lockedFiles, excludeFolders);
            }
        }
    }
}
