/*
 * Declares window commands that scripts can call. Each method carries a ScriptVisible attribute
 * with two resource-key strings, and every method body in this class is empty, so a call here
 * changes nothing.
 */
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// Windows are named by string; OpenDialogWindow also takes isNoTitleBar.
    /// </summary>
    public class HMICmd
    {
        /// <param name="windowName"></param>
        [ScriptVisible("ScriptDes_HMICmd_OpenWindow", "ScriptDes_HMICmd_OpenWindow1")]
        public void OpenWindow(string windowName)
        {
        }

        /// <param name="windowName"></param>
        [ScriptVisible("ScriptDes_HMICmd_CloseWindow", "ScriptDes_HMICmd_CloseWindow1")]
        public void CloseWindow(string windowName)
        {
        }

        /// <param name="windowName"></param>
        [ScriptVisible("ScriptDes_HMICmd_OpenModalWindow", "ScriptDes_HMICmd_OpenModalWindow1")]
        public void OpenModalWindow(string windowName)
        {
        }

        /// <param name="windowName"></param>
        [ScriptVisible("ScriptDes_HMICmd_OpenWindowAndCloseOther", "ScriptDes_HMICmd_OpenWindowAndCloseOther1")]
        public void OpenWindowAndCloseOther(string windowName)
        {
        }

        /// <param name="windowName"></param>
        [ScriptVisible("ScriptDes_HMICmd_OpenDialogWindow", "ScriptDes_HMICmd_OpenDialogWindow1")]
        public void OpenDialogWindow(string windowName, bool isNoTitleBar)
        {
        }

        /// <summary>
        /// Unlike the other commands, it takes no window name.
        /// </summary>
        [ScriptVisible("ScriptDes_HMICmd_CloseDialogWindow", "ScriptDes_HMICmd_CloseDialogWindow1")]
        public void CloseDialogWindow()
        {
        }
    }
}
