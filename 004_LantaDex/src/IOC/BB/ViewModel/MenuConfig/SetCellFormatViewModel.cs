/*
 * Edits the display format of one grid cell and shows a live sample of the result. The constructor
 * reads the current style format from SetCellFormatModel through Initial, which derives CellFormat
 * with CellDataFormatter and maps the stored format back to a DateFormat choice. Each time
 * CellFormat or DateFormat is set, ExampleStr is refreshed. ModifyModel writes the chosen format
 * onto a GridStyleInfo and turns the "System" choice into "@", the inverse of what Initial does,
 * so a format survives a round trip through the dialog.
 */
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.IOC.BB.Model.MenuConfig;
using Delta.Windows.ControlCommon;
using System;
using System.Collections.Generic;

namespace LantaDex.IOC.BB.ViewModel.MenuConfig
{
    public class SetCellFormatViewModel: NotificationObject
    {
        /// <summary>
        /// Choices for the date format picker, where each key equals its value. "System" is a
        /// sentinel, not a .NET pattern: ModifyModel stores it as "@", and UpdateExampleStr formats
        /// it with the culture's default.
        /// </summary>
        private Dictionary<string, string> _dateFormatkeyValuePairs = new Dictionary<string, string>() {
                { "System", "System" } ,
                { "yyyy/MM/dd HH:mm:ss" ,  "yyyy/MM/dd HH:mm:ss" } ,
                { "yyyy-MM-dd HH:mm:ss" ,  "yyyy-MM-dd HH:mm:ss" } ,
                { "yyyy/MM/dd" ,  "yyyy/MM/dd" } ,
                { "HH:mm:ss", "HH:mm:ss"} };
        private SetCellFormatModel _model;

        public SetCellFormatViewModel(SetCellFormatModel model)
        {
            this._model = model;
            // Model must be assigned before Initial runs, because Initial reads _model.Style and
            // _model.Value.
            Initial();
        }

        private string _dateFormat;
        public string DateFormat
        {
            get { return _dateFormat; }
            set { 
                _dateFormat = value;
                RaisePropertyChanged("DateFormat");
                UpdateExampleStr();
            }
        }

        private CellFormatEnum _cellFormat;
        public CellFormatEnum CellFormat
        {
            get { return _cellFormat; }
            set
            {
                _cellFormat = value;
                RaisePropertyChanged("CellFormat");
                UpdateExampleStr();
            }
        }

        private string _exampleStr;
        public string ExampleStr
        {
            get { return _exampleStr; }
            set { _exampleStr = value;RaisePropertyChanged("ExampleStr"); }
        }

        public Dictionary<CellFormatEnum, string> EnumsWithCaptions
        {
            get
            {
                // Not cached: EnumUtil.GetValues is called again on every read.
                return DIAView.Common.Util.EnumUtil.GetValues<CellFormatEnum>(typeof(CellFormatEnum), "LantaDex.ReportComponent");
            }
        }

        public Dictionary<string, string> DateFormatkeyValuePairs {
            get
            {
                return _dateFormatkeyValuePairs;
            }

        }

        public void ModifyModel(LantaDex.ReportComponent.GridControl.GridStyleInfo style)
        {
            // GeneralType clears the format, and every other CellFormat writes the date format,
            // with "System" stored as "@". Example: DateTimeType with "yyyy/MM/dd" sets Format to
            // "yyyy/MM/dd".
            switch (_cellFormat)
            {
                case CellFormatEnum.GeneralType:
                    style.Format = String.Empty;
                    break;
                case CellFormatEnum.DateTimeType:
                    if (_dateFormat == "System")
                    {
                        style.Format = "@";
                    }
                    else
                    {
                        style.Format = _dateFormat;
                    }
                    break;
                default:
                    if (_dateFormat == "System")
                    {
                        style.Format = "@";
                    }
                    else
                    {
                        style.Format = _dateFormat;
                    }
                    break;
            }
        }

        private void UpdateExampleStr()
        {
            var dateFormat = _dateFormat;
            // DateTime.ToString reads a one-character string as a standard format specifier and
            // throws FormatException when it is not one. The trailing space makes it a custom
            // pattern, so "H" shows the hour instead of failing.
            if (!String.IsNullOrEmpty(dateFormat) &&
                dateFormat.Length == 1)
            {
                dateFormat = dateFormat + " ";
            }
            switch (_cellFormat)
            {
                case CellFormatEnum.GeneralType:
                    // General format previews the cell's own value without formatting it.
                    this.ExampleStr = _model.Value;
                    break;
                case CellFormatEnum.DateTimeType:
                    if (_dateFormat == "System")
                    {
                        // The "System" sentinel previews with the current culture's default date
                        // and time pattern. The padded copy is used only for explicit patterns.
                        this.ExampleStr = System.DateTime.Now.ToString();
                    }
                    else
                    {
                        this.ExampleStr = System.DateTime.Now.ToString(dateFormat);
                    }
                    break;
                // Other formats leave the previous ExampleStr in place.
                default:
                    break;
            }
        }

        private void Initial( )
        {
            // Setting CellFormat already runs UpdateExampleStr while _dateFormat is still null,
            // and setting DateFormat runs it again. The final call refreshes once more after both
            // values are set.
            this.CellFormat = CellDataFormatter.GetDataFormatType(_model.Style.Format);
            switch (_cellFormat)
            {
                case CellFormatEnum.GeneralType:
                    this.DateFormat = "System";
                    break;
                case CellFormatEnum.DateTimeType:
                    // "@" is what ModifyModel writes for "System", so it maps back to that choice.
                    // Any other stored text becomes DateFormat as it is, even if it is not one of
                    // the listed keys.
                    if (_model.Style.Format == "@")
                    {
                        this.DateFormat = "System";
                    }
                    else
                    {
                        this.DateFormat = _model.Style.Format;
                    }
                    break;
                default:
                    if (_model.Style.Format == "@")
                    {
                        this.DateFormat = "System";
                    }
                    else
                    {
                        this.DateFormat = _model.Style.Format;
                    }
                    break;
            }
            UpdateExampleStr();
        }
    }
}
