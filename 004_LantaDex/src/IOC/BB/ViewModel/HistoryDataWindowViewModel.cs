/*
 * Holds, for a history data window, an observable list of data-item tree nodes that the
 * constructor creates empty, so callers can add items without a null check.
 */
using LantaDex.IOC.BB.Model;
using System.Collections.ObjectModel;

namespace LantaDex.IOC.BB.ViewModel
{
    public class HistoryDataWindowViewModel
    {
        public HistoryDataWindowViewModel()
        {
            ItemTreeDataList = new ObservableCollection<ItemTreeData>();
        }

        /// <summary>
        /// 数据项树形结构数据
        /// </summary>
        public ObservableCollection<ItemTreeData> ItemTreeDataList
        { get; set; }
    }
}
