/*
 * Bundles one search outcome, a count, a result tree node and a cross-reference model, as plain
 * settable properties with no logic.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;

namespace DVStudio.WindowSearchAndReplace.Helper
{
    public class SearchResultInfo
    {
        public int Count { get; set; }

        public SearchResultTreeNode SearchResult { get; set; }

        public CrossRefModel SearchResultCrossRefModel { get; set; }

    }
}
