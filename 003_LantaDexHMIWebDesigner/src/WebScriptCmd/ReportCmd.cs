/*
 * Web report command class; it declares only an empty constructor, so creating it has no side
 * effects.
 */
using DIAView.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using DIAView.Common;
using LantaDex.HMI.Core;
using System.Windows.Interop;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// WEB报表命令
    /// </summary>
    public class ReportCmd
    {
        public ReportCmd()
        {

        }
    }
}
