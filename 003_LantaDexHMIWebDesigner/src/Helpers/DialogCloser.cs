/*
 * Lets a view model close a dialog through an attached bool? flag. When the flag changes on a
 * Window, the new value becomes its DialogResult and the window closes. Targets that are not
 * windows are ignored.
 */
using System.Windows;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    class DialogCloser
    {
        public static readonly DependencyProperty CloseDialogFlagProperty =
            DependencyProperty.RegisterAttached(
                "CloseDialogFlag",
                typeof(bool?),
                typeof(DialogCloser),
                new PropertyMetadata(CloseDialogFlagChanged));

        private static void CloseDialogFlagChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                // WPF raises the change callback only when the value actually changes, so
                // assigning the same value again closes nothing.
                window.DialogResult = (bool?)e.NewValue;
                window.Close();
            }
        }

        public static void SetCloseDialogFlag(Window window, bool? value)
        {
            if (window != null)
            {
                window.SetValue(CloseDialogFlagProperty, value);
            }
        }
    }
}
