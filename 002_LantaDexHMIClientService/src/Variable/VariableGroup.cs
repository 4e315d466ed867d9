/*
 * Models one node of the variable tree: a named group that holds child groups and variables and
 * links upward through ParentGroup. Its dotted AbsolutePath is built from the chain of parents and
 * is the key used for the DataCenter and for server writes. Renaming or moving a group therefore
 * changes where its description is read and written. Child collections are created on first access
 * and stamp this group as the parent of whatever is added to them.
 */
using System;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// 变量组，内可存放变量，也可存放下级变量组
    /// </summary>
    public class VariableGroup
    {
        private VariableGroupCollection _childGroups;
        private VariableCollection _childVariables;
        private string _description;

        /// <summary>
        /// 构造函数
        /// </summary>
        public VariableGroup()
        {
        }

        /// <summary>
        /// 变量组类型
        /// </summary>
        public VarGroupType GroupType { get; set; }

        /// <summary>
        /// 是否更新服务器
        /// </summary>
        public bool IsUpdateServer { get; set; }

        /// <summary>
        /// 变量组集合
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.OuterPlatformVisble)]
        public VariableGroupCollection ChildGroups
        {
            // Created on first read with this group as owner, so groups added through it get this
            // group as ParentGroup.
            get { return _childGroups ?? (_childGroups = new VariableGroupCollection(this)); }
        }
        /// <summary>
        /// 变量组名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.OuterPlatformVisble)]
        public string Name { get; set; }

        /// <summary>
        /// 上级变量组
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.OuterPlatformVisble)]
        public VariableGroup ParentGroup { get; set; }
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.OuterPlatformVisble)]
        public int UniqueIdentifier { get; set; }
        /// <summary>
        /// 变量组描述
        /// </summary>
        [ScriptVisible]
        public string Description
        {
            get
            {
                // The value is not kept on the object; each read asks the DataCenter under the
                // current AbsolutePath and casts the result to string.
                return (string)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "Description");
            }
            set
            {
                // Writes only when the value differs, first to the local DataCenter with source
                // "HMI" and then to the server through WriteValue.
                if (!object.Equals(DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "Description"), value))
                {
                    DataCenter.GetInstance().UpdateObjectValue(this.AbsolutePath, "Description", value, "HMI");
                    WriteValue("Description", value);
                }
            }
        }

        [ScriptVisible]
        public string AbsolutePath
        {
            get
            {
                // Built by recursion up the parents. A root "Root" with child "Line1" gives
                // "Root.Line1", and a group without a parent returns just its Name.
                return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name;
            }
            set
            {
                serverAbsolutePath = value;
            }
        }

        /// <summary>
        /// 变量集合
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.OuterPlatformVisble)]
        public VariableCollection ChildVariables
        {
            get { return _childVariables ?? (_childVariables = new VariableCollection(this)); }
            // A replacement collection keeps the parent it was constructed with, which need not be
            // this group.
            set { _childVariables = value; }
        }
        private string serverAbsolutePath;

        /// <summary>
        /// 索引器（返回变量或变量组）
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Object this[string name]
        {
            get
            {
                // A child group wins over a child variable of the same name; with neither, the
                // result is null.
                if (ChildGroups[name] != null)
                {
                    return this._childGroups[name];
                }
                return this.ChildVariables[name];
            }
        }
        /// <summary>
        /// 修改变量组属性
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public void WriteValue(string propertyName, object value)
        {
            // While not connected, the server write is skipped. By then Description has already
            // updated the DataCenter.
            if (!Project.GetInstance().ConStatus)
            {
                return;
            }
            ProjectService.GetInstance().SetObjectValue(this.AbsolutePath, propertyName, value);
        }
    }
}
