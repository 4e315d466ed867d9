/*
 * Handles events raised by the designer views, gallery helpers and editor panels inside the main
 * view model. When the web window loads and the WPF designer holds pasteable clipboard data, the
 * XAML strings are loaded as HMI elements. Each element is mapped to its web counterpart with a
 * type-specific KEY suffix, and the model is sent as JSON through the web designer's command
 * proxy. If the web designer has no file path yet, the paste is only flagged. Gallery events set
 * the WPF designer's tool mode or are forwarded to the web designer, and animation, action and
 * script editor events go to the designer view model after a BeforeRedoProcessResult check. Two
 * fields are shared: _currentSelectObj, written by selection changes and read by the mouse-move
 * drag feedback, and isIn, which keeps cursor changes from repeating on every move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml;
using Delta.Windows.ControlCommon;
using LantaDex.HMI.AnimationEditor.Events;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Common;
using LantaDex.HMI.Designer.Copy;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.MainControl;
using LantaDex.HMI.WebDesigner.Model;
using LantaDex.HMI.WebDesigner.View;
using LantaDex.HMI.WebDesigner.WebHMI;
using DiaView.HMIBrowseControl;
using DiaView.MainFrame.Interface;
using DiaView.PropertyGrid.Extend;
using DVStudio.View;
using DVStudio.WindowSearchAndReplace.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SCADA.HMI.Windows.HMIGroups;
using LantaDex.HMI.AnimationEditor.View;
using LantaDex.HMI.ExtendPropertyEditor.View;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel : NotificationObject
    {
        #region Events

        /// <summary>
        /// WebWindow Loaded, Paste Action Process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebHMIDesignControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler acts only when the WPF designer exists and its view model reports
            // CanPaste; otherwise it does nothing, and no pending paste is recorded.
            if (_designControl != null && _designControl.ViewModel.CanPaste())
            {
                // A non-null FilePath means the web designer can take the data now. Without one,
                // only NeedPaste is set and no clipboard data is read.
                if (_webHMIDesignControl.FilePath != null)
                {
                    // A null clipboard result ends the handler before anything is sent.
                    var copyPasteObj = HMICopyPasteHelper.GetClipboardData();
                    if (copyPasteObj == null) return;
                    // The direct cast requires Objects to be a List<object>, and Cast<string>
                    // throws InvalidCastException when it reaches an entry that is not a string.
                    var item = (List<object>) copyPasteObj.Objects;
                    var strings = item.Cast<string>().ToList();
                    // If the clipboard holds no strings, no model is built and CopyFromWPF is not
                    // called.
                    if (strings != null && strings.Count > 0)
                    {
                        var result = new List<HMIElement>();
                        // Each string is parsed as XAML through an XmlTextReader and cast to
                        // HMIElement, and result keeps the clipboard order. Malformed XAML throws
                        // from XamlReader.Load, and a root that is not an HMIElement throws
                        // InvalidCastException, so one bad entry stops the whole paste.
                        result.AddRange(strings.Select(s => new StringReader(s)).Select(
                            stringReader =>
                                (HMIElement)
                                    XamlReader.Load(new XmlTextReader(stringReader))));

                        // The model bundles everything the web side receives: the clipboard Guid
                        // as text, the image paths, the source project path and the mapped
                        // elements.
                        var model = new WebClipboardModel();
                        model.guid = copyPasteObj.Guid.ToString();
                        // Only the keys of HmiDictionary are sent as image file paths; the
                        // dictionary values are not part of the model.
                        model.ImageFilePaths =
                            copyPasteObj.HmiDictionary.Select(p => p.Key).ToArray();
                        model.ProjectPath = copyPasteObj.ProjectPath;
                        model.Data = new WebHMIElementCollection();
                        foreach (HMIElement element in result)
                        {
                            // Dispatch uses the runtime type's short Name, without namespace. A
                            // type with no matching case falls through the switch and is left out
                            // of model.Data without any error.
                            string hMIElementType = element.GetType().Name;
                            switch (hMIElementType)
                            {
                                case "HMILine":
                                    // Every case follows one pattern: build the web object with
                                    // that type's CreateMapperInstance, then set KEY to preKEY
                                    // plus a fixed suffix. For example, a preKEY of "p_" gives
                                    // "p_Line" here.
                                    var webLine = WebLine.CreateMapperInstance(element);
                                    webLine.KEY = webLine.preKEY + "Line";
                                    model.Data.Add(webLine);
                                    break;
                                case "HMIRectangle":
                                    // Rectangles get the suffix "Rect", which differs from the
                                    // source type name.
                                    var webRect = WebRect.CreateMapperInstance(element);
                                    webRect.KEY = webRect.preKEY + "Rect";
                                    model.Data.Add(webRect);
                                    break;
                                case "HMIRoundRectangle":
                                    var webRoundRectangle =
                                        WebRoundRectangle.CreateMapperInstance(element);
                                    webRoundRectangle.KEY = webRoundRectangle.preKEY +
                                                            "RoundRectangle";
                                    model.Data.Add(webRoundRectangle);
                                    break;
                                case "HMIEllipse":
                                    var webEllipse = WebEllipse.CreateMapperInstance(element);
                                    webEllipse.KEY = webEllipse.preKEY + "Ellipse";
                                    model.Data.Add(webEllipse);
                                    break;
                                case "HMIPolyLine":
                                    // Polylines and polygons use separate mappers and suffixes,
                                    // even though both are point-based shapes.
                                    var webPolyLine = WebPolyLine.CreateMapperInstance(element);
                                    webPolyLine.KEY = webPolyLine.preKEY + "PolyLine";
                                    model.Data.Add(webPolyLine);
                                    break;
                                case "HMIPolygon":
                                    var webPolygon = WebPolygon.CreateMapperInstance(element);
                                    webPolygon.KEY = webPolygon.preKEY + "Polygon";
                                    model.Data.Add(webPolygon);
                                    break;
                                case "HMIBezierCurve":
                                    var webBezierCurve =
                                        WebBezierCurve.CreateMapperInstance(element);
                                    webBezierCurve.KEY = webBezierCurve.preKEY + "BezierCurve";
                                    model.Data.Add(webBezierCurve);
                                    break;
                                case "HMIClosedCurve":
                                    var webHMIClosedCurve =
                                        WebClosedCurve.CreateMapperInstance(element);
                                    webHMIClosedCurve.KEY = webHMIClosedCurve.preKEY +
                                                            "ClosedCurve";
                                    model.Data.Add(webHMIClosedCurve);
                                    break;
                                case "HMIArc":
                                    // Arc, Pie and Arch are three separate cases with their own
                                    // mappers and suffixes.
                                    var webHMIArc = WebArc.CreateMapperInstance(element);
                                    webHMIArc.KEY = webHMIArc.preKEY + "Arc";
                                    model.Data.Add(webHMIArc);
                                    break;
                                case "HMIPie":
                                    var webHMIPie = WebPie.CreateMapperInstance(element);
                                    webHMIPie.KEY = webHMIPie.preKEY + "Pie";
                                    model.Data.Add(webHMIPie);
                                    break;
                                case "HMIArch":
                                    var webHMIArch = WebArch.CreateMapperInstance(element);
                                    webHMIArch.KEY = webHMIArch.preKEY + "Arch";
                                    model.Data.Add(webHMIArch);
                                    break;
                                case "HMIPipe":
                                    // Pipes map one-to-one to WebPipe with the suffix "Pipe".
                                    var webHMIPipe = WebPipe.CreateMapperInstance(element);
                                    webHMIPipe.KEY = webHMIPipe.preKEY + "Pipe";
                                    model.Data.Add(webHMIPipe);
                                    break;

                                case "HMIText":
                                    // Text elements map to WebText with the suffix "Text".
                                    var webText = WebText.CreateMapperInstance(element);
                                    webText.KEY = webText.preKEY + "Text";
                                    model.Data.Add(webText);
                                    break;
                                case "HMIGroup":
                                    // Groups keep the "HMIGroup" prefix in their suffix, unlike
                                    // the other cases, which drop "HMI".
                                    var webHMIGroup = WebHMIGroup.CreateMapperInstance(element);
                                    webHMIGroup.KEY = webHMIGroup.preKEY + "HMIGroup";
                                    model.Data.Add(webHMIGroup);
                                    break;
                                case "HMIButton":
                                    // The form controls (button, check box, combo box, label, text
                                    // box, password box, date pickers) each map to a web control
                                    // of the same role.
                                    var webButton = WebButton.CreateMapperInstance(element);
                                    webButton.KEY = webButton.preKEY + "Button";
                                    model.Data.Add(webButton);
                                    break;
                                case "HMICheckBox":
                                    var webCheckBox = WebCheckBox.CreateMapperInstance(element);
                                    webCheckBox.KEY = webCheckBox.preKEY + "CheckBox";
                                    model.Data.Add(webCheckBox);
                                    break;
                                case "HMIComboBox":
                                    var webComboBox = WebComboBox.CreateMapperInstance(element);
                                    webComboBox.KEY = webComboBox.preKEY + "ComboBox";
                                    model.Data.Add(webComboBox);
                                    break;
                                case "HMILabel":
                                    var webLabel = WebLabel.CreateMapperInstance(element);
                                    webLabel.KEY = webLabel.preKEY + "Label";
                                    model.Data.Add(webLabel);
                                    break;
                                case "HMITextBox":
                                    var webTextBox = WebTextBox.CreateMapperInstance(element);
                                    webTextBox.KEY = webTextBox.preKEY + "TextBox";
                                    model.Data.Add(webTextBox);
                                    break;
                                case "HMIPasswordBox":
                                    // HMIPasswordBox maps to WebPassword, and its suffix is
                                    // "Password" rather than "PasswordBox".
                                    var webPassword = WebPassword.CreateMapperInstance(element);
                                    webPassword.KEY = webPassword.preKEY + "Password";
                                    model.Data.Add(webPassword);
                                    break;
                                case "HMIDateTimePicker":
                                    var webDateTimePicker =
                                        WebDateTimePicker.CreateMapperInstance(element);
                                    webDateTimePicker.KEY = webDateTimePicker.preKEY +
                                                            "DateTimePicker";
                                    model.Data.Add(webDateTimePicker);
                                    break;
                                case "HMIDatePicker":
                                    var webDatePicker = WebDatePicker.CreateMapperInstance(element);
                                    webDatePicker.KEY = webDatePicker.preKEY + "DatePicker";
                                    model.Data.Add(webDatePicker);
                                    break;
                                case "HMIImage":
                                case "HMIGifImage":
                                    // Static and GIF images share one mapper, which also receives
                                    // the type name so it can tell them apart. Both end up with
                                    // the suffix "Image".
                                    var webImage = WebImage.CreateMapperInstance(element, hMIElementType);
                                    webImage.KEY = webImage.preKEY + "Image";
                                    model.Data.Add(webImage);
                                    break;
                                case "HMIDigital":
                                    // HMIDigital is mapped to WebNixieTube, and the key suffix
                                    // follows the web name "NixieTube".
                                    var webNixieTube = WebNixieTube.CreateMapperInstance(element);
                                    webNixieTube.KEY = webNixieTube.preKEY + "NixieTube";
                                    model.Data.Add(webNixieTube);
                                    break;
                                case "HMIRtLineChart":
                                case "HMIHtLineChart":
                                    // Real-time and historical line charts share WebTrendChart.
                                    // The type name is passed along so the mapper can tell them
                                    // apart, and both get the suffix "TrendChart".
                                    var webTrendChart = WebTrendChart.CreateMapperInstance(element, hMIElementType);
                                    webTrendChart.KEY = webTrendChart.preKEY + "TrendChart";
                                    model.Data.Add(webTrendChart);
                                    break;
                                case "HMIRtPieChart":
                                    // Only the real-time pie chart type has a case here.
                                    var webPieChart = WebPieChart.CreateMapperInstance(element);
                                    webPieChart.KEY = webPieChart.preKEY + "PieChart";
                                    model.Data.Add(webPieChart);
                                    break;
                                case "HMIAdvancedAlarmWindow":
                                    // HMIAdvancedAlarmWindow becomes WebAlarmWindow with the
                                    // suffix "AlarmWindow".
                                    var webAlarmWindow = WebAlarmWindow.CreateMapperInstance(element);
                                    webAlarmWindow.KEY = webAlarmWindow.preKEY + "AlarmWindow";
                                    model.Data.Add(webAlarmWindow);
                                    break;
                                case "HMIWebBrowser":
                                    // The web browser element is mapped to an iframe object with
                                    // the suffix "Iframe".
                                    var webIframe = WebIframe.CreateMapperInstance(element);
                                    webIframe.KEY = webIframe.preKEY + "Iframe";
                                    model.Data.Add(webIframe);
                                    break;
                                case "HMICircleGauge":
                                    var webCircleGauge = WebCircleGauge.CreateMapperInstance(element);
                                    // The suffix "CircularGauge" differs from the source type name
                                    // HMICircleGauge.
                                    webCircleGauge.KEY = webCircleGauge.preKEY + "CircularGauge";
                                    model.Data.Add(webCircleGauge);
                                    break;
                                case "HMIReport":
                                    var webReport =
                                        WebReport.CreateMapperInstance(element);
                                    webReport.KEY = webReport.preKEY + "Report";
                                    model.Data.Add(webReport);
                                    break;
                            }
                        }
                        // The payload is one string: the literal prefix "diaview/json?" followed
                        // directly by the serialized model, with no separator or encoding applied
                        // to the JSON.
                        string jsonData = "diaview/json?" + JsonConvert.SerializeObject(model);
                        // The web designer receives the payload through its command proxy.
                        // Elements dropped by the switch are simply absent from it.
                        _webHMIDesignControl.ViewModel.CommandProxy.CopyFromWPF(jsonData);
                    }
                }
                else
                {
                    // The paste is only marked as pending on the web control here; nothing in this
                    // method reads the clipboard for it.
                    _webHMIDesignControl.NeedPaste = true;
                }              
            }
        }

        /// <summary>
        /// GalleryInfoHelper Event, 向列表中添加图库相关的Json信息，这里是选中图库导致了相关的事件
        /// </summary>
        /// <param name="info"></param>
        private void GalleryInfoHelper_GalleryInfoChanged(string info)
        {
            // Gallery selection changes matter only while the active view is the WPF element
            // designer; other views ignore them.
            if ((_ribbonMenuViewModel.ActiveView as HMIElementDesigner) != null)
            {
                // Any exception while setting the mode is swallowed, so a failure leaves whatever
                // settings were already applied.
                try
                {
                    // A null or empty info switches back to multiple selection, and any other text
                    // selects the GROUP tool. GroupInfo is stored in both cases, so the mode and
                    // the stored info stay paired.
                    if (string.IsNullOrEmpty(info))
                    {
                        DesignDefaultMode.DesignerEnum = ToolEnum.MULTIPLESELECTION;
                    }
                    else if (!string.IsNullOrEmpty(info))
                    {
                        DesignDefaultMode.DesignerEnum = ToolEnum.GROUP;
                    }
                    DesignDefaultMode.GroupInfo = info;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Web GalleryInfoHelper Event, 向列表中添加图库相关的Json信息，这里是选中图库导致了相关的事件
        /// </summary>
        /// <param name="info"></param>
        private void GalleryInfoHelper_GalleryWebInfoChanged(string info)
        {
            // This is the web counterpart of the handler above; it runs only while a web design
            // control is the active view.
            if (_ribbonMenuViewModel.ActiveView is WEBHMIDesignControl)
            {
                try
                {
                    // A null or empty info sends nothing to the web designer, and the tool mode is
                    // left unchanged.
                    if (!string.IsNullOrEmpty(info))
                    {
                        // Errors from the proxy call are swallowed, so a failed selection leaves
                        // no visible trace here.
                        _webHMIDesignControl.ViewModel.CommandProxy.SelectGalllery(info);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// HmiGallery GroupInfo change Event
        /// </summary>
        private void GalleryInfoHelper_GalleryGroupChanged()
        {
            try
            {
                // The category JSON is rebuilt from GetCategoryItems on every group change. If
                // serialization throws, the previous GalleryClassJsonInfo stays in place.
                GalleryInfoHelper.GalleryClassJsonInfo =JsonConvert.SerializeObject(GetCategoryItems());
            }
            catch
            {
            }
        }

        /// <summary>
        /// PanMode State Changed Event
        /// </summary>
        /// <param name="state"></param>
        private void ViewModel_PanModeStatusChangedEvent(bool state)
        {
            // The pan button lives on the first item of the web tab. An empty tab, or a first item
            // that is not a WebWindowRibbon, leaves the button untouched.
            if (RibbonMenuObj.WebTab.Items.Count > 0)
            {
                var tab = RibbonMenuObj.WebTab.Items[0] as WebWindowRibbon;
                if (tab != null)
                    tab.WebPanBtn.IsSelected = state;
            }
        }

        /// <summary>
        /// Web Asynchronous Expand ProjectTreeView
        /// </summary>
        private void ViewModel_WindowChildrenChangedEvent(string windowNodeStr)
        {
            // The tree is refreshed only while the browse control is hosting a web design control.
            var currentDesignControl = HmiBrowserObject.UserControl as WEBHMIDesignControl;
            if (currentDesignControl != null)
            {
                // The window node arrives as JSON text and is turned back into a node object
                // before the tree is initialised.
                var targetNode = SearchAndReplaceHelper.DeserializeJSON(windowNodeStr);
                // Comparing control names ties the update to the web control this view model
                // tracks, so a notification about another window does not rebuild the tree.
                if (WebHMIDesignControl != null &&
                    String.Equals(currentDesignControl.Name, WebHMIDesignControl.Name))
                    if (HmiBrowserObject != null)
                    {
                        // Initial receives both the target node and the web design control, which
                        // expands the project tree to that window.
                        HmiBrowserObject.Initial(targetNode, WebHMIDesignControl);
                    }
            }
        }

        /// <summary>
        /// Web Gallery Add group Event
        /// </summary>
        private void ViewModel_AddGroupToGalleryEvent(string categoryName, string groupName, string groupData)
        {
            // Without a shape library the group data is not decoded at all.
            if (ShapeLibObject != null)
            {
                // groupData is Base64 text of UTF-8 JSON and is decoded in that order: Base64,
                // then UTF-8, then JSON. Invalid Base64 throws FormatException. The web group is
                // converted as a web window is (WebWindowGroupNode.TransferProjectFile).
                var hmiGroup = JsonConvert.DeserializeObject<WebHMIGroup>(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(groupData))).ConvertToHMIElement();
                // If the library has no view model, the decoded group is discarded and no category
                // changes.
                if (ShapeLibObject.VM != null)
                {
                    // The converted element is added to the category named by categoryName.
                    ShapeLibObject.VM.AddSymbolToCategory(hmiGroup, categoryName);
                }             
            }
        }

        /// <summary>
        /// WebWindow Loaded Event
        /// </summary>
        private void ViewModel_WebWindowLoadedEvent()
        {
            // Once a web window has loaded, the toolbox group bar is enabled and the toolbox is
            // refreshed. Nothing happens if the toolbox control is absent.
            if (ToolBoxControlObj != null)
            {
                ToolBoxControlObj.GroupBarObj.IsEnabled = true;
                ToolBoxControlObj.RefreshToolBox();
            }
        }

        /// <summary>
        /// Vbs转Js Event
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private string ViewModel_ExpressionChangedEvent(string expression)
        {
            // The converted script is returned directly to whoever raised the event, with the two
            // flags fixed to false and true.
            return Vbs2JsCompiler(expression, false, true);
        }

        /// <summary>
        /// Gives cursor feedback while a selected group is dragged from the designer over the shape
        /// library. Everything depends on four conditions: the current selection is an HMIGroup,
        /// the left button is pressed, the library has been laid out with a non-zero size, and the
        /// select mode is single.
        /// </summary>
        private void newDesignControl_MouseMove(object sender, MouseEventArgs e)
        {
            var control = sender as HMIElementDesigner;
            if (control == null)
            {
                return;
            }
            if ((_currentSelectObj is HMIGroup) && e.LeftButton == MouseButtonState.Pressed && ShapeLibObject != null && ShapeLibObject.RenderSize != new Size(0,0) && DesignDefaultMode.SelectMode ==DesignDefaultMode.SelectionMode.Single)
            {
                // The point is taken relative to the library, and the rect starts at its origin,
                // so Contains tests whether the pointer is inside the library. The exact top-left
                // point (0,0) is treated as outside.
                var  point = e.GetPosition(ShapeLibObject);
                var rect = new Rect(ShapeLibObject.RenderSize);
                if (rect.Contains(point) && point != new Point(0,0))
                {
                    // A second hit test uses the current shape view, so entering the library alone
                    // does not switch the cursor.
                    ShapeView currentShapeView=ShapeLibObject.GroupBarObj.CurrentShapeView;
                    if (currentShapeView != null)
                    {
                        var rect2 = new Rect(currentShapeView.RenderSize);             
                        if (rect2.Contains(Mouse.GetPosition(currentShapeView)))
                        {
                            // isIn makes the entry switch happen once per entry, not on every
                            // mouse move; a new Cursor is loaded from the resource stream each
                            // time the pointer enters.
                            if (!isIn)
                            {

                                // The drag cursor is read from an application resource at a
                                // relative URI; if the resource cannot be found, GetResourceStream
                                // does not give a usable stream.
                                Cursor cur =
                                    new Cursor(
                                        Application.GetResourceStream(new Uri("/Images/Cursors/drag.cur", UriKind.Relative))
                                            .Stream);
                                control.AdornerLayer.Cursor = cur;
                                // IsMouseInOtherCanvas tells the designer view model that the
                                // pointer is over the library rather than the design canvas.
                                control.ViewModel.IsMouseInOtherCanvas = true;
                                isIn = true;
                            }
                        }
                        else
                        {
                            // Leaving the shape view while still inside the library restores the
                            // SizeAll cursor and clears the flag.
                            if (isIn)
                            {
                                control.AdornerLayer.Cursor = Cursors.SizeAll;
                                control.ViewModel.IsMouseInOtherCanvas = false;
                                isIn = false;
                            }
                        }

                    }
                }
                else
                {
                    // Leaving the library entirely resets the same way. When the outer conditions
                    // stop holding, no branch runs, and isIn and the cursor keep their last
                    // values.
                    if (isIn)
                    {
                        control.AdornerLayer.Cursor = Cursors.SizeAll;
                        control.ViewModel.IsMouseInOtherCanvas = false;
                        isIn = false;
                    }
                }
            }
        }

        /// <summary>
        /// BoardOnSelectedObjectChangedEvent
        /// </summary>
        /// <param name="selectedObject"></param>
        private void BoardOnSelectedObjectChangedEvent(object selectedObject)
        {

            // Only HMIElement selections are used. Any other object, including null, leaves
            // _currentSelectObj and the editors' selections as they were.
            var hMIElement = selectedObject as HMIElement;
            if (hMIElement != null)
            {
                _currentSelectObj = hMIElement;
               
                // The animation, event and extended property editors are all pointed at the same
                // selected object, so they show one element together.
                AnimationEditorObject.SelectedObject = selectedObject;
                EventEditorObject.SelectedObject=selectedObject;
                ExtendPropertyEditorObject.SelectedObject=selectedObject;
            }
        }

        /// <summary>
        /// Animation值改变时触发
        /// </summary>
        /// <param name="selectedObject">选中的对象</param>
        /// <param name="eventArgs">动画参数</param>
        private void AnimationOnAnimationValueChanged(object selectedObject, AnimationEventArgs eventArgs)
        {
            // The change is dropped when the args are null or BeforeRedoProcessResult returns
            // false. Otherwise the old value, new value and animation name go to the designer view
            // model in that order.
            if (eventArgs == null || !BeforeRedoProcessResult()) return;
            HMIAnimation oldValue = eventArgs.OriginModelOldValue;
            HMIAnimation newValue = eventArgs.OriginModelNewValue;
            string animationName = eventArgs.AnimationName;
            DesignControl.ViewModel.HMIElementAnimationChanged(selectedObject as HMIElement, oldValue, newValue, animationName);
        }

        /// <summary>
        /// Event添加时触发
        /// </summary>
        /// <param name="selectedObject">选中的对象</param>
        /// <param name="eventArgs">事件参数</param>
        private void ActionOnAddAction(object selectedObject, ActionEventArgs eventArgs)
        {
            // An added action passes only its new value and name, since there is no prior value.
            if (eventArgs == null || !BeforeRedoProcessResult()) return;
            HMIAction newValue = eventArgs.OriginModelNewValue;
            string actionName = eventArgs.ActionName;
            DesignControl.ViewModel.HMIElementActionEventAdd(selectedObject as HMIElement, newValue, actionName);
        }

        /// <summary>
        /// Event值改变时触发
        /// </summary>
        /// <param name="selectedObject">选中的对象</param>
        /// <param name="eventArgs">事件参数</param>
        private void ActionOnActionValueChanged(object selectedObject, ActionEventArgs eventArgs)
        {
            // This call passes the new action before the old one, the reverse of the animation
            // handler's old-then-new order.
            if (eventArgs == null || !BeforeRedoProcessResult()) return;
            HMIAction newValue = eventArgs.OriginModelNewValue;
            HMIAction oldValue = eventArgs.OriginModelOldValue;
            string actionName = eventArgs.ActionName;
            DesignControl.ViewModel.HMIElementActionEventChanged(selectedObject as HMIElement, newValue, oldValue, actionName);
        }

        /// <summary>
        /// Event删除时触发
        /// </summary>
        /// <param name="selectedObject">选中的对象</param>
        /// <param name="eventArgs">事件参数</param>
        private void EventEditorViewModelOnDeleteAction(object selectedObject, ActionEventArgs eventArgs)
        {
            if (eventArgs == null || !BeforeRedoProcessResult()) return;
            // On delete, the local named newValue actually holds OriginModelOldValue, which is the
            // action being removed.
            HMIAction newValue = eventArgs.OriginModelOldValue;
            string actionName = eventArgs.ActionName;
            DesignControl.ViewModel.HMIElementActionEventDelete(selectedObject as HMIElement, newValue, actionName);
        }

        /// <summary>
        /// 窗口脚本改变时触发
        /// </summary>
        /// <param name="selectedObject">选中的对象</param>
        /// <param name="eventArgs">脚本参数</param>
        private void EventEditorViewModelOnWindowScriptChanged(object selectedObject, WindowScriptEventArgs eventArgs)
        {
            // Window script changes use the same null and BeforeRedoProcessResult checks as the
            // handlers above.
            if (eventArgs == null || !BeforeRedoProcessResult()) return;
            var newValue = eventArgs.NewChildScript;
            var oldValue = eventArgs.OldChildScript;
            // The script change is applied only when DesignControl is an HMIDesignControl with a
            // view model; otherwise it is dropped after the checks.
            var designer = DesignControl as HMIDesignControl;
            if (designer != null && designer.ViewModel != null)
            {
                designer.ViewModel.HMIWindowScriptChange(selectedObject as HMIElement, newValue, oldValue);
            }
        }

        /// <summary>
        /// 窗口快捷键脚本改变时触发
        /// </summary>
        /// <param name="selectedObject">选中的对象</param>
        /// <param name="eventArgs">脚本参数</param>
        private void EventEditorViewModelOnWindowShortcutScriptChanged(object selectedObject, WindowShortcutScriptEventArgs eventArgs)
        {
            // Shortcut script changes follow the same checks and the same designer-type condition
            // as window script changes.
            if (eventArgs == null || !BeforeRedoProcessResult()) return;
            var newValue = eventArgs.NewChildScript;
            var oldValue = eventArgs.OldChildScript;
            var designer = DesignControl as HMIDesignControl;
            if (designer != null && designer.ViewModel != null)
            {
                designer.ViewModel.HMIWindowShortcutScriptChange(selectedObject as HMIElement, newValue, oldValue);
            }
        }

        /// <summary>
        /// 属性改变之前回调，更改属性面板应用方式
        /// </summary>
        private void DesignControl_BeforeUndoOrRedoPropertyChange(object sender, EventArgs e)
        {
            // Before an undo or redo changes a property, the property grid is switched to apply
            // values on LOSTFOCUS.
            PropertyGridBoxObject.PropertyValueChangedSource = PropertyValueChangedSource.LOSTFOCUS;
        }
        #endregion

    }
}
