/*
 * Empty command class whose parameterless constructor does nothing; instances hold no state and
 * expose no members.
 */
using DIAView.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using DIAView.Common;
using LantaDex.HMI.Core;
using System.Media;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    public class HistRecordCmd
    {
        public HistRecordCmd()
        {
        }
    }
}
