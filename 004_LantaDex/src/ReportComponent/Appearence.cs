using System.Windows;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// A set of look values of a control part, kept as dependency properties.
    /// </summary>
    public class Appearence : DependencyObject
    {
    }
}
