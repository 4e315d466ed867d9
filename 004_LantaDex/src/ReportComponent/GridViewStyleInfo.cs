/*
 * Internal holder of settable view brushes and a header cell border; no property gets a value
 * here, so each keeps its default until a caller assigns it.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    class GridViewStyleInfo
    {
        public Brush DetailSeparatorBackground { get; set; }
        public Brush DetailBackground { get; set; }
        public Brush RowHeaderBackground { get; set; }
        public Brush HeaderBackground { get; set; }
        public Brush HeaderHoverBackground { get; set; }
        public Brush HeaderHoverForeground { get; set; }
        public CellBordersInfo HeaderCellBorder { get; set; }

    }
}
