using System;
using System.Diagnostics;

namespace DIAView.Common.Log
{
    /// <summary>
    /// Logs how long the work of its using block took (at Debug level).
    /// </summary>
    public sealed class PerformanceTrace : IDisposable
    {
        private readonly string _name;
        private readonly Stopwatch _watch = Stopwatch.StartNew();

        public PerformanceTrace(string name)
        {
            _name = name;
        }

        public void Dispose()
        {
            _watch.Stop();
            Logger.Debug(_name + ": " + _watch.ElapsedMilliseconds + " ms");
        }
    }
}
