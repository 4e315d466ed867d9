using System;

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

        /// <summary>
        /// Raised with the XAML of the symbol picked in the desktop gallery (null or empty: none).
        /// </summary>
        public static event Action<string> GalleryXamlInfoChanged;

        /// <summary>
        /// Raised with the JSON of the symbol picked in the web gallery (null or empty: none).
        /// </summary>
        public static event Action<string> GalleryJsonInfoChanged;

        /// <summary>
        /// Raised when the gallery's categories change.
        /// </summary>
        public static event Action GalleryGroupChanged;

        /// <summary>
        /// Keeps the picked desktop symbol and tells the designers.
        /// </summary>
        public static void OnGalleryXamlInfoChanged(string xaml)
        {
            GroupXamlInfo = xaml;
            GalleryXamlInfoChanged?.Invoke(xaml);
        }

        /// <summary>
        /// Tells the web designers the picked web symbol.
        /// </summary>
        public static void OnGalleryJsonInfoChanged(string json)
        {
            GalleryJsonInfoChanged?.Invoke(json);
        }

        /// <summary>
        /// Tells the designers that the categories changed.
        /// </summary>
        public static void OnGalleryGroupChanged()
        {
            GalleryGroupChanged?.Invoke();
        }
    }
}
