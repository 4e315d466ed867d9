/*
 * Holds one labelled, indexed text entry for binding. Each of the three properties stores the new
 * value and raises PropertyChanged with its own name only when the value differs, so bound views
 * refresh once per real change. Strings are compared by content, so assigning an equal string
 * raises nothing.
 */
using System;
using System.ComponentModel;

namespace LantaDex.ReportComponent.ViewModel
{
    public class CommonFunctionViewModel : INotifyPropertyChanged
    {

        private string label;
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                bool changed = value != this.label;
                this.label = value;
                if (changed)
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Label"));
                }
            }
        }

        private int index;
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                bool changed = value != this.index;
                this.index = value;
                if (changed)
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Index"));
                }
            }
        }

        private string textBoxValue;
        /// <summary>
        /// Backed by textBoxValue, but the event carries "Value", the property name that bindings
        /// listen for.
        /// </summary>
        public string Value
        {
            get
            {
                return textBoxValue;
            }
            set
            {
                bool changed = value != this.textBoxValue;
                this.textBoxValue = value;
                if (changed)
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Value"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The null check skips the call when nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
