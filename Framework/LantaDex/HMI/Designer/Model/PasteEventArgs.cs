using System;
using System.Collections.Generic;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Designer.Model
{
    /// <summary>
    /// The elements a paste added to a designer.
    /// </summary>
    public class PasteEventArgs : EventArgs
    {
        public PasteEventArgs(List<HMIElement> pasteElements)
        {
            PasteElements = pasteElements;
        }

        /// <summary>
        /// The pasted elements.
        /// </summary>
        public List<HMIElement> PasteElements { get; private set; }
    }
}
