namespace SCADA.HMI.Windows.HMIActions.Helpers
{
    /// <summary>
    /// The enumerations the actions use.
    /// </summary>
    public static class ActionEnum
    {
        /// <summary>
        /// What a button input writes; the web side sends the number.
        /// </summary>
        public enum InputAction { OFF = 0, ON = 1, Clear = 2, Cancel = 3, Space = 4, BackSpace = 5 }
    }
}
