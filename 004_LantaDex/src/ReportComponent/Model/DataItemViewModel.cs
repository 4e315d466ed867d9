/*
 * Wraps a DataItem so its name and value can be bound and edited. Each setter writes straight into
 * the wrapped item, then raises PropertyChanged. Tag and isNumber are held only on the wrapper and
 * raise no notification.
 */
using LantaDex.RTDB.DB.Entity.SEG;
using System.ComponentModel;

namespace LantaDex.ReportComponent.Model
{
    public class DataItemViewModel : INotifyPropertyChanged
    {
        private DataItem item;

        public DataItemViewModel(DataItem _item)
        {
            item = _item;
        }

        public string ItemName
        {
            get
            {
                return item.Itemname;
            }
            set
            {
                item.Itemname = value;
                RaisePropertyChanged("ItemName");
            }
        }

        public string ItemValue
        {
            get
            {
                return item.Itemvalue;
            }
            set
            {
                item.Itemvalue = value;
                RaisePropertyChanged("ItemValue");
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // Copying to a local means a subscriber removed between the null check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Tag
        {
            get;
            set;
        }

        public bool isNumber
        { get; set; }
    }
}
