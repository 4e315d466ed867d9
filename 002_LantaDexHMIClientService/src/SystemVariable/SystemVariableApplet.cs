/*
 * Owns the single SystemVariable instance, registers it with the project's script interface as
 * "Sys" when started, and answers polled reads of system paths.
 */
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Common;

namespace LantaDex.HMI.ClientService.SystemVariable
{
    public class SystemVariableApplet : IServiceApplet
    {
        public SystemVariable SystemVariable { get; private set; }

        public SystemVariableApplet()
        {
            if (SystemVariable==null)
            {
                SystemVariable = new SystemVariable();
            }
        }

        public void Start()
        {
            Project project = Project.GetInstance();
            if (project!=null)
            {
                // Scripts can use Sys only after this registration. When no project instance
                // exists, nothing is registered.
                project.UserProgramInterface.RegisterProgramerObject("Sys", SystemVariable, ScriptType.Variable, "Variable", true);
            }
        }

        public void Stop()
        {

        }

        public object GetCurrentData(string path)
        {
            // The prefix test ignores case, but GetSystemVariable matches exactly, so only paths
            // written as "Sys." return values. A null path throws here.
            if (path.ToLower().StartsWith("sys"))
            {
                return SystemVariable.GetSystemVariable(path);
            }
            return null;
        }
    }
}
