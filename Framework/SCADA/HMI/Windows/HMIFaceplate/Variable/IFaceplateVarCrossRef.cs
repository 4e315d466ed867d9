using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel.Model;

namespace SCADA.HMI.Windows.HMIFaceplate.Variable
{
    /// <summary>
    /// The uses of a panel template's variables in the template, and their renaming (the designer
    /// registers it for the variable editor of the templates).
    /// </summary>
    public interface IFaceplateVarCrossRef
    {
        /// <summary>
        /// Renames, in the template of that path, each variable (key) to its new name (value).
        /// </summary>
        void Replace(string fptNodePath, IEnumerable<KeyValuePair<string, string>> replaceVarMaps);

        /// <summary>
        /// The reference tree of the template of that path.
        /// </summary>
        CrossRefModel GetFaceplateRefModel(string fptNodePath);

        /// <summary>
        /// The uses of that variable in a template's tree.
        /// </summary>
        List<CrossRefInfo> GetVarRefInfos(CrossRefModel fptRefModel, string fptVar);
    }
}
