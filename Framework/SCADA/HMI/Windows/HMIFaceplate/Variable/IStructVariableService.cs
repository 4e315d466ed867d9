using System.Collections.Generic;

namespace SCADA.HMI.Windows.HMIFaceplate.Variable
{
    /// <summary>
    /// Carries the structure types a panel template's custom variables are of along with the
    /// template when it is exported, and joins them to the importing project's types.
    /// </summary>
    public interface IStructVariableService
    {
        /// <summary>
        /// The structure types the template (its XAML) names, each with its definition.
        /// </summary>
        List<ExportStructTypeData> ExportStructTypeDataInFaceplate(string faceplateContent);

        /// <summary>
        /// Points the template's custom variables at the project's types of the exported types'
        /// names, adding the types the project lacks.
        /// </summary>
        void ReplaceStructTypeIdInFaceplate(HMIFaceplateTemplate faceplate, List<ExportStructTypeData> structTypeData);
    }
}
