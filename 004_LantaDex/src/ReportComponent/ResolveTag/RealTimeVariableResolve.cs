/*
 * Resolves a cell holding a real-time variable into a data item. DoResolve handles only cells
 * flagged as real-time functions. For those it adds a numeric item named after the cell value
 * minus its first character, and it sets no value here. Returning true tells a chain that this
 * cell has been handled.
 */
using LantaDex.ReportComponent.Model;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.RTDB.DB.Entity.SEG;
using System.Data;

namespace LantaDex.ReportComponent.ResolveTag
{
    public class RealTimeVariableResolve : ResolveBase, ICellResolve
    {
        public RealTimeVariableResolve(LantaDexRealTimeBindingList<DataItemViewModel> model)
            : base(model)
        { }
        #region ICellResolve 成员

        public bool DoResolve(CellInfo cell)
        {
            if (cell == null || !cell.IsRealTimeFunc) return false;

            // "Xabc" gives the item name "abc"; an empty value throws in Substring(1). Tag keeps
            // the source cell with the item.
            DataItemViewModel item = new DataItemViewModel(
                new DataItem() { Itemname = cell.Value.Substring(1) }) { Tag = cell, isNumber = true }; ;
            ModelData.Add(item);
            return true;
        }
        public string ParseFuncs()
        {
            throw new System.NotImplementedException();
        }
        public string FunctionName
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public DataTable DataSource
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
        public string ParseFuncs(CellInfo info)
        {
            throw new System.NotImplementedException();
        }
        #endregion

    }
}
