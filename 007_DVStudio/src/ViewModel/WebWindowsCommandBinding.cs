namespace DVStudio.ViewModel
{
    using DVStudio.View;
    using LantaDex.HMI.WebDesigner.Helpers;
    using LantaDex.HMI.WebDesigner.View;
    using DiaView.MainFrame.Interface;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Linq;
    using LantaDex.HMI.WebDesigner.ViewModel;
    using System.Windows.Threading;

    /// <summary>
    /// The web windows command binding.
    /// </summary>
    public class WebWindowsCommandBinding : ICommandBinding
    {
        /// <summary>
        /// The model.
        /// </summary>
        private MainViewModel model;

        /// <summary>
        /// The webhmicontrol.
        /// </summary>
        private WEBHMIDesignControl webHmicontrol;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebWindowsCommandBinding"/> class.
        /// </summary>
        /// <param name="_model">
        /// The _model.
        /// </param>
        /// <param name="_control">
        /// The _control.
        /// </param>
        public WebWindowsCommandBinding(MainViewModel _model, WEBHMIDesignControl _control)
        {
            this.model = _model;
            this.webHmicontrol = _control;
        }

        /// <summary>
        /// The init command.
        /// </summary>
        /// <param name="control">
        /// The control.
        /// </param>
        public void InitCommand(IInputElement control)
        {
            this.webHmicontrol.InitCommandBindings();
            this.model.RibbonMenuObj.ribbon1.SelectedItem = this.model.RibbonMenuObj.WebTab;
        }

        /// <summary>
        /// The raise tab change.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        public void RaiseTabChange(object obj)
        {
            // The web ribbon group is shown, and the window and report groups are hidden.
            this.model.RibbonMenuModel.IsShowWindow = Visibility.Collapsed;
            this.model.RibbonMenuModel.IsShowWebWindow = Visibility.Visible;
            this.model.RibbonMenuModel.IsShowReport = Visibility.Collapsed;

            // An idle-priority timer defers the ribbon setup until the dispatcher has nothing more
            // urgent to do. Stop in the tick makes it run once.
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer(DispatcherPriority.ApplicationIdle);
            timer.Tick += (a, b) =>
            {
                WebWindowRibbon webWindowRibbon = null;
                // The ribbon content is created only for an empty web tab; later calls reuse
                // Items[0]. The zoom binding is set on each call, with the current control as
                // its source.
                if (this.model.RibbonMenuObj.WebTab.Items.Count == 0)
                {
                    webWindowRibbon = new WebWindowRibbon();
                    this.model.RibbonMenuObj.WebTab.Items.Add(webWindowRibbon);
                    this.model.RibbonMenuObj.WebTab.UpdateLayout();
                    Binding binding = new Binding
                    {
                        Source = webHmicontrol,
                        Path = new PropertyPath("ZoomRatioValue"),
                        Mode = BindingMode.TwoWay
                    };
                    BindingOperations.SetBinding(webWindowRibbon.WebZoomRatioComboBox, ComboBox.TextProperty, binding);
                    webWindowRibbon.WebZoomRatioComboBox.Text = WebHMIDefault.ZoomLevel;
                }
                else
                {
                    webWindowRibbon = this.model.RibbonMenuObj.WebTab.Items[0] as WebWindowRibbon;
                    if (webWindowRibbon != null)
                    {
                        Binding binding = new Binding
                        {
                            Source = webHmicontrol,
                            Path = new PropertyPath("ZoomRatioValue"),
                            Mode = BindingMode.TwoWay
                        };
                        BindingOperations.SetBinding(webWindowRibbon.WebZoomRatioComboBox, ComboBox.TextProperty, binding);
                    }
                }
                // Every tab change copies this control's ruler, snap and pan state onto the shared
                // ribbon.
                if (webWindowRibbon != null)
                {
                    // The buttons' routed commands go to this control, which binds them.
                    foreach (ButtonBase button in ((Panel)webWindowRibbon.Content).Children.OfType<ButtonBase>())
                    {
                        button.CommandTarget = this.webHmicontrol;
                    }
                    webWindowRibbon.WebCreateProjectBtn.CommandTarget = this.model.StartPageObj;
                    webWindowRibbon.WebOpenProjectBtn.CommandTarget = this.model.StartPageObj;
                    webWindowRibbon.WebRulerChk.IsChecked = this.webHmicontrol.IsShowRuler;
                    webWindowRibbon.WebSnapChk.IsChecked = this.webHmicontrol.IsEnableSnap;
                    webWindowRibbon.WebPanBtn.IsSelected = this.webHmicontrol.IsEnablePan;
                }
                timer.Stop();
            };
            timer.Start();

            // The editors are cleared so that no object selected in the previous document stays
            // shown.
            this.model.PropertyGridBoxObject.PropertyGrid.SelectedObject = null;
            this.model.AnimationEditorObject.SelectedObject = null;
            this.model.EventEditorObject.SelectedObject = null;          
            this.model.ExtendPropertyEditorObject.SelectedObject = null;
        }
    }
}
