using System;

namespace SCADA.HMI.Windows.HMIFaceplate.Variable
{
    /// <summary>
    /// A structure type a faceplate uses, exported with the faceplate so that an import can join the
    /// faceplate to the same type in another project.
    /// </summary>
    [Serializable]
    public class ExportStructTypeData
    {
        /// <summary>
        /// The type's id in the exporting project.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The type's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The type's definition as the project keeps it.
        /// </summary>
        public string Content { get; set; }
    }
}
