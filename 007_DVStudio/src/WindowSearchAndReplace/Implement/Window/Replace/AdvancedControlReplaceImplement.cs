/*
 * Rewrites the variable expressions bound to chart and gauge controls of an HMI window, driven by
 * a CrossRefModel tree in two ways. The XmlNode overload finds the control element whose NamePath
 * equals the model's ParentAbsolutePath. It then walks that element's children by node name and
 * writes each model child's Text into attributes, using lookaround regexes for values embedded in
 * ExtendedKeyValues. The HMIPanel overload searches live controls, recursing into nested panels,
 * and sets properties on the first control whose Name matches. In both, DisplayType chooses what
 * changes, and a trailing "@number" in a Name picks a list position, checked against a name or
 * category.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Xml;
using LantaDex.HMI.Charts;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.Extension.Series;
using LantaDex.HMI.Charts.HtLineChart;
using LantaDex.HMI.Charts.Model;
using LantaDex.HMI.Charts.Series;
using LantaDex.HMI.Charts.ViewModel;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Gauges;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIWindows;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// 高级HMI控件修改的实现类
    /// </summary>
    public class AdvancedControlReplaceImplement : IWindowVariableReplaceBase
    {
        #region Replace（变量替换的另一个重载）

        /// <summary>
        /// 获取变量元素（这是step3的时候调用：Global Replace）
        /// </summary>
        /// <param name="crossRefModel">交叉引用数据源</param>
        /// <param name="rootElement">xml数据根节点</param>
        /// <returns>对应的变量元素</returns>
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            // 获取rootElement的所有子元素
            // linq的list.find()：查找满足特定条件的所有元素中的第一个元素
            return
                SearchAndReplaceHelper.GetChildrenXmlNodes(rootElement, "//*")
                    .Find(str => crossRefModel.ModelInfo.ParentAbsolutePath.Equals(SearchAndReplaceHelper.GetAttributeValue(str, "@NamePath")));
        }
        
        /// <summary>
        /// 变量自动替换(Global Rename)
        /// 单窗体元素Global Replace
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="rootElement">xml数据根节点</param>
        /// <returns>替换是否成功标识,true代表成功,false代表不成功</returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement)
        {
            // 获取变量元素,如果为null,则代表没找到，直接返回
            XmlNode elementNode = GetElementNode(crossRefModel, rootElement);
            if (elementNode == null)
            {
                // Nothing has been written yet, so leaving here keeps the XML document exactly as
                // it was.
                return false;
            }

            #region 替换数据
            #region 06-X-Y图
            // HMIExtensionChart:元素类型为HMIExtensionChart，描述为X-Y图
            // 06-X-Y图-替换数据
            if (elementNode.Name.Equals("HMIExtensionChart"))
            {
                
                // type：这里匹配的是“X-Y图”
                foreach (CrossRefModel childode in crossRefModel.Children)
                {
                    // Each direct child of the model names one chart property through its
                    // DisplayType, and unlisted types fall to default. When two children target
                    // the same attribute, the later child wins. Plain attributes are overwritten,
                    // and the regex cases re-read the attribute, so each write starts from the
                    // previous one.
                    switch (childode.ModelInfo.TypeInfo.DisplayType)
                    {
                        case "MaxLineVarExp":
                            // The chart-level limit lines are plain attributes on the chart
                            // element itself. The child's Text therefore replaces the entire
                            // attribute value, with no parsing or merging of what was there.
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MaxLineVarExp", childode.ModelInfo.Text);
                            break;
                        case "MinLineVarExp":
                            // This is the same whole-attribute overwrite as the maximum line,
                            // applied to MinLineVarExp on the chart element.
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MinLineVarExp", childode.ModelInfo.Text);
                            break;
                        // The X axis limits sit four levels below the chart. The path runs through
                        // a child whose name ends in XAxisType, then an element named exactly
                        // HMIAxisConfig, then an element whose name ends in AxisConfig. Last come
                        // the leaf nodes whose ExtendedKeyValues attribute holds the limit
                        // expressions.
                        case "XAxisType":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode childNode in elementNode.ChildNodes)
                                {
                                    // EndsWith accepts any prefix before the suffix, so a node
                                    // named Chart.XAxisType matches as well as XAxisType. The
                                    // comparison is case-sensitive.
                                    if (childNode.Name.EndsWith("XAxisType"))
                                    {
                                        if (childNode.HasChildNodes)
                                        {
                                            foreach (XmlNode attriConfigNode in childNode.ChildNodes)
                                            {
                                                // This level must match HMIAxisConfig exactly. The
                                                // next level only needs the AxisConfig suffix, which
                                                // HMIAxisConfig also carries, so the two checks
                                                // separate the wrapper element from its
                                                // configuration child.
                                                if (attriConfigNode.Name.Equals("HMIAxisConfig"))
                                                {
                                                    if (attriConfigNode.HasChildNodes)
                                                    {
                                                        foreach (XmlNode axisNode in attriConfigNode.ChildNodes)
                                                        {
                                                            // Any child ending in AxisConfig is accepted here.
                                                            // If a wrapper holds several such children, the
                                                            // leaves of each one are edited.
                                                            if (axisNode.Name.EndsWith("AxisConfig"))
                                                            {
                                                                if (axisNode.HasChildNodes)
                                                                {
                                                                    // Each leaf node under the axis configuration is a
                                                                    // candidate. Its ExtendedKeyValues string is where
                                                                    // the VarExpMax and VarExpMin markers are searched
                                                                    // for.
                                                                    foreach (XmlNode xNode in axisNode.ChildNodes)
                                                                    {
                                                                        // Every model child is applied to every leaf node.
                                                                        // With two leaves and both a VarExpMax and a
                                                                        // VarExpMin child, the regex step runs four times. A
                                                                        // leaf whose text lacks the marker is written back
                                                                        // with only its surrounding whitespace trimmed.
                                                                        foreach (CrossRefModel crossChildNode in childode.Children)
                                                                        {
                                                                            //ExtendedKeyValues
                                                                            var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xNode, "@ExtendedKeyValues").Trim();

                                                                            // The attribute is read again inside this loop for
                                                                            // each model child. A VarExpMin edit therefore
                                                                            // starts from the string already changed by an
                                                                            // earlier VarExpMax edit, instead of overwriting it
                                                                            // with an older copy.
                                                                            switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                                                            {
                                                                                case "VarExpMax":
                                                                                    // The lookbehind needs the word VarExpMax, one or
                                                                                    // more whitespace characters and Value=" before the
                                                                                    // match, and the lookahead needs the closing quote.
                                                                                    // Only the text between the quotes is replaced. For
                                                                                    // example, <VarExpMax Value="Tank1.Level"/> with
                                                                                    // Text Tank2.Level becomes <VarExpMax
                                                                                    // Value="Tank2.Level"/>. An empty Value="" also
                                                                                    // matches and gets filled in.
                                                                                    Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                    // Regex.Replace changes every match in the string,
                                                                                    // not just the first one. Text with no match comes
                                                                                    // back unchanged.
                                                                                    string result = regex.Replace(strExtendedValues, crossChildNode.ModelInfo.Text);
                                                                                    // The result replaces the whole ExtendedKeyValues
                                                                                    // attribute. Any whitespace removed by Trim before
                                                                                    // the edit is not restored.
                                                                                    SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result);
                                                                                    break;
                                                                                case "VarExpMin":
                                                                                    // This is the same lookaround anchored on VarExpMin.
                                                                                    // The lookbehind requires whitespace directly after
                                                                                    // the word, so neither this pattern nor the maximum
                                                                                    // one can match the other's value.
                                                                                    Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                    // IgnoreCase means a marker written as varexpmin is
                                                                                    // found too. The replacement text itself is inserted
                                                                                    // with its case unchanged.
                                                                                    string result1 = regex1.Replace(strExtendedValues, crossChildNode.ModelInfo.Text);
                                                                                    SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result1);
                                                                                    break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // The Y axis branch walks the same four levels as the X axis branch. The
                        // only difference is the YAxisType suffix on the first level, so both
                        // assume the same XML layout below the chart.
                        case "YAxisType":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode childNode in elementNode.ChildNodes)
                                {
                                    if (childNode.Name.EndsWith("YAxisType"))
                                    {
                                        if (childNode.HasChildNodes)
                                        {
                                            foreach (XmlNode attriConfigNode in childNode.ChildNodes)
                                            {
                                                if (attriConfigNode.Name.Equals("HMIAxisConfig"))
                                                {
                                                    if (attriConfigNode.HasChildNodes)
                                                    {
                                                        foreach (XmlNode axisNode in attriConfigNode.ChildNodes)
                                                        {
                                                            if (axisNode.Name.EndsWith("AxisConfig"))
                                                            {
                                                                if (axisNode.HasChildNodes)
                                                                {
                                                                    // The leaves under the Y axis configuration are
                                                                    // edited with the same two regexes, taking the limit
                                                                    // texts from the children of the YAxisType model
                                                                    // child.
                                                                    foreach (XmlNode yNode in axisNode.ChildNodes)
                                                                    {
                                                                        foreach (CrossRefModel crossChildNode in childode.Children)
                                                                        {
                                                                            //ExtendedKeyValues
                                                                            var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(yNode, "@ExtendedKeyValues").Trim();

                                                                            switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                                                            {
                                                                                case "VarExpMax":
                                                                                    // Take ExtendedKeyValues <Axis><VarExpMax
                                                                                    // Value="A"/><VarExpMin Value="B"/></Axis> and Text
                                                                                    // C. Only A becomes C, because B is preceded by
                                                                                    // VarExpMin and not VarExpMax.
                                                                                    Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                    string result = regex.Replace(strExtendedValues, crossChildNode.ModelInfo.Text);
                                                                                    SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result);
                                                                                    break;
                                                                                case "VarExpMin":
                                                                                    // Whichever limit child comes first, each edit reads
                                                                                    // the current attribute. The final string holds both
                                                                                    // new values whatever the order of the model
                                                                                    // children.
                                                                                    Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                    string result1 = regex1.Replace(strExtendedValues, crossChildNode.ModelInfo.Text);
                                                                                    SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result1);
                                                                                    break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Series entries are addressed by position. The model child's Name ends
                        // with @ and an index, and that index selects a child of the
                        // SeriesModelCollection node. For a Name ending in @2, the third series
                        // element is used, and only if its Name attribute equals the model's
                        // DisplayName, ignoring case.
                        case "SeriesModelCollection":
                            if (elementNode.HasChildNodes)
                            {
                                // Here the model children drive the outer loop and the XML
                                // children the inner one. Each series model is therefore looked up
                                // in every node whose name ends in SeriesModelCollection.
                                foreach (CrossRefModel plotSeriesValueSource in childode.Children)
                                {
                                    foreach (XmlNode childNode in elementNode.ChildNodes)
                                    {
                                        if (childNode.Name.EndsWith("SeriesModelCollection"))
                                        {
                                            // Split always returns at least one element. The last
                                            // element is the text after the final @, or the whole
                                            // Name when there is no @.
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            // The pattern admits only ASCII digits, so
                                            // Convert.ToInt32 never sees letters or signs. A Name
                                            // such as S@abc is skipped.
                                            if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                // The position counts all child nodes of the
                                                // collection element, including any comment nodes.
                                                // The model's index must line up with that raw child
                                                // list.
                                                XmlNode xmlnodeitems = childNode.ChildNodes[index];
                                                // The Name check protects against an index that no
                                                // longer fits. If the element at that position
                                                // carries another name, this series model is left
                                                // alone.
                                                if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Name"), plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    // Only the per-series Y axis is edited here. It is
                                                    // reached through a child ending in
                                                    // YResetAxisConfig, then the same HMIAxisConfig and
                                                    // AxisConfig levels used for the chart axes.
                                                    foreach (XmlNode axisNode in xmlnodeitems.ChildNodes)
                                                    {
                                                        if (axisNode.Name.EndsWith("YResetAxisConfig"))
                                                        {
                                                            if (axisNode.HasChildNodes)
                                                            {
                                                                foreach (XmlNode childxmlchilenode in axisNode.ChildNodes)
                                                                {
                                                                    if (childxmlchilenode.Name.Equals("HMIAxisConfig"))
                                                                    {
                                                                        if (childxmlchilenode.HasChildNodes)
                                                                        {
                                                                            foreach (XmlNode childxmlchildnode in childxmlchilenode.ChildNodes)
                                                                            {
                                                                                if (childxmlchildnode.Name.EndsWith("AxisConfig"))
                                                                                {
                                                                                    // Every leaf under the per-series axis configuration
                                                                                    // is a target, as with the chart axes.
                                                                                    foreach (XmlNode yNode in childxmlchildnode.ChildNodes)
                                                                                    {
                                                                                        foreach (CrossRefModel crossChildNode in plotSeriesValueSource.Children)
                                                                                        {
                                                                                            // Only series model children typed VerticalAxis
                                                                                            // carry axis limits. Other series children are not
                                                                                            // handled in this X-Y chart branch.
                                                                                            if (crossChildNode.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                                                            {
                                                                                                foreach (CrossRefModel valuechildcrossitem in crossChildNode.Children)
                                                                                                {
                                                                                                    //ExtendedKeyValues
                                                                                                    var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(yNode, "@ExtendedKeyValues").Trim();
                                                                                                    // The limits under VerticalAxis use the VarExpMax
                                                                                                    // and VarExpMin DisplayTypes. The leaf's current
                                                                                                    // attribute is read before each one, so both limits
                                                                                                    // can change on one node.
                                                                                                    switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                                                                    {                                                                                                        
                                                                                                        case "VarExpMax":
                                                                                                            Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                                            // Text swapped in here lands only inside the quotes
                                                                                                            // after VarExpMax Value=, so the rest of
                                                                                                            // ExtendedKeyValues keeps its content.
                                                                                                            string result = regex.Replace(strExtendedValues, valuechildcrossitem.ModelInfo.Text);
                                                                                                            SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result);
                                                                                                            break;
                                                                                                        case "VarExpMin":
                                                                                                            Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                                            // This does the same for VarExpMin. It edits the
                                                                                                            // same node as the maximum case, building on
                                                                                                            // whatever that case wrote.
                                                                                                            string result1 = regex1.Replace(strExtendedValues, valuechildcrossitem.ModelInfo.Text);
                                                                                                            SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result1);
                                                                                                            break;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Model children with other DisplayTypes leave the chart unchanged.
                        default:
                            break;
                    }
                }
            }
            #endregion 06-X-Y图

            #region 02、03-线性图
            // HMIRtLineChart/HMIHtLineChart
            else if (elementNode.Name.Equals("HMIRtLineChart") || elementNode.Name.Equals("HMIHtLineChart" ))
            {

                // type：这里匹配的是“线性图”
                foreach (CrossRefModel childode in crossRefModel.Children)
                {
                    // Real-time and historical line charts share this branch and are walked with
                    // identical node names. Dispatch on the model child's DisplayType works as in
                    // the X-Y chart branch.
                    switch (childode.ModelInfo.TypeInfo.DisplayType)
                    {
                        case "MaxLineVarExp":
                            // The line chart's limit lines are plain attributes on the chart
                            // element, overwritten whole with the child's Text.
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MaxLineVarExp", childode.ModelInfo.Text);
                            break;
                        case "MinLineVarExp":
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MinLineVarExp", childode.ModelInfo.Text);
                            break;
                        // The numerical axis sits only two levels deep here. First comes a child
                        // whose name ends in NumericalAxis, then the leaf nodes that hold
                        // ExtendedKeyValues; there is no HMIAxisConfig wrapper as in the X-Y
                        // chart.
                        case "NumericalAxis":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode childNode in elementNode.ChildNodes)
                                {
                                    if (childNode.Name.EndsWith("NumericalAxis"))
                                    {
                                        if (childNode.HasChildNodes)
                                        {
                                            foreach (XmlNode xNode in childNode.ChildNodes)
                                            {
                                                // Both limits for each axis leaf come from the
                                                // children of the one NumericalAxis model child.
                                                // With one leaf and two limit children, the
                                                // attribute is read and rewritten twice.
                                                foreach (CrossRefModel xCrossModelItem in childode.Children)
                                                {
                                                    //ExtendedKeyValues
                                                    var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xNode, "@ExtendedKeyValues").Trim();
                                                    switch (xCrossModelItem.ModelInfo.TypeInfo.DisplayType)
                                                    {
                                                        case "VarExpMax":
                                                            // Take <VarExpMax Value="Old" Unit="x"/> with Text
                                                            // New. The lazy match stops at the first quote after
                                                            // Value=, giving <VarExpMax Value="New" Unit="x"/>,
                                                            // so the attributes that follow survive.
                                                            Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                            string result = regex.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                            SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result);
                                                            break;
                                                        case "VarExpMin":
                                                            Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                            string result1 = regex1.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                            SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result1);
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Line series live under a child ending in SeriesCollection. The
                        // HasChildNodes check skips an empty collection before any index is
                        // parsed.
                        case "SeriesCollection":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode itemsNodes in elementNode.ChildNodes)
                                {
                                    // Both conditions must hold before the series models are read.
                                    // A SeriesCollection node with no children is passed over.
                                    if (itemsNodes.Name.EndsWith("SeriesCollection") && itemsNodes.HasChildNodes)
                                    {
                                        foreach (CrossRefModel plotSeriesValueSource in childode.Children)
                                        {
                                            // A Name ending in @0 selects the first child of the
                                            // collection node, counting child nodes in document
                                            // order.
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                XmlNode xmlnodeitems = itemsNodes.ChildNodes[index];
                                                // The series is rewritten only when the Name
                                                // attribute of the element at that position matches
                                                // the DisplayName. Otherwise the whole series model
                                                // is skipped.
                                                if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Name"), plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            // A line series keeps its bound variable in a VarExp
                                                            // attribute on the series element, so the variable
                                                            // is replaced whole.
                                                            case "VarExp":
                                                                SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@VarExp", valuechildcrossitem.ModelInfo.Text);
                                                                break;
                                                            // The per-series axis limits live inside the series
                                                            // element's own ExtendedKeyValues, not in nested
                                                            // axis nodes. They are delimited by
                                                            // MininumVariablePath and MaxinumVariablePath tags,
                                                            // whose spelling must match the stored text apart
                                                            // from letter case.
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    //ExtendedKeyValues
                                                                    var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@ExtendedKeyValues").Trim();
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MininumVariablePath":
                                                                            // This replaces the text between the opening and
                                                                            // closing MininumVariablePath tags. For example,
                                                                            // <MininumVariablePath>Old</MininumVariablePath>
                                                                            // with Text New becomes
                                                                            // <MininumVariablePath>New</MininumVariablePath>. An
                                                                            // empty open-and-close pair also matches, but a
                                                                            // self-closing tag does not, because the lookbehind
                                                                            // needs the exact opening tag.
                                                                            Regex regex = new Regex("(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                            string result = regex.Replace(strExtendedValues, valuecrosschilditem.ModelInfo.Text);
                                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ExtendedKeyValues", result);
                                                                            break;
                                                                        case "MaxinumVariablePath":
                                                                            // This is the maximum counterpart. The series
                                                                            // element's attribute is read afresh for each limit
                                                                            // child, so both tags can be updated in turn.
                                                                            Regex regex1 = new Regex("(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                            string result1 = regex1.Replace(strExtendedValues, valuecrosschilditem.ModelInfo.Text);
                                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ExtendedKeyValues", result1);
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion 02、03-线性图

            #region 柱状图
            // HMIRtColumnChart/HMIHtColumnChart
            #region HMIRtColumnChart
            else if (elementNode.Name.Equals("HMIRtColumnChart"))
            {

                // type：这里匹配的是“柱状图”
                foreach (CrossRefModel childode in crossRefModel.Children)
                {
                    // The real-time column chart has its own branch because its XML uses different
                    // names. The axis is reached through YAxis, HMIAxisExt and AxisModel, and
                    // series values sit in Items lists.
                    switch (childode.ModelInfo.TypeInfo.DisplayType)
                    {
                        case "MaxLineVarExp":
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MaxLineVarExp", childode.ModelInfo.Text);
                            break;
                        case "MinLineVarExp":
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MinLineVarExp", childode.ModelInfo.Text);
                            break;
                        // The vertical axis path is a child ending in YAxis, then an element named
                        // exactly HMIAxisExt, then a child ending in AxisModel. The children of
                        // that last node are the leaves whose ExtendedKeyValues are edited.
                        case "VerticalAxis":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode childNode in elementNode.ChildNodes)
                                {
                                    if (childNode.Name.EndsWith("YAxis"))
                                    {
                                        if (childNode.HasChildNodes)
                                        {
                                            foreach (XmlNode AxisModelNode in childNode.ChildNodes)
                                            {
                                                if (AxisModelNode.Name.Equals("HMIAxisExt"))
                                                {
                                                    if (AxisModelNode.HasChildNodes)
                                                    {
                                                        foreach (XmlNode attNode in AxisModelNode.ChildNodes)
                                                        {
                                                            if (attNode.Name.EndsWith("AxisModel"))
                                                            {
                                                                if (attNode.HasChildNodes)
                                                                {
                                                                    foreach (XmlNode yNode in attNode.ChildNodes)
                                                                    {
                                                                        // As in the other axis walks, every limit child
                                                                        // under the VerticalAxis model child is applied to
                                                                        // every leaf under AxisModel.
                                                                        foreach (CrossRefModel xCrossModelItem in childode.Children)
                                                                        {
                                                                            //ExtendedKeyValues
                                                                            var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(yNode, "@ExtendedKeyValues").Trim();
                                                                            switch (xCrossModelItem.ModelInfo.TypeInfo.DisplayType)
                                                                            {
                                                                                case "VarExpMax":
                                                                                    // The \s+ in the lookbehind lets several spaces or a
                                                                                    // line break sit between VarExpMax and Value=. Such
                                                                                    // a value is still found and swapped for the new
                                                                                    // Text.
                                                                                    Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                    string result = regex.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                                                    SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result);
                                                                                    break;
                                                                                case "VarExpMin":
                                                                                    Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                    string result1 = regex1.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                                                    SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result1);
                                                                                    break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }                                            
                                        }
                                    }
                                }
                            }
                            break;
                        // Column series use two index lookups. The first, into the
                        // SeriesModelCollection node, picks the series; the second, inside that
                        // series' Items child, picks an individual value.
                        case "SeriesModelCollection":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (CrossRefModel plotSeriesValueSource in childode.Children)
                                {
                                    foreach (XmlNode childNode in elementNode.ChildNodes)
                                    {
                                        if (childNode.Name.EndsWith("SeriesModelCollection"))
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                // For a Name ending in @1, the second child of the
                                                // collection node is taken. It is accepted only when
                                                // its Name attribute matches the DisplayName,
                                                // regardless of case.
                                                XmlNode xmlnodeitems = childNode.ChildNodes[index];
                                                if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Name"), plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCultureIgnoreCase))
                                                {                                                    
                                                    // Both the Items child and the YResetAxisConfig
                                                    // child of the same series element are visited in
                                                    // this loop, so one pass updates the values and the
                                                    // axis limits.
                                                    foreach (XmlNode xmlnodeitem in xmlnodeitems.ChildNodes)
                                                    {
                                                        if (xmlnodeitem.Name.EndsWith("Items"))
                                                        {
                                                            foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                            {
                                                                // Each ValuePath model child carries its own @index,
                                                                // separate from the series index. For a series at @1
                                                                // and a value at @3, the fourth child of the second
                                                                // series' Items node is edited.
                                                                if (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType == "ValuePath")
                                                                {
                                                                    string[] retValuestring = valuechildcrossitem.Name.Split('@');
                                                                    if (Regex.IsMatch(retValuestring.LastOrDefault(), "^[0-9]*$"))
                                                                    {
                                                                        int valueindex = Convert.ToInt32(retValuestring.LastOrDefault());
                                                                        // The value index counts the child nodes of the
                                                                        // Items element. It is resolved separately for each
                                                                        // ValuePath child.
                                                                        XmlNode valuexmlnodeitem = xmlnodeitem.ChildNodes[valueindex];
                                                                        // The value element is matched on its Category
                                                                        // attribute rather than a Name. A mismatch leaves
                                                                        // its ValuePath attribute as it was.
                                                                        if (string.Equals(SearchAndReplaceHelper.GetAttributeValue(valuexmlnodeitem,"@Category"), valuechildcrossitem.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCultureIgnoreCase))
                                                                        {
                                                                            // The whole ValuePath attribute is overwritten with
                                                                            // the new variable text.
                                                                            SearchAndReplaceHelper.SetAttributeValue(valuexmlnodeitem, "@ValuePath",
                                                                                valuechildcrossitem.ModelInfo.Text);
                                                                        }
                                                                    }                                                            
                                                                }
                                                            }
                                                        }
                                                        // This is a separate if rather than an else. Each
                                                        // child of the series element is tested against both
                                                        // suffixes.
                                                        if (xmlnodeitem.Name.EndsWith("YResetAxisConfig"))
                                                        {
                                                            if (xmlnodeitem.HasChildNodes)
                                                            {
                                                                foreach (XmlNode childxmlchilenode in xmlnodeitem.ChildNodes)
                                                                {
                                                                    if (childxmlchilenode.Name.Equals("HMIAxisConfig"))
                                                                    {
                                                                        if (childxmlchilenode.HasChildNodes)
                                                                        {
                                                                            foreach (XmlNode childxmlchildnode in childxmlchilenode.ChildNodes)
                                                                            {
                                                                                if (childxmlchildnode.Name.EndsWith("AxisConfig"))
                                                                                {
                                                                                    foreach (XmlNode yNode in childxmlchildnode.ChildNodes)
                                                                                    {
                                                                                        foreach (CrossRefModel crossChildNode in plotSeriesValueSource.Children)
                                                                                        {
                                                                                            // Only VerticalAxis children of the series model
                                                                                            // carry axis limits. ValuePath children handled
                                                                                            // above are ignored in this walk.
                                                                                            if (crossChildNode.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                                                            {
                                                                                                foreach (CrossRefModel valuechildcrossitem in crossChildNode.Children)
                                                                                                {
                                                                                                    //ExtendedKeyValues
                                                                                                    var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(yNode, "@ExtendedKeyValues").Trim();
                                                                                                    // The per-series Y axis limits are edited on the
                                                                                                    // leaf nodes with the same VarExpMax and VarExpMin
                                                                                                    // lookarounds as the chart axis.
                                                                                                    switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                                                                    {
                                                                                                        case "VarExpMax":
                                                                                                            Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                                            string result = regex.Replace(strExtendedValues, valuechildcrossitem.ModelInfo.Text);
                                                                                                            SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result);
                                                                                                            break;
                                                                                                        case "VarExpMin":
                                                                                                            Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                                                            string result1 = regex1.Replace(strExtendedValues, valuechildcrossitem.ModelInfo.Text);
                                                                                                            SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result1);
                                                                                                            break;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }                                                                                
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
             #endregion

             #region HMIHtColumnChart
             else if (elementNode.Name.Equals("HMIHtColumnChart"))
            {

                // type：这里匹配的是“柱状图”
                foreach (CrossRefModel childode in crossRefModel.Children)
                {
                    // The historical column chart stores its limit lines in attributes named with
                    // a trailing s, MaxLineVarExps and MinLineVarExps. The model children use the
                    // same names.
                    switch (childode.ModelInfo.TypeInfo.DisplayType)
                    {
                        case "MaxLineVarExps":
                            // The attribute is overwritten whole. A model child named
                            // MaxLineVarExp, without the s, is not handled here.
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MaxLineVarExps", childode.ModelInfo.Text);
                            break;
                        case "MinLineVarExps":
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MinLineVarExps", childode.ModelInfo.Text);
                            break;
                        // The axis child must end in ColumnNumericalAxis, a longer suffix than the
                        // line charts' NumericalAxis. Its children are the leaves whose
                        // ExtendedKeyValues are edited.
                        case "NumericalAxis":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode childNode in elementNode.ChildNodes)
                                {
                                    if (childNode.Name.EndsWith("ColumnNumericalAxis"))
                                    {
                                        if (childNode.HasChildNodes)
                                        {
                                            foreach (XmlNode xNode in childNode.ChildNodes)
                                            {
                                                // Both limit children are applied to each leaf.
                                                // Reading the attribute again for each child keeps
                                                // the earlier edit.
                                                foreach (CrossRefModel xCrossModelItem in childode.Children)
                                                {
                                                    //ExtendedKeyValues
                                                    var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xNode, "@ExtendedKeyValues").Trim();
                                                    switch (xCrossModelItem.ModelInfo.TypeInfo.DisplayType)
                                                    {
                                                        case "VarExpMax":
                                                            Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                            string result = regex.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                            SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result);
                                                            break;
                                                        case "VarExpMin":
                                                            Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                            string result1 = regex1.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                            SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result1);
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Categories are found by position. The chart element's third child node
                        // is taken as the category list. XmlNodeList indexing yields null past the
                        // end, so a chart with fewer than three child nodes is skipped by the null
                        // check.
                        case "CategoryList":
                            if (elementNode.ChildNodes[2] != null &&  elementNode.ChildNodes[2].HasChildNodes)
                            {
                                // Here the model child itself, not a grandchild, carries the
                                // @index. A Name ending in @0 selects the first element of the
                                // category list.
                                string[] retstring = childode.Name.Split('@');
                                if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                {
                                    int index = Convert.ToInt32(retstring.LastOrDefault());
                                    XmlNode xmlnodeitems = elementNode.ChildNodes[2].ChildNodes[index];
                                    // A category is matched on its Category attribute against
                                    // DisplayName, ignoring case under the current culture, before
                                    // its ValuePath is overwritten.
                                    if (string.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Category"), childode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ValuePath", childode.ModelInfo.Text);
                                    }
                                }
                            }
                            break;
                        // Series of the historical column chart follow the line chart layout.
                        // VarExp sits on the series element, and the min and max paths sit inside
                        // its ExtendedKeyValues.
                        case "SeriesCollection":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode seriseCollectionNodes in elementNode.ChildNodes)
                                {
                                    if (seriseCollectionNodes.Name.EndsWith("SeriesCollection") && seriseCollectionNodes.HasChildNodes)
                                    {
                                        foreach (CrossRefModel plotSeriesValueSource in childode.Children)
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                // The index is taken from the text after the last @
                                                // in the series model's Name and applied to this
                                                // SeriesCollection node's children.
                                                XmlNode xmlnodeitems = seriseCollectionNodes.ChildNodes[index];
                                                if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Name"), plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            case "VarExp":
                                                                // The series' bound variable is replaced whole, as
                                                                // for line series.
                                                                SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@VarExp", valuechildcrossitem.ModelInfo.Text);
                                                                break;
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    //ExtendedKeyValues
                                                                    var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@ExtendedKeyValues").Trim();
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MininumVariablePath":
                                                                            // The minimum path element's text is replaced inside
                                                                            // the series element's ExtendedKeyValues, leaving
                                                                            // the surrounding tags as they were.
                                                                            Regex regex = new Regex("(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                            string result = regex.Replace(strExtendedValues, valuecrosschilditem.ModelInfo.Text);
                                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ExtendedKeyValues", result);
                                                                            break;
                                                                        case "MaxinumVariablePath":
                                                                            // The maximum path element is replaced the same way.
                                                                            // The attribute is re-read first, so a minimum edit
                                                                            // made just before is kept.
                                                                            Regex regex1 = new Regex("(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                            string result1 = regex1.Replace(strExtendedValues, valuecrosschilditem.ModelInfo.Text);
                                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ExtendedKeyValues", result1);
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion

            #endregion 04、05-柱状图

            #region 07-散点图
            // HMIRtXyChart
            else if (elementNode.Name.Equals("HMIRtXyChart"))
                {
                
                // type：这里匹配的是“散点图”
                foreach (CrossRefModel childode in crossRefModel.Children)
                {
                    // Scatter chart axes are named XyChartNumXAxis and XyChartNumYAxis. These
                    // cases have no HasChildNodes check on the chart element, so an empty chart
                    // simply runs the loop zero times.
                    switch (childode.ModelInfo.TypeInfo.DisplayType)
                    {
                        case "MaxLineVarExp":
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MaxLineVarExp", childode.ModelInfo.Text);
                            break;
                        case "MinLineVarExp":
                            SearchAndReplaceHelper.SetAttributeValue(elementNode, "@MinLineVarExp", childode.ModelInfo.Text);
                            break;
                        case "XyChartNumXAxis":// without name，XAxis
                            foreach (XmlNode childNode in elementNode.ChildNodes)
                            {
                                if (childNode.Name.EndsWith("XyChartNumXAxis"))
                                {
                                    if (childNode.HasChildNodes)
                                    {
                                        foreach (XmlNode xNode in childNode.ChildNodes)
                                        {
                                            // Each leaf under the X axis gets both limit children
                                            // applied, in the order the model lists them.
                                            foreach (CrossRefModel xCrossModelItem in childode.Children)
                                            {
                                                //ExtendedKeyValues
                                                var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xNode, "@ExtendedKeyValues").Trim();
                                                switch (xCrossModelItem.ModelInfo.TypeInfo.DisplayType)
                                                {
                                                    case "VarExpMax":
                                                        // Only the value inside the VarExpMax marker
                                                        // changes. Other markers in the same string are
                                                        // untouched.
                                                        Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        string result = regex.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                        SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result);
                                                        break;
                                                    case "VarExpMin":
                                                        Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        string result1 = regex1.Replace(strExtendedValues, xCrossModelItem.ModelInfo.Text);
                                                        SearchAndReplaceHelper.SetAttributeValue(xNode, "@ExtendedKeyValues", result1);
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "XyChartNumYAxis":// without name，YAxis
                            foreach (XmlNode childNode in elementNode.ChildNodes)
                            {
                                if (childNode.Name.EndsWith("XyChartNumYAxis"))
                                {
                                    if (childNode.HasChildNodes)
                                    {
                                        foreach (XmlNode yNode in childNode.ChildNodes)
                                        {
                                            // The Y axis leaves take their limits from the
                                            // XyChartNumYAxis model child's own children,
                                            // independent of the X axis.
                                            foreach (CrossRefModel yCrossModelItem in childode.Children)
                                            {
                                                //ExtendedKeyValues
                                                var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(yNode, "@ExtendedKeyValues").Trim();
                                                switch (yCrossModelItem.ModelInfo.TypeInfo.DisplayType)
                                                {
                                                    case "VarExpMax":
                                                        Regex regex = new Regex("(?<=VarExpMax\\s+Value=\").*?(?=\")",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        string result = regex.Replace(strExtendedValues, yCrossModelItem.ModelInfo.Text);
                                                        SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result);
                                                        break;
                                                    case "VarExpMin":
                                                        Regex regex1 = new Regex("(?<=VarExpMin\\s+Value=\").*?(?=\")", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        string result1 = regex1.Replace(strExtendedValues, yCrossModelItem.ModelInfo.Text);
                                                        SearchAndReplaceHelper.SetAttributeValue(yNode, "@ExtendedKeyValues", result1);
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // SeriesList and SeriesListConfig model children fall through to the same
                        // code, which searches nodes ending in SeriesCollection. A model with both
                        // children walks that XML collection twice, each time with its own
                        // indexes.
                        case "SeriesList":
                        case "SeriesListConfig":
                            foreach (XmlNode childNode in elementNode.ChildNodes)
                            {
                                if (childNode.Name.EndsWith("SeriesCollection"))
                                {
                                    foreach (CrossRefModel plotSeriesValueSource in childode.Children)
                                    {
                                        string[] retstring = plotSeriesValueSource.Name.Split('@');
                                        if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                        {
                                            int index = Convert.ToInt32(retstring.LastOrDefault());
                                            // The index is applied to the collection node's child
                                            // list. The element there must carry a Name attribute
                                            // equal to the DisplayName, ignoring case, before
                                            // anything is written.
                                            XmlNode xmlnodeitems = childNode.ChildNodes[index];
                                            if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Name"), plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCultureIgnoreCase))
                                            {
                                                foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                {
                                                    switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                    {
                                                        case "VarExp":
                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@VarExp", valuechildcrossitem.ModelInfo.Text);
                                                            break;
                                                        // Scatter series bind two variables, one per
                                                        // coordinate, so VarExpY is written next to VarExp
                                                        // on the same element.
                                                        case "VarExpY":
                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@VarExpY", valuechildcrossitem.ModelInfo.Text);
                                                            break;
                                                        case "VerticalAxis":
                                                            foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                            {
                                                                //ExtendedKeyValues
                                                                var strExtendedValues = SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@ExtendedKeyValues").Trim();
                                                                switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                {
                                                                    case "MininumVariablePath":
                                                                        // The series' minimum axis path inside
                                                                        // ExtendedKeyValues is replaced, using the same
                                                                        // tag-delimited lookaround as for line series.
                                                                        Regex regex = new Regex("(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)",RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                        string result = regex.Replace(strExtendedValues, valuecrosschilditem.ModelInfo.Text);
                                                                        SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ExtendedKeyValues", result);
                                                                        break;
                                                                    case "MaxinumVariablePath":
                                                                        Regex regex1 = new Regex("(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                        string result1 = regex1.Replace(strExtendedValues, valuecrosschilditem.ModelInfo.Text);
                                                                        SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ExtendedKeyValues", result1);
                                                                        break;
                                                                }
                                                            }
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }   
            }
            #endregion 07-散点图

            #region 饼图1
            #region HMIRtPieChart3D
            else if (elementNode.Name.Equals("HMIRtPieChart3D"))
            {
                // 检查CategoryCollection是否为null
                // CategoryCollection是饼图1/3D饼状图的变量类
                if (crossRefModel.Children.Count == 0 || !elementNode.HasChildNodes)
                {
                    // A model without children, or an element without child nodes, gives nothing
                    // to map, so the method leaves with false before any write.
                    return false;
                }

                // type：这里匹配的是“饼图”
                foreach (XmlNode childNode in elementNode.ChildNodes)
                {
                    // The 3D pie's categories sit under a child ending in Series, then an element
                    // named exactly HMIDoughnutSeries3D, then a child ending in Items.
                    if (childNode.Name.EndsWith("Series"))
                    {
                        if (childNode.HasChildNodes)
                        {
                            foreach (XmlNode sliceNodes in childNode.ChildNodes)
                            {
                                if (sliceNodes.Name.Equals("HMIDoughnutSeries3D"))

                                {
                                    if (sliceNodes.HasChildNodes)
                                    {
                                        foreach (XmlNode itemList in sliceNodes.ChildNodes)
                                        {
                                            if (itemList.Name.EndsWith("Items"))
                                            {
                                                // Only the first model child's children are read as
                                                // category entries. Each entry carries its own
                                                // @index into the Items list.
                                                foreach (CrossRefModel childNodeItem in crossRefModel.Children[0].Children)
                                                {
                                                    string[] retstring = childNodeItem.Name.Split('@');
                                                    if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                                    {
                                                        int index = Convert.ToInt32(retstring.LastOrDefault());
                                                        // For an entry Name ending in @2, the third item
                                                        // element is read. It is updated only if its
                                                        // Category attribute equals the entry's DisplayName,
                                                        // ignoring case.
                                                        XmlNode xmlnodeitems = itemList.ChildNodes[index];
                                                        if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Category"), childNodeItem.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            // The slice's bound variable is stored in its
                                                            // ValuePath attribute, which is overwritten whole.
                                                            SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ValuePath",
                                                                childNodeItem.ModelInfo.Text);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region HMIRtPieChart
            else if (elementNode.Name.Equals("HMIRtPieChart"))
            {

                // 检查CategoryCollection是否为null
                // CategoryCollection是饼图1/3D饼状图的变量类,空，但有Items
                if (crossRefModel.Children.Count == 0 || !elementNode.HasChildNodes)
                {
                    // As with the 3D pie, an empty model or a chart element without children ends
                    // the method with false.
                    return false;
                }

                // type：这里匹配的是“饼图”
                foreach (XmlNode childNode in elementNode.ChildNodes)
                {
                    // The 2D pie keeps its items one level below the chart, in a child ending in
                    // Items, with no series wrapper.
                    if (childNode.Name.EndsWith("Items"))
                    {
                            foreach (CrossRefModel childNodeItem in crossRefModel.Children[0].Children)
                            {
                                string[] retstring = childNodeItem.Name.Split('@');
                                if (Regex.IsMatch(retstring.LastOrDefault(), "^[0-9]*$"))
                                {
                                    int index = Convert.ToInt32(retstring.LastOrDefault());
                                    // The entry's index selects a child of the Items node. For @0
                                    // that is the first category element.
                                    XmlNode xmlnodeitems = childNode.ChildNodes[index];
                                    // Matching on Category, ignoring case, keeps a wrong position
                                    // from rewriting another slice's variable.
                                    if (String.Equals(SearchAndReplaceHelper.GetAttributeValue(xmlnodeitems, "@Category"), childNodeItem.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        SearchAndReplaceHelper.SetAttributeValue(xmlnodeitems, "@ValuePath",
                                            childNodeItem.ModelInfo.Text);
                                    }
                                }
                            }
                    }
                }
            }
            #endregion
            #endregion 01-饼图1

            #region HMILineGauge
            // 10、线性仪表
            else if (elementNode.Name.Equals("HMILineGauge"))
            {
                // type：这里匹配的是“线性仪表”
                if (crossRefModel.Children.Count != 1)
                {
                    // A line gauge must have exactly one model child. Zero or several children
                    // give false without any write.
                    return false;
                }
                // The single child's Text is written to VarValueExpression whatever that child's
                // DisplayType is.
                SearchAndReplaceHelper.SetAttributeValue(elementNode, "@VarValueExpression",
                    crossRefModel.Children[0].ModelInfo.Text);
            }
            #endregion 10、线性仪表

            #region 12-圆弧仪表
            // HMICircleGauge
            else if (elementNode.Name.Equals("HMICircleGauge"))
            {

                // type：这里匹配的是“圆弧仪表”
                if (crossRefModel.Children.Count != 1)
                {
                    // The circle gauge follows the same rule: exactly one model child, otherwise
                    // false and no change.
                    return false;
                }

                    // The only child's Text becomes the CircleVarExpValue attribute, again without
                    // checking its DisplayType.
                    SearchAndReplaceHelper.SetAttributeValue(elementNode, "@CircleVarExpValue",
                        crossRefModel.Children[0].ModelInfo.Text);
            }
            #endregion 12-圆弧仪表

            #endregion 替换数据

            // The branches above that wrote attributes also reach this return, so this overload
            // yields false on every path.
            return false;
        }

        #endregion 自动替换的另一个重载

        #region Replace（与自动替换相对的手动替换）
        //SCADA.HMI.Windows.HMIWindows.HMIPanel：HMIPanel为一个窗体，其children中存放控件集合（HMIElement）

        /// <summary>
        /// 变量手动替换(Manual Rename)
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="window">HMIPanel对象</param>
        /// <returns>替换是否成功标识,true代表成功,false代表不成功</returns>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            // The loop returns as soon as any control reports a change. Reaching the end therefore
            // means every control returned false, and a window with no children also yields false.
            bool replaceResult = false;

            // 遍历当前窗体中的所有控件，并使用w来保存
            foreach (HMIElement w in window.Children)
            {
                // The first control that reports a change ends the search, so later controls with
                // the same name are not visited.
                replaceResult = Replace(crossRefModel, w);
                if (replaceResult)
                {
                    return replaceResult;
                }
            }

            return replaceResult;
        }

        /// <summary>
        /// 变量手动替换
        /// 手动替换子方法，用于遍历HMIPanel对象，还有判断控件和交叉引用是否匹配
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="element">HMIElement对象</param>
        /// <returns>替换是否成功标识,true代表成功,false代表不成功</returns>
        private bool Replace(CrossRefModel crossRefModel, HMIElement element)
        {
            bool replaceResult = false;
            // matchModate accepts strings made only of digits. Every branch below uses it to
            // validate the @index suffix before converting it.
            string matchModate = "^[0-9]*$";

            // 判断当前窗体是否HMIPanel类型
            if (element is HMIPanel)
            {
                //遍历HMIPanel对象中的HMIElement对象，递归
                foreach (HMIElement w in (element as HMIPanel).Children)
                {
                    // Nested panels are searched depth first. A true result from any nested
                    // control is returned at once through every level of recursion.
                    replaceResult = Replace(crossRefModel, w);
                    if (replaceResult)
                    {
                        return replaceResult;
                    }
                }
            }
            else
            {
                // 获取HMIElement类的类名
                string elementClassName = element.GetType().Name;
                // Dispatch uses the runtime type's simple name. A control whose class derives from
                // one of these types but has another name falls to default and is left unchanged.
                switch (elementClassName)
                {
                    #region 06-X-Y图
                    case "HMIExtensionChart":
                        // Controls are matched on Name against the model's Name, ignoring case. A
                        // control of the right type but another name is skipped, and replaceResult
                        // stays as it was.
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel crossChildNode in crossRefModel.Children)
                            {
                                switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                {
                                    // The limit line gets a new HMIVarExpression built from the
                                    // text, replacing the expression object the chart held before.
                                    case "MaxLineVarExp":
                                        (element as HMIExtensionChart).MaxLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "MinLineVarExp":
                                        (element as HMIExtensionChart).MinLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    // In this overload the X axis arrives as a HorizontalAxis
                                    // child. Its limits are set only when XAxisType's
                                    // configuration is a NumericalAxisModel.
                                    case "HorizontalAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    // The is check guards the cast. Any other axis model
                                                    // leaves the limit unset and replaceResult
                                                    // unchanged.
                                                    if ((element as HMIExtensionChart).XAxisType.AxisConfig is NumericalAxisModel)
                                                    {
                                                        ((element as HMIExtensionChart).XAxisType.AxisConfig as NumericalAxisModel).VarExpMax = childCross.ModelInfo.Text;
                                                        replaceResult = true;
                                                    }
                                                    break;
                                                case "VarExpMin":
                                                    {
                                                        if ((element as HMIExtensionChart).XAxisType.AxisConfig is NumericalAxisModel)
                                                        {
                                                            ((element as HMIExtensionChart).XAxisType.AxisConfig as NumericalAxisModel).VarExpMin = childCross.ModelInfo.Text;
                                                            replaceResult = true;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case "VerticalAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    // The Y axis uses the same guard. A non-numerical Y
                                                    // axis ignores both limit children.
                                                    if ((element as HMIExtensionChart).YAxisType.AxisConfig is NumericalAxisModel)
                                                    {
                                                        ((element as HMIExtensionChart).YAxisType.AxisConfig as NumericalAxisModel).VarExpMax = childCross.ModelInfo.Text;
                                                        replaceResult = true;
                                                    }
                                                    break;
                                                case "VarExpMin":
                                                    {
                                                        if ((element as HMIExtensionChart).YAxisType.AxisConfig is NumericalAxisModel)
                                                        {
                                                            ((element as HMIExtensionChart).YAxisType.AxisConfig as NumericalAxisModel).VarExpMin = childCross.ModelInfo.Text;
                                                            replaceResult = true;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    // Only model children typed SeriesModel are treated as series,
                                    // and the @index picks an entry of SeriesList. The series name
                                    // comparison here is case-sensitive under the current culture,
                                    // unlike the control-name match.
                                    case "SeriesModelCollection":
                                        foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            if (plotSeriesValueSource.ModelInfo.TypeInfo.DisplayType == "SeriesModel")
                                            {
                                                string[] retstring = plotSeriesValueSource.Name.Split('@');
                                                if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                                {
                                                    int index = Convert.ToInt32(retstring.LastOrDefault());
                                                    SeriesModel chartseriesitem = (element as HMIExtensionChart).SeriesList[index];
                                                    if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name, StringComparison.CurrentCulture))
                                                    {
                                                        foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                        {
                                                            if (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                            {
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        // Series axis limits arrive as MaxinumVariablePath
                                                                        // and MininumVariablePath. They are written to
                                                                        // VarExpMax and VarExpMin of the series' own
                                                                        // numerical axis configuration.
                                                                        case "MaxinumVariablePath":
                                                                            if (chartseriesitem.YResetAxisConfig.AxisConfig is NumericalAxisModel)
                                                                            {
                                                                                (chartseriesitem.YResetAxisConfig.AxisConfig as NumericalAxisModel).VarExpMax = valuecrosschilditem.ModelInfo.Text;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                        case "MininumVariablePath":
                                                                            {
                                                                                if (chartseriesitem.YResetAxisConfig.AxisConfig is NumericalAxisModel)
                                                                                {
                                                                                    (chartseriesitem.YResetAxisConfig.AxisConfig as NumericalAxisModel).VarExpMin = valuecrosschilditem.ModelInfo.Text;
                                                                                    replaceResult = true;
                                                                                }
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    #endregion 06-X-Y图

                    #region  02、03-线性图
                    // The real-time line chart exposes a NumericalAxis with string VarExpMax and
                    // VarExpMin, so limit texts are assigned directly without a type check.
                    case "HMIRtLineChart":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel crossChildNode in crossRefModel.Children)
                            {
                                switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                {
                                    case "MaxLineVarExp":
                                        (element as HMIRtLineChart).MaxLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "MinLineVarExp":
                                        (element as HMIRtLineChart).MinLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "NumericalAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                    case "VarExpMax":
                                                        (element as HMIRtLineChart).NumericalAxis.VarExpMax = childCross.ModelInfo.Text;
                                                        replaceResult = true;
                                                        break;
                                                    case "VarExpMin":
                                                        (element as HMIRtLineChart).NumericalAxis.VarExpMin = childCross.ModelInfo.Text;
                                                        replaceResult = true;
                                                        break;
                                            }
                                        }
                                        break;

                                    case "SeriesList":
                                        foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                // index selects an HMISeries from SeriesList. It is
                                                // accepted only if its Name equals the DisplayName
                                                // with matching letter case.
                                                HMISeries chartseriesitem = (element as HMIRtLineChart).SeriesList[index];
                                                if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name, StringComparison.CurrentCulture))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch(valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            case "VarExp":
                                                                // VarExp is a string on the series, so the text is
                                                                // stored as is, with no expression wrapper.
                                                                chartseriesitem.VarExp = valuechildcrossitem.ModelInfo.Text;
                                                                replaceResult = true;
                                                                break;
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    switch(valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MaxinumVariablePath":
                                                                            // XamlWriter.Save turns the current FixAxisConfig
                                                                            // into XAML text, and XamlReader.Parse builds a new
                                                                            // object from it. The edit is made on that new
                                                                            // instance. If the parsed object is not an
                                                                            // HMINumericalAxisExtend, the as cast gives null and
                                                                            // the limit is left alone.
                                                                            HMINumericalAxisExtend MaxinumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MaxinumItems != null)
                                                                            {
                                                                                MaxinumItems.VarExpressionMax = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                // Assigning the edited copy, rather than changing
                                                                                // the old object, gives FixAxisConfig a new
                                                                                // reference.
                                                                                chartseriesitem.FixAxisConfig = MaxinumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                        case "MininumVariablePath":
                                                                            // The minimum case serializes FixAxisConfig again,
                                                                            // which may already be the copy holding a new
                                                                            // maximum. Both edits accumulate when a model has
                                                                            // both children.
                                                                            HMINumericalAxisExtend MininumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MininumItems != null)
                                                                            {
                                                                                MininumItems.VarExpressionMin = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MininumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                    #endregion  02、03-线性图

                    #region 03-线性图
                    // The historical line chart is handled like the real-time one. Only the series
                    // item type, HMIHtLineChartSeries, differs.
                    case "HMIHtLineChart":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel crossChildNode in crossRefModel.Children)
                            {
                                switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                {
                                    case "MaxLineVarExp":
                                        (element as HMIHtLineChart).MaxLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "MinLineVarExp":
                                        (element as HMIHtLineChart).MinLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "NumericalAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    (element as HMIHtLineChart).NumericalAxis.VarExpMax = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                                case "VarExpMin":
                                                    (element as HMIHtLineChart).NumericalAxis.VarExpMin = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                            }
                                        }
                                        break;

                                    case "SeriesList":
                                        foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                // Series names are compared case-sensitively here
                                                // too. A series renamed only in letter case is
                                                // skipped.
                                                HMIHtLineChartSeries chartseriesitem = (element as HMIHtLineChart).SeriesList[index];
                                                if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name, StringComparison.CurrentCulture))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            case "VarExp":
                                                                chartseriesitem.VarExp = valuechildcrossitem.ModelInfo.Text;
                                                                replaceResult = true;
                                                                break;
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MaxinumVariablePath":
                                                                            // The same XAML round trip yields a separate axis
                                                                            // object, which receives the new maximum expression
                                                                            // and is assigned back.
                                                                            HMINumericalAxisExtend MaxinumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MaxinumItems != null)
                                                                            {
                                                                                MaxinumItems.VarExpressionMax = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MaxinumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                        case "MininumVariablePath":
                                                                            // The second round trip starts from the
                                                                            // configuration as it now stands, so a maximum set
                                                                            // just before is carried along.
                                                                            HMINumericalAxisExtend MininumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MininumItems != null)
                                                                            {
                                                                                MininumItems.VarExpressionMin = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MininumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                    #endregion  03-线性图

                    #region  04-柱状图
                    // The real-time column chart keeps its axis in YAxis.AxisModel and its series
                    // in a SeriesList of ColumnItemSeriesModel entries.
                    case "HMIRtColumnChart":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel crossChildNode in crossRefModel.Children)
                            {
                                switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                {
                                    case "MaxLineVarExp":
                                        (element as HMIRtColumnChart).MaxLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "MinLineVarExp":
                                        (element as HMIRtColumnChart).MinLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "VerticalAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    // Only a NumericalAxisModel accepts the limits. Any
                                                    // other axis model leaves the vertical axis and
                                                    // replaceResult unchanged.
                                                    if ((element as HMIRtColumnChart).YAxis.AxisModel is NumericalAxisModel)
                                                    {
                                                        ((element as HMIRtColumnChart).YAxis.AxisModel as NumericalAxisModel).VarExpMax = childCross.ModelInfo.Text;
                                                        replaceResult = true;
                                                    }
                                                    break;
                                                case "VarExpMin":
                                                    {
                                                        if ((element as HMIRtColumnChart).YAxis.AxisModel is NumericalAxisModel)
                                                        {
                                                            ((element as HMIRtColumnChart).YAxis.AxisModel as NumericalAxisModel).VarExpMin = childCross.ModelInfo.Text;
                                                            replaceResult = true;
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;

                                    case "SeriesModelCollection":
                                        foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            // Series entries must be typed ColumnItemSeriesModel.
                                            // Other children of the collection are passed over.
                                            if (plotSeriesValueSource.ModelInfo.TypeInfo.DisplayType == "ColumnItemSeriesModel")
                                            {
                                                string[] retstring = plotSeriesValueSource.Name.Split('@');
                                                if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                                {
                                                    int index = Convert.ToInt32(retstring.LastOrDefault());
                                                    ColumnItemSeriesModel chartseriesitem = (element as HMIRtColumnChart).SeriesList[index];
                                                    if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name, StringComparison.CurrentCulture))
                                                    {
                                                        foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                        {
                                                            switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                            {
                                                                // Individual column values are modelled as
                                                                // HMIPieCategory entries, each with its own @index
                                                                // into VariableItems. A value Name ending in @0
                                                                // takes the first variable item, matched on Category
                                                                // with letter case.
                                                                case "HMIPieCategory":
                                                                    string[] retValuestring = valuechildcrossitem.Name.Split('@');
                                                                    if (Regex.IsMatch(retValuestring.LastOrDefault(), matchModate))
                                                                    {
                                                                        int valueindex = Convert.ToInt32(retValuestring.LastOrDefault());
                                                                        HMIPieCategory valuechartitem = chartseriesitem.VariableItems[valueindex];
                                                                        if (string.Equals(valuechildcrossitem.ModelInfo.TypeInfo.DisplayName,valuechartitem.Category, StringComparison.CurrentCulture))
                                                                        {
                                                                            // The value's binding becomes a new
                                                                            // HMIVariableExpression built from the text.
                                                                            valuechartitem.Expression = new HMIVariableExpression(valuechildcrossitem.ModelInfo.Text);
                                                                            replaceResult = true;
                                                                        }                                                            
                                                                    }
                                                                    break;
                                                                case "VerticalAxis":
                                                                    foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                    {
                                                                        switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                        {
                                                                            case "MaxinumVariablePath":
                                                                                // The per-series Y axis accepts the maximum path
                                                                                // only when its configuration is numerical.
                                                                                if(chartseriesitem.YResetAxisConfig.AxisConfig is NumericalAxisModel)
                                                                                {
                                                                                    (chartseriesitem.YResetAxisConfig.AxisConfig as NumericalAxisModel).VarExpMax = valuecrosschilditem.ModelInfo.Text;
                                                                                    replaceResult = true;
                                                                                }
                                                                                break;
                                                                            case "MininumVariablePath":
                                                                                {
                                                                                    if (chartseriesitem.YResetAxisConfig.AxisConfig is NumericalAxisModel)
                                                                                    {
                                                                                        (chartseriesitem.YResetAxisConfig.AxisConfig as NumericalAxisModel).VarExpMin = valuecrosschilditem.ModelInfo.Text;
                                                                                        replaceResult = true;
                                                                                    }
                                                                                }
                                                                                break;
                                                                        }
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }                                           
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                    #endregion  04-柱状图

                    #region  05-柱状图
                    // Limit lines on the historical column chart are plain strings, so the text is
                    // assigned without wrapping it in an expression object.
                    case "HMIHtColumnChart":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel crossChildNode in crossRefModel.Children)
                            {
                                switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                {
                                    case "MaxLineVarExps":
                                        (element as HMIHtColumnChart).MaxLineVarExps = crossChildNode.ModelInfo.Text;
                                        replaceResult = true;
                                        break;
                                    case "MinLineVarExps":
                                        (element as HMIHtColumnChart).MinLineVarExps = crossChildNode.ModelInfo.Text;
                                        replaceResult = true;
                                        break;
                                    case "NumericalAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    (element as HMIHtColumnChart).NumericalAxis.VarExpMax = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                                case "VarExpMin":
                                                    (element as HMIHtColumnChart).NumericalAxis.VarExpMin = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                            }
                                        }
                                        break;

                                    // Under CategoryList, each child's @index selects an HMISeries
                                    // in SeriesCollection. That series' VarExp and FixAxisConfig
                                    // limits are then updated.
                                    case "CategoryList":
                                        foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                HMISeries chartseriesitem = (element as HMIHtColumnChart).SeriesCollection[index];
                                                if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name, StringComparison.CurrentCulture))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            case "VarExp":
                                                                chartseriesitem.VarExp = valuechildcrossitem.ModelInfo.Text;
                                                                replaceResult = true;
                                                                break;
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MaxinumVariablePath":
                                                                            // As in the line charts, the axis configuration is
                                                                            // copied through XAML before the maximum is set, and
                                                                            // the copy is assigned back.
                                                                            HMINumericalAxisExtend MaxinumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MaxinumItems != null)
                                                                            {
                                                                                MaxinumItems.VarExpressionMax = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MaxinumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                        case "MininumVariablePath":
                                                                            HMINumericalAxisExtend MininumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MininumItems != null)
                                                                            {
                                                                                MininumItems.VarExpressionMin = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MininumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                        #endregion  05-柱状图

                    #region 3.7-散点图
                    // The scatter chart has separate XAxis and YAxis objects, a SeriesList and a
                    // SeriesListConfig, and each is reached through its own model child.
                    case "HMIRtXyChart":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel crossChildNode in crossRefModel.Children)
                            {
                                switch (crossChildNode.ModelInfo.TypeInfo.DisplayType)
                                {
                                    case "MaxLineVarExp":
                                        (element as HMIRtXyChart).MaxLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    case "MinLineVarExp":
                                        (element as HMIRtXyChart).MinLineVarExpression = new HMIVarExpression(crossChildNode.ModelInfo.Text);
                                        replaceResult = true;
                                        break;
                                    // Scatter axis limits are strings on the axis objects and are
                                    // assigned directly.
                                    case "XAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    (element as HMIRtXyChart).XAxis.VarExpMax = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                                case "VarExpMin":
                                                    (element as HMIRtXyChart).XAxis.VarExpMin = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                            }
                                        }
                                        break;
                                    case "YAxis":
                                        foreach (CrossRefModel childCross in crossChildNode.Children)
                                        {
                                            switch (childCross.ModelInfo.TypeInfo.DisplayType)
                                            {
                                                case "VarExpMax":
                                                    (element as HMIRtXyChart).YAxis.VarExpMax = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                                case "VarExpMin":
                                                    (element as HMIRtXyChart).YAxis.VarExpMin = childCross.ModelInfo.Text;
                                                    replaceResult = true;
                                                    break;
                                            }
                                        }
                                        break;

                                    case "SeriesList":
                                        foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                HMIXySeries chartseriesitem =
                                                    (element as HMIRtXyChart).SeriesList[index];
                                                // The series name match here ignores case, unlike
                                                // the line and column charts in this overload.
                                                if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name,StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            case "VarExp":
                                                                // Each coordinate binding becomes a new
                                                                // HMIVariableExpression. VarExp feeds VarExpression
                                                                // and VarExpY feeds VarExpressionY.
                                                                chartseriesitem.VarExpression = new HMIVariableExpression(valuechildcrossitem.ModelInfo.Text);
                                                                replaceResult = true;
                                                                break;
                                                            case "VarExpY":
                                                                chartseriesitem.VarExpressionY = new HMIVariableExpression(valuechildcrossitem.ModelInfo.Text);
                                                                replaceResult = true;
                                                                break;
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MaxinumVariablePath":
                                                                            // The XAML round trip gives a new
                                                                            // HMINumericalAxisExtend. It carries the series'
                                                                            // existing settings plus the new maximum.
                                                                            HMINumericalAxisExtend MaxinumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MaxinumItems != null)
                                                                            {
                                                                                MaxinumItems.VarExpressionMax = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MaxinumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                        case "MininumVariablePath":
                                                                            HMINumericalAxisExtend MininumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MininumItems != null)
                                                                            {
                                                                                MininumItems.VarExpressionMin = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MininumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;

                                    // SeriesListConfig is a separate list from SeriesList. It is
                                    // indexed by its own @index values and receives the same three
                                    // kinds of update.
                                    case "SeriesListConfig":
                                         foreach (CrossRefModel plotSeriesValueSource in crossChildNode.Children)
                                        {
                                            string[] retstring = plotSeriesValueSource.Name.Split('@');
                                            if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                            {
                                                int index = Convert.ToInt32(retstring.LastOrDefault());
                                                HMIXySeriesConfig chartseriesitem =(element as HMIRtXyChart).SeriesListConfig[index];
                                                if (String.Equals(plotSeriesValueSource.ModelInfo.TypeInfo.DisplayName, chartseriesitem.Name,StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    foreach (CrossRefModel valuechildcrossitem in plotSeriesValueSource.Children)
                                                    {
                                                        switch (valuechildcrossitem.ModelInfo.TypeInfo.DisplayType)
                                                        {
                                                            case "VarExp":
                                                                chartseriesitem.VarExpression = new HMIVariableExpression(valuechildcrossitem.ModelInfo.Text);
                                                                replaceResult = true;
                                                                break;
                                                            case "VarExpY":
                                                                chartseriesitem.VarExpressionY = new HMIVariableExpression(valuechildcrossitem.ModelInfo.Text);
                                                                replaceResult = true;
                                                                break;
                                                            case "VerticalAxis":
                                                                foreach (CrossRefModel valuecrosschilditem in valuechildcrossitem.Children)
                                                                {
                                                                    switch (valuecrosschilditem.ModelInfo.TypeInfo.DisplayType)
                                                                    {
                                                                        case "MaxinumVariablePath":
                                                                            // Configuration entries copy their axis through XAML
                                                                            // in the same way before changing the maximum.
                                                                            HMINumericalAxisExtend MaxinumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MaxinumItems != null)
                                                                            {
                                                                                MaxinumItems.VarExpressionMax = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MaxinumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                        case "MininumVariablePath":
                                                                            HMINumericalAxisExtend MininumItems = XamlReader.Parse(XamlWriter.Save(chartseriesitem.FixAxisConfig)) as HMINumericalAxisExtend;
                                                                            if (MininumItems != null)
                                                                            {
                                                                                MininumItems.VarExpressionMin = new HMIVarExpression(valuecrosschilditem.ModelInfo.Text); ;
                                                                                chartseriesitem.FixAxisConfig = MininumItems;
                                                                                replaceResult = true;
                                                                            }
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                            
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                    #endregion 3.7-散点图

                    #region 01-饼图1
                    // Only the first model child is read for a 3D pie. Its children map to
                    // CategoryCollection by @index, and an empty model is skipped by the count
                    // check.
                    case "HMIRtPieChart3D":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (crossRefModel.Children.Count != 0)
                            {
                                foreach (CrossRefModel childNodeItem in crossRefModel.Children[0].Children)
                                {
                                    string[] retstring = childNodeItem.Name.Split('@');
                                    if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                    {
                                        int index = Convert.ToInt32(retstring.LastOrDefault());
                                        HMICategory chartitem = (element as HMIRtPieChart3D).CategoryCollection[index];
                                        // The category text must match the DisplayName including
                                        // letter case. On a match, the slice's VarExpression is
                                        // replaced.
                                        if (string.Equals(chartitem.Category, childNodeItem.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCulture))
                                        {
                                            chartitem.VarExpression = new HMIVariableExpression(childNodeItem.ModelInfo.Text);
                                            replaceResult = true;
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    // The 2D pie follows the same scheme but stores HMIPieCategory items, whose
                    // binding property is Expression.
                    case "HMIRtPieChart":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (crossRefModel.Children.Count != 0)
                            {
                                foreach (CrossRefModel childNodeItem in crossRefModel.Children[0].Children)
                                {
                                    string[] retstring = childNodeItem.Name.Split('@');
                                    if (Regex.IsMatch(retstring.LastOrDefault(), matchModate))
                                    {
                                        int index = Convert.ToInt32(retstring.LastOrDefault());
                                        HMIPieCategory chartitem = (element as HMIRtPieChart).CategoryCollection[index];
                                        if (string.Equals(chartitem.Category, childNodeItem.ModelInfo.TypeInfo.DisplayName,StringComparison.CurrentCulture))
                                        {
                                            chartitem.Expression = new HMIVariableExpression(childNodeItem.ModelInfo.Text);
                                            replaceResult = true;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    #endregion 01-饼图1

                    #region 10-线性仪表
                    // 10、线性仪表
                    case "HMILineGauge":
                        // A line gauge is matched by name like the charts, and then its model
                        // children are scanned.
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {                            
                            foreach (CrossRefModel childNodeItem in crossRefModel.Children)
                            {
                                // Only a child typed VarValueExpression updates the gauge. If
                                // there are several such children, each overwrites
                                // LineVarValueExpression and the last one wins.
                                if (childNodeItem.ModelInfo.TypeInfo.DisplayType == "VarValueExpression")
                                {
                                    (element as HMILineGauge).LineVarValueExpression = new HMIVariableExpression(childNodeItem.ModelInfo.Text);
                                    replaceResult = true;
                                }
                            }
                        }
                        break;

                    #endregion 10-线性仪表

                    #region 12-圆弧仪表
                    case "HMICircleGauge":
                        if (string.Equals(element.Name, crossRefModel.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (CrossRefModel childNodeItem in crossRefModel.Children)
                            {
                                // The circle gauge accepts only CircleVarExpValue children, and
                                // their text becomes its VarValueExpression.
                                if (childNodeItem.ModelInfo.TypeInfo.DisplayType == "CircleVarExpValue")
                                {
                                    (element as HMICircleGauge).VarValueExpression = new HMIVariableExpression(childNodeItem.ModelInfo.Text);
                                    replaceResult = true;
                                }                                
                            }
                        }
                        break;
                    #endregion 12.圆弧仪表

                    // Other control types report false and are not changed.
                    default:
                        break;
                }
            }

            // true means at least one property on a matching control was set. A matching control
            // whose model children all missed still returns false.
            return replaceResult;
        }

        /// <summary>
        /// 单窗体元素Manual Replace
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="rootElement">xml数据根节点</param>
        /// <param name="replaceInfo">替换信息存储</param>
        /// <returns>替换是否成功标识,true代表成功,false代表不成功</returns>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo)
        {
            // A null replaceInfo gives false before the XML is touched. Otherwise replaceInfo
            // plays no further part.
            if (null == replaceInfo)
            {
                return false;
            }

            // The result is whatever the two-argument XML overload returns.
            return Replace(crossRefModel, rootElement);
        }

        /// <summary>
        /// 单窗体元素Manual Replace
        /// 变量手动替换
        /// </summary>
        /// <param name="crossRefModel">交叉引用对象</param>
        /// <param name="window">HMIPanel对象</param>
        /// <param name="replaceInfo">替换信息存储</param>
        /// <returns>替换是否成功标识,true代表成功,false代表不成功</returns>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            // A null replaceInfo gives false before any control is searched.
            if (null == replaceInfo)
            {
                return false;
            }

            // The result comes from the panel search, which stops at the first control that
            // reports a change.
            return Replace(crossRefModel, window);
        }

        #endregion 手动替换
    }
}
