/*
 * Builds the tree shown in the multi-language reference browser, marking which language resources
 * are used anywhere in the project. GetRefObj runs the project-wide cross-reference search, asks
 * every terminal node for the resources it refers to, and merges the results into one dictionary
 * keyed by resource guid. GetResourceVisualObj then walks every resource type and every guid held
 * by ResourceManagerment, hanging one leaf per resource under its type node and lighting it yellow
 * when referenced or gray when not. CreateVisualObjectWindow wraps this view in a
 * VisualObjectWindow with used, unused and all filters.
 */
using System;
using System.Collections.Generic;
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.Language.ViewModel;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.Resources;
using System.Windows;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class ResourceRefView : ICrossRefObjView
    {

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <returns></returns>

        public VisualObject GetRefObj()
        {
            // The search starts from the whole cross-reference map, so every project area that
            // CrossRefMap covers takes part.
            CrossRefModel crossRefMaster = CrossRefMap.Search();

            // Only terminal nodes are scanned, since those are the entries that carry the actual
            // references.
            List<CrossRefModel> crossRefs = crossRefMaster.GetTerminals();

            var dic = new Dictionary<string, List<CrossRefInfo>>();
            foreach (CrossRefModel crossRef in crossRefs)
            {
                // Each terminal returns its own guid-to-references map; terminals with no resource
                // references return null and are skipped.
                var searchedDic = crossRef.SearchResource();
                if (null != searchedDic)
                    dic.Merge(searchedDic);
            }

            // The merged dictionary is the only link between the search and the tree; a guid
            // absent from it is shown as unused.
            return this.GetResourceVisualObj(dic);
        }

        #region private helper method
        /// <summary>
        /// get ResFile object
        /// </summary>
        /// <param name="dic">Dictionary type</param>
        /// <returns></returns>
        private VisualObject GetResourceVisualObj(Dictionary<string, List<CrossRefInfo>> dic)
        {
            // ResourceManagerment is the source of truth for which resources exist; the tree lists
            // resources from it rather than from the search results, so unreferenced resources
            // still appear.
            ResourceManagerment rm = ResourceManagerment.GetInstance();
            VisualObject visualObj = new VisualObject { Content = Resource.MultiLanguage, Expand = true, IconPath = IconResource.ImagePathDictionary["Language"] };
            // One type node is created for every value of ResourceType, even when that type has no
            // resources or GetGuidList returns null, so empty type nodes still show in the tree.
            foreach (DIAView.Common.Helpers.ResourceHelpers.ResourceType restype in Enum.GetValues(typeof(DIAView.Common.Helpers.ResourceHelpers.ResourceType)))
            {
                VisualObject vs = new VisualObject { Content = Language.ViewModel.ResourceTypes.ResourceTypeDic[restype], Parent = visualObj, IconPath = IconResource.ImagePathDictionary[restype.ToString()] };
                var guids = rm.GetGuidList(restype);
                if (guids != null)
                {
                    foreach (string guid in guids)
                    {
                        VisualObject node = new VisualObject { Content = rm.GetResNameByGuid(guid), Parent = vs, Terminal = true };
                        // A guid found in the merged dictionary means at least one terminal
                        // referenced it, so the leaf receives those references and the yellow
                        // icon.
                        if (dic.ContainsKey(guid))
                        {
                            node.CrossRefInfos = dic[guid];

                            if (node.CrossRefInfos != null)
                            {
                                foreach (var item in node.CrossRefInfos)
                                {
                                    // CrossRefType is used as a bit flag; any reference whose type
                                    // includes the Animation bit has its displayed text replaced
                                    // by the resource's current value.
                                    if ((item.Terminal.ModelInfo.TypeInfo.CrossRefType & CrossRefType.Animation) > 0)
                                    {
                                        string str = "";
                                        // When GetResValueById reports failure, the reference
                                        // keeps the text it already had.
                                        if (rm.GetResValueById(guid, out str))
                                        {
                                            // The model text, the script's current line and the
                                            // script value are all set to the same resource value,
                                            // so every view of this reference shows that value.
                                            item.Terminal.ModelInfo.Text = item.ScriptInfo.CurrentLine = item.ScriptInfo.Value = str;
                                        }
                                    }
                                }
                            }
                            node.IconPath = IconResource.ImagePathDictionary["YellowLight"];
                        }
                        else
                        {
                            node.IconPath = IconResource.ImagePathDictionary["GrayLight"];
                        }
                        vs.Children.Add(node);
                    }
                }
                visualObj.Children.Add(vs);
            }
            return visualObj;
        }
        /// <summary>
        /// The window is owned by the application's main window and takes a fresh ResourceRefView
        /// as its data source.
        /// </summary>
        public static Window CreateVisualObjectWindow()

        {
            ResourceRefView resourceRefView = new ResourceRefView();
            VisualObjectWindow visualObjectWindow = new VisualObjectWindow(resourceRefView, null)
            {
                Owner = Application.Current.MainWindow,
                Title = Resource.MultiLanguageReferencedBrowser
            };
            // The three filter labels are passed in this order: used, unused, all.
            visualObjectWindow.ChangeFilterItems(new List<string> { Resource.UsedResources, Resource.NoUsedResources, Resource.AllResources });
            return visualObjectWindow;
        }
        #endregion
    }
}
