/*
 * View model behind the sub-report insert dialog. It holds the proposed sub-report name, the
 * available template names and the chosen template, and raises a change notification on every set
 * so bound controls refresh.
 */
using Delta.Windows.ControlCommon;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.ReportComponent
{
    public class InsertSubReportViewModel : NotificationObject
    {
        #region  属性 
        private string _subReportName;
        private string[] _reportNames;
        private string _reportName;

        public string SubReportName
        {
            get
            {
                return this._subReportName;
            }

            set
            {
                this._subReportName = value;
                // The string passed must match the property name exactly. Otherwise bindings to
                // SubReportName are not told about the new value.
                this.RaisePropertyChanged("SubReportName");
            }
        }

        /// <summary>
        /// Filled from the host control's template list. The dialog preselects its first entry into
        /// ReportName.
        /// </summary>
        public string[] ReportNames
        {
            get
            {
                return this._reportNames;
            }

            set
            {
                this._reportNames = value;
                this.RaisePropertyChanged("ReportNames");
            }
        }

        public string ReportName
        {
            get
            {
                return this._reportName;
            }

            set
            {
                this._reportName = value;
                this.RaisePropertyChanged("ReportName");
            }
        }

        #endregion  属性 end
    }
}
