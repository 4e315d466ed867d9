/*
 * Finds the image resources that one window of the current project references. The window path is
 * resolved against the project directory and looked up through WindowVariableSearch. The window's
 * terminal cross-reference models are then scanned for resource-type references. Each distinct
 * resource expression whose default content is an image becomes a StaticImage ResourceReference,
 * with the source and target fields set to the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers.ResourceHelpers;
using LantaDex.HMI.WindowTemplate;
using LantaDex.HMI.WindowTemplate.Helpers;
using DVStudio.WindowSearchAndReplace.Implement;
using SCADA.RTDB.Framework;


namespace DVStudio.ViewModel.WindowTemplate
{
    internal class ImageReferenceSearch : IImageReferenceSearch
    {
        /// <summary>
        /// Exceptions from GetWindowRefModel, including the one thrown for a window that is not
        /// found, pass through to the caller.
        /// </summary>
        public IEnumerable<ResourceReference> SearchImages(string winPath)
        {
            var result = new List<ResourceReference>();
            var winModel = GetWindowRefModel(winPath);
            if (winModel == null)
            {
                return result;
            }

            var terminals = winModel.GetTerminals();
            result = SearchResourceRefs(terminals);
            return result;
        }

        private List<ResourceReference> SearchResourceRefs(List<CrossRefModel> terminals)
        {
            var result = new List<ResourceReference>();
            // Keys are compared ignoring case, so two keys that differ only in letter case count
            // as one resource.
            var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var ter in terminals)
            {
                //图片资源类型
                var type = ter.ModelInfo.TypeInfo.CrossRefType &
                           CrossRefType.ResourceWindowBackgroundImageType;
                // A terminal is kept when its reference type shares any bit with
                // ResourceWindowBackgroundImageType; terminals with no overlap are skipped.
                if (type == CrossRefType.None)
                {
                    continue;
                }

                var resourceRefs = ter.SearchResource();
                if (resourceRefs == null)
                {
                    continue;
                }

                foreach (var item in resourceRefs)
                {
                    //同一个图片只添加一次
                    if (paths.Contains(item.Key))
                    {
                        continue;
                    }
                    // Only the first reference under a key supplies the expression; the key's
                    // other references are not examined.
                    var source = item.Value.First().ScriptInfo.Value;
                    //source是资源表达式
                    if (!AnalyzeResourceHelper.IsResourceFormat(source))
                    {
                        continue;
                    }

                    // Takes the expression's default content; this text is what gets tested as an
                    // image and stored as both SourceText and TargetText.
                    var defaultClientValue = AnalyzeResourceHelper.GetDefaultContent(source);
                    //是否图片资源
                    if (TemplateHelper.IsImageResource(defaultClientValue))
                    {
                        result.Add(new ResourceReference
                        {
                            RefType = ReferenceType.StaticImage,
                            SourceValue = source,
                            SourceText = defaultClientValue,
                            TargetValue = source,
                            TargetText = defaultClientValue
                        });
                    }
                    // A key is recorded even when its content is not an image. It is not recorded
                    // when the expression fails the resource-format check, because that branch
                    // continues before reaching this line, so such a key is checked again if
                    // another terminal has it.
                    paths.Add(item.Key);
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves winPath against the project directory, loads the window's cross-reference
        /// model, and throws if it is missing. The model is added as a child of a project-level
        /// CrossRefModel built from the current project's type info, and the window model, not that
        /// wrapper, is returned.
        /// </summary>
        private static CrossRefModel GetWindowRefModel(string winPath)
        {
            //图片跨文件查找
            var windowSearch = new WindowVariableSearch();
            winPath = Path.Combine(
               ProjectManager.CreateInstance().CurrentProject.GetProjectDirectory(),
               winPath);
            var winModel = windowSearch.SearchCurrentWindow(winPath);
            if (winModel == null)
            {
                throw new Exception(winPath + " not exists");
            }

            //包装模型使用
            var model = new CrossRefModel
            {
                Name = CrossRefMap.CurrentProjectMap().ProjectName,
                ModelInfo = new ModelInfo
                {
                    TypeInfo = CrossRefMapDic.TypeInfosDic[CrossRefMap.CurrentProjectMap().ProjectName]
                }
            };
            model.Children.Add(winModel);
            return winModel;
        }
    }
}
