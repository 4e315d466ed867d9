/*
 * Renames faceplate-template variables across one template's references and saves the files that
 * were touched. Replace builds the template's reference tree once and prepares the two
 * OperateContext dictionaries that FaceplateTemplateReplace's save helpers need. It then passes
 * each old name's matches, together with the new name, to CrossRefMap.Replace and runs the queued
 * saves at the end. The other public methods expose the tree and the lookup without replacing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIFaceplate.Variable;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// 回写窗口模板中变量引用
    /// </summary>
    public class FaceplateVarCrossRef : IFaceplateVarCrossRef
    {
        public void Replace(string fptNodePath, IEnumerable<KeyValuePair<string, string>> replaceVarMaps)
        {
            FaceplateTemplateNodeMap nodeMap = new FaceplateTemplateNodeMap();
            var crossRefModel = nodeMap.Search(fptNodePath);
            using (DIAView.Common.Helpers.OperateContext.Create())
            {
                Dictionary<string, Action> dsActions =
                    new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
                // Both entries must be set before any replacement, because the save helpers depend
                // on them; keying by path with OrdinalIgnoreCase makes repeated edits to one file
                // share one document and one save.
                DIAView.Common.Helpers.OperateContext.Context.Items[FaceplateTemplateReplace.SaveActions] =
                    dsActions;
                DIAView.Common.Helpers.OperateContext.Context.Items[FaceplateTemplateReplace.SaveXmlDocs] =
                    new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);
                // Each pair maps an old variable name to its new name, and all pairs search the
                // same tree built before the loop.
                foreach (var keyValuePair in replaceVarMaps)
                {
                    var _terminals = new List<CrossRefInfo>();
                    SearchVariable(crossRefModel, keyValuePair.Key, _terminals);

                    CrossRefMap.Replace(_terminals, keyValuePair.Value, nodeMap);
                }
                
                // Saves run only after every pair has been processed, still inside the context
                // scope, each one passed through ExceptionUtil.Catch.
                foreach (var action in dsActions.Values)
                {
                    DIAView.Common.Helpers.ExceptionUtil.Catch(action);
                }
            }
        }

        public CrossRefModel GetFaceplateRefModel(string fptNodePath)
        {
            FaceplateTemplateNodeMap nodeMap = new FaceplateTemplateNodeMap();
            var crossRefModel = nodeMap.Search(fptNodePath);
            return crossRefModel;
        }

        public List<CrossRefInfo> GetVarRefInfos(CrossRefModel fptRefModel, string fptVar)
        {
            var _terminals = new List<CrossRefInfo>();
            SearchVariable(fptRefModel, fptVar, _terminals);
            return _terminals;
        }
        /// <summary>
        /// 查找变量位置
        /// </summary>
        /// <param name="crossRefModel">搜索范围：窗口模板节点</param>
        /// <param name="searchVar">搜索条件：窗口模板变量</param>
        /// <param name="refInfos">返回变量在属性中位置集合</param>
        private static void SearchVariable(CrossRefModel crossRefModel, string searchVar,
            List<CrossRefInfo> refInfos)
        {
            // Only leaves of a variable type whose text holds the name as a whole word are
            // scanned. Each token from SearchFaceplateVariable that equals the name, ignoring
            // case, becomes a reference. Children are visited whether or not this node matched.
            if (DIAView.Common.CrossReferenceModel.Common.Helper.IsVariable(crossRefModel.ModelInfo.TypeInfo.CrossRefType)
                && IsExistVar(crossRefModel.ModelInfo.Text, searchVar)
                && crossRefModel.Children.Count == 0)
            {
                foreach (var variableTextInfo in DIAView.Common.CrossReferenceModel.ScriptHelper
                    .ScriptTextEditor.SearchFaceplateVariable(crossRefModel.ModelInfo.Text))
                {
                    if (((TextInfo)variableTextInfo).Value.Equals(searchVar, StringComparison.OrdinalIgnoreCase))
                        refInfos.Add(new CrossRefInfo(variableTextInfo, crossRefModel));
                }
            }

            foreach (var childRefModel in crossRefModel.Children)
            {
                SearchVariable(childRefModel, searchVar, refInfos);
            }
        }

        private static bool IsExistVar(string srcString, string searchVar)
        {
            if (string.IsNullOrEmpty(srcString))
                return false;
            
            // The name is escaped and wrapped in word boundaries, so Speed matches 'Speed + 1' but
            // not 'MotorSpeed' or 'Speed2'; null or empty text never matches.
            string pattern = Regex.Escape(searchVar);
            pattern = "\\b" + pattern + "\\b";
            RegexOptions flags = RegexOptions.IgnoreCase;
            return Regex.IsMatch(srcString, pattern, flags);
        }
    }
}
