using LantaDex.ReportComponent.Model;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.RTDB.DB.Entity.SEG;

namespace LantaDex.ReportComponent.ResolveTag
{
    /// <summary>
    /// Handles cells of plain text (no function of any kind, no image): the item carries the text
    /// as its name and value.
    /// </summary>
    public class StaticTextResolve : ResolveBase, ICellResolve
    {
        public StaticTextResolve(LantaDexRealTimeBindingList<DataItemViewModel> model)
            : base(model)
        { }

        #region ICellResolve 成员

        public bool DoResolve(CellInfo cell)
        {
            if (cell == null || string.IsNullOrEmpty(cell.Value) || cell.IsImage
                || cell.IsDefineFunc || cell.IsRealTimeFunc || cell.IsCommonFunc)
            {
                return false;
            }
            DataItemViewModel item = new DataItemViewModel(
                new DataItem() { Itemname = cell.Value, Itemvalue = cell.Value }) { Tag = cell, isNumber = false };
            ModelData.Add(item);
            return true;
        }

        #endregion
    }
}
