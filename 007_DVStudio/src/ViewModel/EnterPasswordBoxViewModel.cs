/*
 * Exposes one bindable message for a password prompt. It starts with the operation-exception
 * resource text and raises PropertyChanged on every assignment, even an unchanged one.
 */
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class EnterPasswordBoxViewModel : ViewModelBase
    {
        private string _messageInfo = Resource.OperationException;

        public string MessageInfo
        {
            get
            {
                return _messageInfo;
            }

            set
            {
                _messageInfo = value;
                RaisePropertyChanged("MessageInfo");
            }
        }
    }
}
