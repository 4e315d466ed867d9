/*
 * Groups database entries for scripts, and indexing a group by name forwards the lookup to
 * ChildDbItems.
 */
using DIAView.Common.Helpers;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// Db分组对象
    /// </summary>
    public class DbGroup
    {
        public DbGroup()
        {
        }
        /// <summary>
        /// 子分组添加数据库名
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_DbGroup_ChildDbItems")]
        public DbCollection ChildDbItems { get; set; }

        [MessageJsonIgnore]
        public DbItem this[string name]
        {
            // ChildDbItems is not created by the constructor, so it must be assigned before this
            // indexer is used.
            get { return ChildDbItems[name]; }
        }
    }
}
