using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.RtspVideo;

namespace LantaDex.RTDB.Config.RtspVideo.ViewModel
{
    /// <summary>
    /// A row of the video-source editor: one stream. Edits mark the list changed; its Save writes the rows back.
    /// </summary>
    public class RtspVideoSourceItemViewMode : NotificationObject
    {
        private readonly RtspVideoSourceViewMode _parent;
        private string _name;
        private string _rtspVideo;
        private string _description;

        public RtspVideoSourceItemViewMode(RtspVideoSourceItem item, RtspVideoSourceViewMode parent)
        {
            RtspVideoSourceItem = item;
            _parent = parent;
            _name = item.Name;
            _rtspVideo = item.RtspVideo ?? string.Empty;
            _description = item.Description ?? string.Empty;
        }

        /// <summary>
        /// The stream the row was made from.
        /// </summary>
        public RtspVideoSourceItem RtspVideoSourceItem { get; }

        /// <summary>
        /// An identifier that no other stream uses; another value is refused.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value)
                    && (_parent == null || !_parent.RtspVideoSourceItemViewModels.ContainsKey(value)))
                {
                    if (_parent != null && _name != null)
                    {
                        _parent.RtspVideoSourceItemViewModels.Remove(_name);
                        _parent.RtspVideoSourceItemViewModels[value] = this;
                    }
                    _name = value;
                    Changed();
                }
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The stream's address.
        /// </summary>
        public string RtspVideo
        {
            get { return _rtspVideo; }
            set
            {
                _rtspVideo = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("RtspVideo");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Writes the row back to its stream.
        /// </summary>
        public void Save()
        {
            RtspVideoSourceItem.Name = Name;
            RtspVideoSourceItem.RtspVideo = RtspVideo;
            RtspVideoSourceItem.Description = Description;
        }

        /// <summary>
        /// A new stream with the row's settings (and a new UID).
        /// </summary>
        public RtspVideoSourceItem Clone()
        {
            return new RtspVideoSourceItem { Name = Name, RtspVideo = RtspVideo, Description = Description };
        }

        private void Changed()
        {
            if (_parent != null)
            {
                _parent.IsChanged = true;
            }
        }
    }
}
