using LantaDex.ReportComponent.Model;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.RTDB.DB.Entity.SEG;

namespace LantaDex.ReportComponent.ResolveTag
{
    /// <summary>
    /// Handles cells flagged as common (spreadsheet) functions: the item is named by the formula
    /// without its leading character and keeps the cell text as its value, for the workbook to
    /// calculate.
    /// </summary>
    public class CommonFunctionResolve : ResolveBase, ICellResolve
    {
        public CommonFunctionResolve(LantaDexRealTimeBindingList<DataItemViewModel> model)
            : base(model)
        { }

        #region ICellResolve 成员

        public bool DoResolve(CellInfo cell)
        {
            if (cell == null || !cell.IsCommonFunc || string.IsNullOrEmpty(cell.Value))
            {
                return false;
            }
            DataItemViewModel item = new DataItemViewModel(
                new DataItem() { Itemname = cell.Value.Substring(1), Itemvalue = cell.Value }) { Tag = cell, isNumber = true };
            ModelData.Add(item);
            return true;
        }

        #endregion
    }
}
