using LantaDex.ReportComponent.GridControl;

namespace LantaDex.IOC.BB.Model.MenuConfig
{
    /// <summary>
    /// What the cell format dialog starts from: the cell's style and its text as shown.
    /// </summary>
    public class SetCellFormatModel
    {
        public SetCellFormatModel(GridStyleInfo style, string value)
        {
            Style = style;
            Value = value;
        }

        /// <summary>The style of the current cell.</summary>
        public GridStyleInfo Style { get; private set; }

        /// <summary>The cell's text as shown, used as the example.</summary>
        public string Value { get; private set; }
    }
}
