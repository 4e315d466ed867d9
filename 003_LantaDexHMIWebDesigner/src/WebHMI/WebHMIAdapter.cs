
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Maps the type keys used by the web designer to new element models. Each call returns a fresh
    /// instance.
    /// </summary>
    public static class WebHMIAdapter
    {
        /// <summary>
        /// Matching is exact and case-sensitive. A null or unknown key falls to default and returns
        /// null, so callers must check the result. A new element type needs its own case here.
        /// </summary>
        public static WebHMIElement GetWebHMIElementInstanceByKey(string key)
        {
            switch (key)
            {
                case "DIAView.WebHMI.HMIWindow":
                    return new WebHMIWindow();
                case "DIAView.WebHMI.HMIGroup":
                    return new WebHMIGroup();
                case "DIAView.WebHMI.Arc":
                    return new WebArc();
                case "DIAView.WebHMI.BezierCurve":
                    return new WebBezierCurve();
                case "DIAView.WebHMI.Arch":
                    return new WebArch();
                case "DIAView.WebHMI.ClosedCurve":
                    return new WebClosedCurve();
                case "DIAView.WebHMI.Ellipse":
                    return new WebEllipse();
                case "DIAView.WebHMI.Line":
                    return new WebLine();
                case "DIAView.WebHMI.Pie":
                    return new WebPie();
                case "DIAView.WebHMI.Pipe":
                    return new WebPipe();
                case "DIAView.WebHMI.Polygon":
                    return new WebPolygon();
                case "DIAView.WebHMI.PolyLine":
                    return new WebPolyLine();
                case "DIAView.WebHMI.Rect":
                    return new WebRect();
                case "DIAView.WebHMI.RoundRectangle":
                    return new WebRoundRectangle();
                case "DIAView.WebHMI.Text":
                    return new WebText();
                case "DIAView.WebHMI.Button":
                    return new WebButton();
                case "DIAView.WebHMI.CheckBox":
                    return new WebCheckBox();
                case "DIAView.WebHMI.ComboBox":
                    return new WebComboBox();
                case "DIAView.WebHMI.DatePicker":
                    return new WebDatePicker();
                case "DIAView.WebHMI.DateTimePicker":
                    return new WebDateTimePicker();
                case "DIAView.WebHMI.NixieTube":
                    return new WebNixieTube();
                case "DIAView.WebHMI.GIFImage":
                    return new WebGIFImage();
                case "DIAView.WebHMI.Image":
                    return new WebImage();
                case "DIAView.WebHMI.Label":
                    return new WebLabel();
                case "DIAView.WebHMI.Password":
                    return new WebPassword();
                case "DIAView.WebHMI.TextBox":
                    return new WebTextBox();
                case "DIAView.WebHMI.PieChart":
                    return new WebPieChart();
                case "DIAView.WebHMI.AlarmWindow":
                    return new WebAlarmWindow();
                case "DIAView.WebHMI.Report":
                    return new WebReport();
                case "DIAView.WebHMI.TrendChart":
                    return new WebTrendChart();
                // The key and the class name differ here ("CircularGauge" and WebCircleGauge), so
                // search by key rather than by class name.
                case "DIAView.WebHMI.CircularGauge":
                    return new WebCircleGauge();
                case "DIAView.WebHMI.Iframe":
                    return new WebIframe();
                case "DIAView.WebHMI.ColumnChart":
                    return new WebColumnChart();
                case "DIAView.WebHMI.XYChart":
                    return new WebXYChart();
                case "DIAView.WebHMI.CustomChart":
                    return new WebCustomChart();
                // Mobile controls use their own keys and classes. They are never returned for the
                // desktop keys above.
                case "DIAView.WebHMI.MobileCheckBox":
                    return new WebMobileCheckBox();
                case "DIAView.WebHMI.MobileComboBox":
                    return new WebMobileComboBox();
                case "DIAView.WebHMI.MobileDatePicker":
                    return new WebMobileDatePicker();
                case "DIAView.WebHMI.MobileDateTimePicker":
                    return new WebMobileDateTimePicker();
                default:
                    return null;
            }
        }
    }
}
