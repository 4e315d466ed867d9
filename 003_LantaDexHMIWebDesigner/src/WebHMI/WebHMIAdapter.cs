
/*
 * Maps a fixed string key to a new, empty instance of the matching element class, returned as
 * WebHMIElement. Each call creates a separate object; a key with no matching case yields null.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public static class WebHMIAdapter
    {
        /// <summary>
        /// Each concrete type returned must be assignable to WebHMIElement, because that is the
        /// declared return type.
        /// </summary>
        public static WebHMIElement GetWebHMIElementInstanceByKey(string key)
        {
            // String switch cases compare with exact, case-sensitive matching:
            // "LantaDex.WebHMI.PolyLine" matches, while "LantaDex.WebHMI.Polyline" falls to
            // default and returns null. A null key also falls to default.
            switch (key)
            {
                // Window and group keys come first; the case order does not affect which key
                // matches.
                case "LantaDex.WebHMI.HMIWindow":
                    return new WebHMIWindow();
                case "LantaDex.WebHMI.HMIGroup":
                    return new WebHMIGroup();
                case "LantaDex.WebHMI.Arc":
                    return new WebArc();
                case "LantaDex.WebHMI.BezierCurve":
                    return new WebBezierCurve();
                // "Arch" and "Arc" are distinct keys and create different classes.
                case "LantaDex.WebHMI.Arch":
                    return new WebArch();
                case "LantaDex.WebHMI.ClosedCurve":
                    return new WebClosedCurve();
                case "LantaDex.WebHMI.Ellipse":
                    return new WebEllipse();
                case "LantaDex.WebHMI.Line":
                    return new WebLine();
                case "LantaDex.WebHMI.Pie":
                    return new WebPie();
                case "LantaDex.WebHMI.Pipe":
                    return new WebPipe();
                case "LantaDex.WebHMI.Polygon":
                    return new WebPolygon();
                case "LantaDex.WebHMI.PolyLine":
                    return new WebPolyLine();
                case "LantaDex.WebHMI.Rect":
                    return new WebRect();
                case "LantaDex.WebHMI.RoundRectangle":
                    return new WebRoundRectangle();
                case "LantaDex.WebHMI.Text":
                    return new WebText();
                // Control keys follow the drawing shapes, using the same "LantaDex.WebHMI."
                // prefix.
                case "LantaDex.WebHMI.Button":
                    return new WebButton();
                case "LantaDex.WebHMI.CheckBox":
                    return new WebCheckBox();
                case "LantaDex.WebHMI.ComboBox":
                    return new WebComboBox();
                case "LantaDex.WebHMI.DatePicker":
                    return new WebDatePicker();
                case "LantaDex.WebHMI.DateTimePicker":
                    return new WebDateTimePicker();
                case "LantaDex.WebHMI.NixieTube":
                    return new WebNixieTube();
                case "LantaDex.WebHMI.GIFImage":
                    return new WebGIFImage();
                case "LantaDex.WebHMI.Image":
                    return new WebImage();
                case "LantaDex.WebHMI.Label":
                    return new WebLabel();
                case "LantaDex.WebHMI.Password":
                    return new WebPassword();
                case "LantaDex.WebHMI.TextBox":
                    return new WebTextBox();
                case "LantaDex.WebHMI.PieChart":
                    return new WebPieChart();
                case "LantaDex.WebHMI.AlarmWindow":
                    return new WebAlarmWindow();
                case "LantaDex.WebHMI.Report":
                    return new WebReport();
                case "LantaDex.WebHMI.TrendChart":
                    return new WebTrendChart();
                // This key's last segment differs from the class name: "CircularGauge" creates
                // WebCircleGauge.
                case "LantaDex.WebHMI.CircularGauge":
                    return new WebCircleGauge();
                case "LantaDex.WebHMI.Iframe":
                    return new WebIframe();
                case "LantaDex.WebHMI.ColumnChart":
                    return new WebColumnChart();
                case "LantaDex.WebHMI.XYChart":
                    return new WebXYChart();
                case "LantaDex.WebHMI.CustomChart":
                    return new WebCustomChart();
                // Mobile variants have their own keys and classes, separate from CheckBox,
                // ComboBox, DatePicker and DateTimePicker.
                case "LantaDex.WebHMI.MobileCheckBox":
                    return new WebMobileCheckBox();
                case "LantaDex.WebHMI.MobileComboBox":
                    return new WebMobileComboBox();
                case "LantaDex.WebHMI.MobileDatePicker":
                    return new WebMobileDatePicker();
                case "LantaDex.WebHMI.MobileDateTimePicker":
                    return new WebMobileDateTimePicker();
                // Unknown, misspelled or null keys return null rather than throwing, so callers
                // must check the result before using it.
                default:
                    return null;
            }
        }
    }
}
