/*
 * Command object registered with the script engine; its Save asks the owning applet to save and
 * ignores whether that succeeded.
 */
using DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    /// UserScript命令集合
    /// </summary>
    public class UserScriptCommand
    {
        private readonly UserScriptApplet _userScriptApplet;
        public UserScriptCommand(UserScriptApplet applet)
        {
            _userScriptApplet =applet;
        }

        /// <summary>
        /// 保存用户脚本变量
        /// </summary>
        [ScriptVisible]
        public void Save()
        {
            _userScriptApplet.Save();
        }


    }
}
