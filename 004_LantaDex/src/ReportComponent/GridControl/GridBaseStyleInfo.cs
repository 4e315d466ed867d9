/*
 * Grid style subclass that only passes its identity and store to the base constructor.
 */
using System.ComponentModel;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// Tools that use TypeDescriptor convert instances of this class through
    /// StyleInfoBaseConverter.
    /// </summary>
    [TypeConverter(typeof(StyleInfoBaseConverter))]
    internal class GridBaseStyleInfo : GridStyleInfo
    {
        public GridBaseStyleInfo(StyleInfoIdentityBase identity, GridStyleInfoStore store)
            : base(identity, store)
        { }
    }
}
