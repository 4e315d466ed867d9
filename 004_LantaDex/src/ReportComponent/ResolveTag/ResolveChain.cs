/*
 * Chain of responsibility over cell resolvers. Resolvers are tried in the order they were added,
 * and the first one that returns true stops the search. The chain holds its own item list, which
 * is separate from any list the added resolvers received. It also implements ICellResolve itself,
 * so one chain can be added to another.
 */
using LantaDex.ReportComponent.SerializeTemplate;
using System;
using System.Collections.Generic;
using LantaDex.ReportComponent.Model;
using System.Data;
namespace LantaDex.ReportComponent.ResolveTag
{
    public class ResolveChain : ICellResolve
    {
        public LantaDexRealTimeBindingList<DataItemViewModel> ModelData;

        public List<ICellResolve> FilterResolves = new List<ICellResolve>();
        public ResolveChain()
        {
            ModelData = new LantaDexRealTimeBindingList<DataItemViewModel>();
            // Removing the handler before adding it keeps the handler subscribed at most once.
            ModelData.OnNotityItemChangedEvent -= new NotityItemChanged<DataItemViewModel>(datas_OnNotityItemChangedEvent);
            ModelData.OnNotityItemChangedEvent += new NotityItemChanged<DataItemViewModel>(datas_OnNotityItemChangedEvent);
        }

        void datas_OnNotityItemChangedEvent(DataItemViewModel tt)
        {
        }

        /// <summary>
        /// Returns the chain itself, so calls can be written in a row, and the call order sets each
        /// resolver's priority.
        /// </summary>
        public ResolveChain AddResolveEngineer(ICellResolve resolve)
        {
            FilterResolves.Add(resolve);
            return this;
        }
        #region ICellResolve 成员

        /// <summary>
        /// Stops at the first resolver that returns true. With no resolvers, or when none claims
        /// the cell, it still returns true.
        /// </summary>
        public bool DoResolve(CellInfo cell)
        {
            foreach (ICellResolve item in FilterResolves)
            {
                if (item.DoResolve(cell)) break;
            }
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
