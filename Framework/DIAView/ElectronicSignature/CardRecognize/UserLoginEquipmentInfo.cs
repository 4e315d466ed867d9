namespace DIAView.ElectronicSignature.CardRecognize
{
    /// <summary>
    /// The card reader users sign in with.
    /// </summary>
    public class UserLoginEquipmentInfo
    {
    }
}
