/*
 * Shows a modal busy window owned by the application's main window and closes it again.
 * OpenBusyIndicator first closes any window it still holds, then blocks in ShowDialog until
 * CloseBusyIndicator runs. CloseBusyIndicator also shows any text held in _lastException over the
 * main window and then clears it.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;

namespace LantaDex.RTDB.Config.Common
{
    public  class BusyIndicator
    {
        private BusyWindows _busyIndicator;       
        public void CloseBusyIndicator()
        {
            if (_busyIndicator != null)
            {
                _busyIndicator.Close();
                _busyIndicator = null;
            }
            if (!String.IsNullOrEmpty(_lastException))
            {
                MessageBox.Show(Application.Current.MainWindow, _lastException);
                _lastException = string.Empty;
            }
        }
         private string _lastException;

         public void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.DoubleBounce)
         {
             try
             {
                 CloseBusyIndicator();
                 _busyIndicator = new BusyWindows(isBusy, header, animationType)
                 {
                     Owner = Application.Current.MainWindow
                 };
                 // ShowDialog blocks this call until the window closes, so CloseBusyIndicator has
                 // to run from another dispatched callback. Any exception while opening is
                 // swallowed.
                 _busyIndicator.ShowDialog();
             }
             catch (Exception)
             {
                 
             }  
         }
    }
}
