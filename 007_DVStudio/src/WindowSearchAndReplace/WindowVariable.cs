using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Implement;

namespace DVStudio.WindowSearchAndReplace
{
    /// <summary>
    /// The desktop windows' part of the project's reference tree ("MainWindow"): searched by
    /// <see cref="WindowVariableSearch"/>, written back by <see cref="WindowVariableReplace"/>.
    /// </summary>
    public class WindowVariable : ProjectNodeMap
    {
        public override CrossRefModel Search()
        {
            return new WindowVariableSearch().Search();
        }

        /// <summary>
        /// The tree of the windows under that folder or window path (all windows for null).
        /// </summary>
        public CrossRefModel Search(string nodePath)
        {
            return new WindowVariableSearch().Search(nodePath);
        }

        public override CrossRefModel SearchVariable()
        {
            return new WindowVariableSearch().SearchVariable();
        }

        public override bool Replace(IList<CrossRefModel> nodes)
        {
            return new WindowVariableReplace().Replace(nodes);
        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            return new WindowVariableReplace().Replace(nodes, replaceInfo);
        }
    }
}
