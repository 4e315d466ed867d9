/*
 * Holds one planned or unplanned time row of the OEE wizard: a tick box, a fixed label, a title
 * and a time expression, with each change announced to the view.
 */
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Resources;
using LantaDex.IOC.BB.ViewModel.SqlConfig.Validation;
using Delta.Windows.ControlCommon;

namespace LantaDex.IOC.BB.ViewModel
{
    public class PlanItemViewModel : NotificationObjectWithErrorInfo
    {



        private bool _hasPlan;

        public bool HasPlan
        {
            get { return _hasPlan; }
            set
            {
                // Ticking or unticking the box re-validates the title and time and re-announces
                // them, so their required-field errors follow the box. The wizard's Next check
                // looks at title and time only for ticked rows.
                _hasPlan = value;
                ValidateProperty("PlanTime", Resource.Guide_Title, _planTime);
                ValidateProperty("PlanTitle", Resource.Guide_Title, _planTitle);
                this.RaisePropertyChanged("PlanTitle");
                this.RaisePropertyChanged("PlanTime");
                this.RaisePropertyChanged("HasPlan");
            }
        }

        private string _planName;

        public string PlanName
        {
            get { return _planName; }
            set
            {
                _planName = value;
                this.RaisePropertyChanged("PlanName");
            }
        }

        private string _planTitle;

        [CheckReuqired]
        public string PlanTitle
        {
            get
            {
                // Title and time are validated on every read as well as on write, so their errors
                // appear as soon as a binding reads them.
                ValidateProperty("PlanTitle", Resource.Guide_Title, _planTitle);
                return _planTitle;
            }
            set
            {
                if (_planTitle != value)
                {
                    _planTitle = value;
                    ValidateProperty("PlanTitle", Resource.Guide_Title, _planTitle);
                    this.RaisePropertyChanged("PlanTitle");
                }
            }
        }

        private string _planTime;

        [CheckReuqired]
        public string PlanTime
        {
            get { ValidateProperty("PlanTime", Resource.Guide_Title, _planTime); return _planTime; }
            set
            {
                _planTime = value;
                ValidateProperty("PlanTime", Resource.Guide_Title, _planTime);
                this.RaisePropertyChanged("PlanTime");
            }
        }
        public PlanItemViewModel()
        {

        }

        /// <summary>
        /// Copies a saved PlanItem straight into the backing fields, so no validation or change
        /// notice runs until the view first reads the properties.
        /// </summary>
        public PlanItemViewModel(PlanItem planItem)
        {
            _hasPlan = planItem.HasPlan;
            _planName = planItem.PlanName;
            _planTitle = planItem.PlanTitle;
            _planTime = planItem.PlanTime;
        }
    }
}
