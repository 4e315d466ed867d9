using System;
using System.ComponentModel.Design;
using DIAView.Common;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    /// <summary>
    /// 记录条件
    /// </summary>
    [Serializable()]
    public class HistStorageConditions: ContextBoundObject
    {

       #region Properties

        /// <summary>
        /// 是否启用
        /// </summary>
        [ScriptVisible]
        public bool IsEnabled { get; set; }


        /// <summary>
        /// 当前值
        /// </summary>
        [ScriptVisible]
        public Object CurrentValue { get; set; }
        /// <summary>
        /// 条件列表
        /// </summary>
        [ScriptVisible]
        public HistCondition[] ConditionItems { get; set; }

        #endregion
   }
}
