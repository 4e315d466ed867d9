/*
 * Holds the left, centre and right header texts and a page width for data binding. Each setter
 * writes its field and then raises PropertyChanged with the matching property name. There is no
 * equality check, so setting the same value notifies again.
 */
using System.ComponentModel;

namespace LantaDex.ReportComponent.GridControl
{
    public class HeaderWrapper : INotifyPropertyChanged
    {
        #region Fields
        private string _hLeft = string.Empty;
        private string _hCenter = string.Empty;
        private string _hRight = string.Empty;
        /// <summary>
        /// Texts start empty and the width starts at 500 until a caller sets PageWidth, which
        /// accepts any double.
        /// </summary>
        private double _width = 500.0;
        #endregion

        #region Ctor
        public HeaderWrapper()
        {
        }
        #endregion

        #region Properties
        public string HeaderLeft
        {
            get { return _hLeft; }
            set
            {
                _hLeft = value;
                OnPropertyChanged("HeaderLeft");
            }
        }

        public string HeaderCenter
        {
            get { return _hCenter; }
            set 
            { 
                _hCenter = value;
                OnPropertyChanged("HeaderCenter");
            }
        }

        public string HeaderRight
        {
            get { return _hRight; }
            set
            {
                _hRight = value;
                OnPropertyChanged("HeaderRight");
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
        /// The event is built only when a subscriber exists. Omitting the name sends null, which
        /// binding listeners commonly treat as a refresh of every property.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
