/*
 * Holds the formatting state of a report ribbon for WPF binding. Each setter stores its value and
 * raises PropertyChanged with the property's name, even when the value has not changed. The three
 * horizontal alignment flags form one group and the three vertical flags another. Within a group,
 * setting one flag true clears the other two through their own setters, so at most one stays true.
 * Font, style toggles and an enabled flag sit alongside, and every control has a tooltip title and
 * description string that starts empty.
 */
using Delta.Windows.ControlCommon;



namespace DVStudio.ViewModel
{
    #region ReportRibbonViewModel

    public class ReportRibbonViewModel : NotificationObject
    {
        /// <summary>
        /// The horizontal group starts with no alignment selected.
        /// </summary>
        private bool isAlignTextLeft = false;
        public bool IsAlignTextLeft
        {
            get { return isAlignTextLeft; }
            // Turning this on clears Right and Center through their setters, and each of those
            // raises its own PropertyChanged. They receive false, so their own clearing branch
            // does not run and the calls do not recurse. Example: with Center true, setting Left
            // true leaves Left true and Center and Right false.
            set
            {
                isAlignTextLeft = value;
                RaisePropertyChanged("IsAlignTextLeft");
                // Setting false clears only this flag and selects nothing else, so all three
                // horizontal flags can end up false together.
                if (isAlignTextLeft)
                {
                    IsAlignTextRight = false;
                    IsAlignTextCenter = false;
                }
            }
        }

        /// <summary>
        /// The tooltip strings start empty and change only when something assigns them; none of the
        /// setters checks for null.
        /// </summary>
        private string _leftTitle = string.Empty;
        public string LeftAlignToolTipTitle
        {
            get { return _leftTitle; }
            set
            {
                _leftTitle = value;
                RaisePropertyChanged("LeftAlignToolTipTitle");
            }
        }

        private string _leftDescription = string.Empty;
        public string LeftAlignToolTipDescription
        {
            get { return _leftDescription; }
            set
            {
                _leftDescription = value;
                RaisePropertyChanged("LeftAlignToolTipDescription");
            }
        }

        private bool isAlignTextCenter = false;
        public bool IsAlignTextCenter
        {
            get { return isAlignTextCenter; }
            set
            {
                // Same rule as the left flag: true here clears Right and Left. Those setters
                // receive false, so the change stops after one level.
                isAlignTextCenter = value;
                RaisePropertyChanged("IsAlignTextCenter");
                if (isAlignTextCenter)
                {
                    IsAlignTextRight = false;
                    IsAlignTextLeft = false;
                }
            }
        }

        private string _centerTitle = string.Empty;
        public string CenterAlignToolTipTitle
        {
            get { return _centerTitle; }
            set
            {
                _centerTitle = value;
                RaisePropertyChanged("CenterAlignToolTipTitle");
            }
        }

        private string _centerDescription = string.Empty;
        public string CenterAlignToolTipDescription
        {
            get { return _centerDescription; }
            set
            {
                _centerDescription = value;
                RaisePropertyChanged("CenterAlignToolTipDescription");
            }
        }

        /// <summary>
        /// Backs TiggerEnable and starts true. The notification uses the name TiggerEnable, so
        /// bindings must use that exact spelling.
        /// </summary>
        private bool _isEnable = true;
        public bool TiggerEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                RaisePropertyChanged("TiggerEnable");
            }
        }

        private bool isAlignTextRight = false;
        public bool IsAlignTextRight
        {
            get { return isAlignTextRight; }
            set
            {
                // The last of the horizontal trio: true clears Center and Left. Whichever of the
                // three was set true most recently is the one left true.
                isAlignTextRight = value;
                RaisePropertyChanged("IsAlignTextRight");
                if (isAlignTextRight)
                {
                    IsAlignTextCenter = false;
                    IsAlignTextLeft = false;
                }
            }
        }

        private string _rightTitle = string.Empty;
        public string RightAlignToolTipTitle
        {
            get { return _rightTitle; }
            set
            {
                _rightTitle = value;
                RaisePropertyChanged("RightAlignToolTipTitle");
            }
        }

        private string _rightDescription = string.Empty;
        public string RightAlignToolTipDescription
        {
            get { return _rightDescription; }
            set
            {
                _rightDescription = value;
                RaisePropertyChanged("RightAlignToolTipDescription");
            }
        }

        /// <summary>
        /// The vertical group is independent of the horizontal one, so for example IsAlignTextLeft
        /// and IsTopAlign can both be true.
        /// </summary>
        private bool isTopAlign = false;
        public bool IsTopAlign
        {
            get { return isTopAlign; }
            set
            {
                // True clears Middle and Bottom through their setters, raising three notifications
                // in all. False changes only this flag.
                isTopAlign = value;
                RaisePropertyChanged("IsTopAlign");
                if (isTopAlign)
                {
                    IsMiddleAlign = false;
                    IsBottomAlign = false;
                }
            }
        }

        private string _topTitle = string.Empty;
        public string TopAlignToolTipTitle
        {
            get { return _topTitle; }
            set
            {
                _topTitle = value;
                RaisePropertyChanged("TopAlignToolTipTitle");
            }
        }

        private string _topDescription = string.Empty;
        public string TopAlignToolTipDescription
        {
            get { return _topDescription; }
            set
            {
                _topDescription = value;
                RaisePropertyChanged("TopAlignToolTipDescription");
            }
        }

        private bool isMiddleAlign = false;
        public bool IsMiddleAlign
        {
            get { return isMiddleAlign; }
            set
            {
                // Same exclusive rule for the middle position: true clears Top and Bottom.
                isMiddleAlign = value;
                RaisePropertyChanged("IsMiddleAlign");
                if (isMiddleAlign)
                {
                    IsTopAlign = false;
                    IsBottomAlign = false;
                }
            }
        }

        private string _middleTitle = string.Empty;
        public string MiddleAlignToolTipTitle
        {
            get { return _middleTitle; }
            set
            {
                _middleTitle = value;
                RaisePropertyChanged("MiddleAlignToolTipTitle");
            }
        }

        private string _middleDescription = string.Empty;
        public string MiddleAlignToolTipDescription
        {
            get { return _middleDescription; }
            set
            {
                _middleDescription = value;
                RaisePropertyChanged("MiddleAlignToolTipDescription");
            }
        }

        private bool isBottomAlign = false;
        public bool IsBottomAlign
        {
            get { return isBottomAlign; }
            set
            {
                // True clears Top and Middle. Setting all three vertical flags false in turn
                // leaves none selected, which is also the starting state.
                isBottomAlign = value;
                RaisePropertyChanged("IsBottomAlign");
                if (isBottomAlign)
                {
                    IsTopAlign = false;
                    IsMiddleAlign = false;
                }
            }
        }

        private string _bottomTitle = string.Empty;
        public string BottomAlignToolTipTitle
        {
            get { return _bottomTitle; }
            set
            {
                _bottomTitle = value;
                RaisePropertyChanged("BottomAlignToolTipTitle");
            }
        }

        private string _bottomDescription = string.Empty;
        public string BottomAlignToolTipDescription
        {
            get { return _bottomDescription; }
            set
            {
                _bottomDescription = value;
                RaisePropertyChanged("BottomAlignToolTipDescription");
            }
        }

        /// <summary>
        /// Starts at -1, the value WPF selectors use for no selection, so no font family is chosen
        /// at first. Any int is stored without a range check.
        /// </summary>
        private int fontSelectedIndex = -1;
        public int FontSelectedIndex
        {
            get { return fontSelectedIndex; }
            set
            {
                fontSelectedIndex = value;
                RaisePropertyChanged("FontSelectedIndex");
            }
        }

        private string _familyTitle = string.Empty;
        public string FontFamilyToolTipTitle
        {
            get { return _familyTitle; }
            set
            {
                _familyTitle = value;
                RaisePropertyChanged("FontFamilyToolTipTitle");
            }
        }

        private string _familyDescription = string.Empty;
        public string FontFamilyToolTipDescription
        {
            get { return _familyDescription; }
            set
            {
                _familyDescription = value;
                RaisePropertyChanged("FontFamilyToolTipDescription");
            }
        }

        /// <summary>
        /// Starts at 10.0. There is no range check, so zero, negative or non-numeric doubles such
        /// as NaN are stored and raised as given.
        /// </summary>
        private double fontSelectedSize = 10.0;
        public double FontSelectedSize
        {
            get { return fontSelectedSize; }
            set
            {
                fontSelectedSize = value;
                RaisePropertyChanged("FontSelectedSize");
            }
        }

        private string _sizeTitle = string.Empty;
        public string FontSizeToolTipTitle
        {
            get { return _sizeTitle; }
            set
            {
                _sizeTitle = value;
                RaisePropertyChanged("FontSizeToolTipTitle");
            }
        }

        private string _sizeDescription = string.Empty;
        public string FontSizeToolTipDescription
        {
            get { return _sizeDescription; }
            set
            {
                _sizeDescription = value;
                RaisePropertyChanged("FontSizeToolTipDescription");
            }
        }

        /// <summary>
        /// Bold, wrap, italic and underline are independent toggles: setting one never changes
        /// another or any alignment flag.
        /// </summary>
        private bool isBold = false;
        public bool IsBold
        {
            get { return isBold; }
            set
            {
                isBold = value;
                RaisePropertyChanged("IsBold");
            }
        }

        private string _boldTitle = string.Empty;
        public string BoldToolTipTitle
        {
            get { return _boldTitle; }
            set
            {
                _boldTitle = value;
                RaisePropertyChanged("BoldToolTipTitle");
            }
        }

        private string _boldDescription = string.Empty;
        public string BoldToolTipDescription
        {
            get { return _boldDescription; }
            set
            {
                _boldDescription = value;
                RaisePropertyChanged("BoldToolTipDescription");
            }
        }

        private bool isWrapText = false;
        public bool IsWrapText
        {
            get { return isWrapText; }
            set
            {
                isWrapText = value;
                RaisePropertyChanged("IsWrapText");
            }
        }

        private string _wrapTitle = string.Empty;
        public string WrapToolTipTitle
        {
            get { return _wrapTitle; }
            set
            {
                _wrapTitle = value;
                RaisePropertyChanged("WrapToolTipTitle");
            }
        }

        private string _wrapDescription = string.Empty;
        public string WrapToolTipDescription
        {
            get { return _wrapDescription; }
            set
            {
                _wrapDescription = value;
                RaisePropertyChanged("WrapToolTipDescription");
            }
        }

        private bool isItalic = false;
        public bool IsItalic
        {
            get { return isItalic; }
            set
            {
                isItalic = value;
                RaisePropertyChanged("IsItalic");
            }
        }

        private string _italicTitle = string.Empty;
        public string ItalicToolTipTitle
        {
            get { return _italicTitle; }
            set
            {
                _italicTitle = value;
                RaisePropertyChanged("ItalicToolTipTitle");
            }
        }

        private string _italicDescription = string.Empty;
        public string ItalicToolTipDescription
        {
            get { return _italicDescription; }
            set
            {
                _italicDescription = value;
                RaisePropertyChanged("ItalicToolTipDescription");
            }
        }

        private bool isUnderline = false;
        public bool IsUnderline
        {
            get { return isUnderline; }
            set
            {
                isUnderline = value;
                RaisePropertyChanged("IsUnderline");
            }
        }

        /// <summary>
        /// Backs UnderlineToolTipTitle despite its shorter name; it is empty until set, like the
        /// other titles.
        /// </summary>
        private string _underline = string.Empty;
        public string UnderlineToolTipTitle
        {
            get { return _underline; }
            set
            {
                _underline = value;
                RaisePropertyChanged("UnderlineToolTipTitle");
            }
        }

        private string _underlineDescription = string.Empty;
        public string UnderlineToolTipDescription
        {
            get { return _underlineDescription; }
            set
            {
                _underlineDescription = value;
                RaisePropertyChanged("UnderlineToolTipDescription");
            }
        }
    }
    #endregion
}
