/*
 * Static accessors that fetch the I/O command services from ProjectConfigManager and the current
 * project from ProjectObjectManager on every read. Nothing is cached here.
 */
using DIAView.Common.BusyWindow;
using DIAView.Common.Interface;
using DIAView.Common.Project;

namespace LantaDex.RTDB.Config.Common
{
    public class CommonInstance
    {
        public static IIOCommand IoCommand
        {
            get
            {
                return ProjectConfigManager.GetInstance<IIOCommand>();
            }
        }

        public static IProject Project
        {
            get { return ProjectObjectManager.Project; }
        }

        public static IIoDevCommand IoDevCommand
        {
            get
            {
                return ProjectConfigManager.GetInstance<IIoDevCommand>();
            }
        }


    }
}
