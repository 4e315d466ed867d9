using DIAView.Common.NormalTag;

namespace DIAView.Common.Service
{
    /// <summary>
    /// Makes variables of a tag tree.
    /// </summary>
    public interface IVariableService
    {
        /// <summary>
        /// Imports the tree into the variable groups of the same names.
        /// </summary>
        void ImportVariableFromTagGroup(SimpleTagGroupNode tagGroupNode);
    }
}
