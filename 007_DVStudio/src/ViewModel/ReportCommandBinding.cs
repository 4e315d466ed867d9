namespace DVStudio.ViewModel
{
    using System.Windows;
    using DiaView.MainFrame.Interface;
    using DVStudio.View;
    using LantaDex.ReportComponent;

    /// <summary>
    /// Joins a report's designer to the ribbon: the report tab (made once, with the ribbon view
    /// model's report part) is shown and pointed at this report.
    /// </summary>
    public class ReportCommandBinding : ICommandBinding
    {
        private readonly MainViewModel model;

        private readonly DiaViewMainControl reportControl;

        public ReportCommandBinding(MainViewModel _model, DiaViewMainControl _control)
        {
            this.model = _model;
            this.reportControl = _control;
        }

        public void InitCommand(IInputElement control)
        {
            this.model.RibbonMenuObj.ribbon1.SelectedItem = this.model.RibbonMenuObj.reportTab;
        }

        public void RaiseTabChange(object obj)
        {
            this.model.RibbonMenuModel.IsShowWindow = Visibility.Collapsed;
            this.model.RibbonMenuModel.IsShowWebWindow = Visibility.Collapsed;
            this.model.RibbonMenuModel.IsShowReport = Visibility.Visible;
            if (this.model.RibbonMenuModel.ReportRibbonViewModel == null)
            {
                this.model.RibbonMenuModel.ReportRibbonViewModel = new ReportRibbonViewModel();
            }
            ReportRibbon reportRibbon;
            if (this.model.RibbonMenuObj.reportTab.Items.Count == 0)
            {
                reportRibbon = new ReportRibbon(this.model.RibbonMenuModel.ReportRibbonViewModel);
                this.model.RibbonMenuObj.reportTab.Items.Add(reportRibbon);
            }
            else
            {
                reportRibbon = (ReportRibbon)this.model.RibbonMenuObj.reportTab.Items[0];
            }
            reportRibbon.Control = this.reportControl;
            this.model.PropertyGridBoxObject.PropertyGrid.SelectedObject = null;
        }
    }
}
