/*
 * Models one node of a WPF tree whose display name is kept as three bindable parts: the text
 * before a search match, the match itself, and the text after it. Nodes link both ways, through
 * the Children collection and the itemParent reference. Each bindable setter raises
 * PropertyChanged with only its own name, even when the value is unchanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.IOC.BB.Model
{
   public class ItemTreeData:INotifyPropertyChanged
    {
        private bool _isExpanded;
        private bool _isSelected;

        /// <summary>
        /// Defaults to Visibility.Visible, which is the enum's zero value, so a new node is shown
        /// until a search hides it.
        /// </summary>
        private Visibility _isMatch;
        private string _header = string.Empty;
        /// <summary>
        /// These public fields can be written directly, which skips the change event that SearchStr
        /// and NameTail raise.
        /// </summary>
        public string _search = "";
        public string _tail = "";
        public ItemTreeData()
        {
            // Starts ScriptHeader as empty so readers never get null before it is set.
            ScriptHeader = string.Empty;
        }
        /// <summary>
        /// The same instance is returned by Children for the node's whole life, so bindings stay
        /// attached to it.
        /// </summary>
        private ObservableCollection<ItemTreeData> _children = new ObservableCollection<ItemTreeData>();
        private Brush _backColor = Brushes.Transparent;


        public int itemId { get; set; }

        public string itemName
        {
            get
            {
                // Joins the three parts in order, so "ab", "c" and "d" give "abcd". Setting a part
                // raises its own name only, not itemName.
                return NameHeader +  SearchStr + NameTail;
            }
           
        }

        /// <summary>
        /// 名称中搜索字符串之前的部分
        /// </summary>
        public string NameHeader
        {
            get { return _header; }
            set 
            { 
                _header = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NameHeader)));
            }
        }

        /// <summary>
        /// 搜索的字符串
        /// </summary>
        public string SearchStr 
        {
            get { return _search; }
            set
            {
                _search = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SearchStr)));
            }
        }

        /// <summary>
        /// 名称中搜索字符串之后的部分
        /// </summary>
        public string NameTail 
        {
            get { return _tail; }
            set 
            { 
                _tail = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NameTail)));
            }
        }


        public int itemStep { get; set; }

        /// <summary>
        /// This is a plain auto-property that raises no change event.
        /// </summary>
        public ItemTreeData itemParent { get; set; }

        public ObservableCollection<ItemTreeData> Children {
            get
            {
                return _children;
            }
        }

        public string ScriptHeader { set; get; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsExpanded)));
            }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        public Visibility IsMatch 
        {
            get { return _isMatch; }
            set
            {
                _isMatch = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsMatch)));
            }

        }

        public Brush BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BackColor)));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // If no handler is attached, this does nothing.
            PropertyChanged?.Invoke(this, e);
        }

    }
}
