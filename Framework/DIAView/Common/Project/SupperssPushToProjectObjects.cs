using System;
using System.Threading;

namespace DIAView.Common.Project
{
    /// <summary>
    /// While one lives, changes made to the configuration are not pushed to the project's objects one by one
    /// (IsSuppressed); the owner pushes them once when done.
    /// </summary>
    public sealed class SupperssPushToProjectObjects : IDisposable
    {
        private static int _count;
        private bool _disposed;

        public SupperssPushToProjectObjects()
        {
            Interlocked.Increment(ref _count);
        }

        /// <summary>
        /// Whether pushing is suppressed now.
        /// </summary>
        public static bool IsSuppressed
        {
            get { return _count > 0; }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                Interlocked.Decrement(ref _count);
            }
        }
    }
}
