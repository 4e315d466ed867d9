namespace LantaDex.HMI.Core.HMI.Action
{
    /// <summary>
    /// The names the designer shows for the kinds of actions and events.
    /// </summary>
    public static class HMIActionManager
    {
        /// <summary>
        /// The shown name of an action type or event name: "HMIWindowOpenAction" gives "Window Open",
        /// "MouseLeftButtonDown" gives "Mouse Left Button Down".
        /// </summary>
        public static string GetDisplayName(string name)
        {
            return DisplayNames.FromTypeName(name, "Action");
        }
    }

    /// <summary>
    /// Shown names made from type names.
    /// </summary>
    internal static class DisplayNames
    {
        internal static string FromTypeName(string name, string suffix)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            if (name.StartsWith("HMI") && name.Length > 3)
            {
                name = name.Substring(3);
            }
            if (name.EndsWith(suffix) && name.Length > suffix.Length)
            {
                name = name.Substring(0, name.Length - suffix.Length);
            }
            var text = new System.Text.StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                {
                    text.Append(' ');
                }
                text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}
