namespace DVStudio.WindowSearchAndReplace.WindowControl
{
    /// <summary>
    /// What a search looks for.
    /// </summary>
    public enum SearchType
    {
        /// <summary>
        /// A variable name.
        /// </summary>
        Variable,

        /// <summary>
        /// An IO tag.
        /// </summary>
        IO,

        /// <summary>
        /// A script function.
        /// </summary>
        Function,

        /// <summary>
        /// A control name.
        /// </summary>
        Control,

        /// <summary>
        /// A security area.
        /// </summary>
        SecurityArea,

        /// <summary>
        /// Any text.
        /// </summary>
        Text
    }
}
