/*
 * Builds a cached list of visual objects, one per resource guid, each marked by whether any
 * cross-reference points to that resource. GetRefObjList loads the resource-to-cross-reference
 * dictionary through GetTerminalDic. It then takes guids from Guids, or from the resource manager
 * filtered by ResourceType, and converts them in ConvertResourcesToVisualObjects. The dictionary
 * kept by GetTerminalDic is what GetRefObjDic and GetNotRefObject read, so both return null until
 * it has run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.RTDBCrossRef;
using DIAView.Common.Helpers.ResourceHelpers;
using DIAView.Common.CrossReferenceModel;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public class CrossRefResourceList : ICrossRefObjListView
    {
        private Dictionary<string, List<CrossRefInfo>> _cacheTerminalDic = null;
        private ObservableCollection<VisualObject> _cacheRefObject = null;
        public List<string> Guids { get; set; }
        public ResourceGroup ResourceGroup { get; set; }
        public ResourceType ResourceType { get; set; }

        public CrossRefResourceList(ResourceGroup resourceGroup)
            : this(resourceGroup, null)
        {
        }

        public CrossRefResourceList(ResourceGroup resourceGroup, List<string> guids, ResourceType type = ResourceType.ALL)
        {
            ResourceGroup = resourceGroup;
            Guids = guids;
            ResourceType = type;
        }

        public ObservableCollection<VisualObject> GetRefObjList()
        {
            // Null is returned only when both the guid list and the group are missing.
            if (Guids == null && ResourceGroup == null)
                return null;

            // Once built, the list is reused, so later changes to Guids, ResourceGroup or
            // ResourceType are not reflected in it.
            if (_cacheRefObject != null)
                return _cacheRefObject;
            var terminalDic = GetTerminalDic();

            var list = new ObservableCollection<VisualObject>();
            if (Guids != null)
            {
                ConvertResourcesToVisualObjects(Guids, terminalDic, list, ResourceGroup.ObjectPath);
            }
            else
            {
                // With no explicit guids, every guid the manager lists for ResourceType is shown.
                // The default type is ALL.
                var guids = ResourceManagerment.GetInstance().GetGuidList(ResourceType);
                ConvertResourcesToVisualObjects(guids, terminalDic, list, ResourceGroup.ObjectPath);
            }
            _cacheRefObject = list;
            return list;
        }

        private void ConvertResourcesToVisualObjects(IEnumerable<string> guids, Dictionary<string, List<CrossRefInfo>> terminalDic, ObservableCollection<VisualObject> visualObjectCollection, string groupPath)
        {
            var resourceMgr = ResourceManagerment.GetInstance();
            foreach (var guid in guids)
            {
                var resourceName = resourceMgr.GetResNameByGuid(guid);                
                var visualObject = new VisualObject
                {
                    Content = resourceName,
                    Terminal = true,
                    ParentObjPath = groupPath,
                };

                //update every cross-ref's resource value,
                if (terminalDic.ContainsKey(guid))
                {
                    visualObject.CrossRefInfos = terminalDic[guid];
                    if (visualObject.CrossRefInfos != null)
                    {
                        foreach (var cr in visualObject.CrossRefInfos)
                        {
                            // CrossRefType is tested as bit flags. A type whose flags include
                            // TextResource alongside other bits still passes, because the masked
                            // result is nonzero.
                            if ((cr.Terminal.ModelInfo.TypeInfo.CrossRefType & CrossRefType.TextResource) > 0)
                            {
                                var tempText = "";
                                // The text is copied only when the lookup succeeds. On failure,
                                // the three fields keep their previous values.
                                if (resourceMgr.GetResValueById(guid, ref tempText, ""))
                                    cr.ScriptInfo.Value = cr.ScriptInfo.CurrentLine = cr.Terminal.ModelInfo.Text = tempText;
                            }
                        }
                    }
                    

                    // Use Yellow-Light for existed one.
                    visualObject.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                }
                else
                {
                    // Use Gray-Light for non-existed one.
                    visualObject.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                }

                visualObjectCollection.Add(visualObject);
            }
        }
        public Dictionary<string, List<CrossRefInfo>> GetTerminalDic()
        {
            var resourceRefData = new ResourceRefData();
            // Each call builds a fresh dictionary and replaces the cached one.
            _cacheTerminalDic = resourceRefData.GetResourceRefDictionary();
            return _cacheTerminalDic;
        }

        /// <summary>
        /// Same lookup as GetTerminalDic but without an instance, so no cache is updated.
        /// </summary>
        public static Dictionary<string, List<CrossRefInfo>> GetResourceTerminals()
        {
            var resourceRefData = new ResourceRefData();
            return resourceRefData.GetResourceRefDictionary();
        }

        public Dictionary<string, List<CrossRefInfo>> GetRefObjDic()
        {
            return _cacheTerminalDic;
        }

        public List<string> GetNotRefObject()
        {
            if (Guids == null || ResourceGroup == null || _cacheTerminalDic == null)
                return null;

            // Keeps the order of Guids, and a duplicated unreferenced guid appears once per
            // occurrence.
            var notRefList = Guids.Where(guid => !_cacheTerminalDic.ContainsKey(guid)).ToList();
            return notRefList;
        }
    }
}
