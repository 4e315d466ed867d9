using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.Common
{
    /// <summary>
    /// What the elements share to draw themselves: the project's images, and the canvas that shows
    /// the elements of a window or group at their places.
    /// </summary>
    public static class HMIDrawing
    {
        /// <summary>
        /// The image of a file of the project (a name the project's image lookup resolves, or a full
        /// path); null when there is no such image.
        /// </summary>
        public static ImageSource LoadImage(string file)
        {
            var conversion = HmiManager.GetInstance().CommonConversion;
            string path = string.IsNullOrEmpty(file) || conversion == null ? file : conversion.GetAbsoluteImagePath(file);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(path));
                image.EndInit();
                return image;
            }
            catch (NotSupportedException)
            {
                // The file is no image WPF can read.
                return null;
            }
        }

        /// <summary>
        /// A brush of the image file, stretched as given; null when there is no such image.
        /// </summary>
        public static Brush ImageBrush(string file, Stretch stretch)
        {
            var image = LoadImage(file);
            return image == null ? null : new ImageBrush(image) { Stretch = stretch };
        }

        /// <summary>
        /// A canvas on the owner's background that shows the elements at their places (Left, Top) in
        /// their order, and follows the collection as elements are added, removed or moved.
        /// </summary>
        public static Canvas ElementsCanvas(HMIElement owner, HMIElementCollection elements)
        {
            var canvas = new Canvas();
            canvas.SetBinding(Panel.BackgroundProperty, new Binding("Background") { Source = owner });
            elements.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    canvas.Children.Clear();
                }
                foreach (UIElement element in e.OldItems ?? new object[0])
                {
                    canvas.Children.Remove(element);
                }
                int index = e.NewStartingIndex;
                foreach (UIElement element in e.NewItems ?? new object[0])
                {
                    canvas.Children.Insert(index++, element);
                }
            };
            return canvas;
        }
    }
}
