/*
 * Static helpers used by search and replace. They cover four areas: merging cross-reference trees
 * by node name; converting between spreadsheet column numbers and letters; reading and writing XML
 * node values in report templates; and regex replacement inside CrossRefModel trees and JSON
 * expressions. Most XML and JSON helpers catch exceptions and return an empty string or null, or
 * leave their input unchanged, so a failure is silent to the caller. The recursive replace methods
 * set the shared static _regex and clear it again before returning. The file also holds the web
 * control property-name tables and the record types for replaced JSON data.
 */
using LantaDex.HMI.Core;
using LantaDex.HMI.Core.Common;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Linq;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.ViewModel;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace DVStudio.WindowSearchAndReplace.Helper
{
    public static class SearchAndReplaceHelper
    {
        /// <summary>
        /// 报表窗口下希望查找替换的结点，报表名对应的字符串，不包括报表名
        /// key:Report文件夹下的【相对路径（windows下辨识用）】
        /// value:某结点的字符串
        /// </summary>
        public static Dictionary<string, string> AllReportTemplates { get; set; }
        /// <summary>
        /// Overwritten on every read of OpenedReportControl, so it holds only the list from the
        /// latest read.
        /// </summary>
        private static List<DiaViewMainControl> _openedReportControl;
        private static Regex _regex;
        /// <summary>
        /// 获取当前已经打开的报表窗口
        /// </summary>
        public static List<DiaViewMainControl> OpenedReportControl
        {
            get
            {
                // Queried again on each get. If the main window's DataContext is not a
                // MainViewModel, the 'as' cast yields null and this line throws
                // NullReferenceException.
                return _openedReportControl = (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedReportControl();
            }
        }

        /// <summary>
        /// 合并树，src树节点，Name在des父节点内是否存在。
        /// </summary>
        /// <param name="src"></param>
        /// <param name="des"></param>
        public static void MergeTreeHelper(CrossRefModel src, CrossRefModel des)
        {
            // If des already has a child with src's name, src's children are merged one level down
            // into that child. Otherwise the whole src subtree is added under des. Example: src
            // A{B} merged into des with child A{C} gives A{C,B}.
            var tempInfo = MergeTree(src, des);
            if (tempInfo != null)
            {
                foreach (var item in src.Children)
                {
                    MergeTreeHelper(item, tempInfo);
                }
            }
            else
            {
                des.Children.Add(src);
            }
        }
        /// <summary>
        /// 合并树
        /// </summary>
        /// <param name="src"></param>
        /// <param name="des"></param>
        /// <returns></returns>
        private static CrossRefModel MergeTree(CrossRefModel src, CrossRefModel des)
        {
            // Names are compared ordinally and case-sensitively. If des holds several children
            // with the same name, only the first is returned.
            foreach (var item in des.Children)
            {
                if (string.Equals(item.Name, src.Name))
                {
                    return item;
                }
            }
            return null;
        }
        #region Excel Window

        /// <summary>
        /// 将数字列替换成字母列
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static string NumberToChar(int src)
        {
            // Bijective base 26, as used for spreadsheet columns: 1→A, 26→Z, 27→AA, 702→ZZ,
            // 703→AAA. An input of 0 gives an empty string.
            List<int> list = new List<int>();
            StringBuilder stringBuilder = new StringBuilder();
            Add(ref list, src);
            foreach (var item in list)
            {
                stringBuilder.Append((char)(item + 64));
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// 递归添加
        /// </summary>
        /// <param name="list"></param>
        /// <param name="src"></param>
        private static void Add(ref List<int> list, int src)
        {
            // Zero ends the recursion. It is reached after the most significant letter, or
            // directly when the input is 0.
            if (src == 0)
            {
                return;
            }

            // A remaining value of 1 to 26 is the most significant letter, so it goes to the
            // front. Example: 52 → [26], then 1 → [1,26] → "AZ".
            if (src < 27)
            {
                if (list.Count > 0)
                {
                    list.Insert(0, src);
                }
                else
                {
                    list.Add(src);
                }

                return;
            }

            if (list.Count > 0)
            {
                // Each lower digit (1..26) goes in front of those found before. For 28 this gives
                // [2], and the later 1 goes in front to make [1,2].
                list.Insert(0, (src - 1) % 26 + 1);
            }
            else
            {
                list.Add((src - 1) % 26 + 1);
            }

            // The minus one before the division makes multiples of 26 end in Z rather than carry.
            // Example: 702 gives digit 26, then 701/26 = 26 gives a second 26, so the result is
            // "ZZ".
            Add(ref list, (src - 1) / 26);
        }
        /// <summary>
        /// 地址转成单元格
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static string[] ConvertToCellInfo(string temp)
        {
            // Only the outer text is trimmed, so "(3, 5)" becomes ["3", " 5"] with the space kept
            // on the second part.
            temp = temp.Replace("(", "").Replace(")", "").Trim();
            return temp.Split(new char[] { ',' });
        }
        #endregion

        #region Report Window
        /// <summary>
        /// 获得属性的值
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static string GetAttributeValue(this XmlNode element, string xPath)
        {
            try
            {
                // The XPath is relative to element. A missing node, a null Value (such as on an
                // element node) or an invalid XPath all give an empty string.
                XmlNode node = element.SelectSingleNode(xPath);
                if (node != null)
                {
                    return node.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// 设置某属性的值
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPath"></param>
        /// <param name="value"></param>
        public static void SetAttributeValue(this XmlNode element, string xPath, string value, ReplaceInfoModel replaceInfo = null)
        {
            try
            {
                XmlNode node = element.SelectSingleNode(xPath);
                if (node != null)
                {
                    // With replaceInfo, SearchContent is used as a regex pattern and only its
                    // first match in the value is replaced. Example: value "Tag1+Tag1", pattern
                    // "tag1", not case-sensitive, new value "X" gives "X+Tag1". Without
                    // replaceInfo the whole value is overwritten. An invalid pattern or XPath is
                    // caught, and the node keeps its value.
                    if (replaceInfo != null && !replaceInfo.IsCaseSensitive)
                    {
                        var variableRegex = new Regex(replaceInfo.SearchContent, RegexOptions.IgnoreCase);
                        node.Value = variableRegex.Replace(node.Value, value, 1);
                    }
                    else if (replaceInfo != null && replaceInfo.IsCaseSensitive)
                    {
                        //替换矢量图Expression，会将\r\n删掉，其他报表正常。
                        var variableRegex = new Regex(replaceInfo.SearchContent);
                        node.Value = variableRegex.Replace(node.Value, value, 1);
                    }
                    else
                    {
                        node.Value = value;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 设置某属性的值
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPath">只能是复合属性名称，比如@xdfx.@x</param>
        /// <param name="value"></param>
        public static void SetAttributeValueByComplexAttributeName(this XmlNode element, string xPath, string value, ReplaceInfoModel replaceInfo = null)
        {
            // The path is split on '.'. With one segment, an '@' is added if missing and the value
            // is set directly. Otherwise the method takes the first child whose name ends with the
            // first segment (without '@'), descends into that child's FirstChild, and repeats with
            // the rest: "x.y.@z" goes to x's first child with "y.@z". If no child matches, or the
            // match has no children, nothing is changed.
            var strArray = xPath.Split('.');
            if (strArray.Length == 1)
            {
                if (!xPath.StartsWith("@"))
                {
                    xPath = $"@{xPath}";
                }
                SetAttributeValue(element, xPath, value, replaceInfo);
                return;
            }
            var node = element.ChildNodes.ToList().FirstOrDefault(p => p.Name.EndsWith(strArray[0].TrimStart('@')));
            if (node != null && node.ChildNodes.Count > 0)
            {
                // 去除匹配到的本身
                SetAttributeValueByComplexAttributeName(node.FirstChild, xPath.Substring((xPath.IndexOf(".") + 1)), value, replaceInfo);
            }
        }


        /// <summary>
        /// 设置某属性的值
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xPath"></param>
        /// <param name="value"></param>
        public static void SetAttributeValueControlName(this XmlNode element, string xPath, string value, ReplaceInfoModel replaceInfo = null)
        {
            try
            {
                // Unlike SetAttributeValue, every branch overwrites the whole value, so
                // replaceInfo never causes a regex replacement here.
                XmlNode node = element.SelectSingleNode(xPath);
                if (node != null)
                {
                    if (replaceInfo != null && !replaceInfo.IsCaseSensitive)
                    {
                        node.Value = value;
                    }
                    else if (replaceInfo != null && replaceInfo.IsCaseSensitive)
                    {
                        node.Value = value;
                    }
                    else
                    {
                        node.Value = value;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 根据简化xpath获得该节点下的节点列表
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static List<XmlNode> GetChildrenXmlNodes(this XmlNode node, string xPath = null, XmlNamespaceManager xnm = null)
        {
            List<XmlNode> xmlNodes = new List<XmlNode>();
            // With no XPath, all direct children are returned, including text and comment nodes.
            // Pass xnm when the XPath uses namespace prefixes. The nodes are copied into a new
            // list.
            if (string.IsNullOrEmpty(xPath))
            {
                foreach (XmlNode item in node.ChildNodes)
                {
                    xmlNodes.Add(item);
                }
            }
            else
            {
                XmlNodeList nodeList = xnm == null ? node.SelectNodes(xPath) : node.SelectNodes(xPath, xnm);
                foreach (XmlNode item in nodeList)
                {
                    xmlNodes.Add(item);
                }
            }
            return xmlNodes;
        }

        /// <summary>
        /// Inverse of NumberToChar for upper-case letters: "AB" gives 1*26 + 2 = 28. Other
        /// characters are not checked, and an empty string gives 0.
        /// </summary>
        public static int GetInt32(string str)
        {
            var strArray = str.ToCharArray();
            var length = strArray.Length;
            var sum = 0.0;
            for (int i = 0; i < length; ++i)
            {
                sum += (strArray[i] - 64) * Math.Pow(26, length - 1 - i);
            }

            return (int)sum;
        }

        #endregion

        #region Graph Window

        /// <summary>
        /// 递归替换
        /// </summary>
        /// <param name="cross"></param>
        /// <param name="oldStr"></param>
        /// <param name="newStr"></param>
        public static void RecursiveIteratorReplace(CrossRefModel cross, string oldStr, string newStr)
        {
            // Depth-first walk. At a ControlName node, every whole-word match of oldStr in Text
            // becomes newStr and the node's children are not visited. oldStr is used as a regex,
            // not as literal text.
            if (cross.ModelInfo.TypeInfo.CrossRefType.HasValue)
            {
                if (cross.ModelInfo.TypeInfo.CrossRefType.Equals(DIAView.Common.CrossReferenceModel.Model.CrossRefType.ControlName))
                {
                    //正则全字匹配 \b\b
                    oldStr = $@"\b{oldStr}\b";
                    _regex = new Regex(oldStr);
                    _regex.Match(cross.ModelInfo.Text);
                    cross.ModelInfo.Text = _regex.Replace(cross.ModelInfo.Text, newStr);
                    //去除相同识别符
                    cross.ModelInfo.Text = string.Join(",", cross.ModelInfo.Text.Split(new char[] { ',' }).Distinct());
                    _regex = null;
                    return; 
                }
            }

            foreach (var item in cross.Children)
            {
                RecursiveIteratorReplace(item, oldStr, newStr);
            }
        }
        /// <summary>
        /// 递归替换一次
        /// </summary>
        /// <param name="cross"></param>
        /// <param name="oldStr"></param>
        /// <param name="newStr"></param>
        public static bool RecursiveIteratorReplaceOne(CrossRefModel cross, string oldStr, string newStr)
        {
            // Same as RecursiveIteratorReplace, but stops at the first ControlName node in
            // pre-order. It returns true once that node is processed, even when its text had no
            // match, and false if the tree has no such node.
            if (cross.ModelInfo.TypeInfo.CrossRefType.HasValue)
            {
                if (cross.ModelInfo.TypeInfo.CrossRefType.Equals(DIAView.Common.CrossReferenceModel.Model.CrossRefType.ControlName))
                {
                    //正则全字匹配 \b\b
                    oldStr = $@"\b{oldStr}\b";
                    _regex = new Regex(oldStr);
                    _regex.Match(cross.ModelInfo.Text);
                    cross.ModelInfo.Text = _regex.Replace(cross.ModelInfo.Text, newStr);
                    //去除相同识别符
                    cross.ModelInfo.Text = string.Join(",", cross.ModelInfo.Text.Split(new char[] { ',' }).Distinct());
                    _regex = null;
                    return true;
                }
            }

            foreach (var item in cross.Children)
            {
                if (RecursiveIteratorReplaceOne(item, oldStr, newStr))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 组态变量替换，运行时替换
        /// </summary>
        /// <param name="cross"></param>
        /// <returns></returns>
        public static void VariableReplace(CrossRefModel cross, string oldStr, string newStr)
        {
            // Only nodes with a type and non-empty text, other than VariableMonitor and
            // ControlName, are rewritten, and their children are not visited. All other nodes,
            // including typed nodes with empty text, are searched through their children.
            if (cross.ModelInfo.TypeInfo.CrossRefType.HasValue && !string.IsNullOrEmpty(cross.ModelInfo.Text))
            {
                if (!cross.ModelInfo.TypeInfo.CrossRefType.Equals(DIAView.Common.CrossReferenceModel.Model.CrossRefType.VariableMonitor) &&
                    !cross.ModelInfo.TypeInfo.CrossRefType.Equals(DIAView.Common.CrossReferenceModel.Model.CrossRefType.ControlName))
                {
                    // oldStr must start and end at a word boundary, so Tag1 matches neither the
                    // start of Tag10 nor the end of MainTag1. Every occurrence is replaced.
                    cross.ModelInfo.Text = Regex.Replace(cross.ModelInfo.Text, $"\\b{oldStr}\\b", newStr);
                    return;
                }
            }
            // 递归替换
            foreach (var item in cross.Children)
            {
                VariableReplace(item, oldStr, newStr);
            }
        }
        #endregion

        #region Json
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="jsonStr"></param>
        /// <returns></returns>
        public static JToken DeserializeJSON(this string jsonStr)
        {
            // Any parse error gives null, so callers must check for null before using the token.
            try
            {
                JToken jsonObj = JsonConvert.DeserializeObject<JToken>(jsonStr);
                return jsonObj;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string SerializeJSON(object obj)
        {
            try
            {
                // A serialization error gives an empty string instead of throwing.
                return JsonConvert.SerializeObject(obj);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取json对象特性值
        /// </summary>
        /// <param name="json"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetJSAttributeValue(this JToken json, string key)
        {
            try
            {
                var value = string.Empty;
                // key is a JSON path for SelectToken. A missing path or any error gives an empty
                // string. A string token comes back without quotes, while an object or array comes
                // back as formatted JSON.
                JToken originJson = json.SelectToken(key);
                if (originJson != null)
                {
                    value = originJson.Value<JToken>().ToString();
                }
                return value;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置Json对象的特性值
        /// </summary>
        /// <param name="jToken"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetJSAttributeValue(ref JToken jToken, string key, string value)
        {
            try
            {
                // Changes are made on a deep clone, and jToken is reassigned only after the whole
                // walk succeeds. On any exception, such as SelectToken finding nothing, the error
                // is logged and jToken stays as it was.
                JToken oldJsonObj = jToken;

                JToken desJsonObj = oldJsonObj.DeepClone();

                //多个标签嵌套，key是标签名
                //<p><em id = '8' name = 'a'>text1</em><b id = '7'>是</b></p>
                var reader = oldJsonObj.CreateReader();

                while (reader.Read())
                {
                    if (reader.Value != null)
                    {
                        // Only primitive values are checked. Each one whose path ends with the
                        // key, read as a regex, triggers a replacement of the token at key counted
                        // from the root. So "x.a.b" also matches key "a.b", yet only root "a.b" is
                        // replaced. The new value is written as a JSON string even if the old one
                        // was a number.
                        if (reader.TokenType == JsonToken.String
                            || reader.TokenType == JsonToken.Integer
                            || reader.TokenType == JsonToken.Float)
                        {
                            // The key serves both as a regex here and as a JSON path below, so
                            // characters such as '.' or '[' mean different things in the two
                            // places.
                            var variableRegex = new Regex($"{key}$".Trim());
                            if (variableRegex.IsMatch(reader.Path))
                            {
                                desJsonObj.SelectToken(key).Replace(value);
                            }
                        }
                    }
                }

                jToken = desJsonObj;

            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }
        }
        /// <summary>
        /// 将VBS代码转成JS代码
        /// </summary>
        /// <param name="js">Js表达式</param>
        /// <param name="vbsOld">旧VBS代码</param>
        /// <param name="vbsNew">新VBS代码</param>
        /// <returns></returns>
        public static string VbsToJs(string js, string vbsOld, string vbsNew)
        {
            // A null or empty js is returned as given, and no other work is done.
            if (string.IsNullOrEmpty(js))
            {
                return js;
            }
            // A reference is "var." in any letter case, followed by CJK ideographs, ASCII letters,
            // digits, '_' or '.'.
            var regexStr = @"(var\.|Var\.){1}[\u4e00-\u9fa5A-Za-z0-9_\.]*";
            // References are paired by position, so js, vbsOld and vbsNew must list them in the
            // same order. References of vbsNew past the last one of vbsOld or js have no pair and
            // are left out.
            var vbsOldMacth = Regex.Matches(vbsOld, regexStr, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            var vbsNewMatch = Regex.Matches(vbsNew, regexStr, RegexOptions.Multiline | RegexOptions.IgnoreCase);
            int i = 0;
            foreach (Match item in vbsNewMatch)
            {
                // js is matched again on every pass because earlier replacements may change its
                // length and match positions. Only pairs whose old and new references differ are
                // rewritten.
                if (i < vbsOldMacth.Count && i < Regex.Matches(js, regexStr, RegexOptions.Multiline | RegexOptions.IgnoreCase).Count
                    && vbsNewMatch[i].Value != vbsOldMacth[i].Value)
                {
                    var tempRgx = new Regex(regexStr, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    // The swap inside the matched reference is case-sensitive, so the reference in
                    // js must be spelled as in vbsOld. Example: js "Var.A+Var.B", old
                    // "Var.A+Var.B", new "Var.A+Var.C": at i=1, "Var.B" becomes "Var.C" and is
                    // written back at that match's index.
                    var newJs = tempRgx.Matches(js)[i].Value.Replace(vbsOldMacth[i].Value.Trim(), vbsNewMatch[i].Value.Trim());
                    js = tempRgx.Replace(js, newJs, 1, tempRgx.Matches(js)[i].Index);
                }
                i++;
            }
            return js;
        }

        #endregion
        /// <summary>
        /// Captured once when the class is initialized. If MultiLanguageHelper later reassigns its
        /// member, these fields do not see it.
        /// </summary>
        public static Dictionary<string, List<string>> ControlPropertyDic = MultiLanguageHelper.ControlPropertyDic;

        public static Dictionary<string, Dictionary<string, string>> ControlPropertyMapDic = MultiLanguageHelper.ControlPropertyMapDic;
    }
    // Json字典
    public class WebAdvanceControlDictionary
    {
        /// <summary>
        /// Keyed by web control type name, it lists the properties that hold JSON expressions. Each
        /// of the three entries lists only "Express".
        /// </summary>
        public static readonly Dictionary<string, List<string>> WebAdvanceControlDic = new Dictionary<string, List<string>>()
        {
            {
                "LantaDex.WebHMI.CircularGauge",
                new List<string>()
                {
                    "Express"  //属性名称
                }
            },
            {
                "LantaDex.WebHMI.PieChart",
                new List<string>()
                {
                    "Express"  //属性名称
                }
            },
            {
                "LantaDex.WebHMI.TrendChart",
                new List<string>()
                {
                    "Express"  //属性名称
                }
            }
        };
    }
    // Json属性
    class WebControlProperty
    {
        /// <summary>
        /// JSON property names used in web control data. Note "KEY" is upper-case, jsExpression
        /// maps to "Expression" and webWindow to "Window". The fields are instance members, so an
        /// instance is needed to read them.
        /// </summary>
        internal readonly string animations = "Animations".Trim();

        internal readonly string children = "Children".Trim();

        internal readonly string elements = "Elements".Trim();

        internal readonly string events = "Events".Trim();

        internal readonly string express = "Express".Trim();

        internal readonly string expressionTable = "ExpressionTable".Trim();

        internal readonly string expressLook = "ExpressLook".Trim();

        internal readonly string functionName = "FunctionName".Trim();

        internal readonly string index = "Index".Trim();

        internal readonly string items = "Items".Trim();

        internal readonly string jsExpression = "Expression".Trim();

        internal readonly string jsScript = "Script".Trim();

        internal readonly string key = "KEY".Trim();

        internal readonly string name = "Name".Trim();

        internal readonly string safeArea = "SafeArea".Trim();

        internal readonly string serials = "Serials".Trim();

        internal readonly string type = "Type".Trim();

        internal readonly string value = "Value".Trim();

        internal readonly string vbExpression = "VBExpression".Trim();

        internal readonly string vbScript = "VBScript".Trim();

        internal readonly string control = "Control".Trim();

        internal readonly string folder = "Folder".Trim();

        internal readonly string webWindow = "Window".Trim();

        internal readonly string webWindowRoot = "WindowRoot".Trim();

    }
    /// <summary>
    /// Groups a JSON array of replaced data with a path and a property type.
    /// </summary>
    public class WebReplacedDataCollection
    {
        public JArray Data { get; set; }

        public string Path { get; set; }

        public string PropertyType { get; set; }
    }

    /// <summary>
    /// Like WebReplacedDataCollection but for a single token, with an added Identify value.
    /// </summary>
    public class WebReplacedData
    {
        public JToken Data { get; set; }

        public string Identify { get; set; }

        public string Path { get; set; }

        public string PropertyType { get; set; }
    }
}
