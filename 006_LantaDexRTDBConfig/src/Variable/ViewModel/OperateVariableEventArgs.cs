/*
 * Carries a variable operation to event handlers, either as an old and new name path or as a list
 * of variable view models, together with the kind of operation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DIAView.Common.Helpers;
using DIAView.Common.Log;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    public class OperateVariableEventArgs : EventArgs
    {

        /// <summary>
        /// 变量名称
        /// </summary>
        public string OldNamePath { get; set; }

        /// <summary>
        /// 新的变量名称
        /// </summary>
        public string NewNamePath { get; set; }

        /// <summary>
        /// 变量操作
        /// </summary>
        public OperateVariable Operate { get; set; }

        /// <summary>
        /// 初始化构造函数，<see cref="OperateVariableEventArgs"/>类的新实例
        /// </summary>
        /// <param name="oldNamePath">变量名称</param>
        /// <param name="newNamePath">新的变量名称</param>
        /// <param name="operate">变量操作</param>
        public OperateVariableEventArgs(string oldNamePath,string newNamePath, OperateVariable operate)
        {
            // The path form leaves VariableViewModels null.
            this.OldNamePath = oldNamePath;
            this.NewNamePath = newNamePath;
            this.Operate = operate;
        }

        /// <summary>
        /// 变量视图对象列表
        /// </summary>
        public List<VariableViewModel> VariableViewModels { get; set; }
        /// <summary>
        /// 初始化构造函数，<see cref="OperateVariableEventArgs"/>类的新实例
        /// </summary>
        /// <param name="variableViewModels">变量视图对象列表</param>
        /// <param name="operate">变量操作</param>
        public OperateVariableEventArgs(List<VariableViewModel> variableViewModels, OperateVariable operate)
        {
            // The list form leaves OldNamePath and NewNamePath null, so handlers have to check
            // which form they received.
            this.VariableViewModels = variableViewModels;
            this.Operate = operate;
        }
    }
}
