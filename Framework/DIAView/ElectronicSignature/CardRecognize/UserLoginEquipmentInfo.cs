namespace DIAView.ElectronicSignature.CardRecognize
{
    /// <summary>
    /// The card reader users sign in with.
    /// </summary>
    public class UserLoginEquipmentInfo
    {
        /// <summary>
        /// Whether users may sign in with a card.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// The serial port the card reader is on.
        /// </summary>
        public string PortName { get; set; } = "COM1";

        public int BaudRate { get; set; } = 9600;
    }
}
