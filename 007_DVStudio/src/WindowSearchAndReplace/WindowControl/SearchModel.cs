using DVStudio.WindowSearchAndReplace.WindowControl.Model;

namespace DVStudio.WindowSearchAndReplace.WindowControl
{
    /// <summary>
    /// What the user searches for: the text, its kind, the range and how it matches.
    /// </summary>
    public class SearchModel : PropertyChangedBase
    {
        private string _searchContent;
        private SearchType _type;
        private int _searchRange;
        private bool _isCaseSensitive;
        private bool _isMatchFullWord;
        private bool _canMatchFullWord = true;

        /// <summary>
        /// The text searched for.
        /// </summary>
        public string SearchContent
        {
            get { return _searchContent; }
            set
            {
                _searchContent = value;
                OnPropertyChanged("SearchContent");
            }
        }

        /// <summary>
        /// The texts searched before, suggested while typing.
        /// </summary>
        public TextSuggestionProvider SearchContentCollection { get; } = new TextSuggestionProvider();

        /// <summary>
        /// The kind of thing searched for.
        /// </summary>
        public SearchType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Where to search: 0 the whole project, 1 the windows, 2 the IO devices.
        /// </summary>
        public int SearchRange
        {
            get { return _searchRange; }
            set
            {
                _searchRange = value;
                OnPropertyChanged("SearchRange");
            }
        }

        /// <summary>
        /// Whether letter case must match.
        /// </summary>
        public bool IsCaseSensitive
        {
            get { return _isCaseSensitive; }
            set
            {
                _isCaseSensitive = value;
                OnPropertyChanged("IsCaseSensitive");
            }
        }

        /// <summary>
        /// Whether only whole words match.
        /// </summary>
        public bool IsMatchFullWord
        {
            get { return _isMatchFullWord; }
            set
            {
                _isMatchFullWord = value;
                OnPropertyChanged("IsMatchFullWord");
            }
        }

        /// <summary>
        /// Whether the whole-word option applies to this kind of search.
        /// </summary>
        public bool CanMatchFullWord
        {
            get { return _canMatchFullWord; }
            set
            {
                _canMatchFullWord = value;
                OnPropertyChanged("CanMatchFullWord");
            }
        }
    }
}
