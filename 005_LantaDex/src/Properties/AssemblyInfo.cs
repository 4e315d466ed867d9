using System.Windows.Markup;

// The report element is written to and read from window files in the WPF presentation namespace,
// as Framework's HMI elements are.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "LantaDex.HMI.Report")]
