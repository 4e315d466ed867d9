namespace DiaView.MainFrame.Interface
{
    /// <summary>
    /// The gallery information the designer hands to the screen editors.
    /// </summary>
    public static class GalleryInfoHelper
    {
        /// <summary>
        /// The XAML of the gallery groups.
        /// </summary>
        public static string GroupXamlInfo { get; set; }

        /// <summary>
        /// The JSON of the gallery classes.
        /// </summary>
        public static string GalleryClassJsonInfo { get; set; }
    }
}
