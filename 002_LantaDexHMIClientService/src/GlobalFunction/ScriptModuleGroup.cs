using System;
using System.Collections.Generic;

namespace LantaDex.HMI.ClientService.GlobalFunction
{
    /// <summary>
    /// The project's global script modules, as the server sends them (GlobleScriptCmd.GetScriptModuleSerlize).
    /// </summary>
    [Serializable]
    public class ScriptModuleGroup
    {
        private List<ScriptModule> _modules;

        public List<ScriptModule> Modules
        {
            get { return _modules ?? (_modules = new List<ScriptModule>()); }
            set { _modules = value; }
        }
    }
}
