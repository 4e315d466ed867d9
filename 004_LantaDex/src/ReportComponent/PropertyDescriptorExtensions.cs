using System.ComponentModel;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Finds properties in a property descriptor collection.
    /// </summary>
    public static class PropertyDescriptorExtensions
    {
        /// <summary>
        /// The property of the given name; a dotted name walks down nested properties. Null when absent.
        /// </summary>
        public static PropertyDescriptor GetPropertyDescriptor(this PropertyDescriptorCollection pdc, string name)
        {
            PropertyDescriptor pd = null;
            foreach (string part in name.Split('.'))
            {
                pd = pdc != null ? pdc.Find(part, false) : null;
                if (pd == null)
                {
                    return null;
                }
                pdc = pd.GetChildProperties();
            }
            return pd;
        }
    }
}
