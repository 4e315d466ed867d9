using System;
using System.Windows.Media.Imaging;

namespace LantaDex.HMI.Core.Common
{
    /// <summary>
    /// Images of the designer's resources.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// The image at that URI (a pack URI of a resource), read at once and frozen, so that it can
        /// be shared.
        /// </summary>
        public static BitmapImage GetBitmapImage(Uri uri)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
