using System;
using System.ComponentModel.Design;

namespace DIAView.Common.Service
{
    /// <summary>
    /// The program's services, registered at start by the host (the designer registers its faceplate
    /// and sign-comment services) and asked for by the libraries.
    /// </summary>
    public static class ApplicationServiceContainer
    {
        private static readonly ServiceContainer Container = new ServiceContainer();

        /// <summary>
        /// The container of the running program.
        /// </summary>
        public static IServiceContainer Current
        {
            get { return Container; }
        }

        /// <summary>
        /// The service registered for T; null when there is none.
        /// </summary>
        public static T GetService<T>(this IServiceProvider provider)
        {
            return (T)provider.GetService(typeof(T));
        }
    }
}
