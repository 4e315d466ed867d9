/*
 * Holds state for a report view: a unit label with a preset default, source and destination
 * selection indexes starting at -1, and a collection of ItemTreeData. Scalar setters store the
 * value and raise PropertyChanged by name, while the collection reports its own item additions and
 * removals.
 */
using LantaDex.IOC.BB.Model;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace LantaDex.IOC.BB.ViewModel
{
    public class ReportGuidViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 单位
        /// </summary>
        private string _unit = "小时";
        /// <summary>
        /// 来源选中索引
        /// </summary>
        private int _indexSource = -1;
        /// <summary>
        /// 去向选中索引
        /// </summary>
        private int _indexDes = -1;

        public ReportGuidViewModel()
        {
            // Creating the collection here means bindings never meet a null list before data
            // arrives.
            ItemTreeDataList = new ObservableCollection<ItemTreeData>();
        }

        /// <summary>
        /// Assigning a new collection raises no notification, so views bound to the old instance
        /// keep showing it.
        /// </summary>
        public ObservableCollection<ItemTreeData> ItemTreeDataList { get; set; }

        public string UnitStr
        {
            get { return _unit; }
            set
            {
                _unit = value; NotifyPropertyChanged("UnitStr");
            }
        }

        /// <summary>
        /// 来源下标选中值
        /// </summary>
        public int SourceSelectIndex
        {
            // The initial -1 is the value that WPF selectors such as ListBox use for no selection.
            get { return _indexSource; }
            set
            {
                _indexSource = value; NotifyPropertyChanged("SourceSelectIndex");
            }
        }

        /// <summary>
        /// 去向下标选中值
        /// </summary>
        public int DesSelectIndex
        {
            get { return _indexDes; }
            set
            {
                _indexDes = value; NotifyPropertyChanged("DesSelectIndex");
            }
        }

        /// <summary>
        /// 数据绑定刷新
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
