using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace DIAViewUpdate.Component
{
    /// <summary>
    /// The update's work on the installed suite: finding it, its version, the programs that hold
    /// its files, and the backup and restore of the files the patch replaces.
    /// </summary>
    public static class InstallerHelper
    {
        /// <summary>
        /// Registry key (under HKEY_LOCAL_MACHINE) where the suite's setup records its folder and version.
        /// </summary>
        private const string DIAViewKey = @"SOFTWARE\DIAView";
        private const string LogSource = "DIAViewUpdate";

        /// <summary>
        /// Folder the replaced files are backed up to, and restored from on cancel.
        /// </summary>
        public static string BackUpPath { get; } = Path.Combine(Path.GetTempPath(), "DIAViewUpdate", "Backup");

        /// <summary>
        /// The installed suite, or null when its key or its folder is missing.
        /// </summary>
        public static DIAViewInfo SearchDIAView()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DIAViewKey))
            {
                string path = key?.GetValue("InstallPath") as string;
                string version = key?.GetValue("Version") as string;
                if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(version) || !Directory.Exists(path))
                {
                    return null;
                }
                return new DIAViewInfo { InstallPath = path, Version = version };
            }
        }

        /// <summary>
        /// Records the installed version after the patch is in.
        /// </summary>
        public static void UpdateVersion(string version)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DIAViewKey))
            {
                key.SetValue("Version", version);
            }
        }

        /// <summary>
        /// Writes to the Windows Application event log; a log that can't be written is skipped.
        /// </summary>
        public static void WriteLog(string message, EventLogEntryType type)
        {
            try
            {
                if (!EventLog.SourceExists(LogSource))
                {
                    EventLog.CreateEventSource(LogSource, "Application");
                }
                EventLog.WriteEntry(LogSource, message, type);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares the installed version with the update's: above zero when the update is newer,
        /// zero when equal, below zero when older. Parts compare as numbers, missing parts as 0.
        /// </summary>
        public static int CommpareVersion(string installed, string update)
        {
            int[] a = ParseVersion(installed);
            int[] b = ParseVersion(update);
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0;
                int y = i < b.Length ? b[i] : 0;
                if (x != y)
                {
                    return y.CompareTo(x);
                }
            }
            return 0;
        }

        private static int[] ParseVersion(string version)
        {
            return version.Split('.').Select(p => int.TryParse(p.Trim(), out int n) ? n : 0).ToArray();
        }

        /// <summary>
        /// Names of the running programs started from the install folder.
        /// </summary>
        public static List<string> CheckSoftware()
        {
            List<string> names = new List<string>();
            DIAViewInfo view = SearchDIAView();
            if (view == null)
            {
                return names;
            }
            string folder = Path.GetFullPath(view.InstallPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    if (process.Id != Process.GetCurrentProcess().Id
                        && process.MainModule.FileName.StartsWith(folder, StringComparison.OrdinalIgnoreCase)
                        && !names.Contains(process.ProcessName))
                    {
                        names.Add(process.ProcessName);
                    }
                }
                catch (Exception)
                {
                    // A process whose module can't be read (ended, or another bitness) isn't ours.
                }
            }
            return names;
        }

        /// <summary>
        /// Ends the programs of these names and waits for them to exit.
        /// </summary>
        public static void Kill(List<string> names)
        {
            foreach (string name in names)
            {
                foreach (Process process in Process.GetProcessesByName(name))
                {
                    try
                    {
                        process.Kill();
                        process.WaitForExit(10000);
                    }
                    catch (Exception)
                    {
                        // Already ended.
                    }
                }
            }
        }

        /// <summary>
        /// Copies the listed files (paths relative to the install folder) that exist in the install
        /// folder into a freshly emptied backup folder, reporting each file and the percent done.
        /// Stops when cancelled.
        /// </summary>
        public static void BackFile(string source, string backup, List<string> files, CancellationToken token, Action<string, int> progress)
        {
            if (Directory.Exists(backup))
            {
                Directory.Delete(backup, true);
            }
            Directory.CreateDirectory(backup);
            for (int i = 0; i < files.Count && !token.IsCancellationRequested; i++)
            {
                string from = Path.Combine(source, files[i]);
                if (File.Exists(from))
                {
                    string to = Path.Combine(backup, files[i]);
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(from, to, true);
                }
                progress?.Invoke(files[i], (i + 1) * 100 / files.Count);
            }
        }

        /// <summary>
        /// Copies the listed files found in the backup folder back over the install folder.
        /// </summary>
        public static void RestoreFile(string backup, string destination, List<string> files, Action<string, int> progress)
        {
            for (int i = 0; i < files.Count; i++)
            {
                string from = Path.Combine(backup, files[i]);
                if (File.Exists(from))
                {
                    string to = Path.Combine(destination, files[i]);
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(from, to, true);
                }
                progress?.Invoke(files[i], (i + 1) * 100 / files.Count);
            }
        }
    }
}
