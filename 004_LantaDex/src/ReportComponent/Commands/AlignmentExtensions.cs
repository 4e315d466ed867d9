using LantaDex.ReportComponent.SerializeTemplate;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// Alignment of the selected cells, called on the spreadsheet.
    /// </summary>
    public static class AlignmentExtensions
    {
        /// <summary>Aligns the selection horizontally (the name holds Left, Center or Right).</summary>
        public static void HorizontalAlignment(this DiaViewSpreadsheet grid, ModelObject modelObject, string alignment)
        {
            grid.SetHorizontalAlignment(modelObject, alignment);
        }
    }
}
