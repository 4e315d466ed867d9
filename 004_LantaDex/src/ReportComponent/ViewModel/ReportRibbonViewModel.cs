using Delta.Windows.ControlCommon;

namespace LantaDex.ReportComponent.ViewModel
{
    /// <summary>
    /// The state of the report control's own ribbon: the vertical alignment flags (which exclude
    /// one another), the font chosen, and the tooltip texts of the items.
    /// </summary>
    public class ReportRibbonViewModel : NotificationObject
    {
        private bool _isTopAlign;
        private bool _isMiddleAlign;
        private bool _isBottomAlign;
        private int _fontSelectedIndex;
        private double _fontSelectedSize;
        private string _leftAlignToolTipTitle = string.Empty;
        private string _leftAlignToolTipDescription = string.Empty;
        private string _centerAlignToolTipTitle = string.Empty;
        private string _centerAlignToolTipDescription = string.Empty;
        private string _rightAlignToolTipTitle = string.Empty;
        private string _rightAlignToolTipDescription = string.Empty;
        private string _topAlignToolTipTitle = string.Empty;
        private string _topAlignToolTipDescription = string.Empty;
        private string _middleAlignToolTipTitle = string.Empty;
        private string _middleAlignToolTipDescription = string.Empty;
        private string _bottomAlignToolTipTitle = string.Empty;
        private string _bottomAlignToolTipDescription = string.Empty;
        private string _fontFamilyToolTipTitle = string.Empty;
        private string _fontFamilyToolTipDescription = string.Empty;
        private string _fontSizeToolTipTitle = string.Empty;
        private string _fontSizeToolTipDescription = string.Empty;

        public bool IsTopAlign
        {
            get { return _isTopAlign; }
            set
            {
                _isTopAlign = value;
                if (value)
                {
                    _isMiddleAlign = false;
                    _isBottomAlign = false;
                    RaisePropertyChanged("IsMiddleAlign");
                    RaisePropertyChanged("IsBottomAlign");
                }
                RaisePropertyChanged("IsTopAlign");
            }
        }

        public bool IsMiddleAlign
        {
            get { return _isMiddleAlign; }
            set
            {
                _isMiddleAlign = value;
                if (value)
                {
                    _isTopAlign = false;
                    _isBottomAlign = false;
                    RaisePropertyChanged("IsTopAlign");
                    RaisePropertyChanged("IsBottomAlign");
                }
                RaisePropertyChanged("IsMiddleAlign");
            }
        }

        public bool IsBottomAlign
        {
            get { return _isBottomAlign; }
            set
            {
                _isBottomAlign = value;
                if (value)
                {
                    _isTopAlign = false;
                    _isMiddleAlign = false;
                    RaisePropertyChanged("IsTopAlign");
                    RaisePropertyChanged("IsMiddleAlign");
                }
                RaisePropertyChanged("IsBottomAlign");
            }
        }

        public int FontSelectedIndex
        {
            get { return _fontSelectedIndex; }
            set
            {
                _fontSelectedIndex = value;
                RaisePropertyChanged("FontSelectedIndex");
            }
        }

        public double FontSelectedSize
        {
            get { return _fontSelectedSize; }
            set
            {
                _fontSelectedSize = value;
                RaisePropertyChanged("FontSelectedSize");
            }
        }

        public string LeftAlignToolTipTitle
        {
            get { return _leftAlignToolTipTitle; }
            set
            {
                _leftAlignToolTipTitle = value;
                RaisePropertyChanged("LeftAlignToolTipTitle");
            }
        }

        public string LeftAlignToolTipDescription
        {
            get { return _leftAlignToolTipDescription; }
            set
            {
                _leftAlignToolTipDescription = value;
                RaisePropertyChanged("LeftAlignToolTipDescription");
            }
        }

        public string CenterAlignToolTipTitle
        {
            get { return _centerAlignToolTipTitle; }
            set
            {
                _centerAlignToolTipTitle = value;
                RaisePropertyChanged("CenterAlignToolTipTitle");
            }
        }

        public string CenterAlignToolTipDescription
        {
            get { return _centerAlignToolTipDescription; }
            set
            {
                _centerAlignToolTipDescription = value;
                RaisePropertyChanged("CenterAlignToolTipDescription");
            }
        }

        public string RightAlignToolTipTitle
        {
            get { return _rightAlignToolTipTitle; }
            set
            {
                _rightAlignToolTipTitle = value;
                RaisePropertyChanged("RightAlignToolTipTitle");
            }
        }

        public string RightAlignToolTipDescription
        {
            get { return _rightAlignToolTipDescription; }
            set
            {
                _rightAlignToolTipDescription = value;
                RaisePropertyChanged("RightAlignToolTipDescription");
            }
        }

        public string TopAlignToolTipTitle
        {
            get { return _topAlignToolTipTitle; }
            set
            {
                _topAlignToolTipTitle = value;
                RaisePropertyChanged("TopAlignToolTipTitle");
            }
        }

        public string TopAlignToolTipDescription
        {
            get { return _topAlignToolTipDescription; }
            set
            {
                _topAlignToolTipDescription = value;
                RaisePropertyChanged("TopAlignToolTipDescription");
            }
        }

        public string MiddleAlignToolTipTitle
        {
            get { return _middleAlignToolTipTitle; }
            set
            {
                _middleAlignToolTipTitle = value;
                RaisePropertyChanged("MiddleAlignToolTipTitle");
            }
        }

        public string MiddleAlignToolTipDescription
        {
            get { return _middleAlignToolTipDescription; }
            set
            {
                _middleAlignToolTipDescription = value;
                RaisePropertyChanged("MiddleAlignToolTipDescription");
            }
        }

        public string BottomAlignToolTipTitle
        {
            get { return _bottomAlignToolTipTitle; }
            set
            {
                _bottomAlignToolTipTitle = value;
                RaisePropertyChanged("BottomAlignToolTipTitle");
            }
        }

        public string BottomAlignToolTipDescription
        {
            get { return _bottomAlignToolTipDescription; }
            set
            {
                _bottomAlignToolTipDescription = value;
                RaisePropertyChanged("BottomAlignToolTipDescription");
            }
        }

        public string FontFamilyToolTipTitle
        {
            get { return _fontFamilyToolTipTitle; }
            set
            {
                _fontFamilyToolTipTitle = value;
                RaisePropertyChanged("FontFamilyToolTipTitle");
            }
        }

        public string FontFamilyToolTipDescription
        {
            get { return _fontFamilyToolTipDescription; }
            set
            {
                _fontFamilyToolTipDescription = value;
                RaisePropertyChanged("FontFamilyToolTipDescription");
            }
        }

        public string FontSizeToolTipTitle
        {
            get { return _fontSizeToolTipTitle; }
            set
            {
                _fontSizeToolTipTitle = value;
                RaisePropertyChanged("FontSizeToolTipTitle");
            }
        }

        public string FontSizeToolTipDescription
        {
            get { return _fontSizeToolTipDescription; }
            set
            {
                _fontSizeToolTipDescription = value;
                RaisePropertyChanged("FontSizeToolTipDescription");
            }
        }
    }
}
