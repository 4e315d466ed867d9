/*
 * Holds the left, centre and right footer texts and a page width as bindable properties. Each
 * setter stores its value and raises PropertyChanged with that property's name, so a bound view
 * refreshes that field. It raises the event even when the value is unchanged.
 */
using System.ComponentModel;

namespace LantaDex.ReportComponent.GridControl
{
    public class FooterWrapper : INotifyPropertyChanged
    {
        #region Fields
        private string _fLeft = string.Empty;
        private string _fCenter = string.Empty;
        private string _fRight = string.Empty;
        /// <summary>
        /// This is the width until PageWidth is set; the setter has no range check, so zero or
        /// negative widths are stored as given.
        /// </summary>
        private double _width = 500.0;
        #endregion
        #region Ctor
        public FooterWrapper()
        {
        }
        #endregion

        #region Properties
        public string FooterLeft
        {
            get { return _fLeft; }
            set
            {
                _fLeft = value;
                OnPropertyChanged("FooterLeft");
            }
        }

        public string FooterCenter
        {
            get { return _fCenter; }
            set
            {
                _fCenter = value;
                OnPropertyChanged("FooterCenter");
            }
        }

        public string FooterRight
        {
            get { return _fRight; }
            set
            {
                _fRight = value;
                OnPropertyChanged("FooterRight");
            }
        }

        public double PageWidth
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged("PageWidth");
            }
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// With the default null name, listeners usually take it as all properties changed. The
        /// null-conditional call skips raising when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
