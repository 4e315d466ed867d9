using System;
using DIAView.Common.Log;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Runs work whose failure must not stop the caller: the exception is logged (and handed to
    /// onError when given).
    /// </summary>
    public static class ExceptionUtil
    {
        /// <summary>
        /// Runs the action; an exception is logged, then given to onError.
        /// </summary>
        public static void Catch(Action action, Action<Exception> onError = null)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                if (onError != null)
                {
                    onError(ex);
                }
            }
        }
    }
}
