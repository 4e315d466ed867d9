/*
 * Lazily builds a static table that maps each resource type (string, image, sound) to its
 * localized display text. The setter can replace the whole table, and a null value is rebuilt on
 * the next read.
 */
using System;
using System.Collections.Generic;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ResourceHelpers;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public class ResourceTypes
    {
        private static Dictionary<ResourceType, string> _resourceTypeDic;

        public static Dictionary<ResourceType, string> ResourceTypeDic
        {
            get
            {
                return _resourceTypeDic ?? (_resourceTypeDic = new Dictionary<ResourceType, string>
                {
                    {ResourceType.String, LantaDex.RTDB.Config.Resources.Resource.String},
                    {ResourceType.Image, LantaDex.RTDB.Config.Resources.Resource.Image},
                    {ResourceType.Sound, LantaDex.RTDB.Config.Resources.Resource.Sound},
                });
            }
            set { _resourceTypeDic = value; }
        }
    }
}
