/*
 * Holds the loaded DbItems in a list created on first read, offers lookup by item name, and
 * exposes a fixed path taken from the DbAccess service type's name.
 */
using System.Collections.Generic;
using System.Linq;
using LantaDex.HMI.ClientService.Model;

namespace LantaDex.HMI.ClientService.DataBase
{
    /// <summary>
    /// 描述支持Dataaccess的group对象
    /// </summary>
    public class DbGroup
    {
        private List<DbItem> _childDbItems;
        /// <summary>
        /// 子对象
        /// </summary>
        public List<DbItem> ChildDbItems
        {
            // Creates the list lazily; assigning null makes the next read create a fresh empty
            // list.
            get { return _childDbItems ?? (_childDbItems = new List<DbItem>()); }
            set { _childDbItems = value; }
        }

        /// <summary>
        /// 按名称查找子DbItem
        /// </summary>
        /// <param name="name">DbItem实例名称</param>
        public DbItem this[string name]
        {
            get
            {
                // Reads the field, so null comes back only when the list was never created.
                // Otherwise First returns the earliest item with that exact name and throws
                // InvalidOperationException when none matches.
                return _childDbItems == null ? null : _childDbItems.First(i => i.Name == name);
            }
        }

        /// <summary>
        /// 构造DbGroup实例
        /// </summary>
        public DbGroup()
        {
        }
        /// <summary>
        /// 绝对路径
        /// </summary>
        public string AbsolutePath
        {
            get
            {
                return ServiceType.DbAccess.ToString();
            }
        }
    }

}
