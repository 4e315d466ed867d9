/*
 * Wires the main window's shared panels to whatever the newly activated document tab holds. When
 * the tab holds an HMIElementDesigner, it becomes DesignControl. Its events are re-subscribed with
 * a remove-then-add pair, and the property grid and ribbon zoom combo are bound to it. A
 * WEBHMIDesignControl tab gets the same treatment through the web toolbox, a JSON window tree and
 * the web view-model's events. Any other tab refreshes itself if it is one of the known
 * configuration views, then the stored designers are detached, bindings and editors are cleared,
 * and pan, ruler and snap are reset. OnElementPasged reselects a single pasted faceplate by name
 * once the paste handling has returned.
 */
using System;

namespace DVStudio.ViewModel
{
    using System.Windows;
    using System.Windows.Controls;

    using LantaDex.HMI.AnimationEditor.View;
    using LantaDex.HMI.Designer.View;
    using LantaDex.HMI.Designer.ViewModel;
    using LantaDex.HMI.ExtendPropertyEditor.View;
    using LantaDex.HMI.WebDesigner.View;
    using LantaDex.HMI.WebDesigner.ViewModel;
    using LantaDex.HMI.Designer.Common;
    using DVStudio.ViewModel.ToolBox;
    using Delta.Windows.ControlCommon;
    using System.Windows.Data;

    using LantaDex.HMI.Core.HMI.Core;
    using LantaDex.HMI.Designer.Model;
    using LantaDex.HMI.ExtendPropertyEditor.ViewModel;
    using LantaDex.HMI.WebDesigner.Model;
    using DiaView.MainFrame.Interface;

    using DVStudio.View;
    using DiaView.PropertyGrid;
    using DiaView.PropertyGrid.Extend;
    using DVStudio.WindowSearchAndReplace.Helper;

    using Newtonsoft.Json.Linq;

    using SCADA.HMI.Windows.HMIFaceplate;

    using Binding = System.Windows.Data.Binding;
    using PropertyGrid = DiaView.PropertyGrid.PropertyGrid;
    using Window = System.Windows.Window;

    public partial class MainViewModel : NotificationObject
    {

        /// <summary>
        /// SelectDocWindowChanged
        /// </summary>
        public void SelectDocWindowChanged(ContentControl oldControl, ContentControl newControl)
        {
            // A null new control means no tab is active. The browser panel is cleared only when
            // neither designer field is set, and the stored designers themselves are left
            // untouched here.
            if (newControl == null)
            {
                if (this._designControl == null && this._webHMIDesignControl == null)
                {
                    HmiBrowserObject.Initial(null, null);
                }
                return;
            }

          
            // The previous tab's designer is kept only for the name comparisons further down,
            // which decide whether the toolbox pointer must be reset.
            LantaDex.HMI.Designer.View.HMIElementDesigner oldDesignControl = null;
            LantaDex.HMI.WebDesigner.View.WEBHMIDesignControl oldDesignWebControl = null;
            if (oldControl != null)
            {
                if (oldControl.Content is HMIElementDesigner)
                {
                    oldDesignControl = oldControl.Content as LantaDex.HMI.Designer.View.HMIElementDesigner;
                }
                else if (oldControl.Content is WEBHMIDesignControl)
                {
                    oldDesignWebControl = oldControl.Content as LantaDex.HMI.WebDesigner.View.WEBHMIDesignControl;
                }
            }

            // The ribbon tracks the new content as its active view in every case; content that is
            // not a UserControl yields null through the as cast.
            _ribbonMenuViewModel.ActiveView = newControl.Content as UserControl;

            // Dispatch on the runtime type of the tab content: XAML designer, web designer, or
            // anything else.
            if (newControl.Content is HMIElementDesigner)
            {
                DesignControl = (newControl.Content as HMIElementDesigner);
     
                if (DesignControl != null)
                {
                    // register children changed event
                    if (DesignControl.ViewModel?.DesignedPanel != null)
                    {
                        // Removing before adding leaves exactly one ChildrenOnChanged subscription
                        // even when the same tab is activated many times. Removing a handler that
                        // was never attached does nothing.
                        DesignControl.ViewModel.DesignedPanel.Children.Changed -= this.ChildrenOnChanged;

                        DesignControl.ViewModel.DesignedPanel.Children.Changed += this.ChildrenOnChanged;
                    }

                    if (DesignControl.AdornerLayer != null)
                    {
                        // Mode changes and mouse moves are hooked only when the adorner layer
                        // exists. The cleanup branch removes them under the same condition.
                        this.DesignControl.AdornerLayer.ModeChangedEvent -= BoardOnModeChangedEvent;
                        this.DesignControl.AdornerLayer.ModeChangedEvent += BoardOnModeChangedEvent;

                        this.DesignControl.MouseMove -= this.newDesignControl_MouseMove;
                        this.DesignControl.MouseMove += this.newDesignControl_MouseMove;
                    }

                    // SelectedObjectChangedHander
                    this.DesignControl.SelectedObjectChangedEvent -= BoardOnSelectedObjectChangedEvent;
                    this.DesignControl.SelectedObjectChangedEvent += BoardOnSelectedObjectChangedEvent;
               
                    if (this.DesignControl.ViewModel != null)
                    {
                        // Undo/redo and paste notifications are raised by the designer's
                        // view-model, so they can only be wired when that view-model is present.
                        this.DesignControl.ViewModel.BeforeUndoOrRedoPropertyChange -= DesignControl_BeforeUndoOrRedoPropertyChange;
                        this.DesignControl.ViewModel.BeforeUndoOrRedoPropertyChange += DesignControl_BeforeUndoOrRedoPropertyChange;

                        this.DesignControl.ViewModel.Pasted -= this.OnElementPasged;
                        this.DesignControl.ViewModel.Pasted += this.OnElementPasged;
                    }

                    // binding
                    Binding binding = new Binding { Source = DesignControl, Path = new PropertyPath("SelectedObject"), Mode = BindingMode.TwoWay };
                    // The two-way binding lets a selection in the designer drive the property
                    // grid, and lets the grid write SelectedObject back. The fallback branch
                    // clears this binding when no designer is active.
                    BindingOperations.SetBinding(PropertyGridBoxObject.PropertyGrid, PropertyGrid.SelectedObjectProperty, binding);
                    
                    // The ribbon zoom combo text is bound two-way to ZoomRatioValue, and the combo
                    // is disabled when the designer reports IsZoom as false.
                    Binding zoomRationBinding = new Binding { Source = DesignControl, Path = new PropertyPath("ZoomRatioValue"), Mode = BindingMode.TwoWay };
                    BindingOperations.SetBinding(_ribbonMenu.ZoomRatioComboBox, ComboBox.TextProperty, zoomRationBinding);

                    this._ribbonMenu.ZoomRatioComboBox.IsEnabled = DesignControl.IsZoom;

                    // init browse control
                   
                    if (this.HmiBrowserObject != null)
                    {
                        // The browser panel receives the designed panel as its tree source,
                        // together with the designer itself.
                        this.HmiBrowserObject.Initial(this.DesignControl.ViewModel.DesignedPanel, this.DesignControl);
                    }
                    
                    this.ShapeLibObject.GroupBarObj.IsEnabled = true;
                    // The web branch makes the same Reload call with true, so the flag selects
                    // which gallery content is loaded.
                    this.ShapeLibObject.Reload(false);

                    if (this.ToolBoxControlObj != null)
                    {
                        this.ToolBoxControlObj.GroupBarObj.IsEnabled = true;
                        // The shared toolbox control is switched to the XAML toolbox view-model
                        // and redrawn before its click handler is re-attached.
                        this.ToolBoxControlObj.ViewModel = ToolboxViewModel.GetViewModel();
                        this.ToolBoxControlObj.RefreshToolBox();
                        this.ToolBoxControlObj.GroupItemClicked -= this.ToolBoxControlObjOnSelectedChanged;
                        this.ToolBoxControlObj.GroupItemClicked += this.ToolBoxControlObjOnSelectedChanged;
                        // The tool is reset to Pointer only when coming from a different XAML
                        // designer. For example, going from tab A to tab B resets it. A first
                        // activation, or arriving from a non-designer tab, leaves oldDesignControl
                        // null and keeps the current tool.
                        if (oldDesignControl != null && oldDesignControl.Name != DesignControl.Name)
                        {
                            this.ToolBoxControlObj.ResetPointer();
                            DesignDefaultMode.DesignerEnum = ToolEnum.Pointer;
                        }
                    }
                }
                // This subscription sits outside the DesignControl null check, so it is made for
                // every XAML designer activation. The fallback branch removes it again.
                GalleryInfoHelper.GalleryXamlInfoChanged -= this.GalleryInfoHelper_GalleryInfoChanged;
                GalleryInfoHelper.GalleryXamlInfoChanged += this.GalleryInfoHelper_GalleryInfoChanged;
            }
            else if (newControl.Content is WEBHMIDesignControl)
            {
                this.WebHMIDesignControl = (newControl.Content as WEBHMIDesignControl);

                if (this.WebHMIDesignControl != null)
                {
                    if (ToolBoxControlObj != null)
                    {
                        ToolBoxControlObj.ViewModel = WebToolboxViewModel.GetViewModel();
                        ToolBoxControlObj.RefreshToolBox();
                        ToolBoxControlObj.GroupItemClicked -= ToolBoxControlObjOnSelectedChanged;
                        ToolBoxControlObj.GroupItemClicked += ToolBoxControlObjOnSelectedChanged;

                        // Unlike the XAML branch, only the toolbox pointer is reset here;
                        // DesignDefaultMode.DesignerEnum keeps its current value.
                        if (oldDesignWebControl != null && oldDesignWebControl.Name != WebHMIDesignControl.Name)
                        {
                            ToolBoxControlObj.ResetPointer();
                        }
                    }

                    // init gallery
                    this.ShapeLibObject.GroupBarObj.IsEnabled = true;
                    this.ShapeLibObject.Reload(true);

                    if (this.HmiBrowserObject != null)
                    {
                        // The browser panel is given a JSON tree deserialized from the web
                        // view-model's WindowNodes, whereas the XAML branch passes a panel object.
                        var windowNodesJson = SearchAndReplaceHelper.DeserializeJSON(this.WebHMIDesignControl.ViewModel.WindowNodes);
                        this.HmiBrowserObject.Initial(windowNodesJson, this.WebHMIDesignControl);
                     
                    }

                    if (this.WebHMIDesignControl.ViewModel != null)
                    {
                        // Toolbox groups are enabled only while LoadBarVisibility equals Hidden.
                        // Visible or Collapsed disables them.
                        this.ToolBoxControlObj.GroupBarObj.IsEnabled = this.WebHMIDesignControl.ViewModel.LoadBarVisibility == Visibility.Hidden;
                        this.WebHMIDesignControl.ViewModel.NotifyActiveWindow();

                        // Each web view-model event below uses the same remove-then-add pair, so
                        // re-activating the tab never attaches a handler twice.
                        this.WebHMIDesignControl.ViewModel.RefreshModeEvent -= ViewModel_SelectChangedEvent;
                        this.WebHMIDesignControl.ViewModel.RefreshModeEvent += ViewModel_SelectChangedEvent;

                        this.WebHMIDesignControl.ViewModel.NodeNameChangedEvent -= ViewModel_NodeNameChangedEvent;
                        this.WebHMIDesignControl.ViewModel.NodeNameChangedEvent += ViewModel_NodeNameChangedEvent;

                        this.WebHMIDesignControl.ViewModel.WebWindowLoadedEvent -= this.ViewModel_WebWindowLoadedEvent;

                        this.WebHMIDesignControl.ViewModel.WebWindowLoadedEvent += this.ViewModel_WebWindowLoadedEvent;

                        this.WebHMIDesignControl.ViewModel.ExpressionChangedEvent -= ViewModel_ExpressionChangedEvent;
                        this.WebHMIDesignControl.ViewModel.ExpressionChangedEvent += ViewModel_ExpressionChangedEvent;

                        this.WebHMIDesignControl.ViewModel.WindowChildrenChangedEvent -= ViewModel_WindowChildrenChangedEvent;
                        this.WebHMIDesignControl.ViewModel.WindowChildrenChangedEvent += ViewModel_WindowChildrenChangedEvent;

                        this.WebHMIDesignControl.ViewModel.PanModeStatusChangedEvent -= ViewModel_PanModeStatusChangedEvent;
                        this.WebHMIDesignControl.ViewModel.PanModeStatusChangedEvent += ViewModel_PanModeStatusChangedEvent;

                        this.WebHMIDesignControl.ViewModel.AddGroupToGalleryEvent -= ViewModel_AddGroupToGalleryEvent;
                        this.WebHMIDesignControl.ViewModel.AddGroupToGalleryEvent += ViewModel_AddGroupToGalleryEvent;
                    }

                    // The JSON gallery notification is the web counterpart of the XAML one
                    // subscribed in the branch above, and is removed in the fallback branch.
                    GalleryInfoHelper.GalleryJsonInfoChanged -= this.GalleryInfoHelper_GalleryWebInfoChanged;
                    GalleryInfoHelper.GalleryJsonInfoChanged += this.GalleryInfoHelper_GalleryWebInfoChanged;
                }
            }
            else
            {
                // Known configuration views have their data refreshed on every activation. Content
                // that matches none of these types only goes through the shared cleanup below.
                if (newControl.Content is LantaDex.RTDB.Config.Remoting.OPCUA.View.UAConfigurationView)
                {
                    (newControl.Content as LantaDex.RTDB.Config.Remoting.OPCUA.View.UAConfigurationView).RefreshData();
                }
                else if (newControl.Content is LantaDex.RTDB.Config.Remoting.WebAPI.View.WebAPIConfigurationView)
                {
                    (newControl.Content as LantaDex.RTDB.Config.Remoting.WebAPI.View.WebAPIConfigurationView).RefreshData();
                }
                else if (newControl.Content is LantaDex.RTDB.Config.Remoting.Mqtt.View.TopicTagConfigView)
                {
                    (newControl.Content as LantaDex.RTDB.Config.Remoting.Mqtt.View.TopicTagConfigView).Refresh();
                }
                else if (newControl.Content is LantaDex.RTDB.Config.Variable.View.VariableView)
                {
                    (newControl.Content as LantaDex.RTDB.Config.Variable.View.VariableView).Refresh();
                }

                // With no designer active, both the toolbox pointer and the global design tool
                // return to Pointer.
                if (this.ToolBoxControlObj != null)
                {
                    this.ToolBoxControlObj.ResetPointer();
                    DesignDefaultMode.DesignerEnum = ToolEnum.Pointer;
                }

                if (this.HmiBrowserObject != null)
                {
                    this.HmiBrowserObject.Initial(null, null);
                }
                
                // Every handler attached in the XAML branch is detached here, so the inactive
                // designer no longer drives the main-window panels. Its selection is then cleared
                // and the reference dropped.
                if (this.DesignControl != null)
                {
                    // event -=
                    if (this.DesignControl.ViewModel != null)
                    {
                        this.DesignControl.ViewModel.BeforeUndoOrRedoPropertyChange -= DesignControl_BeforeUndoOrRedoPropertyChange;
                        this.DesignControl.ViewModel.Pasted -= this.OnElementPasged;
                    }

                    if (this.DesignControl.ViewModel?.DesignedPanel != null)
                    {
                        this.DesignControl.ViewModel.DesignedPanel.Children.Changed -= this.ChildrenOnChanged;
                    }

                    if (this.DesignControl.AdornerLayer != null)
                    {
                        this.DesignControl.AdornerLayer.ModeChangedEvent -= BoardOnModeChangedEvent;
                        this.DesignControl.MouseMove -= this.newDesignControl_MouseMove;
                    }

                    this.DesignControl.SelectedObjectChangedEvent -= BoardOnSelectedObjectChangedEvent;
                    // SelectedObject is set to null while the property-grid binding is still in
                    // place; that binding is cleared further down.
                    this.DesignControl.SelectedObject = null;
                    this.DesignControl = null;
                }

                if (this.WebHMIDesignControl != null)
                {
                    if (this.WebHMIDesignControl.ViewModel != null)
                    {
                        this.WebHMIDesignControl.ViewModel.RefreshModeEvent -= ViewModel_SelectChangedEvent;
                        this.WebHMIDesignControl.ViewModel.NodeNameChangedEvent -= ViewModel_NodeNameChangedEvent;
                    }
                    
                    // If the first WebTab item is a WebWindowRibbon, its zoom binding is cleared
                    // before all items of the tab are removed.
                    if (RibbonMenuObj.WebTab.Items.Count > 0)
                    {
                        var webWindowRibbon = RibbonMenuObj.WebTab.Items[0] as WebWindowRibbon;
                        if (webWindowRibbon != null)
                        {
                            BindingOperations.ClearBinding(webWindowRibbon.WebZoomRatioComboBox, ComboBox.TextProperty);
                        }
                       
                        RibbonMenuObj.WebTab.Items.Clear();
                    }

                    this.WebHMIDesignControl = null;
                }

                // The event, animation and extended-property editors are emptied, so none of them
                // keeps showing an element from the designer that was left.
                this.EventEditorObject.SelectedObject = null;
                this.AnimationEditorObject.SelectedObject = null;
                this.ExtendPropertyEditorObject.SelectedObject = null;

                BindingOperations.ClearBinding(PropertyGridBoxObject.PropertyGrid, PropertyGrid.SelectedObjectProperty);

                BindingOperations.ClearBinding(this._ribbonMenu.ZoomRatioComboBox, ComboBox.TextProperty);

                // Gallery and toolbox groups are disabled because no designer is active to receive
                // dropped items.
                this.ShapeLibObject.GroupBarObj.IsEnabled = false;
                this.ToolBoxControlObj.GroupBarObj.IsEnabled = false;

                // Pan, ruler and snap are reset both in the global DesignDefaultMode and on the
                // ribbon controls, so that the settings and the buttons show the same state.
                this.RibbonMenuModel.InitAlighment();
                DesignDefaultMode.CanPan = false;
                this._ribbonMenu.PanBtn.IsSelected = false;

                DesignDefaultMode.CanShowRuler = false;
                this._ribbonMenu.RulerChk.IsChecked = false;

                DesignDefaultMode.IsSnapToGrid = false;
                this._ribbonMenu.SnapChk.IsChecked = false;

                // Both gallery subscriptions are removed whichever designer kind was active, since
                // removing an absent handler has no effect.
                GalleryInfoHelper.GalleryXamlInfoChanged -= this.GalleryInfoHelper_GalleryInfoChanged;
                GalleryInfoHelper.GalleryJsonInfoChanged -= this.GalleryInfoHelper_GalleryWebInfoChanged;
            }
        }

        /// <summary>
        /// Handles the XAML designer's Pasted event. Only a paste of exactly one element qualifies.
        /// A null PasteElements list makes ?.Count null, which does not equal 1.
        /// </summary>
        private void OnElementPasged(object sender, PasteEventArgs e)
        {
            if (e.PasteElements?.Count == 1)
            {
                var element = e.PasteElements[0];
                var fpt = element as HMIFaceplateControl;
                // Continues only when the pasted element is an HMIFaceplateControl and is already
                // the designer's current selection.
                if (fpt != null && DesignControl != null && DesignControl.SelectedObject == fpt)
                {
                    // BeginInvoke queues SelectElementName on the designer's dispatcher, so the
                    // reselection by name runs after the current paste handling has returned.
                    this.DesignControl.Dispatcher.BeginInvoke(
                        new Action(
                            () =>
                                {
                                    this.DesignControl.SelectElementName(fpt.Name);
                                }));
                }
            }
        }
    }
}
