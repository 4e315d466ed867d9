namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// Where a window of the docking manager is shown.
    /// </summary>
    public enum DockState
    {
        /// <summary>
        /// Docked at a side of the manager.
        /// </summary>
        Docked,

        /// <summary>
        /// In a window of its own.
        /// </summary>
        Float,

        /// <summary>
        /// A tab of the document area.
        /// </summary>
        Document,

        /// <summary>
        /// Folded away at its side.
        /// </summary>
        AutoHide,

        /// <summary>
        /// Not shown.
        /// </summary>
        Hidden,

        /// <summary>
        /// In a window of its own, at the rectangle it was given.
        /// </summary>
        CascadeFloating
    }

    /// <summary>
    /// The side a docked window sits on.
    /// </summary>
    public enum DockSide
    {
        /// <summary>
        /// The left side.
        /// </summary>
        Left,

        /// <summary>
        /// The top.
        /// </summary>
        Top,

        /// <summary>
        /// The right side.
        /// </summary>
        Right,

        /// <summary>
        /// The bottom.
        /// </summary>
        Bottom
    }

    /// <summary>
    /// The form of the saved layout file.
    /// </summary>
    public enum StorageFormat
    {
        /// <summary>
        /// An XML file.
        /// </summary>
        Xml,

        /// <summary>
        /// A file written by the given formatter.
        /// </summary>
        Binary
    }
}
