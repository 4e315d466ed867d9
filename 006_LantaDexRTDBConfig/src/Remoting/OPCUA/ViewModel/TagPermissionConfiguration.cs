/*
 * Holds the tag permissions in two forms: the list and a map keyed by tag path. The map is built
 * once, from the list, in the constructor. A null argument becomes an empty list. Only entries
 * with a non-empty path go into the map.
 */
using SCADA.RTDB.Model.Remoting.OpcUa;
using System;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel
{
    /// <summary>
    /// 权限配置信息
    /// </summary>
    public class TagPermissionConfiguration
    {
        /// <summary>
        /// 标签权限集合
        /// </summary>
        public List<TagPermission> TagPermissions { get; set; }
        /// <summary>
        /// 标签路径权限map
        /// </summary>
        public Dictionary<string, TagPermission>  TagPermisssionMap { get; set; }
        /// <summary>
        /// 构造器
        /// </summary>
        public TagPermissionConfiguration(List<TagPermission> permission)
        {
            // With OrdinalIgnoreCase, paths that differ only in letter case, such as "Area/Tag"
            // and "area/tag", share one key.
            TagPermisssionMap = new Dictionary<string, TagPermission>(StringComparer.OrdinalIgnoreCase);
            TagPermissions = new List<TagPermission>();
            if (permission != null)
            {
                // The caller's list is stored as is, not copied.
                TagPermissions = permission ;
            }
            foreach (var item in TagPermissions)
            {
                BindTagPermissionMap(item);
            }
        }
        private void BindTagPermissionMap(TagPermission tagPermission)
        {
            // Entries with a null or empty Path stay in the list but are left out of the map.
            if (!string.IsNullOrEmpty(tagPermission.Path))
            {
                // The indexer replaces any existing entry, so when paths repeat the later entry
                // wins instead of throwing.
                TagPermisssionMap[tagPermission.Path] = tagPermission;
            }
        }
    }
}
