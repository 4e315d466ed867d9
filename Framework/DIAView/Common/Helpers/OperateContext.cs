using System;
using System.Collections.Generic;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// A unit of work on the current thread: what is done inside it can leave items (e.g. save actions) for the
    /// one that opened it. Made by <see cref="Create"/>, ended by Dispose.
    /// </summary>
    public sealed class OperateContext : IDisposable
    {
        [ThreadStatic]
        private static OperateContext _current;

        private readonly OperateContext _outer;

        private OperateContext()
        {
            _outer = _current;
        }

        /// <summary>
        /// The context open on this thread; null when none is.
        /// </summary>
        public static OperateContext Context
        {
            get { return _current; }
        }

        /// <summary>
        /// True while a context is open on this thread.
        /// </summary>
        public static bool HasContext
        {
            get { return _current != null; }
        }

        /// <summary>
        /// The items left in the context.
        /// </summary>
        public Dictionary<string, object> Items { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens a context on this thread (inside the one open, if any).
        /// </summary>
        public static OperateContext Create()
        {
            _current = new OperateContext();
            return _current;
        }

        /// <summary>
        /// Closes the context: the one it was opened in is current again.
        /// </summary>
        public void Dispose()
        {
            if (_current == this)
            {
                _current = _outer;
            }
        }
    }
}
