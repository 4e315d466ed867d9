/*
 * A bindable entry holding a label and three text fields, each announced through PropertyChanged
 * when it changes. The setters compare with the current value first, so re-assigning an equal
 * string, including null to null, raises nothing.
 */
namespace LantaDex.ReportComponent.ViewModel
{
    using System.ComponentModel;

    public class ThemeFonts : INotifyPropertyChanged
    {
        private string _label;
        public string Label
        {
            get { return _label; }
            set { 
                if (_label != value)
                {
                    _label = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Label")); 
                }
            }
        }

        /// <summary>
        /// Field1, Field2 and Field3 are plain strings with no validation. Each setter names its
        /// own property in the event args, and bindings rely on that string matching the property
        /// name.
        /// </summary>
        private string _field1;
        public string Field1
        {
            get { return _field1; }
            set
            {
                if (_field1 != value)
                {
                    _field1 = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Field1"));
                }
            }
        }

        private string _field2;
        public string Field2 
        {
            get { return _field2; }
            set
            {
                if (_field2 != value)
                {
                    _field2 = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Field2"));
                }
            }
         }

        private string _field3;
        public string Field3 
        {
            get { return _field3; }
            set
            {
                if (_field3 != value)
                {
                    _field3 = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Field3"));
                }
            }
         }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the prepared args straight to subscribers; nothing is raised when no handler is
        /// attached.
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
