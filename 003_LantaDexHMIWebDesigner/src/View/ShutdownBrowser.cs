using CefSharp;

namespace LantaDex.HMI.WebDesigner.View
{
    /// <summary>
    /// Ends the browser engine of the web designer when the program closes.
    /// </summary>
    public static class ShutdownBrowser
    {
        public static void Shutdown()
        {
            if (Cef.IsInitialized)
            {
                Cef.Shutdown();
            }
        }
    }
}
