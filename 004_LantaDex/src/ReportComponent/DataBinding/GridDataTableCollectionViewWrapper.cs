using System;
using System.Collections;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.DataBinding
{
    /// <summary>
    /// The view of a data grid over a DataTable or DataView.
    /// </summary>
    public class GridDataTableCollectionViewWrapper : CollectionViewAdv
    {
        public GridDataTableCollectionViewWrapper(IEnumerable source, GridDataTableModel model, Func<object, ICollectionViewAdv, RecordEntry> recordFactory)
            : base(source, recordFactory)
        {
            Model = model;
        }

        /// <summary>The model the view serves.</summary>
        public GridDataTableModel Model { get; private set; }

        /// <summary>Changes of nested properties redraw the columns bound below them.</summary>
        public bool NotifyComplexPropertyChanges { get; set; }

        /// <summary>Sets the type of the records.</summary>
        public void InternalSetSourceType(Type sourceType)
        {
            SourceType = sourceType;
        }
    }
}
