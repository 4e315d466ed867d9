/*
 * Holds one list entry's display text, selection flag and selected index for data binding. Each
 * property setter stores the value and then raises PropertyChanged with that property's name, so
 * bound views refresh.
 */
using LantaDex.IOC.BB.Model;
using System.ComponentModel;

namespace LantaDex.IOC.BB.ViewModel
{
    public class ListBoxItemModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 数据绑定刷新
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            // The null check skips raising when no handler is attached, for example before any
            // view has bound to this item.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// ListBoxItem 显示内容
        /// </summary>
        private string _text = string.Empty;
        public string Text
        {
            get { return _text; }
            // The notification fires on every assignment, even when the new text equals the old
            // one.
            set { _text = value; NotifyPropertyChanged("Text"); }
        }
        /// <summary>
        /// 是否选中标识
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value; NotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 选中的下标
        /// </summary>
        private int _index;
        public int SelectIndex
        {
            get
            {
                return _index;
            }

            set
            {
                // The event carries "SelectIndex", the property name, not the backing field
                // _index, because bindings listen by property name.
                _index = value; NotifyPropertyChanged("SelectIndex");
            }
        }
    }
}
