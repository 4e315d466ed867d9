using Delta.Windows.ControlCommon;
using System.Windows.Input;
using UserProjectSetting.View;

namespace UserProjectSetting
{
    /// <summary>
    /// View model of the main window: opens the tool's IO device list.
    /// </summary>
    public class MainWindowViewModel : NotificationObject
    {
        /// <summary>
        /// Opens the IO device list.
        /// </summary>
        public ICommand ShowIOListCommand { get; }

        public MainWindowViewModel()
        {
            ShowIOListCommand = new DelegateCommand(owner => new IOListView { Owner = owner as System.Windows.Window }.ShowDialog());
        }
    }
}
