namespace LantaDex.HMI.Designer.Common
{
    /// <summary>
    /// The tool the designers draw with: the pointer, a selection mode, a gallery group or a toolbox
    /// element.
    /// </summary>
    public enum ToolEnum
    {
        None, Default, Pointer, MULTIPLESELECTION, GROUP,
        BasicPointer, BasicLine, BasicRect, BasicRoundedRect, BasicEllipse, BasicFoldLine, BasicPolygon,
        BasicArc, BasicArch, BasicPie, BasicBezierCurve, BasicClosedCurve, BasicLabel, BasicPipe,
        WindowPointer, WindowButton, WindowLabel, WindowTextBox, WindowPasswordBox, WindowCheckBox, WindowComboBox,
        WindowDatePicker, WindowDateTimePicker, WindowDigital, WindowImage, WindowGifImage, WindowMedia, WindowTable,
        WindowAnalogIndicator, WindowDiscreteIndicator, WindowCalendar, WindowCurvedRuler, WindowQRCode,
        WindowUniBarcode, WindowAppHost, WindowFaceplate,
        ExtendPointer, ExtendRealTimeCurve, ExtendHistoryCurve, ExtendCustomCurve, ExtendTrendChart, ExtendScrollAlarm,
        ExtendAdvancedAlarmWindow, ExtendAdvancedRecipeBrowser, ExtendReport, ExtendRecordBox, ExtendPieChart,
        ExtendRtPieChart3D, ExtendRtColumnChart, ExtendHtColumnChart, ExtendRtXyChart, ExtendCircleGauge,
        ExtendLineGauge, ExtendWebBrowser, ExtendVideoBrowser, ExtendRtspVideoBrowser,
        QuickSetON, QuickSetOFF, QuickMomentaryButton, QuickMaintainedButton, QuickPlusValue, QuickMinusValue,
        QuickPersistentValue
    }

    /// <summary>
    /// Where a designer is in recording its undo steps.
    /// </summary>
    public enum State
    {
        None,
        Undoing,
        Redoing
    }

    /// <summary>
    /// The drawing settings shared by all open designers (set from the toolbox, the gallery and the
    /// ribbon).
    /// </summary>
    public static class DesignDefaultMode
    {
        /// <summary>
        /// How many elements a click selects.
        /// </summary>
        public enum SelectionMode
        {
            Single,
            Multiple
        }

        /// <summary>
        /// The tool a click on the canvas uses.
        /// </summary>
        public static ToolEnum DesignerEnum { get; set; } = ToolEnum.Pointer;

        /// <summary>
        /// The XAML of the gallery group the GROUP tool places.
        /// </summary>
        public static string GroupInfo { get; set; }

        /// <summary>
        /// How many elements a click selects.
        /// </summary>
        public static SelectionMode SelectMode { get; set; } = SelectionMode.Single;

        /// <summary>
        /// Whether dragging the canvas pans it instead of selecting.
        /// </summary>
        public static bool CanPan { get; set; }

        /// <summary>
        /// Whether the rulers are shown (the open designers follow at once).
        /// </summary>
        public static bool CanShowRuler
        {
            get { return _canShowRuler; }
            set
            {
                _canShowRuler = value;
                CanShowRulerChanged?.Invoke();
            }
        }

        /// <summary>
        /// Raised when CanShowRuler is set.
        /// </summary>
        public static event System.Action CanShowRulerChanged;

        /// <summary>
        /// Whether placed and moved elements snap to the grid.
        /// </summary>
        public static bool IsSnapToGrid { get; set; }

        private static bool _canShowRuler;
    }
}
