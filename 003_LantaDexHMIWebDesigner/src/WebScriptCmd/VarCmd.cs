using DIAView.Common.Script;
using System;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// 变量命令类。该类包括设置变量值、获取变量值等。
    /// </summary>
    public class VarCmd
    {
        /// <summary>
        /// 获取扩展域数量。extendedDomain：扩展域（默认为“\”，表示搜索本地）。varType：变量类型。 返回值： ‘Int32’：符合条件的扩展域数量。
        /// </summary>
        /// <param name="extendedDomain">扩展域（默认为“\”，表示搜索本地）</param>
        /// <param name="varType">变量类型</param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_VarCmd_GetExtendedDomainCount", "ScriptDes_VarCmd_GetExtendedDomainCount1")]
        public int GetExtendedDomainCount(string extendedDomain, int varType)
        {
            // Int32.MinValue marks failure, the same convention as UserCmd.GetAllUserCount. It is
            // returned for any domain or varType.
            return Int32.MinValue;
        }

        /// <summary>
        /// 获取扩展域变量。extendedDomain：扩展域（默认“\”表示搜索本地变量，字符”@”表示只搜索顶层）。varType： 变量类型（SCADA.RTDB.Model.EnumRTDBVarType） 返回值： 数组。
        /// </summary>
        /// <param name="extendedDomain"></param>
        /// <param name="varType"></param>
        [ScriptVisible("ScriptDes_VarCmd_GetExtendedDomainVars", "ScriptDes_VarCmd_GetExtendedDomainVars1")]
        public Array GetExtendedDomainVars(string extendedDomain, int varType)
        {
            // Returns null, not an empty array, for any domain, including the local "\" and
            // top-level "@" forms.
            return null;
        }

        /// <summary>
        /// 获取变量的值。extendedDomain：变量路径，变量的完整路径是扩展域＋变量名。varType： 变量类型（SCADA.RTDB.Model.EnumRTDBVarType中的枚举值）。返回变量值。
        /// </summary>
        /// <param name="extendedDomain"></param>
        /// <param name="varType"></param>
        /// <returns></returns>
        [ScriptVisible("ScriptDes_VarCmd_GetVariableValue", "ScriptDes_VarCmd_GetVariableValue1")]
        public object GetVariableValue(string extendedDomain, int varType)
        {
            // Returns a boxed bool false whatever varType asks for. Scripts that cast the result
            // to a number get a bool here.
            return false;
        }

        /// <summary>
        /// 设置变量的值。VariablePath：变量路径，变量的完整路径是扩展域＋变量名。value：标时变量的值。
        /// </summary>
        /// <param name="VariablePath"></param>
        /// <param name="value"></param>
        [ScriptVisible("ScriptDes_VarCmd_SetVariableValue", "ScriptDes_VarCmd_SetVariableValue1")]
        public void SetVariableValue(string VariablePath, object value)
        {
        }
    }
}
