/*
 * Empty command class; its parameterless constructor does nothing, so every instance carries no
 * state.
 */
using DIAView.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using DIAView.Common;
using LantaDex.HMI.Core;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    public class HDACmd
    {
        public HDACmd()
        {
        }
    }
}
