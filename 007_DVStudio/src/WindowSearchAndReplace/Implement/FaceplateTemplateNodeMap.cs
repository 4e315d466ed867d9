using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// The panel templates' part of the reference tree: searched by
    /// <see cref="FaceplateTemplateSearch"/>, written back by <see cref="FaceplateTemplateReplace"/>.
    /// </summary>
    public class FaceplateTemplateNodeMap : ProjectNodeMap
    {
        public override CrossRefModel Search()
        {
            return new FaceplateTemplateSearch().Search();
        }

        /// <summary>
        /// The tree of the templates under that path (all for null).
        /// </summary>
        public CrossRefModel Search(string nodePath)
        {
            return new FaceplateTemplateSearch().Search(nodePath);
        }

        public override bool Replace(IList<CrossRefModel> nodes)
        {
            return new FaceplateTemplateReplace().Replace(nodes);
        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            return new FaceplateTemplateReplace().Replace(nodes);
        }
    }
}
