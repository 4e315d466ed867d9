using LantaDex.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using LantaDex.Common;
using LantaDex.HMI.Core;
using SCADA.RTDB.Framework.RunTimeDB;
using System.Media;
using LantaDex.Common.ApproviedNames;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// Has no script-visible members, so screen scripts see no history record commands here.
    /// </summary>
    public class HistRecordCmd
    {
        public HistRecordCmd()
        {
        }
    }
}
