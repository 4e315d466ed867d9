using LantaDex.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using LantaDex.Common;
using LantaDex.HMI.Core;
using SCADA.RTDB.Framework.RunTimeDB;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// Offers no script-visible members, so screen scripts can call nothing on it.
    /// </summary>
    public class HDACmd
    {
        public HDACmd()
        {
        }
    }
}
