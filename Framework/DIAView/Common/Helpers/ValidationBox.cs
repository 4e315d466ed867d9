using System.Windows.Controls;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// A text box whose binding shows its validation errors.
    /// </summary>
    public class ValidationBox : TextBox
    {
    }
}
