namespace SCADA.HMI.Windows.HMIAnimations.Helpers
{
    /// <summary>
    /// The enumerations the animations use.
    /// </summary>
    public static class AnimationEnum
    {
        /// <summary>
        /// Blink speed.
        /// </summary>
        public enum BlinkSpeed { Slowly, Normal, Quickly }
        
        /// <summary>
        /// Direction of a horizontal zoom.
        /// </summary>
        public enum HorizontalZoomDirection { LeftToRight, RightToLeft, CenterToSides }
        
        /// <summary>
        /// Direction of a vertical zoom.
        /// </summary>
        public enum VerticalZoomDirection { TopToBottom, BottomToTop, CenterToSides }
        
        /// <summary>
        /// Comparison of a discrete animation row.
        /// </summary>
        public enum Operate { LessThen, LessThenOrEqual, Equal, NotEqual, GreaterThenOrEqual, GreaterThen }
    }
}
