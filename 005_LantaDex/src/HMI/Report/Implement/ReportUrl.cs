/*
 * Holds a report's Url and Name as WPF dependency properties so they can be used in bindings. Both
 * are set once in the constructor.
 */
using System.Windows;

namespace LantaDex.HMI.Report.Implement
{
    public class ReportUrl : DependencyObject
    {
        public ReportUrl(string url, string name)
        {
            Url = url;
            Name = name;  
        }

        /// <summary>
        /// Registered without metadata, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty UrlProperty = DependencyProperty.Register("Url", typeof(string), typeof(ReportUrl));

        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(ReportUrl));
        public string Name
        {
            set { SetValue(NameProperty, value); }

            get { return (string)GetValue(NameProperty); }
        }

        public string Url
        {
            set { SetValue(UrlProperty, value); }

            get { return (string)GetValue(UrlProperty); }
        }
    }
}
