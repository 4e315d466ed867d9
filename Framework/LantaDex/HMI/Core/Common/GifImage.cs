using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace LantaDex.HMI.Core.Common
{
    /// <summary>
    /// An image that plays the frames of a GIF.
    /// </summary>
    public class GifImage : Image
    {
        private readonly GifBitmapDecoder _decoder;
        private readonly DispatcherTimer _timer;
        private int _frame;

        /// <summary>
        /// Loads the GIF from the stream and shows its first frame.
        /// </summary>
        public GifImage(Stream stream)
        {
            _decoder = new GifBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            Source = _decoder.Frames[0];
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            _timer.Tick += (sender, e) =>
            {
                _frame = (_frame + 1) % _decoder.Frames.Count;
                Source = _decoder.Frames[_frame];
            };
        }

        /// <summary>
        /// Starts playing the frames.
        /// </summary>
        public void StartAnimate()
        {
            _timer.Start();
        }

        /// <summary>
        /// Stops on the current frame.
        /// </summary>
        public void StopAnimate()
        {
            _timer.Stop();
        }
    }
}
