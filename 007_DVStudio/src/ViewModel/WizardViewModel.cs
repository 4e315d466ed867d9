/*
 * Holds the wizard's start page and curve report page for binding. The constructor creates both
 * once, and each setter raises a change notification by property name so a replaced page shows up
 * in the view.
 */
using Delta.Windows.ControlCommon;
using DVStudio.View.Wizard;

namespace DVStudio.ViewModel
{
    public class WizardViewModel : NotificationObject
    {
        private StartWizardPage _startPage;
        public StartWizardPage StartPage
        {
            get
            {
                return _startPage;
            }
            set
            {
                _startPage = value;
                this.RaisePropertyChanged("StartPage");
            }
        }

        private CurveReportPage _curvePage;
        public CurveReportPage CurvePage
        {
            get
            {
                return _curvePage;
            }
            set
            {
                _curvePage = value;
                this.RaisePropertyChanged("CurvePage");
            }
        }

        public WizardViewModel()
        {
            this.StartPage = new StartWizardPage();
            this.CurvePage = new CurveReportPage();
        }
    }
}
