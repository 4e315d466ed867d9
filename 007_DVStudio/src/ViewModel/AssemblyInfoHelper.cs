using System.Reflection;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// Reads the program's version from its assembly.
    /// </summary>
    public class AssemblyInfoHelper
    {
        /// <summary>
        /// Reads the version of the running program.
        /// </summary>
        public AssemblyInfoHelper()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(AssemblyInfoHelper).Assembly;
            var informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            ProductVersionInfo = new ProductVersionInfo
            {
                Version = informational != null ? informational.InformationalVersion : assembly.GetName().Version.ToString()
            };
        }

        /// <summary>
        /// The program's version.
        /// </summary>
        public ProductVersionInfo ProductVersionInfo { get; private set; }
    }

    /// <summary>
    /// A product version.
    /// </summary>
    public class ProductVersionInfo
    {
        /// <summary>
        /// The version text.
        /// </summary>
        public string Version { get; set; }
    }
}
