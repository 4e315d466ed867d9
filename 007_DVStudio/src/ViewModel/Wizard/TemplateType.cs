namespace DVStudio.ViewModel.Wizard
{
    /// <summary>
    /// Where a project template comes from, which sets how a new project is made from it.
    /// </summary>
    public enum TemplateType
    {
        /// <summary>
        /// The empty project.
        /// </summary>
        None,

        /// <summary>
        /// The built-in template with frame windows.
        /// </summary>
        Window,

        /// <summary>
        /// The built-in template with windows and IO.
        /// </summary>
        WindowAndIO,

        /// <summary>
        /// A project saved as a template by the user.
        /// </summary>
        UserDefined,

        /// <summary>
        /// A template imported from a .dvtmpl file.
        /// </summary>
        Imported
    }
}
