using DIAView.Common.CrossReferenceModel.Model;

namespace DIAView.Common.CrossReferenceModel.Interface
{
    /// <summary>
    /// An object that gives its reference tree.
    /// </summary>
    public interface ISearchReference
    {
        CrossRefModel Search();
    }

    /// <summary>
    /// An object that gives the tree of the variables it names.
    /// </summary>
    public interface ISearchVariable
    {
        CrossRefModel SearchVariable();
    }

    /// <summary>
    /// An object that takes back the texts of its (changed) reference tree.
    /// </summary>
    public interface ISingleReplaceRef
    {
        bool Replace(CrossRefModel node);
    }

    /// <summary>
    /// An object that names one variable, which can be changed.
    /// </summary>
    public interface IReplaceVariable
    {
        void ReplaceVariable(string newVariable);
    }
}
