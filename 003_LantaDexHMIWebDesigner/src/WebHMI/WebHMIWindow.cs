/*
 * Converts a designer-side HMIWindow into a serializable web window model and back again.
 * CreateMapperInstance lets AutoMapper copy same-named properties, then in an after-map step
 * builds the background brush, turns each child into a web element chosen by the child's runtime
 * type name, stamps it with a KEY string and generates the window's events. The reverse methods
 * read that KEY back, cast each child to the matching web type and call its own
 * ConvertToHMIElement. The KEY suffixes written in the forward table and the literal labels in
 * both reverse tables therefore form one shared contract. Children whose type or KEY matches no
 * case are dropped without error in every direction, so a round trip keeps only supported element
 * kinds, in their original order.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIWindows;
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Web-side counterpart of a whole designer window, holding its background, its top-level child
    /// elements and its bound events; it is the entry point for converting a full window in either
    /// direction. Nothing in this class initializes Children or Events, so both stay null until
    /// CreateMapperInstance fills them or a deserializer sets them.
    /// </summary>
    public class WebHMIWindow : WebHMIElement
    {

        /// <summary>
        /// 元素背景-有许多子属性构成
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Brush>))]
        public Brush Background
        {
            // Serialized through CustomBGConverter as the attribute above says;
            // CreateMapperInstance never lets AutoMapper copy this member but builds it from
            // several source values in its after-map step.
            get;
            set;
        }

        /// <summary>
        /// 控件集合——控件(包括所有图元和控件)
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.OnlyForDesigner)]
        public WebHMIElementCollection Children { get; set; }


        /// <summary>
        /// Not among the ignored members, so AutoMapper fills it only when the source HMIWindow
        /// exposes a readable property with a matching name; otherwise it keeps its default value.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 元素集合——只包括控件
        /// </summary>
        public WebHMIElement this[string key]
        {
            // Lookup is delegated entirely to Children, so this indexer throws a
            // NullReferenceException while Children is still null, and an absent key behaves
            // however WebHMIElementCollection's own indexer behaves.
            get { return Children[key]; }
        }

        /// <summary>
        /// 事件集合-绑定的事件组
        /// </summary>
        public List<WebEventElement> Events { get; set; }
        /// <summary>
        /// Builds a fresh MapperConfiguration on every call, so each conversion pays the
        /// configuration cost again and no mapper is shared between calls; the result is a newly
        /// created WebHMIWindow.
        /// </summary>
        public static WebHMIWindow CreateMapperInstance(HMIWindow window)
        {
            // The lambda only records mapping rules; nothing is copied until the mapper created
            // below is asked to Map the window.
            var config = new MapperConfiguration(cfg =>
            {
                // Returning false for every field restricts mapping to properties, so public
                // fields on HMIWindow are never copied even when a destination member shares their
                // name.
                cfg.ShouldMapField = (f) => false;
                // Events, Children and Background are excluded from name-based copying because
                // AfterMap builds each of them from source values; removing an Ignore would let
                // AutoMapper attempt a direct copy of the same-named source member first.
                cfg.CreateMap<HMIWindow, WebHMIWindow>()
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Children, opt => opt.Ignore())
                    .ForMember(p => p.Background, opt => opt.Ignore())
                    .AfterMap((src, dest) =>
                    {
                        #region 背景转化
                        // The brush is derived from four inputs together: the image flag, the
                        // image, the fill location and the plain background. FillLocation is
                        // passed as its ToString text, so the helper receives its textual form
                        // rather than a numeric value.
                        dest.Background = CommonDataTransHelper.GenerateWebBrush(src.IsImage, src.BackgroundImage, src.FillLocation.ToString(), src.Background);
                        #endregion

                        #region 子元素转化
                        // A new collection is created even when the source has no children, so a
                        // mapped window always ends up with a non-null, possibly empty Children.
                        WebHMIElementCollection col = new WebHMIElementCollection();
                        // Only the top-level children are walked here, in source order, and col
                        // keeps that order; anything nested inside a group is left to the group's
                        // own converter.
                        foreach (var ctrl in src.Children)
                        {
                            // The short runtime type name drives the switch, so the namespace is
                            // ignored and a subclass of any listed designer type, having its own
                            // Name, falls through to default.
                            string key = ctrl.GetType().Name;
                            switch (key)
                            {
                                case "HMILine":
                                    // Every case repeats three steps: build the web element from
                                    // the control, assign its KEY, add it to col; a case that
                                    // skipped the Add would convert the element and then lose it.
                                    var line = WebLine.CreateMapperInstance(ctrl);
                                    // The KEY built here must match a case label in
                                    // ConvertToHMIElement and ConvertToHMIElementBach exactly, or
                                    // the element is silently dropped on the way back. Those
                                    // labels read like "LantaDex.WebHMI.Line", so preKEY plus this
                                    // suffix must produce exactly that text. Several suffixes
                                    // differ from the designer type name: HMIDigital gives
                                    // NixieTube, HMIWebBrowser gives Iframe, HMICircleGauge gives
                                    // CircularGauge, and HMIGroup keeps its HMI prefix. Change a
                                    // suffix only together with both reverse tables.
                                    line.KEY = line.preKEY  + "Line";
                                    col.Add(line);
                                    break;
                                case "HMIRectangle":
                                    var rect = WebRect.CreateMapperInstance(ctrl);
                                    rect.KEY = rect.preKEY + "Rect";
                                    col.Add(rect);
                                    break;
                                case "HMIRoundRectangle":
                                    var roundrect = WebRoundRectangle.CreateMapperInstance(ctrl);
                                    roundrect.KEY = roundrect.preKEY + "RoundRectangle";
                                    col.Add(roundrect);
                                    break;
                                case "HMIEllipse":
                                    var ellipse = WebEllipse.CreateMapperInstance(ctrl);
                                    ellipse.KEY = ellipse.preKEY + "Ellipse";
                                    col.Add(ellipse);
                                    break;
                                case "HMIPolyLine":
                                    var polyline = WebPolyLine.CreateMapperInstance(ctrl);
                                    polyline.KEY = polyline.preKEY + "PolyLine";
                                    col.Add(polyline);
                                    break;
                                case "HMIPolygon":
                                    var polygon = WebPolygon.CreateMapperInstance(ctrl);
                                    polygon.KEY = polygon.preKEY + "Polygon";
                                    col.Add(polygon);
                                    break;
                                case "HMIBezierCurve":
                                    var beziercurve = WebBezierCurve.CreateMapperInstance(ctrl);
                                    beziercurve.KEY = beziercurve.preKEY + "BezierCurve";
                                    col.Add(beziercurve);
                                    break;
                                case "HMIClosedCurve":
                                    var closedcurve = WebClosedCurve.CreateMapperInstance(ctrl);
                                    closedcurve.KEY = closedcurve.preKEY + "ClosedCurve";
                                    col.Add(closedcurve);
                                    break;
                                case "HMIArc":
                                    var arc = WebArc.CreateMapperInstance(ctrl);
                                    arc.KEY = arc.preKEY + "Arc";
                                    col.Add(arc);
                                    break;
                                case "HMIPie":
                                    var pie = WebPie.CreateMapperInstance(ctrl);
                                    pie.KEY = pie.preKEY + "Pie";
                                    col.Add(pie);
                                    break;
                                case "HMIArch":
                                    var arch = WebArch.CreateMapperInstance(ctrl);
                                    arch.KEY = arch.preKEY + "Arch";
                                    col.Add(arch);
                                    break;
                                case "HMIPipe":
                                    var pipe = WebPipe.CreateMapperInstance(ctrl);
                                    pipe.KEY = pipe.preKEY + "Pipe";
                                    col.Add(pipe);
                                    break;
                                case "HMIText":
                                    var text = WebText.CreateMapperInstance(ctrl);
                                    text.KEY = text.preKEY + "Text";
                                    col.Add(text);
                                    break;
                                case "HMIGroup":
                                    // The whole group control goes to
                                    // WebHMIGroup.CreateMapperInstance; only the group itself is
                                    // added to col, and its contents are converted there, not by
                                    // this loop.
                                    var group = WebHMIGroup.CreateMapperInstance(ctrl);
                                    group.KEY = group.preKEY + "HMIGroup";
                                    col.Add(group);
                                    break;
                                case "HMIButton":
                                    var button = WebButton.CreateMapperInstance(ctrl);
                                    button.KEY = button.preKEY + "Button";
                                    col.Add(button);
                                    break;
                                case "HMICheckBox":
                                    var checkbox = WebCheckBox.CreateMapperInstance(ctrl);
                                    checkbox.KEY = checkbox.preKEY + "CheckBox";
                                    col.Add(checkbox);
                                    break;
                                case "HMIComboBox":
                                    var combobox = WebComboBox.CreateMapperInstance(ctrl);
                                    combobox.KEY = combobox.preKEY + "ComboBox";
                                    col.Add(combobox);
                                    break;
                                case "HMILabel":
                                    var label = WebLabel.CreateMapperInstance(ctrl);
                                    label.KEY = label.preKEY + "Label";
                                    col.Add(label);
                                    break;
                                case "HMITextBox":
                                    var texbox = WebTextBox.CreateMapperInstance(ctrl);
                                    texbox.KEY = texbox.preKEY + "TextBox";
                                    col.Add(texbox);
                                    break;
                                case "HMIPasswordBox":
                                    // The designer name ends in PasswordBox, but the suffix and
                                    // therefore the reverse label are just Password.
                                    var password = WebPassword.CreateMapperInstance(ctrl);
                                    password.KEY = password.preKEY + "Password";
                                    col.Add(password);
                                    break;
                                case "HMIDateTimePicker":
                                    var datetimepicker = WebDateTimePicker.CreateMapperInstance(ctrl);
                                    datetimepicker.KEY = datetimepicker.preKEY + "DateTimePicker";
                                    col.Add(datetimepicker);
                                    break;
                                case "HMIDatePicker":
                                    var datepicker = WebDatePicker.CreateMapperInstance(ctrl);
                                    datepicker.KEY = datepicker.preKEY + "DatePicker";
                                    col.Add(datepicker);
                                    break;
                                case "HMIImage":
                                case "HMIGifImage":
                                    // HMIImage and HMIGifImage share one web type and one Image
                                    // suffix, so the reverse tables see a single label for both;
                                    // the type name is passed along so WebImage can keep the
                                    // distinction itself.
                                    var image = WebImage.CreateMapperInstance(ctrl, key);
                                    image.KEY = image.preKEY + "Image";
                                    col.Add(image);
                                    break;
                                case "HMIDigital":
                                    var digital = WebNixieTube.CreateMapperInstance(ctrl);
                                    digital.KEY = digital.preKEY + "NixieTube";
                                    col.Add(digital);
                                    break;
                                case "HMIRtLineChart":
                                case "HMIHtLineChart":
                                    // Real-time and history line charts both become WebTrendChart
                                    // with the TrendChart suffix; the only thing telling them
                                    // apart is the key argument handed to WebTrendChart, so any
                                    // difference that must survive the return trip has to live
                                    // inside that object.
                                    var linechart = WebTrendChart.CreateMapperInstance(ctrl, key);
                                    linechart.KEY = linechart.preKEY + "TrendChart";
                                    col.Add(linechart);
                                    break;
                                case "HMIRtPieChart":
                                    // The Rt part of the designer name is not carried into the
                                    // suffix, so the reverse label is PieChart.
                                    var piechart = WebPieChart.CreateMapperInstance(ctrl);
                                    piechart.KEY = piechart.preKEY + "PieChart";
                                    col.Add(piechart);
                                    break;
                                case "HMIAdvancedAlarmWindow":
                                    // Advanced is dropped from the designer name, giving the
                                    // AlarmWindow suffix that the reverse tables expect.
                                    var alarmwindow = WebAlarmWindow.CreateMapperInstance(ctrl);
                                    alarmwindow.KEY = alarmwindow.preKEY + "AlarmWindow";
                                    col.Add(alarmwindow);
                                    break;
                                case "HMIWebBrowser":
                                    var iframe = WebIframe.CreateMapperInstance(ctrl);
                                    iframe.KEY = iframe.preKEY + "Iframe";
                                    col.Add(iframe);
                                    break;
                                case "HMICircleGauge":
                                    var circulargauge = WebCircleGauge.CreateMapperInstance(ctrl);
                                    circulargauge.KEY = circulargauge.preKEY + "CircularGauge";
                                    col.Add(circulargauge);
                                    break;
                                case "HMIReport":
                                    var report = WebReport.CreateMapperInstance(ctrl);
                                    report.KEY = report.preKEY + "Report";
                                    col.Add(report);
                                    break;
                                case "HMIRtColumnChart":
                                    // As with the pie chart, Rt is dropped, so the reverse label
                                    // is ColumnChart.
                                    var columnchart = WebColumnChart.CreateMapperInstance(ctrl);
                                    columnchart.KEY = columnchart.preKEY + "ColumnChart";
                                    col.Add(columnchart);
                                    break;
                                case "HMIRtXyChart":
                                    // The source type spells Xy, but the suffix and the reverse
                                    // label use uppercase XY; the switch comparisons are
                                    // case-sensitive, so the two spellings must not be mixed.
                                    var xychart = WebXYChart.CreateMapperInstance(ctrl);
                                    xychart.KEY = xychart.preKEY + "XYChart";
                                    col.Add(xychart);
                                    break;
                                case "HMIExtensionChart":
                                    // Extension charts become WebCustomChart with the CustomChart
                                    // suffix, so nothing in the KEY echoes the designer type name.
                                    var customchart = WebCustomChart.CreateMapperInstance(ctrl);
                                    customchart.KEY = customchart.preKEY + "CustomChart";
                                    col.Add(customchart);
                                    break;
                                // Any other child type is skipped silently: no exception is
                                // raised, and the web window simply ends up with fewer children
                                // than the source.
                                default:
                                    break;
                            }
                        }
                        dest.Children = col;
                        #endregion

                        // Cleared after property mapping, so any value AutoMapper copied into
                        // Animations by name is discarded and the web window carries no animations
                        // from the source.
                        dest.Animations = null;
                        #region 画布事件
                        // Window events are built from the source's ChildScript with the window
                        // name passed alongside; the returned list stands in for the ignored
                        // Events member.
                        dest.Events = CommonDataTransHelper.GenerateWindowActionEvents(src.ChildScript, src.Name);
                        #endregion
                    });
            });
            IMapper iMapper = config.CreateMapper();
            // Map constructs a new WebHMIWindow, copies the matching properties and then runs the
            // AfterMap block above before returning.
            var webHMIWindow = iMapper.Map<WebHMIWindow>(window);
            // KEY is set after Map, so it overwrites anything copied by name. The window's own
            // suffix is HMIWindow, which neither reverse table handles, so an element carrying
            // that KEY would fall to their default case and be dropped.
            webHMIWindow.KEY = webHMIWindow.preKEY + "HMIWindow";
            return webHMIWindow;
        }

        /// <summary>
        /// 将WebHMI的图片元素  转化为控件元素
        /// </summary>
        /// <returns></returns>
        public HMIWindow ConvertToHMIElement()
        {
            // Builds the designer window in a fixed order: shared element attributes through
            // SetHMIElementAttrs, then the background, then the children. The Add calls below use
            // the Children collection of the newly constructed HMIWindow as is, so that collection
            // must exist after construction.
            var win = new HMIWindow();
            SetHMIElementAttrs(win);

            #region 设置HMI画布背景
            // CtrlsElement.HMIWindow tells the shared helper which kind of target it is filling;
            // the Background read here is the same object that was serialized, passed through
            // unchanged even when null.
            CommonDataTransHelper.HandelHMIBackground(win, Background, CtrlsElement.HMIWindow);
            #endregion

            #region 设置画布内元素
            // With a null Children, the returned window carries attributes and background but no
            // children.
            if (Children != null)
            {
                foreach (var ctrl in Children)
                {
                    // Dispatch uses the KEY string, not the runtime type, and each cast is
                    // unchecked. An object whose KEY names a different web type throws
                    // InvalidCastException, while a KEY with no matching label is simply dropped.
                    switch (ctrl.KEY)
                    {
                        case "LantaDex.WebHMI.Line":
                            var line = (WebLine)ctrl;
                            var hmiline = line.ConvertToHMIElement();
                            // Each converted child is appended, so the designer window receives
                            // children in the same order as the web collection.
                            win.Children.Add(hmiline);
                            break;
                        case "LantaDex.WebHMI.Rect":
                            var rect = (WebRect)ctrl;
                            var hmirect = rect.ConvertToHMIElement();
                            win.Children.Add(hmirect);
                            break;
                        case "LantaDex.WebHMI.RoundRectangle":
                            var roundrect = (WebRoundRectangle)ctrl;
                            var hmiroundrect = roundrect.ConvertToHMIElement();
                            win.Children.Add(hmiroundrect);
                            break;
                        case "LantaDex.WebHMI.Ellipse":
                            var ellipse = (WebEllipse)ctrl;
                            var hmiellipse = ellipse.ConvertToHMIElement();
                            win.Children.Add(hmiellipse);
                            break;
                        case "LantaDex.WebHMI.PolyLine":
                            var polyline = (WebPolyLine)ctrl;
                            var hmipolyline = polyline.ConvertToHMIElement();
                            win.Children.Add(hmipolyline);
                            break;
                        case "LantaDex.WebHMI.Polygon":
                            var polygon = (WebPolygon)ctrl;
                            var hmipolygon = polygon.ConvertToHMIElement();
                            win.Children.Add(hmipolygon);
                            break;
                        case "LantaDex.WebHMI.BezierCurve":
                            var beziercurve = (WebBezierCurve)ctrl;
                            var hmibeziercurve = beziercurve.ConvertToHMIElement();
                            win.Children.Add(hmibeziercurve);
                            break;
                        case "LantaDex.WebHMI.ClosedCurve":
                            var closedcurve = (WebClosedCurve)ctrl;
                            var hmiclosedcurve = closedcurve.ConvertToHMIElement();
                            win.Children.Add(hmiclosedcurve);
                            break;
                        case "LantaDex.WebHMI.Arc":
                            var arc = (WebArc)ctrl;
                            var hmiarc = arc.ConvertToHMIElement();
                            win.Children.Add(hmiarc);
                            break;
                        case "LantaDex.WebHMI.Pie":
                            var pie = (WebPie)ctrl;
                            var hmipie = pie.ConvertToHMIElement();
                            win.Children.Add(hmipie);
                            break;
                        case "LantaDex.WebHMI.Arch":
                            var arch = (WebArch)ctrl;
                            var hmiarch = arch.ConvertToHMIElement();
                            win.Children.Add(hmiarch);
                            break;
                        case "LantaDex.WebHMI.Pipe":
                            var pipe = (WebPipe)ctrl;
                            var hmipipe = pipe.ConvertToHMIElement();
                            win.Children.Add(hmipipe);
                            break;
                        case "LantaDex.WebHMI.Text":
                            var text = (WebText)ctrl;
                            var hmitext = text.ConvertToHMIElement();
                            win.Children.Add(hmitext);
                            break;
                        // Only the group element is added here; its nested contents are rebuilt
                        // inside WebHMIGroup.ConvertToHMIElement.
                        case "LantaDex.WebHMI.HMIGroup":
                            var group = (WebHMIGroup)ctrl;
                            var hmigroup = group.ConvertToHMIElement();
                            win.Children.Add(hmigroup);
                            break;
                        case "LantaDex.WebHMI.Button":
                            var button = (WebButton)ctrl;
                            var hmibutton = button.ConvertToHMIElement();
                            win.Children.Add(hmibutton);
                            break;
                        case "LantaDex.WebHMI.CheckBox":
                            var checkbox = (WebCheckBox)ctrl;
                            var hmicheckbox = checkbox.ConvertToHMIElement();
                            win.Children.Add(hmicheckbox);
                            break;
                        case "LantaDex.WebHMI.ComboBox":
                            var combobox = (WebComboBox)ctrl;
                            var hmicombobox = combobox.ConvertToHMIElement();
                            win.Children.Add(hmicombobox);
                            break;
                        case "LantaDex.WebHMI.Label":
                            var label = (WebLabel)ctrl;
                            var hmilabel = label.ConvertToHMIElement();
                            win.Children.Add(hmilabel);
                            break;
                        case "LantaDex.WebHMI.TextBox":
                            var texbox = (WebTextBox)ctrl;
                            var hmitexbox = texbox.ConvertToHMIElement();
                            win.Children.Add(hmitexbox);
                            break;
                        case "LantaDex.WebHMI.Password":
                            var password = (WebPassword)ctrl;
                            var hmipassword = password.ConvertToHMIElement();
                            win.Children.Add(hmipassword);
                            break;
                        case "LantaDex.WebHMI.DateTimePicker":
                            var datetimepicker = (WebDateTimePicker)ctrl;
                            var hmidatetimepicker = datetimepicker.ConvertToHMIElement();
                            win.Children.Add(hmidatetimepicker);
                            break;
                        case "LantaDex.WebHMI.DatePicker":
                            var datepicker = (WebDatePicker)ctrl;
                            var hmidatepicker = datepicker.ConvertToHMIElement();
                            win.Children.Add(hmidatepicker);
                            break;
                        // Plain and animated images both arrive under this one label, so which
                        // designer image type is rebuilt is decided inside
                        // WebImage.ConvertToHMIElement.
                        case "LantaDex.WebHMI.Image":
                            var image = (WebImage)ctrl;
                            var hmiimage = image.ConvertToHMIElement();
                            win.Children.Add(hmiimage);
                            break;
                        // Whatever designer element WebNixieTube.ConvertToHMIElement returns is
                        // added as is; this table does not check its type.
                        case "LantaDex.WebHMI.NixieTube":
                            var digital = (WebNixieTube)ctrl;
                            var hmidigital = digital.ConvertToHMIElement();
                            win.Children.Add(hmidigital);
                            break;
                        // Both line chart kinds come back through this single label, so
                        // WebTrendChart's own converter decides which designer chart is produced.
                        case "LantaDex.WebHMI.TrendChart":
                            var linechart = (WebTrendChart)ctrl;
                            var hmilinechart = linechart.ConvertToHMIElement();
                            win.Children.Add(hmilinechart);
                            break;
                        case "LantaDex.WebHMI.PieChart":
                            var piechart = (WebPieChart)ctrl;
                            var hmipiechart = piechart.ConvertToHMIElement();
                            win.Children.Add(hmipiechart);
                            break;
                        case "LantaDex.WebHMI.AlarmWindow":
                            var alarmwindow = (WebAlarmWindow)ctrl;
                            var hmialarmwindow = alarmwindow.ConvertToHMIElement();
                            win.Children.Add(hmialarmwindow);
                            break;
                        // The Iframe label pairs with the forward case for HMIWebBrowser; the
                        // returned element is added without further checks.
                        case "LantaDex.WebHMI.Iframe":
                            var webbrowser = (WebIframe)ctrl;
                            var hmiwebbrowser = webbrowser.ConvertToHMIElement();
                            win.Children.Add(hmiwebbrowser);
                            break;
                        case "LantaDex.WebHMI.CircularGauge":
                            var circlegauge = (WebCircleGauge)ctrl;
                            var hmicirclegauge = circlegauge.ConvertToHMIElement();
                            win.Children.Add(hmicirclegauge);
                            break;
                        case "LantaDex.WebHMI.Report":
                            var report = (WebReport)ctrl;
                            var hmireport = report.ConvertToHMIElement();
                            win.Children.Add(hmireport);
                            break;
                        case "LantaDex.WebHMI.ColumnChart":
                            var columnchart = (WebColumnChart)ctrl;
                            var hmicolumnchart = columnchart.ConvertToHMIElement();
                            win.Children.Add(hmicolumnchart);
                            break;
                        // Must stay uppercase XY to match the forward suffix exactly.
                        case "LantaDex.WebHMI.XYChart":
                            var xychart = (WebXYChart)ctrl;
                            var hmixychart = xychart.ConvertToHMIElement();
                            win.Children.Add(hmixychart);
                            break;
                        case "LantaDex.WebHMI.CustomChart":
                            var customchart = (WebCustomChart)ctrl;
                            var hmicustomchart = customchart.ConvertToHMIElement();
                            win.Children.Add(hmicustomchart);
                            break;
                        // Unknown KEY values, including a window's own HMIWindow suffix, are
                        // skipped without error.
                        default:
                            break;
                    }
                }
            }
            #endregion
            // The window is returned even if every child was skipped.
            return win;
        }

        /// <summary>
        /// 将WebHMI的图片元素  转化为控件元素
        /// </summary>
        /// <returns></returns>
        public static List<HMIElement> ConvertToHMIElementBach(WebHMIElementCollection list)
        {
            // Performs the same KEY dispatch as ConvertToHMIElement for an arbitrary collection,
            // returning a flat list with no window, background or attributes around it. list is
            // enumerated directly, so a null argument throws as soon as the foreach starts; an
            // empty collection yields an empty list.
            List<HMIElement> col = new List<HMIElement>();
            // Only the top level of list is walked; each recognized entry contributes exactly one
            // element to col.
            foreach (var ctrl in list)
            {
                // This table duplicates the one in ConvertToHMIElement. A label added or renamed
                // in one must be changed identically in the other and in the forward suffixes, or
                // an element will convert in one path and vanish in the other.
                switch (ctrl.KEY)
                {
                    case "LantaDex.WebHMI.Line":
                        var line = (WebLine)ctrl;
                        var hmiline = line.ConvertToHMIElement();
                        // Results keep the input order, one entry per recognized element.
                        col.Add(hmiline);
                        break;
                    case "LantaDex.WebHMI.Rect":
                        var rect = (WebRect)ctrl;
                        var hmirect = rect.ConvertToHMIElement();
                        col.Add(hmirect);
                        break;
                    case "LantaDex.WebHMI.RoundRectangle":
                        var roundrect = (WebRoundRectangle)ctrl;
                        var hmiroundrect = roundrect.ConvertToHMIElement();
                        col.Add(hmiroundrect);
                        break;
                    case "LantaDex.WebHMI.Ellipse":
                        var ellipse = (WebEllipse)ctrl;
                        var hmiellipse = ellipse.ConvertToHMIElement();
                        col.Add(hmiellipse);
                        break;
                    case "LantaDex.WebHMI.PolyLine":
                        var polyline = (WebPolyLine)ctrl;
                        var hmipolyline = polyline.ConvertToHMIElement();
                        col.Add(hmipolyline);
                        break;
                    case "LantaDex.WebHMI.Polygon":
                        var polygon = (WebPolygon)ctrl;
                        var hmipolygon = polygon.ConvertToHMIElement();
                        col.Add(hmipolygon);
                        break;
                    case "LantaDex.WebHMI.BezierCurve":
                        var beziercurve = (WebBezierCurve)ctrl;
                        var hmibeziercurve = beziercurve.ConvertToHMIElement();
                        col.Add(hmibeziercurve);
                        break;
                    case "LantaDex.WebHMI.ClosedCurve":
                        var closedcurve = (WebClosedCurve)ctrl;
                        var hmiclosedcurve = closedcurve.ConvertToHMIElement();
                        col.Add(hmiclosedcurve);
                        break;
                    case "LantaDex.WebHMI.Arc":
                        var arc = (WebArc)ctrl;
                        var hmiarc = arc.ConvertToHMIElement();
                        col.Add(hmiarc);
                        break;
                    case "LantaDex.WebHMI.Pie":
                        var pie = (WebPie)ctrl;
                        var hmipie = pie.ConvertToHMIElement();
                        col.Add(hmipie);
                        break;
                    case "LantaDex.WebHMI.Arch":
                        var arch = (WebArch)ctrl;
                        var hmiarch = arch.ConvertToHMIElement();
                        col.Add(hmiarch);
                        break;
                    case "LantaDex.WebHMI.Pipe":
                        var pipe = (WebPipe)ctrl;
                        var hmipipe = pipe.ConvertToHMIElement();
                        col.Add(hmipipe);
                        break;
                    case "LantaDex.WebHMI.Text":
                        var text = (WebText)ctrl;
                        var hmitext = text.ConvertToHMIElement();
                        col.Add(hmitext);
                        break;
                    // A group converts into a single list entry; its nested children are not
                    // flattened into col.
                    case "LantaDex.WebHMI.HMIGroup":
                        var group = (WebHMIGroup)ctrl;
                        var hmigroup = group.ConvertToHMIElement();
                        col.Add(hmigroup);
                        break;
                    case "LantaDex.WebHMI.Button":
                        var button = (WebButton)ctrl;
                        var hmibutton = button.ConvertToHMIElement();
                        col.Add(hmibutton);
                        break;
                    case "LantaDex.WebHMI.CheckBox":
                        var checkbox = (WebCheckBox)ctrl;
                        var hmicheckbox = checkbox.ConvertToHMIElement();
                        col.Add(hmicheckbox);
                        break;
                    case "LantaDex.WebHMI.ComboBox":
                        var combobox = (WebComboBox)ctrl;
                        var hmicombobox = combobox.ConvertToHMIElement();
                        col.Add(hmicombobox);
                        break;
                    case "LantaDex.WebHMI.Label":
                        var label = (WebLabel)ctrl;
                        var hmilabel = label.ConvertToHMIElement();
                        col.Add(hmilabel);
                        break;
                    case "LantaDex.WebHMI.TextBox":
                        var texbox = (WebTextBox)ctrl;
                        var hmitexbox = texbox.ConvertToHMIElement();
                        col.Add(hmitexbox);
                        break;
                    case "LantaDex.WebHMI.Password":
                        var password = (WebPassword)ctrl;
                        var hmipassword = password.ConvertToHMIElement();
                        col.Add(hmipassword);
                        break;
                    case "LantaDex.WebHMI.DateTimePicker":
                        var datetimepicker = (WebDateTimePicker)ctrl;
                        var hmidatetimepicker = datetimepicker.ConvertToHMIElement();
                        col.Add(hmidatetimepicker);
                        break;
                    case "LantaDex.WebHMI.DatePicker":
                        var datepicker = (WebDatePicker)ctrl;
                        var hmidatepicker = datepicker.ConvertToHMIElement();
                        col.Add(hmidatepicker);
                        break;
                    // As in the window path, plain and animated images share this one label.
                    case "LantaDex.WebHMI.Image":
                        var image = (WebImage)ctrl;
                        var hmiimage = image.ConvertToHMIElement();
                        col.Add(hmiimage);
                        break;
                    case "LantaDex.WebHMI.NixieTube":
                        var digital = (WebNixieTube)ctrl;
                        var hmidigital = digital.ConvertToHMIElement();
                        col.Add(hmidigital);
                        break;
                    // Real-time and history line charts share this label, so they are told apart
                    // only inside WebTrendChart.
                    case "LantaDex.WebHMI.TrendChart":
                        var linechart = (WebTrendChart)ctrl;
                        var hmilinechart = linechart.ConvertToHMIElement();
                        col.Add(hmilinechart);
                        break;
                    case "LantaDex.WebHMI.PieChart":
                        var piechart = (WebPieChart)ctrl;
                        var hmipiechart = piechart.ConvertToHMIElement();
                        col.Add(hmipiechart);
                        break;
                    case "LantaDex.WebHMI.AlarmWindow":
                        var alarmwindow = (WebAlarmWindow)ctrl;
                        var hmialarmwindow = alarmwindow.ConvertToHMIElement();
                        col.Add(hmialarmwindow);
                        break;
                    case "LantaDex.WebHMI.Iframe":
                        var webbrowser = (WebIframe)ctrl;
                        var hmiwebbrowser = webbrowser.ConvertToHMIElement();
                        col.Add(hmiwebbrowser);
                        break;
                    case "LantaDex.WebHMI.CircularGauge":
                        var circlegauge = (WebCircleGauge)ctrl;
                        var hmicirclegauge = circlegauge.ConvertToHMIElement();
                        col.Add(hmicirclegauge);
                        break;
                    case "LantaDex.WebHMI.Report":
                        var report = (WebReport)ctrl;
                        var hmireport = report.ConvertToHMIElement();
                        col.Add(hmireport);
                        break;
                    case "LantaDex.WebHMI.ColumnChart":
                        var columnchart = (WebColumnChart)ctrl;
                        var hmicolumnchart = columnchart.ConvertToHMIElement();
                        col.Add(hmicolumnchart);
                        break;
                    // The uppercase XY must match both the forward suffix and the window-path
                    // label.
                    case "LantaDex.WebHMI.XYChart":
                        var xychart = (WebXYChart)ctrl;
                        var hmixychart = xychart.ConvertToHMIElement();
                        col.Add(hmixychart);
                        break;
                    case "LantaDex.WebHMI.CustomChart":
                        var customchart = (WebCustomChart)ctrl;
                        var hmicustomchart = customchart.ConvertToHMIElement();
                        col.Add(hmicustomchart);
                        break;
                    // Unrecognized elements are omitted, so the returned list can be shorter than
                    // the input, with no indication of which entries were dropped.
                    default:
                        break;
                }
            }
            return col;
        }
    }
}
