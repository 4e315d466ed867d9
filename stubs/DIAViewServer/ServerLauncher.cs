// Stand-in for the SCADA server: starts DIAViewServer.exe as its own process (under Mono where
// that is the runtime) and stops it, for the HMI example and the tests.
using System;
using System.Diagnostics;
using System.IO;

namespace DIAViewServer
{
    /// <summary>
    /// A running stand-in server.
    /// </summary>
    public sealed class ServerLauncher : IDisposable
    {
        private readonly Process _process;

        private ServerLauncher(Process process)
        {
            _process = process;
        }

        /// <summary>
        /// Starts DIAViewServer.exe from <paramref name="directory"/> for a client configured with
        /// <paramref name="port"/> and waits until it serves (or throws when it exits first).
        /// </summary>
        public static ServerLauncher Start(string directory, int port)
        {
            var exe = Path.Combine(directory, "DIAViewServer.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(onMono ? "mono" : exe, (onMono ? "\"" + exe + "\" " : string.Empty) + "--port " + port)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = directory
            };
            var process = Process.Start(start);
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                if (line.StartsWith("DIAViewServer ready", StringComparison.Ordinal))
                {
                    // The rest of its output is read on so that the server never blocks writing it.
                    new System.Threading.Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
                    return new ServerLauncher(process);
                }
            }

            throw new InvalidOperationException("DIAViewServer exited before serving.");
        }

        /// <summary>
        /// Stops the server and waits for it to end.
        /// </summary>
        public void Dispose()
        {
            if (_process.HasExited)
            {
                return;
            }

            _process.StandardInput.WriteLine("stop");
            if (!_process.WaitForExit(10000))
            {
                _process.Kill();
            }
        }
    }
}
