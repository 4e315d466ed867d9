/*
 * A bindable item with a text label and a selected flag, raising PropertyChanged whenever either
 * one changes.
 */
namespace LantaDex.ReportComponent.ViewModel
{
    using System.ComponentModel;

    public class StylesSet : INotifyPropertyChanged
    {
        private string _label;
        public string Label
        {
            get { return _label; }
            set
            {
                // The setters compare first, so assigning the current value raises no
                // notification.
                if (_label != value)
                {
                    _label = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Label"));
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the caller's args when at least one handler is attached;
        /// with none it does nothing.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }
    }
}
