/*
 * Holds a group name and a check flag that notifies bindings when it changes; Group itself raises
 * no change notification.
 */
using Delta.Windows.ControlCommon;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class GroupItem : NotificationObject
    {
        private bool _isCheck;
        public bool IsCheck
        {
            get
            {
                return _isCheck;
            }

            set
            {
                _isCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }

        public string Group { get; set; }
    }
}
