namespace LantaDex.HMI.Core.HMI.Animation
{
    /// <summary>
    /// The names the designer shows for the kinds of animations.
    /// </summary>
    public static class HMIAnimationManager
    {
        /// <summary>
        /// The shown name of an animation type: "HMIBlinkAnimation" gives "Blink".
        /// </summary>
        public static string GetDisplayName(string typeName)
        {
            return LantaDex.HMI.Core.HMI.Action.DisplayNames.FromTypeName(typeName, "Animation");
        }
    }
}
