namespace PackageGenerator
{
    /// <summary>
    /// The inputs of one packing pass, taken from the main window.
    /// </summary>
    public class PackingOption
    {
        /// <summary>The user's .project file.</summary>
        public string UserProjectFile { get; set; }
        /// <summary>Name of the HMI runtime shortcut the setup creates.</summary>
        public string HmiRunShortcutName { get; set; }
        /// <summary>Setup language: en, zh-CN or zh-CHT.</summary>
        public string LanguageId { get; set; }
        /// <summary>Folder the setup is written to.</summary>
        public string OutputDir { get; set; }
        /// <summary>Folder of the installed suite that is packed.</summary>
        public string DiaViewDir { get; set; }
        /// <summary>Default install folder of the setup.</summary>
        public string SetupDir { get; set; }
        /// <summary>Icon of the shortcut and of HMIRun.exe; empty for the bundled one.</summary>
        public string HmiRunShortcutIcon { get; set; }
        /// <summary>Licence shown by the setup; empty for the bundled one of the language.</summary>
        public string LicenseFile { get; set; }
        /// <summary>Packs the runtime with the project.</summary>
        public bool EnablePackageRuntime { get; set; }
        /// <summary>Packs the project's HDA data.</summary>
        public bool EnablePackageHdaData { get; set; }
        /// <summary>Packs the project's recipe data.</summary>
        public bool EnablePackageReceipData { get; set; }
    }
}
