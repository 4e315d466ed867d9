/*
 * Builds the cross-reference tree for one search request and turns it into the visual result.
 * GetResult picks the source tree from SearchRange and, for range 0, from Type. Window and device
 * results are wrapped under a new node named after the current project, with that project's type
 * info. The finished tree and the same SearchModel then go to CrossRefModelConvertTools.Search,
 * which filters it and produces the VisualNode. Every path reads the project name from
 * CrossRefMap.CurrentProjectMap(), so a project must be open.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Implement;
using DVStudio.WindowSearchAndReplace.Interface;
using DVStudio.WindowSearchAndReplace.WindowControl;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;

namespace DVStudio.WindowSearchAndReplace.Generic
{
    public class SearchHelper
    {
        public static VisualNode GetResult<T>(T obj) where T : SearchModel
        {
            CrossRefModel visualCrossRefTree;
            // Range 0 has three sources. IO takes the project-wide IO device tree as is. Control
            // searches window controls with this model. Any other type takes the full
            // CrossRefMap.Search() tree.
            if (obj.SearchRange == 0)
            {
                if (obj.Type == SearchType.IO)
                {
                    visualCrossRefTree = ProjectIODeviceSearchToCrossRefModel();
                }
                else
                {
                    if (obj.Type == SearchType.Control)
                    {
                        // 搜索当前项目组态内控件

                        ISearch  search = new WindowVariableSearch()
                        {
                            SearchModel=obj
                        };
                        var windowSearch = search.Search();

                        // The dictionary indexer throws KeyNotFoundException if TypeInfosDic has
                        // no entry for the current project name.
                        visualCrossRefTree = new CrossRefModel()
                        {
                            Name = DIAView.Common.CrossReferenceModel.CrossRefMap.CurrentProjectMap().ProjectName,
                            ModelInfo = new ModelInfo                            {
                                TypeInfo = DIAView.Common.CrossReferenceModel.CrossRefMapDic.TypeInfosDic[DIAView.Common.CrossReferenceModel.CrossRefMap.CurrentProjectMap().ProjectName]
                            },
                            Children = { windowSearch }
                        };
                    }
                    else
                    {
                        visualCrossRefTree = DIAView.Common.CrossReferenceModel.CrossRefMap.Search();
                    }
                }
            }
            else if (obj.SearchRange == 2)
            {
                visualCrossRefTree = IODeviceSearchToCrossRefModel();
            }
            else
            {
                // Every range other than 0 and 2 lands here. Unlike the Control branch, the search
                // object gets no SearchModel.
                ISearch windowVariableSearch = new WindowVariableSearch();
                var windowSearch = windowVariableSearch.Search();

                visualCrossRefTree = new CrossRefModel()
                {
                    Name = DIAView.Common.CrossReferenceModel.CrossRefMap.CurrentProjectMap().ProjectName,
                    ModelInfo = new ModelInfo                    {
                        TypeInfo = DIAView.Common.CrossReferenceModel.CrossRefMapDic.TypeInfosDic[DIAView.Common.CrossReferenceModel.CrossRefMap.CurrentProjectMap().ProjectName]
                    },
                    Children = { windowSearch }
                };
            }

            // Filtering by the search text and options happens only here, on the whole tree built
            // above.
            return CrossRefModelConvertTools.Search(obj, visualCrossRefTree);
        }

        /// <summary>
        /// Wraps the window IO device result as the only child of a new project-named node, the
        /// same shape as the window-control results.
        /// </summary>
        private static CrossRefModel IODeviceSearchToCrossRefModel()
        {
            ISearch deviceSearch = new WindowIODeviceSearch();
            var device = deviceSearch.Search();

            return new CrossRefModel()
            {
                Name = DIAView.Common.CrossReferenceModel.CrossRefMap.CurrentProjectMap().ProjectName,
                ModelInfo = new ModelInfo
                {
                    TypeInfo = DIAView.Common.CrossReferenceModel.CrossRefMapDic.TypeInfosDic[DIAView.Common.CrossReferenceModel.CrossRefMap.CurrentProjectMap().ProjectName]
                },
                Children = { device }
            };
        }

        /// <summary>
        /// Unlike the method above, the result of ProjectIODeviceSearch is returned without a
        /// project wrapper node.
        /// </summary>
        private static CrossRefModel ProjectIODeviceSearchToCrossRefModel()
        {
            ISearch deviceSearch = new ProjectIODeviceSearch();
            return deviceSearch.Search();
        }
    }
}
