using System.Collections.Generic;

namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// The project's variables for a picker: the group trees, and the variables linked to them by parent.
    /// </summary>
    public class CoreExternVariableInfo
    {
        public List<CoreNode> GroupNames { get; set; }

        public List<CoreNode> SourceChilds { get; set; }
    }
}
