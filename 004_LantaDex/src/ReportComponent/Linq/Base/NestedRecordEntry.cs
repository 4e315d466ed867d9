using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Linq.Base
{
    /// <summary>
    /// The child table of a record through one relation.
    /// </summary>
    public class NestedRecordEntry : NodeEntry
    {
        public NestedRecordEntry(ICollectionViewAdv view, string relationalColumn)
        {
            View = view;
            RelationalColumn = relationalColumn;
        }

        /// <summary>The view of the child records.</summary>
        public ICollectionViewAdv View { get; private set; }

        /// <summary>The property or relation the child records come through.</summary>
        public string RelationalColumn { get; private set; }
    }
}
