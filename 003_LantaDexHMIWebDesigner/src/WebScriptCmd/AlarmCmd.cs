/*
 * Declares an alarm command class with only an empty parameterless constructor.
 */
namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// 报警相关命令集合
    /// </summary>
    public class AlarmCmd
    {
        public AlarmCmd()
        {
        }
    }
}
