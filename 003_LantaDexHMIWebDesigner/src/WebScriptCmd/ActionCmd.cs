using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// 界面操作相关命令集合
    /// </summary>
    public class ActionCmd
    {
        /// <summary>
        /// Every command body here is empty, so a call has no effect in this class. The expression,
        /// limits and output values are neither checked nor used. Each attribute passes two keys,
        /// the second being the first with 1 appended.
        /// </summary>
        public ActionCmd()
        {
        }

        /// <summary>
        /// 打开模拟量输入界面
        /// </summary>
        /// <param name="expression">一个通道的表达式</param>
        /// <param name="minValue">写入限位最小值</param>
        /// <param name="maxValue">写入限位最大值</param>
        [ScriptVisible("ScriptDes_ActionCmd_AnalogValueInput", "ScriptDes_ActionCmd_AnalogValueInput1")]
        public void AnalogValueInput(string expression, double minValue, double maxValue)
        {

        }


        /// <summary>
        /// 打开按钮输出界面
        /// </summary>
        /// <param name="expression">一个通道的表达式</param>
        /// <param name="action">按钮操作动作</param>
        /// <param name="value">按钮输出值</param>
        [ScriptVisible("ScriptDes_ActionCmd_ButtonValueInput", "ScriptDes_ActionCmd_ButtonValueInput1")]
        public void ButtonValueInput(string expression, int action, double value)
        {

        }

        /// <summary>
        /// 打开离散量输入界面
        /// </summary>
        /// <param name="expression">一个通道的表达式</param>
        /// <param name="trueValue">真值输出值</param>
        /// <param name="falseValue">假值输出出</param>
        [ScriptVisible("ScriptDes_ActionCmd_DiscreteValueInput", "ScriptDes_ActionCmd_DiscreteValueInput1")]
        public void DiscreteValueInput(string expression, string trueValue, string falseValue)
        {

        }

        /// <summary>
        /// 打开字符串输入界面
        /// </summary>
        /// <param name="expression">一个通道的表达式</param>
        /// <param name="isPassWord">是否是密码</param>
        [ScriptVisible("ScriptDes_ActionCmd_StringValueInput", "ScriptDes_ActionCmd_StringValueInput1")]
        public void StringValueInput(string expression, bool isPassWord)
        {

        }

        /// <summary>
        /// 打开触发输出界面
        /// </summary>
        /// <param name="expression">一个通道的表达式</param>
        [ScriptVisible("ScriptDes_ActionCmd_ToggleInput", "ScriptDes_ActionCmd_ToggleInput1")]
        public void ToggleInput(string expression)
        {

        }
    }
}
