using System.Windows.Controls;

namespace DVStudio.View.Wizard
{
    /// <summary>
    /// A page of the project wizard (WizardViewModel).
    /// </summary>
    public class CurveReportPage : UserControl
    {
    }
}
