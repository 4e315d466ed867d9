using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel.Model;

namespace DVStudio.WindowSearchAndReplace.Interface
{
    /// <summary>
    /// Writes the new names of the selected cross-reference terminals back into one kind of
    /// project content.
    /// </summary>
    public interface IReplace
    {
        /// <summary>
        /// Replaces each terminal's reference by its new name.
        /// </summary>
        bool Replace(IList<CrossRefModel> terminals);

        /// <summary>
        /// Replaces each terminal's reference as the replace information says.
        /// </summary>
        bool Replace(IList<CrossRefModel> terminals, ReplaceInfoModel replaceInfo);
    }
}
