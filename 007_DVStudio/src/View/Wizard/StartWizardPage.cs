using System.Windows.Controls;

namespace DVStudio.View.Wizard
{
    /// <summary>
    /// A page of the project wizard (WizardViewModel).
    /// </summary>
    public class StartWizardPage : UserControl
    {
    }
}
