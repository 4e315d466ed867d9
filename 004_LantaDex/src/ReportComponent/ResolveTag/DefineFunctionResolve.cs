/*
 * Resolves a cell holding a user-defined function into a data item. DoResolve drops the cell
 * value's first character and sends the rest, with the sheet index, to the shared history function
 * engine. A non-empty result becomes a numeric item added to the shared model list. An empty
 * result returns false, so a chain can offer the cell to its next resolver.
 */
using LantaDex.ReportComponent.Model;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.RTDB.DB.Entity.SEG;
using System.Data;

namespace LantaDex.ReportComponent.ResolveTag
{
    public class DefineFunctionResolve : ResolveBase, ICellResolve
    {
        /// <summary>
        /// Taken from HistoryFunctionEngine.GetInstance, so this resolver works with that engine's
        /// instance rather than building its own.
        /// </summary>
        LantaDex.ReportComponent.GridFormulas.HistoryFunctionEngine engineer;
        public DefineFunctionResolve(LantaDexRealTimeBindingList<DataItemViewModel> model) : base(model)
        {
            engineer = LantaDex.ReportComponent.GridFormulas.HistoryFunctionEngine.GetInstance();
        }
        #region ICellResolve 成员

        /// <summary>
        /// Returns false when the cell is null, is not a defined function, or the engine gives back
        /// nothing. In those cases no item is added.
        /// </summary>
        public bool DoResolve(CellInfo cell)
        {
            if (cell == null || !cell.IsDefineFunc) return false;

            // Substring(1) needs a value with at least one character, and "Xabc" becomes "abc"; an
            // empty value throws here.
            string funcstr = cell.Value.Substring(1);
            // Passes the sheet index one lower, so sheet 1 is sent to the engine as 0.
            string resultStr = engineer.PaseFunction(cell.SheetIndex - 1, funcstr);

            if (string.IsNullOrEmpty(resultStr)) return false;
            // The item keeps the function text as its name and the engine result as its value, and
            // Tag links it back to the source cell.
            DataItemViewModel item = new DataItemViewModel(new DataItem()
            {
                Itemvalue = resultStr,
                Itemname = cell.Value.Substring(1)
            }) { isNumber = true, Tag = cell };
            ModelData.Add(item); return true;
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
