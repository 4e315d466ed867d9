using System;
using System.Collections.Generic;

namespace DIAView.Common.Interface
{
    /// <summary>
    /// The open project's multi-language resources, as the designer reads them.
    /// </summary>
    public interface IResourceCommand
    {
        /// <summary>
        /// The culture the designer shows.
        /// </summary>
        string GetDevCulture();

        /// <summary>
        /// The value in that culture of the resource a resource expression names; any other text as it is.
        /// </summary>
        string GetResourceValue(string culture, string text);
    }

    /// <summary>
    /// Tells the designer that system texts of the open project changed.
    /// </summary>
    public interface IResourceDevCommand
    {
        /// <summary>
        /// Raised when system texts change.
        /// </summary>
        event EventHandler<SysResChangedData> OnNotifySysResourceChanged;
    }

    /// <summary>
    /// Which system texts changed.
    /// </summary>
    public class SysResChangedData : EventArgs
    {
        public SysResChangedData(List<string> guids)
        {
            Guids = guids;
        }

        /// <summary>
        /// The guids of the texts that changed; null when all may have.
        /// </summary>
        public List<string> Guids { get; }
    }
}
