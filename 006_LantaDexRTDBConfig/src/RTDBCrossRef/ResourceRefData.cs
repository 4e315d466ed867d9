/*
 * Collects resource references from the whole cross-reference tree into one dictionary keyed by
 * what each terminal node reports. On construction it also captures the current ResourceGroup from
 * the ResourceManagerment singleton.
 */
using LantaDex.RTDB.Config.Language.ViewModel;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using System.Collections.Generic;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class ResourceRefData
    {
        /// <summary>
        /// 资源信息
        /// </summary>
        public ResourceGroup ResourceGroup { get; set; }

        public Dictionary<string, List<CrossRefInfo>> Terminals { get; set; }

        public ResourceRefData()
        {
            ResourceGroup = ResourceManagerment.GetInstance().ResourceGroup;
        }

        /// <summary>
        /// Runs a fresh CrossRefMap.Search on every call. Terminals that return null are skipped,
        /// and the rest are combined with Helper.Merge into a case-insensitive dictionary, so keys
        /// such as "Res1" and "RES1" share one entry.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> GetResourceRefDictionary()
        {
            var model = CrossRefMap.Search();
            List<CrossRefModel> terminals = model.GetTerminals();

            //只需要temerinal节点下的resourceId即可
            var resultDic = new Dictionary<string, List<CrossRefInfo>>(System.StringComparer.InvariantCultureIgnoreCase);
            foreach (var item in terminals)
            {
                var refDic = item.SearchResource();
                if (null == refDic)
                {
                    continue;
                }
                Helper.Merge(resultDic, refDic);
            }
            return resultDic;
        }
    }
}
