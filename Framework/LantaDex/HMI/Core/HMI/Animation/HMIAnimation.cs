namespace LantaDex.HMI.Core.HMI.Animation
{
    /// <summary>
    /// Base of the animations bound to an element.
    /// </summary>
    public abstract class HMIAnimation
    {
    }
}
