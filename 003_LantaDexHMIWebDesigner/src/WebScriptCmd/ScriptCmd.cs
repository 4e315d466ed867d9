/*
 * Exposes a single script-visible Save command to the script engine; the class keeps no state and
 * its constructor does nothing.
 */
using DIAView.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.HMI.Windows;
using System.Windows;
using LantaDex.HMI.Core;
using DIAView.Common;
using System.Windows.Controls;
using System.Windows.Interop;
using Newtonsoft.Json;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    public class ScriptCmd
    {
        public ScriptCmd()
        {

        }

        /// <summary>
        /// 保存脚本命令
        /// </summary>
        [ScriptVisible("ScriptDes_ScriptCmd_Save"
            , "ScriptDes_ScriptCmd_Save1")]
        public bool Save()
        {
            // Returns false on every call without reading or writing any state, so a script
            // testing the result always takes its false branch.
            return false;
        }
    }
}
