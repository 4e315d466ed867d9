/*
 * Web recipe script class holding no state; its only member, the constructor, does nothing.
 */
using DIAView.Common.Script;
using System.Windows;
using System.Windows.Controls;
using SCADA.RTDB.Framework;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// Web配方脚本
    /// </summary>
    public class RecipeCmd
    {
        public RecipeCmd()
        {

        }
    }
}
