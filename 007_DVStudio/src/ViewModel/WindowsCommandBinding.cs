namespace DVStudio.ViewModel
{
    using System.Windows;
    using DiaView.MainFrame.Interface;
    using LantaDex.HMI.Designer.View;

    /// <summary>
    /// Joins a desktop window's (or panel template's) designer to the ribbon: the home tab with the
    /// window tools is shown, the web and report groups are hidden.
    /// </summary>
    public class WindowsCommandBinding : ICommandBinding
    {
        private readonly MainViewModel model;

        private readonly HMIElementDesigner designControl;

        public WindowsCommandBinding(MainViewModel _model, HMIElementDesigner _control)
        {
            this.model = _model;
            this.designControl = _control;
        }

        public void InitCommand(IInputElement control)
        {
            this.model.RibbonMenuObj.ribbon1.HideBackStage();
        }

        public void RaiseTabChange(object obj)
        {
            this.model.RibbonMenuModel.IsShowWindow = Visibility.Visible;
            this.model.RibbonMenuModel.IsShowWebWindow = Visibility.Collapsed;
            this.model.RibbonMenuModel.IsShowReport = Visibility.Collapsed;
            this.model.RibbonMenuObj.PanBtn.IsSelected = this.designControl.CanPan;
        }
    }
}
