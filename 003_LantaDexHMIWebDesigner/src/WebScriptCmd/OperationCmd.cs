/*
 * Script operation command class with no members beyond a constructor that does nothing, so
 * instances hold no state.
 */
using DIAView.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using DIAView.Common;
using LantaDex.HMI.Core;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// 操作脚本
    /// </summary>
    public class OperationCmd
    {
        public OperationCmd()
        {

        }
    }
}
