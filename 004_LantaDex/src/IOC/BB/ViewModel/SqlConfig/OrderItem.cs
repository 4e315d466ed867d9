/*
 * Ordering entry for one column: it takes its column choices from SelectedColumnVMBase and adds a
 * direction, either "Asc" or "Desc".
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class OrderItem : SelectedColumnVMBase
    {
        public OrderItem(ReportSqlConfigViewModel parent) : base(parent)
        {
            OrderTypeItems = new ObservableCollection<string>
            {
                "Asc",
                "Desc"
            };
            // New entries default to "Asc", the first item in the list.
            OrderType = OrderTypeItems.First();
        }


        private string _orderType;

        public string OrderType
        {
            get
            {
                return _orderType;
            }

            set
            {
                _orderType = value;
                RaisePropertyChanged("OrderType");
            }
        }

        public ObservableCollection<string> OrderTypeItems { get; set; }
    }
}
