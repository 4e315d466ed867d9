using System.ComponentModel;

namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// The extended properties of a group. A binding list has settings of its own, so a window file
    /// holds it under its own tag, &lt;HMIExtendPropertyCollection&gt;, as the designer's search reads it.
    /// </summary>
    public class HMIExtendPropertyCollection : BindingList<ExtendProperty>
    {
    }
}
