using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    /// <summary>
    /// The image a thumbnail window shows.
    /// </summary>
    public class ThrumbImage : NotificationObject
    {
        private string _thrumbImageSource;

        /// <summary>
        /// The path of the image shown; empty for none.
        /// </summary>
        public string ThrumbImageSource
        {
            get { return _thrumbImageSource; }
            set
            {
                _thrumbImageSource = value;
                RaisePropertyChanged("ThrumbImageSource");
            }
        }
    }
}
