/*
 * Describes one contextual tab group for binding: a header, a visibility flag and a collection of
 * TabData. Header and IsVisible raise PropertyChanged only when the assigned value differs from
 * the stored one. The collection has no setter, so its instance stays fixed and listeners follow
 * its own change notifications instead.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LantaDex.ReportComponent.ViewModel
{
    public class ContextualTabGroupData : INotifyPropertyChanged
    {
        #region Data

        private string _header;
        private bool _isVisible;
        private ObservableCollection<TabData> _tabDataCollection;

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the header constructor with null; since _header already starts null, the
        /// setter sees no change and raises nothing.
        /// </summary>
        public ContextualTabGroupData()
            : this(null)
        {

        }

        public ContextualTabGroupData(string header)
        {
            // Goes through the setter, but any event raised here reaches no handler, because none
            // can be attached before construction ends.
            this.Header = header;
        }

        #endregion

        #region Properties

        public string Header
        {
            get
            {
                return this._header;
            }
            set
            {
                if (this._header != value)
                {
                    this._header = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Header"));
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return this._isVisible;
            }
            set
            {
                if (this._isVisible != value)
                {
                    this._isVisible = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("IsVisible"));
                }
            }
        }

        public ObservableCollection<TabData> TabDataCollection
        {
            get
            {
                // Created on first read, and every later read returns that same instance.
                if (this._tabDataCollection == null)
                {
                    this._tabDataCollection = new ObservableCollection<TabData>();
                }

                return this._tabDataCollection;
            }
        }

        #endregion

        #region PropertyChangedEventHandler

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        #endregion
    }
}
