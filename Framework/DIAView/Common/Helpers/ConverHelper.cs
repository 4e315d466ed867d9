namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Conversions of object names.
    /// </summary>
    public static class ConverHelper
    {
        /// <summary>
        /// The name without the number it ends in, followed by suffix: "Tag12" gives "Tag", the base a
        /// unique name is numbered from (a name that is all digits stays as it is).
        /// </summary>
        public static string SpiltName(string name, string suffix = "")
        {
            if (string.IsNullOrEmpty(name))
            {
                return (name ?? string.Empty) + suffix;
            }
            int end = name.Length;
            while (end > 0 && char.IsDigit(name[end - 1]))
            {
                end--;
            }
            return (end == 0 ? name : name.Substring(0, end)) + suffix;
        }
    }
}
