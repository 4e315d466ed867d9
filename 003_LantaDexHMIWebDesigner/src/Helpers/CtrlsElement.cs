/*
 * Names the kinds of controls the designer handles, grouped as window and shapes, form inputs,
 * images, data displays and charts, alarm and browser views, and gauge and report.
 */
namespace LantaDex.HMI.WebDesigner.Helpers
{
    public enum CtrlsElement
    {
        /// <summary>
        /// Values are implicit integers from 0 in declaration order, so inserting or reordering
        /// members renumbers every later one.
        /// </summary>
        HMIWindow,
        HMILine,
        HMIRectangle,
        HMIRoundRectangle,
        HMIEllipse,

        HMIPolyLine,
        HMIPolygon,
        HMIBezierCurve,
        HMIClosedCurve,
        HMIArc,
        HMIPie,
        HMIArch,
        HMIPipe,
        HMIText,
        HMIGroup,

        HMIButton,
        HMICheckBox,
        HMIComboBox,
        HMILabel,
        HMITextBox,
        HMIPasswordBox,
        HMIDateTimePicker,
        HMIDatePicker,

        HMIImage,
        HMIGifImage,

        HMIDigital,
        HMIRtLineChart,
        HMIHtLineChart,
        HMIRtPieChart,

        HMIAdvancedAlarmWindow,
        HMIWebBrowser,

        HMICircleGauge,
        HMIReport
    }
}
