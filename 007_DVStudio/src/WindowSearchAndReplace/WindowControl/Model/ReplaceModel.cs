namespace DVStudio.WindowSearchAndReplace.WindowControl.Model
{
    /// <summary>
    /// A search with the text that replaces what it finds.
    /// </summary>
    public class ReplaceModel : SearchModel
    {
        private string _replaceContent;
        private bool _canReplace;

        /// <summary>
        /// The text put in place of what is found.
        /// </summary>
        public string ReplaceContent
        {
            get { return _replaceContent; }
            set
            {
                _replaceContent = value;
                OnPropertyChanged("ReplaceContent");
            }
        }

        /// <summary>
        /// The replacement texts used before, suggested while typing.
        /// </summary>
        public TextSuggestionProvider ReplaceContentCollection { get; } = new TextSuggestionProvider();

        /// <summary>
        /// Whether a search has found something that can be replaced.
        /// </summary>
        public bool CanReplace
        {
            get { return _canReplace; }
            set
            {
                _canReplace = value;
                OnPropertyChanged("CanReplace");
            }
        }
    }
}
