using DIAView.Common.CrossReferenceModel.Model;

namespace DVStudio.WindowSearchAndReplace.Interface
{
    /// <summary>
    /// A search over one kind of project content (windows, IO devices, reports) that builds its
    /// cross-reference tree.
    /// </summary>
    public interface ISearch
    {
        /// <summary>
        /// Builds the cross-reference tree of the content.
        /// </summary>
        CrossRefModel Search();

        /// <summary>
        /// Builds the tree of the content's history-storage references.
        /// </summary>
        CrossRefModel SearchHistStorage();

        /// <summary>
        /// Builds the tree of the content's variable references.
        /// </summary>
        CrossRefModel SearchVariable();
    }
}
