using System;
using System.Collections.Generic;
using DIAView.Common.Script;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The running project.
    /// </summary>
    public interface IProjectApplet
    {
        /// <summary>The objects user scripts reach.</summary>
        UserProgramInterface ProgramInterface { get; }

        /// <summary>The runtime's time (the server's clock).</summary>
        DateTime GetHmiNow { get; }

        string GetReportTemplateAbsolutePath(string fileName, string extension);

        /// <summary>Subscribes the objects of these paths for value updates.</summary>
        void UpdateSubscribe(List<string> objectPaths);
    }
}
