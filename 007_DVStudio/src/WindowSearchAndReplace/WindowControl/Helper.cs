using System.Windows;
using DVStudio.ViewModel;

namespace DVStudio.WindowSearchAndReplace.WindowControl
{
    /// <summary>
    /// Jumps from a reference found by a search to where it is: the window (opened, the element
    /// selected) or the IO device (its view opened, the item selected).
    /// </summary>
    public class Helper
    {
        private static readonly Helper Instance = new Helper();

        public static Helper GetInstance()
        {
            return Instance;
        }

        private static MainViewModel MainViewModel
        {
            get { return Application.Current.MainWindow.DataContext as MainViewModel; }
        }

        /// <summary>
        /// Opens the window of that path and selects the element of that name path.
        /// </summary>
        public void JumpToObject(string windowPath, string objectName)
        {
            MainViewModel?.JumpHMIPage(windowPath, objectName);
        }

        /// <summary>
        /// Opens the device of that path and selects the data item of that name.
        /// </summary>
        public void JumpToDeviceItem(string windowPath, string objectName)
        {
            MainViewModel?.JumpIODockControl(windowPath, objectName);
        }
    }
}
