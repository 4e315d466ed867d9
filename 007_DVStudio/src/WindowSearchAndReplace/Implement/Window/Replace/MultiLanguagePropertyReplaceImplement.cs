/*
 * Writes a text value described by a CrossRefModel either into a live HMI control tree or into the
 * XML form of a window. The value is the model's ModelInfo.Text or, when that is empty, the
 * current value passed through GetDefaultContent. The live path starts at a Replace overload
 * taking an HMIPanel, walks its children (recursing into nested panels), matches the model's
 * ParentAbsolutePath against each element's NamePath and sets properties by reflection through
 * dotted property paths. The XML path starts at the overload taking an XmlNode, locates the target
 * node with GetElementNode, then branches on the node name and the model's DisplayType to reach
 * the attribute to write. Both paths read an index from the text after '@' in a model's Name and
 * return a bool telling whether a write was issued.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers.ResourceHelpers;
using LantaDex.HMI.Charts;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.Series;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.ViewModel;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.RENNOTIX.TB.TrendChart;
using LantaDex.ReportComponent.Linq;
using DVStudio.Resources;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Replace;
using SCADA.HMI.Windows.HMIAnimations;
using SCADA.HMI.Windows.HMIControls;
using SCADA.HMI.Windows.HMIWindows;
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using LantaDex.HMI.Core.HMI.Animation;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// Implements IWindowVariableReplaceBase and declares no fields, so every call works only on
    /// its arguments and the objects reachable from them, and one instance can serve successive
    /// calls.
    /// </summary>
    public class MultiLanguagePropertyReplaceImplement : IWindowVariableReplaceBase
    {
        #region ICrossReferenceInfoModelSearchEngine 成员

        /// <summary>
        /// Finds the XML node to edit for a model by trying three lookups in order. First it looks
        /// for the element whose NamePath attribute equals ModelInfo.ParentAbsolutePath. Next it
        /// takes the first element whose tag name equals the parent model's Name. Last, when the
        /// parent is named ExpressionTable, it picks a DisplayItem by index. It returns null when
        /// nothing matches, which makes the XML Replace return false.
        /// </summary>
        private XmlNode GetElementNode(CrossRefModel crossRefModel, XmlNode rootnode)
        {
            var childList = rootnode.GetChildrenXmlNodes("//*", null);
            // Equals is called on ParentAbsolutePath, so this match is ordinal and case-sensitive,
            // unlike the OrdinalIgnoreCase matching used against NamePath on live controls. An
            // element without a NamePath attribute yields string.Empty from GetAttributeValue and
            // cannot match a non-empty path.
            var element = childList.Find(str => crossRefModel.ModelInfo.ParentAbsolutePath.Equals(GetAttributeValue(str, "NamePath")));
            if (element == null)
            {
                // Fallback on the tag name itself: the first element whose tag equals the parent
                // model's Name is taken.
                element = childList.Find(n => crossRefModel.Parent.Name.Equals(n.Name));
            }

            // For an ExpressionTable parent the lookup climbs to the great-grandparent model,
            // finds the element carrying that model's path and takes one of its DisplayItem
            // descendants.
            if (element == null && crossRefModel.Parent != null && crossRefModel.Parent.Name == "ExpressionTable")
            {
                // GetElementsByTagName returns matching descendants at any depth below the found
                // element, in document order, so the index counts DisplayItems across nested
                // levels as well.
                var displayItemList = ((childList.Find(str => crossRefModel.Parent.Parent.Parent.ModelInfo.ParentAbsolutePath.Equals(GetAttributeValue(str, "NamePath")))) as XmlElement).GetElementsByTagName("DisplayItem");
                int index = -1;
                // The index is the text after the first '@' in the Name. For "Value@2", IndexOf
                // gives 5, Substring(6) is "2", and the third DisplayItem is returned. A Name
                // without '@' makes IndexOf return -1, so the whole Name is parsed, and that
                // succeeds only when the whole Name is a number.
                if (int.TryParse(crossRefModel.Name.Substring(crossRefModel.Name.IndexOf("@") + 1), out index) && index >= 0)
                {
                    return displayItemList[index];
                }
            }
            // Reached with the result of the first two lookups when the ExpressionTable branch did
            // not apply or its index did not parse.
            return element;
        }

        /// <summary>  本地化替换操作
        /// </summary>

        public bool Replace(CrossRefModel crossRefModel, XmlNode rootnode)
        {
            // Delegates with replaceInfo null, so the two attribute writes that forward it (the
            // HMIDiscreteValueDisplayAnimation and DisplayItem branches) receive null as well.
            return Replace(crossRefModel, rootnode, null);
        }

        /// <summary>
        /// Offers the model to each top-level child of the window in order and stops at the first
        /// element that reports a write, so later elements with the same path are not touched.
        /// Nested panels are reached through the recursion inside the per-element Replace.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window)
        {
            foreach (HMIElement control in window.Children)
            {
                if (Replace(crossRefModel, control))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves a dotted property path on an object by reflection and returns the value at its
        /// end. isExistProperty becomes true only when every segment named a property and the last
        /// one was read. An empty path, a missing segment or a null intermediate value returns null
        /// with isExistProperty false, which lets callers tell a null property value apart from a
        /// path that does not resolve.
        /// </summary>
        private object GetControlPropertyValue(object control, string propertyName, out bool isExistProperty)
        {

            isExistProperty = false;
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }
            // For "DatetimeAxis.AxisName" the loop first reads control.DatetimeAxis and then
            // AxisName on that result; a path without dots is a single direct property.
            string[] propertyArray = propertyName.Split('.');
            object newControl = control;
            for (int i = 0; i < propertyArray.Length; i++)
            {

                // GetProperty(string) looks up a public property by exact, case-sensitive name on
                // the runtime type of the current object, so properties declared only on a derived
                // type are still found.
                PropertyInfo pro = newControl.GetType().GetProperty(propertyArray[i]);

                if (pro == null)
                {

                    return null;
                }

                // Only the final segment sets isExistProperty, and only after its PropertyInfo has
                // been found.
                if (i == propertyArray.Length - 1)
                {
                    isExistProperty = true;
                    return pro.GetValue(newControl);
                }
                // Each intermediate value becomes the object on which the next segment is looked
                // up.
                newControl = pro.GetValue(newControl);

                // A null intermediate ends the walk, since there is no object on which to look up
                // the next segment.
                if (newControl == null)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 
        /// 本地化属性替换
        /// </summary>
        private bool Replace(CrossRefModel crossRefModel, HMIElement element, ReplaceInfoModel replaceInfo = null)
        {
            // Carries the result of the panel recursion and the type-specific branches; the three
            // earlier cases return directly instead.
            bool IsExistReplace = false;
            // Pattern for the index after '@', anchored at both ends with digits in between. It is
            // checked before Convert.ToInt32 parses the same text.
            string reg = "^[0-9]*$";
            #region 控件的属性 形如Displayx.x.x.x.x
            // First case: the model is a Property placed directly on this element. The element's
            // NamePath must equal the model's ParentAbsolutePath and DisplayType must be
            // "Property", both ignoring case.
            if (element.NamePath.Equals(crossRefModel.ModelInfo.ParentAbsolutePath, StringComparison.OrdinalIgnoreCase) && crossRefModel.ModelInfo.TypeInfo.DisplayType.Equals("Property", StringComparison.OrdinalIgnoreCase))
            {
                bool isExistProperty;
                // The returned value is discarded. The call only confirms that the model's Name
                // resolves as a property path on the element before anything is written; if it
                // does not, control falls through to the following cases.
                GetControlPropertyValue(element, crossRefModel.Name, out isExistProperty);
                if (isExistProperty)
                {
                    // The part of the Name before the first '@' is the property path that is
                    // written; for "Text@0" it is "Text".
                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                    string str = crossRefModel.ModelInfo.Text;
                    // When ModelInfo.Text is empty, the current property value is read instead. A
                    // null value becomes string.Empty, and the value is converted with ToString,
                    // passed through GetDefaultContent and written back.
                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                    {
                        str = (GetControlPropertyValue(element, propertyName, out isExistProperty) ?? string.Empty).ToString().GetDefaultContent();
                    }
                    // SetControlPropertyValue returns nothing, so the true returned here rests on
                    // the earlier probe rather than on the write.
                    SetControlPropertyValue(element, propertyName, str);
                    return true;
                }
            }
            #endregion
            #region HMIDiscreteValueDisplayAnimation 动画属性 形如Displayx.x.x.x.Animationx.xx
            // Second case: the parent model has DisplayType "Animation", compared
            // case-sensitively, and the grandparent's ParentAbsolutePath names this element. Once
            // both hold, the method returns inside this block on every path, so such a model never
            // reaches the panel recursion or the type switch below.
            if (crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType.Equals("Animation") && crossRefModel.Parent.Parent.ModelInfo.ParentAbsolutePath.Equals(element.NamePath, StringComparison.OrdinalIgnoreCase))
            {
                // Only the first HMIDiscreteValueDisplayAnimation in the element's Animations is
                // considered; further discrete animations on the same element are not reached.
                var animationModel = element.Animations.ToList<HMIExpressionAnimation>().FirstOrDefault(ani => ani is HMIDiscreteValueDisplayAnimation);
                if (animationModel != null)
                {
                    string str = crossRefModel.ModelInfo.Text;
                    // The model's whole Name is taken as a property name of
                    // HMIDiscreteValueDisplayAnimation and no '@' suffix is stripped, so a Name
                    // that is not exactly a property name gives null and the branch returns false.
                    var propertyInfo = typeof(HMIDiscreteValueDisplayAnimation).GetProperty(crossRefModel.Name);
                    if (propertyInfo != null)
                    {
                        if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                        {
                            // Empty Text falls back to the property's current value as a string,
                            // passed through GetDefaultContent.
                            str = propertyInfo.GetValue(animationModel, null).ToString().GetDefaultContent();
                        }
                        // SetValue receives a string, so the target property has to accept a
                        // string value.
                        propertyInfo.SetValue(animationModel, str, null);
                        return true;
                    }
                }
                return false;
            }
            #endregion
            #region HMIAnalogValueStringAnimation 动画属性 形如Displayx.x.x.x.Animationx.xx.xx
            // Third case: the parent model is an ExpressionTable and the great-grandparent's
            // ParentAbsolutePath names this element. This climbs the same three levels as the
            // ExpressionTable lookup in GetElementNode.
            if (crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType.Equals("ExpressionTable") && crossRefModel.Parent.Parent.Parent.ModelInfo.ParentAbsolutePath.Equals(element.NamePath, StringComparison.OrdinalIgnoreCase))
            {
                // Takes the first HMIAnalogValueStringAnimation on the element; the as-cast gives
                // typed access to its ExpressionTable.
                var animationModel = element.Animations.ToList<HMIExpressionAnimation>().FirstOrDefault(ani => ani is HMIAnalogValueStringAnimation) as HMIAnalogValueStringAnimation;
                if (animationModel != null)
                {
                    string str = crossRefModel.ModelInfo.Text;
                    int index = 0;
                    // The entry index is the text after the first '@', so "Value@1" targets
                    // ExpressionTable[1]. A tail that does not parse returns false without
                    // writing.
                    if (int.TryParse(crossRefModel.Name.Substring(crossRefModel.Name.IndexOf("@") + 1), out index))
                    {
                        // The entry's Value is used as a DisplayItem, and the DisplayItem's own
                        // Value string is the text that gets replaced.
                        var item = animationModel.ExpressionTable[index].Value as DisplayItem;
                        if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                        {
                            str = item.Value.GetDefaultContent();
                        }
                        // DisplayItem comes from an as-cast, so it is a reference type, and
                        // assigning item.Value changes the object held by the table entry without
                        // any write-back into ExpressionTable.
                        item.Value = str;
                        return true;
                    }
                    return false;
                }
                return false;
            }
            #endregion
            #region 当窗口中控件为Panel时
            // Panels act as containers. The model is offered to their children depth-first with
            // the same replaceInfo, and the first child that reports a write ends the search. A
            // panel whose children report nothing returns false, because the type switch in the
            // else branch is skipped for panels.
            if (element is HMIPanel)
            {
                foreach (HMIElement controlPanel in (element as HMIPanel).Children)
                {
                    IsExistReplace = Replace(crossRefModel, controlPanel, replaceInfo);
                    if (IsExistReplace)
                    {
                        return IsExistReplace;
                    }
                }
            }
            #endregion
            else
            {
                #region 相关HMI控件的本地化属性
                // Dispatches on the runtime class name as a string, so a subclass with a different
                // name matches no case and the method returns false.
                switch (element.GetType().Name)
                {
                    #region HMIComboBox HMIComboItem
                    // Combo box: the model must name this element's HMIItemCollection. Each child
                    // model picks an item by its '@' index, and each Property grandchild writes
                    // that item's Text.
                    case "HMIComboBox":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            // Both sides are a path plus one segment. With NamePath P, the model
                            // needs ParentAbsolutePath P and a Name whose part before '@' is
                            // "HMIItemCollection"; then both sides read "P.HMIItemCollection" and
                            // compare equal ignoring case.
                            if ((element.NamePath + "." + "HMIItemCollection").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    // A child Name such as "Item@2" splits into "Item" and "2";
                                    // the first part is checked against "Item" below, and the last
                                    // part picks the item.
                                    string[] carray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = carray.FirstOrDefault();
                                    if (Regex.IsMatch(carray.LastOrDefault(), reg) && Regex.IsMatch(carray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(carray.LastOrDefault());
                                        // The item is fetched by index before the path check, so
                                        // the index has to lie within ItemCollection.
                                        HMIComboItem comboItem = ((HMIComboBox)element).ItemCollection[itemIndex];
                                        // The child model's ParentAbsolutePath must give this
                                        // element's NamePath, and its name prefix must be "Item".
                                        if ((element.NamePath + "." + "Item").Equals(childCrossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel childCrossRefModelEntity in childCrossRefModel.Children)
                                            {
                                                // Every Property grandchild writes comboItem.Text
                                                // whatever its own Name is, so several Property
                                                // grandchildren write the same field in turn and the
                                                // last one decides the result.
                                                if (childCrossRefModelEntity.ModelInfo.TypeInfo.DisplayType == "Property")
                                                {
                                                    string str = childCrossRefModelEntity.ModelInfo.Text;
                                                    if (string.IsNullOrEmpty(childCrossRefModelEntity.ModelInfo.Text))
                                                    {
                                                        // Fallback keeps the item's current Text, passed
                                                        // through GetDefaultContent.
                                                        str = comboItem.Text.GetDefaultContent();
                                                    }
                                                    comboItem.Text = str;
                                                    IsExistReplace = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    #endregion
                    #region HMIRtLineChart
                    // Real-time line chart: three independent checks, not an else chain, compare
                    // the model with the chart's DatetimeAxis, NumericalAxis and series-collection
                    // segments.
                    case "HMIRtLineChart":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            // The axis object is fetched before the path test. Its Property
                            // children are written through SetControlPropertyValue, which resolves
                            // each child's name prefix on that axis.
                            var datetimeAxis = (element as HMIRtLineChart).DatetimeAxis;
                            // Matches when the model's ParentAbsolutePath equals this chart's
                            // NamePath and its Name prefix is "DatetimeAxis", ignoring case.
                            if ((element.NamePath + ".DatetimeAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        // Each Property child is written onto the axis object;
                                        // with empty Text, the axis's current value for that
                                        // property is run through GetDefaultContent.
                                        SetControlPropertyValue(datetimeAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            // Same pattern for the numerical axis, keyed by the "NumericalAxis"
                            // segment.
                            var numaxis = (element as HMIRtLineChart).NumericalAxis;
                            if ((element.NamePath + ".NumericalAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(numaxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            // The segment for the series collection comes from the resource string
                            // Resource.AdvancedSeriesCollection rather than a literal, so the
                            // model's Name prefix must equal that resource value.
                            if ((element.NamePath + "." + Resource.AdvancedSeriesCollection).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    // Each child model names one series, and the '@' suffix of its
                                    // Name gives the index into SeriesList.
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        // SeriesList is indexed directly, so the index must be
                                        // within its range; the series is then confirmed by name
                                        // below.
                                        HMISeries series = (element as HMIRtLineChart).SeriesList[itemIndex];
                                        // The child's name prefix must equal the series' Name. The
                                        // path side uses the collection model's
                                        // ParentAbsolutePath, which the check above tied to the
                                        // chart's NamePath.
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                // Only VerticalAxis grandchildren are followed, and
                                                // their Property children are written onto the
                                                // series' FixAxisConfig.
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            SetControlPropertyValue(series.FixAxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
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
                    #endregion
                    #region HMIHtLineChart
                    // Historical line chart: the same three checks and the same writes as for the
                    // real-time line chart, with the chart type referenced by its full namespace
                    // name.
                    case "HMIHtLineChart":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            // The as-cast to the fully qualified type gives access to
                            // DatetimeAxis, NumericalAxis and SeriesList of this chart.
                            var datetimeAxis = (element as LantaDex.HMI.Charts.HtLineChart.HMIHtLineChart).DatetimeAxis;
                            if ((element.NamePath + ".DatetimeAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(datetimeAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            var numaxis = (element as LantaDex.HMI.Charts.HtLineChart.HMIHtLineChart).NumericalAxis;
                            if ((element.NamePath + ".NumericalAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(numaxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            if ((element.NamePath + "." + Resource.AdvancedSeriesCollection).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        var series = (element as LantaDex.HMI.Charts.HtLineChart.HMIHtLineChart).SeriesList[itemIndex];
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            // The series is cast to HMISeries to reach
                                                            // FixAxisConfig; the direct cast throws
                                                            // InvalidCastException if the entry is not an
                                                            // HMISeries.
                                                            SetControlPropertyValue(((HMISeries)series).FixAxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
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
                    #endregion
                    #region HMITrendChart
                    // Trend charts are passed to the HMIElement overload of
                    // ReplaceHMITrendChartMultiLanguageProperty, chosen because element is typed
                    // as HMIElement.
                    case "HMITrendChart":
                        IsExistReplace = ReplaceHMITrendChartMultiLanguageProperty(crossRefModel, element);
                        break;
                    #endregion
                    #region HMIRtXyChart
                    // XY chart: separate checks for the X and Y numerical axes and for two series
                    // collections named by resource strings.
                    case "HMIRtXyChart":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            // The X axis object is XyChartNumXAxis, and the model's Name prefix
                            // must be "XyChartNumXAxis" for it to match.
                            var numAxis = (element as HMIRtXyChart).XyChartNumXAxis;
                            if ((element.NamePath + ".XyChartNumXAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(numAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            var yAxis = (element as HMIRtXyChart).XyChartNumYAxis;
                            if ((element.NamePath + ".XyChartNumYAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(yAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }
                            // The Resource.AdvancedXYSeries segment selects SeriesList, whose
                            // HMIXySeries entries receive VerticalAxis properties on
                            // FixAxisConfig.
                            if ((element.NamePath + "." + Resource.AdvancedXYSeries).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        HMIXySeries series = (element as HMIRtXyChart).SeriesList[itemIndex];
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            SetControlPropertyValue(series.FixAxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                            // The Resource.AdvancedXYHistorySeries segment selects
                            // SeriesListConfig instead, whose HMIXySeriesConfig entries carry
                            // their own FixAxisConfig.
                            if ((element.NamePath + "." + Resource.AdvancedXYHistorySeries).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        // SeriesListConfig is indexed by the child's '@' suffix,
                                        // and the entry is accepted only if its Name equals the
                                        // child's name prefix.
                                        HMIXySeriesConfig series = (element as HMIRtXyChart).SeriesListConfig[itemIndex];
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            SetControlPropertyValue(series.FixAxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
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
                    #endregion
                    #region HMIExtensionChart
                    // Extension chart: axis Property children are written onto the AxisModel
                    // objects, and series VerticalAxis properties are written onto
                    // YResetAxisConfig.AxisConfig.
                    case "HMIExtensionChart":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            // The axis configuration is used as a AxisModel. The path
                            // segments are "XAxis" and "YAxis", while the properties read are
                            // XAxisType and YAxisType.
                            var xAxis = (element as HMIExtensionChart).XAxisType.AxisConfig as AxisModel;
                            if ((element.NamePath + ".XAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(xAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            var yAxis = (element as HMIExtensionChart).YAxisType.AxisConfig as AxisModel;
                            if ((element.NamePath + ".YAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(yAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }
                            // Series models use the same Resource.AdvancedSeriesCollection segment
                            // as the line charts.
                            if ((element.NamePath + "." + Resource.AdvancedSeriesCollection).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        var series = (element as HMIExtensionChart).SeriesList[itemIndex];
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            // Series axis properties go to
                                                            // YResetAxisConfig.AxisConfig, the same object that
                                                            // the XML branch reaches through a YResetAxisConfig
                                                            // node.
                                                            SetControlPropertyValue(series.YResetAxisConfig.AxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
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
                    #endregion
                    #region HMIRtColumnChart
                    // Real-time column chart: the segments "XAxis" and "YAxis" map to the
                    // AxisModel inside the chart's XAxis and YAxis, and series axis properties go
                    // to YResetAxisConfig.AxisConfig, as for the extension chart.
                    case "HMIRtColumnChart":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            var xAxis = (element as HMIRtColumnChart).XAxis.AxisModel;
                            if ((element.NamePath + ".XAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(xAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            var yAxis = (element as HMIRtColumnChart).YAxis.AxisModel;
                            if ((element.NamePath + ".YAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(yAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }
                            if ((element.NamePath + "." + Resource.AdvancedSeriesCollection).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        // The series comes from SeriesList by the child's '@'
                                        // index and must carry the child's name prefix as its
                                        // Name.
                                        var series = (element as HMIRtColumnChart).SeriesList[itemIndex];
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            SetControlPropertyValue(series.YResetAxisConfig.AxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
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
                    #endregion
                    #region HMIHtColumnChart
                    // Historical column chart: its series come from SeriesCollection, and their
                    // VerticalAxis properties go to FixAxisConfig, as for the line charts.
                    case "HMIHtColumnChart":
                        {
                            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                            // Here the path segments are "CategoryAxis" and "ColumnNumericalAxis",
                            // the same names as the axis objects.
                            var cateAxis = (element as HMIHtColumnChart).CategoryAxis;
                            if ((element.NamePath + ".CategoryAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(cateAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }

                            var yAxis = (element as HMIHtColumnChart).ColumnNumericalAxis;
                            if ((element.NamePath + ".ColumnNumericalAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                    {
                                        SetControlPropertyValue(yAxis, childCrossRefModel);
                                        IsExistReplace = true;
                                    }
                                }
                            }
                            var col = (element as HMIHtColumnChart).SeriesCollection;
                            if ((element.NamePath + "." + Resource.AdvancedSeriesCollection).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                                {
                                    string[] reArray = childCrossRefModel.Name.Split('@');
                                    string childPropertyName = reArray.FirstOrDefault();
                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        // SeriesCollection is indexed by the child's '@' suffix,
                                        // then the series is confirmed by its Name, as for the
                                        // other charts.
                                        var series = (element as HMIHtColumnChart).SeriesCollection[itemIndex];
                                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                                            {
                                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                {
                                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                                    {
                                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            SetControlPropertyValue(series.FixAxisConfig, ChildChildChildCrossRefModel);
                                                            IsExistReplace = true;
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
                        #endregion
                }
                #endregion
            }
            // False here means no branch issued a write: no path matched, or the element type has
            // no case.
            return IsExistReplace;

        }
        #endregion
        #region IReplaceMethod 成员

        /// <summary>
        /// Applies a regex replace of SearchContent by ReplaceContent to the given text, ignoring
        /// case unless IsCaseSensitive is set. SearchContent is a regular-expression pattern, so
        /// characters such as '.' or '(' keep their regex meaning, and ReplaceContent can use
        /// substitutions such as $1. A null replaceInfo returns string.Empty, not the input text.
        /// </summary>
        private string replace_ReplaceInfoModel(ReplaceInfoModel replaceInfo, string formatedtext)
        {
            string str = string.Empty;
            if (replaceInfo != null && !replaceInfo.IsCaseSensitive)
            {
                // RegexOptions.IgnoreCase gives the case-insensitive match; the other branch
                // builds the regex with default, case-sensitive options.
                Regex reg_str = new Regex(replaceInfo.SearchContent, RegexOptions.IgnoreCase);
                str = reg_str.Replace(formatedtext, replaceInfo.ReplaceContent);
            }
            else if (replaceInfo != null && replaceInfo.IsCaseSensitive)
            {
                Regex reg_str = new Regex(replaceInfo.SearchContent);
                str = reg_str.Replace(formatedtext, replaceInfo.ReplaceContent);
            }
            return str;
        }

        private string GetAttributeValueBySimplePath(XmlNode xmlNode, string xpath)
        {
            string attributevalue = string.Empty;
            XmlElement xmlElement = xmlNode as XmlElement;
            if (xmlElement != null)
            {
                attributevalue = xmlElement.GetAttribute(xpath);
            }
            if (string.IsNullOrEmpty(attributevalue))
            {
                XmlNode atttributenode = xmlNode.SelectSingleNode("@" + xpath);
                if (atttributenode != null)
                {
                    attributevalue = atttributenode.Value;
                }
            }
            return attributevalue;
        }

        /// <summary>
        /// Reads a value addressed by a dotted path: every segment but the last selects a child
        /// node, and the last is an attribute name. For "DatetimeAxis.AxisName" it takes the first
        /// child whose name ends with "DatetimeAxis" and returns that child's AxisName attribute.
        /// When a child segment finds no node the result is string.Empty, and it is not null, so
        /// callers can call string methods on it directly.
        /// </summary>
        private string GetAttributeValue(XmlNode xmlNode, string xPath)
        {
            string[] pathArray = xPath.Split('.');
            if (pathArray.Length > 1)
            {
                // Children are matched with EndsWith on the full node name, so a name such as
                // "Chart.DatetimeAxis" matches. When several names share the suffix, the first
                // child in document order wins.
                XmlNode childNode = xmlNode.ChildNodes.ToList<XmlNode>().FirstOrDefault(p => p.Name.EndsWith(pathArray[0]));
                if (childNode != null)
                {
                    // Recurses with the path after the first dot, consuming one segment per level.
                    return GetAttributeValue(childNode, xPath.Substring(xPath.IndexOf(".") + 1));
                }
            }
            else
            {
                return GetAttributeValueBySimplePath(xmlNode, xPath);
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes one model's Text onto a property path of an object, using the model's Name up to
        /// the first '@' as the path. With empty Text the current value is read, a null value
        /// becomes string.Empty, and ToString and GetDefaultContent give the string that is
        /// written.
        /// </summary>
        private void SetControlPropertyValue(object control, CrossRefModel childCrossRefModel)
        {
            string str = childCrossRefModel.ModelInfo.Text;
            string propertyName = childCrossRefModel.Name.Split('@').FirstOrDefault();
            if (string.IsNullOrEmpty(childCrossRefModel.ModelInfo.Text))
            {
                bool isExistProperty;
                var value = GetControlPropertyValue(control, propertyName, out isExistProperty) ?? string.Empty;
                // If the path does not resolve, str keeps the empty Text, and the write below
                // stops at the same missing segment or null intermediate, so the object is left
                // unchanged.
                if (isExistProperty)
                {
                    str = value.ToString().GetDefaultContent();
                }
            }
            SetControlPropertyValue(control, propertyName, str);
        }
        /// <summary>
        /// XML counterpart of the live Replace. It finds the target node with GetElementNode, then
        /// branches on the node's tag name and, for charts and combo boxes, on the model's
        /// DisplayType. It returns false when no node is found or no branch writes. Writes go
        /// through the SetAttributeValue and SetAttributeValueByComplexAttributeName extensions,
        /// with the attribute name prefixed by '@'.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, XmlNode rootElement, ReplaceInfoModel replaceInfo)
        {
            XmlNode currentElement = GetElementNode(crossRefModel, rootElement);
            if (currentElement == null)
            {
                return false;
            }
            bool IsExistReplace = false;
            string reg = "^[0-9]*$";
            // Switches on XmlNode.Name, the qualified tag name, so a case label must equal the
            // element name exactly, including its case.
            switch (currentElement.Name)
            {
                #region HMIDiscreteValueDisplayAnimation
                // Discrete animation node: the whole model Name is the attribute name, both for
                // the fallback read and for the write.
                case "HMIDiscreteValueDisplayAnimation":
                    {
                        string str = crossRefModel.ModelInfo.Text;
                        if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                        {
                            str = GetAttributeValue(currentElement, crossRefModel.Name).GetDefaultContent();
                        }
                        // replaceInfo is passed through here, while most other writes in this
                        // method pass null.
                        currentElement.SetAttributeValue("@" + crossRefModel.Name, str, replaceInfo);
                        IsExistReplace = true;
                    }
                    break;
                #endregion
                #region HMIComboBox HMIComboItem
                // Combo box node: a Property model writes an attribute of the combo box itself,
                // while an HMIItemCollection model walks into the item collection child.
                case "HMIComboBox":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    // The attribute name is the model's Name up to the first '@'.
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }
                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            // Items are reached through a child element named exactly
                            // "HMIItemCollection"; other children are skipped.
                            case "HMIItemCollection":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (XmlNode childElementNode in currentElement.ChildNodes)
                                    {
                                        if (childElementNode.Name.Equals("HMIItemCollection"))
                                        {
                                            foreach (CrossRefModel comboItemCrossRefModel in crossRefModel.Children)
                                            {
                                                // Only children with DisplayType "HMIComboItem"
                                                // count as items, and the '@' suffix of their Name
                                                // is the position in the collection.
                                                if (comboItemCrossRefModel.ModelInfo.TypeInfo.DisplayType == "HMIComboItem")
                                                {
                                                    string[] itemArray = comboItemCrossRefModel.Name.Split('@');
                                                    if (Regex.IsMatch(itemArray.LastOrDefault(), reg))
                                                    {
                                                        int itemIndex = Convert.ToInt32(itemArray.LastOrDefault());
                                                        // ChildNodes counts every child node, including text
                                                        // and comment nodes if the document kept them, so
                                                        // the index must match positions in that full list.
                                                        XmlNode itemChildNode = childElementNode.ChildNodes[itemIndex];
                                                        foreach (CrossRefModel comboItemAttributeCrossRefModel in comboItemCrossRefModel.Children)
                                                        {
                                                            if (comboItemAttributeCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                                            {
                                                                string str = comboItemAttributeCrossRefModel.ModelInfo.Text;
                                                                string propertyName = comboItemAttributeCrossRefModel.Name.Split('@').FirstOrDefault();
                                                                if (string.IsNullOrEmpty(comboItemAttributeCrossRefModel.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(itemChildNode, propertyName).GetDefaultContent();
                                                                }
                                                                // Each Property grandchild writes the attribute
                                                                // named by its own Name prefix on the item node,
                                                                // with GetDefaultContent of the current attribute
                                                                // value as the fallback.
                                                                itemChildNode.SetAttributeValue("@" + propertyName, str, null);
                                                                IsExistReplace = true;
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
                    break;
                #endregion
                #region HMIRtLineChart
                // Real-time line chart node, dispatched on the model's DisplayType: Property for
                // chart attributes, BaseAxis for the two axes and SeriesCollection for per-series
                // axis settings. Any other DisplayType leaves the flag false.
                case "HMIRtLineChart":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }

                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            // For BaseAxis, the model's Name prefix names the axis as
                            // "DatetimeAxis" or "NumericalAxis"; any other prefix falls out of the
                            // inner switch without writing.
                            case "BaseAxis":
                                string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                                switch (basetype)
                                {
                                    case "DatetimeAxis":

                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                // Every child whose name ends with the axis name is
                                                // processed, not only the first one.
                                                if (ct.Name.EndsWith("DatetimeAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                // Inside an axis, a Property child named for example
                                                                // "AxisName@0" means: take child node 0 of the axis
                                                                // node and write its AxisName attribute. The suffix
                                                                // indexes a node and the prefix names the attribute
                                                                // on it.
                                                                XmlNode destNode = ct.ChildNodes[attributeIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }
                                                                
                                                                
                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }



                                                }
                                            }
                                        }

                                        break;
                                    case "NumericalAxis":
                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("NumericalAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int aaIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[aaIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }
                                                                
                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }


                                                }
                                            }
                                        }
                                        break;

                                }
                                break;
                            #region SeriesCollection
                            // SeriesCollection model: each child model picks one series node by
                            // its '@' index. That node is accepted only if its Name attribute
                            // equals the child's DisplayName, compared with the current culture
                            // and ignoring case.
                            case "SeriesCollection":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (XmlNode ct in currentElement.ChildNodes)
                                    {

                                        // Only collection nodes that have children are searched.
                                        if (ct.Name.EndsWith("SeriesCollection") && ct.HasChildNodes)
                                        {
                                            foreach (var childElementNode in crossRefModel.Children)
                                            {
                                                var reArray = childElementNode.Name.Split('@');

                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                                    if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                                        {
                                                            // Under an accepted series only VerticalAxis models
                                                            // are followed, and each Property model beneath them
                                                            // is written through SetControlNodePropertyValue on
                                                            // the series node's first child.
                                                            if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                            {
                                                                foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                                {
                                                                    string vlaue = GetAttributeValue(itemChildNode, "ExtendedKeyValues").Trim();
                                                                    // The first child of the series node serves as the
                                                                    // axis container, and the child-count test keeps the
                                                                    // call from being made on a series node without
                                                                    // children.
                                                                    if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property" && itemChildNode.ChildNodes.Count > 0)
                                                                    {
                                                                        IsExistReplace = SetControlNodePropertyValue(itemChildNode.ChildNodes[0], childChildCrossRefModel);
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
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region HMIHtLineChart
                // Historical line chart node: the same DisplayType branches and XML walks as the
                // real-time line chart.
                case "HMIHtLineChart":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }

                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            case "BaseAxis":
                                string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                                switch (basetype)
                                {
                                    case "DatetimeAxis":

                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("DatetimeAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[attributeIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }

                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }



                                                }
                                            }
                                        }

                                        break;
                                    // Same walk as for the date-time axis, keyed by a child name
                                    // ending in "NumericalAxis".
                                    case "NumericalAxis":
                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("NumericalAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int aaIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[aaIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }

                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }


                                                }
                                            }
                                        }
                                        break;

                                }
                                break;
                            #region SeriesCollection
                            case "SeriesCollection":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (XmlNode ct in currentElement.ChildNodes)
                                    {

                                        if (ct.Name.EndsWith("SeriesCollection") && ct.HasChildNodes)
                                        {
                                            foreach (var childElementNode in crossRefModel.Children)
                                            {
                                                var reArray = childElementNode.Name.Split('@');

                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                                    if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                                        {
                                                            if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                            {
                                                                foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                                {
                                                                    string vlaue = GetAttributeValue(itemChildNode, "ExtendedKeyValues").Trim();
                                                                    if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property" && itemChildNode.ChildNodes.Count > 0)
                                                                    {
                                                                        IsExistReplace = SetControlNodePropertyValue(itemChildNode.ChildNodes[0], childChildCrossRefModel);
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
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region HMITrendChart
                // The XmlNode overload of ReplaceHMITrendChartMultiLanguageProperty is chosen here
                // because currentElement is typed as XmlNode.
                case "HMITrendChart":
                    {
                        IsExistReplace = ReplaceHMITrendChartMultiLanguageProperty(crossRefModel, currentElement);
                    }
                    break;
                #endregion
                #region HMIRtXyChart
                // XY chart node: BaseAxis covers XyChartNumXAxis and XyChartNumYAxis, and the
                // series models take the collection-node route.
                case "HMIRtXyChart":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }

                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            case "BaseAxis":
                                string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                                switch (basetype)
                                {
                                    case "XyChartNumXAxis":

                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                // Children ending in "XyChartNumXAxis" are axis
                                                // containers whose child nodes are indexed by the
                                                // '@' suffix of each Property model.
                                                if (ct.Name.EndsWith("XyChartNumXAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[attributeIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }
                                                                
                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }

                                        break;
                                    case "XyChartNumYAxis":
                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("XyChartNumYAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int aaIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[aaIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }

                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }


                                                }
                                            }
                                        }
                                        break;

                                }
                                break;
                            #region SeriesCollection
                            // SeriesList and SeriesListConfig models share one walk, and both look
                            // for a child node whose name ends with "SeriesCollection".
                            case "SeriesList":
                            case "SeriesListConfig":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (XmlNode ct in currentElement.ChildNodes)
                                    {

                                        if (ct.Name.EndsWith("SeriesCollection") && ct.HasChildNodes)
                                        {
                                            foreach (var childElementNode in crossRefModel.Children)
                                            {
                                                var reArray = childElementNode.Name.Split('@');

                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                                    if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                                        {
                                                            if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                            {
                                                                foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                                {
                                                                    string vlaue = GetAttributeValue(itemChildNode, "ExtendedKeyValues").Trim();
                                                                    if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property" && itemChildNode.ChildNodes.Count > 0)
                                                                    {
                                                                        IsExistReplace = SetControlNodePropertyValue(itemChildNode.ChildNodes[0], childChildCrossRefModel);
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
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region HMIExtensionChart
                // Extension chart node: axis attributes sit deeper than on the line charts, under
                // an HMIAxisConfig node inside the XAxisType or YAxisType child. Series models use
                // SeriesModelCollection.
                case "HMIExtensionChart":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }

                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            case "BaseAxis":
                                string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                                switch (basetype)
                                {
                                    case "XAxis":

                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("XAxisType"))
                                                {
                                                    {
                                                        foreach (XmlNode axisChild in ct.ChildNodes)
                                                        {
                                                            // Below the axis-type node the walk needs a child
                                                            // named exactly "HMIAxisConfig" and then a child of
                                                            // that whose name ends with "AxisConfig". The '@'
                                                            // index then selects a node inside that innermost
                                                            // element.
                                                            if (axisChild.Name.Equals("HMIAxisConfig"))
                                                            {
                                                                foreach (XmlNode axis in axisChild.ChildNodes)
                                                                {
                                                                    if (axis.Name.EndsWith("AxisConfig"))
                                                                    {
                                                                        {
                                                                            foreach (var childElementNode in crossRefModel.Children)
                                                                            {
                                                                                if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                                                {
                                                                                    var reArray = childElementNode.Name.Split('@');
                                                                                    string propertyName = reArray.FirstOrDefault();
                                                                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                                                    {
                                                                                        int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                                        // The index counts child nodes of the innermost
                                                                                        // AxisConfig node, and the attribute named by the
                                                                                        // Name prefix is written on the node found there.
                                                                                        XmlNode destNode = axis.ChildNodes[attributeIndex];
                                                                                        string str = childElementNode.ModelInfo.Text;
                                                                                        if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                                        {
                                                                                            str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                                        }

                                                                                        destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                                        IsExistReplace = true;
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
                                    // The Y axis follows the same HMIAxisConfig path under the
                                    // child ending in "YAxisType".
                                    case "YAxis":
                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("YAxisType"))
                                                {
                                                    {
                                                        foreach (XmlNode axisChild in ct.ChildNodes)
                                                        {
                                                            if (axisChild.Name.Equals("HMIAxisConfig"))
                                                            {
                                                                foreach (XmlNode axis in axisChild.ChildNodes)
                                                                {
                                                                    if (axis.Name.EndsWith("AxisConfig"))
                                                                    {
                                                                        {
                                                                            foreach (var childElementNode in crossRefModel.Children)
                                                                            {
                                                                                if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                                                {
                                                                                    var reArray = childElementNode.Name.Split('@');
                                                                                    string propertyName = reArray.FirstOrDefault();
                                                                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                                                    {
                                                                                        int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                                        XmlNode destNode = axis.ChildNodes[attributeIndex];
                                                                                        string str = childElementNode.ModelInfo.Text;
                                                                                        if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                                        {
                                                                                            str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                                        }

                                                                                        destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                                        IsExistReplace = true;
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

                                }
                                break;
                            #region SeriesCollection
                            // SeriesModelCollection model: the outer loop runs over the child
                            // models and the inner one over XML children, so each child model is
                            // matched against every collection node ending in
                            // "SeriesModelCollection".
                            case "SeriesModelCollection":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (var childElementNode in crossRefModel.Children)
                                    {
                                        foreach (XmlNode ct in currentElement.ChildNodes)
                                        {
                                            if (ct.Name.EndsWith("SeriesModelCollection"))
                                            {

                                                var reArray = childElementNode.Name.Split('@');

                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    // The child's '@' suffix indexes the collection
                                                    // node's children, and the Name attribute check
                                                    // below confirms the series.
                                                    XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                                    if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        foreach (XmlNode itemChildChild in itemChildNode.ChildNodes)
                                                        {
                                                            // Within a matched series node the walk goes through
                                                            // YResetAxisConfig, then HMIAxisConfig, then a node
                                                            // ending in "AxisConfig", matching the
                                                            // YResetAxisConfig.AxisConfig object the live branch
                                                            // writes.
                                                            if (itemChildChild.Name.EndsWith("YResetAxisConfig") && itemChildChild.HasChildNodes)
                                                            {
                                                                foreach (XmlNode resetAxis in itemChildChild.ChildNodes)
                                                                {
                                                                    // HMIAxisConfig itself ends with "AxisConfig" but is
                                                                    // matched at its own level by Equals, so the
                                                                    // EndsWith test below applies only to its children.
                                                                    if (resetAxis.Name.Equals("HMIAxisConfig"))
                                                                    {
                                                                        foreach (XmlNode axisConfig in resetAxis.ChildNodes)
                                                                        {
                                                                            if (axisConfig.Name.EndsWith("AxisConfig"))
                                                                            {
                                                                                foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                                                                {
                                                                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                                                    {
                                                                                        foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                                                        {
                                                                                            if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType ==
                                                                                                "Property" && axisConfig.ChildNodes.Count > 0)
                                                                                            {
                                                                                                // Unlike the line-chart series branch, the
                                                                                                // AxisConfig node itself is passed, so the Property
                                                                                                // model's '@' index picks a child of that node.
                                                                                                IsExistReplace =
                                                                                                    SetControlNodePropertyValue(
                                                                                                        axisConfig,
                                                                                                        childChildCrossRefModel);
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
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region HMIRtColumnChart
                // Real-time column chart node: axis attributes are reached through the XAxis or
                // YAxis child, then an HMIAxisExt node, then a node ending in "AxisModel",
                // mirroring XAxis.AxisModel in the live branch. Series go through
                // SeriesModelCollection, as for the extension chart.
                case "HMIRtColumnChart":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }

                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            case "BaseAxis":
                                string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                                switch (basetype)
                                {
                                    case "XAxis":

                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                // EndsWith("XAxis") accepts any child name with that
                                                // suffix, and every matching child is walked.
                                                if (ct.Name.EndsWith("XAxis"))
                                                {
                                                    {
                                                        foreach (XmlNode axisChild in ct.ChildNodes)
                                                        {
                                                            // The axis data is looked up under a child named
                                                            // exactly "HMIAxisExt", whose children ending in
                                                            // "AxisModel" hold the indexed attribute nodes.
                                                            if (axisChild.Name.Equals("HMIAxisExt"))
                                                            {
                                                                foreach (XmlNode axis in axisChild.ChildNodes)
                                                                {
                                                                    if (axis.Name.EndsWith("AxisModel"))
                                                                    {
                                                                        {
                                                                            foreach (var childElementNode in crossRefModel.Children)
                                                                            {
                                                                                if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                                                {
                                                                                    var reArray = childElementNode.Name.Split('@');
                                                                                    string propertyName = reArray.FirstOrDefault();
                                                                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                                                    {
                                                                                        int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                                        XmlNode destNode = axis.ChildNodes[attributeIndex];
                                                                                        string str = childElementNode.ModelInfo.Text;
                                                                                        if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                                        {
                                                                                            str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                                        }

                                                                                        destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                                        IsExistReplace = true;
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
                                    case "YAxis":
                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("YAxis"))
                                                {
                                                    {
                                                        foreach (XmlNode axisChild in ct.ChildNodes)
                                                        {
                                                            if (axisChild.Name.Equals("HMIAxisExt"))
                                                            {
                                                                foreach (XmlNode axis in axisChild.ChildNodes)
                                                                {
                                                                    if (axis.Name.EndsWith("AxisModel"))
                                                                    {
                                                                        {
                                                                            foreach (var childElementNode in crossRefModel.Children)
                                                                            {
                                                                                if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                                                {
                                                                                    var reArray = childElementNode.Name.Split('@');
                                                                                    string propertyName = reArray.FirstOrDefault();
                                                                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                                                    {
                                                                                        int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                                        XmlNode destNode = axis.ChildNodes[attributeIndex];
                                                                                        string str = childElementNode.ModelInfo.Text;
                                                                                        if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                                        {
                                                                                            str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                                        }

                                                                                        destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                                        IsExistReplace = true;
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

                                }
                                break;
                            #region SeriesCollection
                            // Series walk identical to the extension chart's SeriesModelCollection
                            // branch, ending in the AxisConfig node under YResetAxisConfig.
                            case "SeriesModelCollection":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (var childElementNode in crossRefModel.Children)
                                    {
                                        foreach (XmlNode ct in currentElement.ChildNodes)
                                        {
                                            if (ct.Name.EndsWith("SeriesModelCollection"))
                                            {

                                                var reArray = childElementNode.Name.Split('@');

                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                                    if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        foreach (XmlNode itemChildChild in itemChildNode.ChildNodes)
                                                        {
                                                            if (itemChildChild.Name.EndsWith("YResetAxisConfig") && itemChildChild.HasChildNodes)
                                                            {
                                                                foreach (XmlNode resetAxis in itemChildChild.ChildNodes)
                                                                {
                                                                    if (resetAxis.Name.Equals("HMIAxisConfig"))
                                                                    {
                                                                        foreach (XmlNode axisConfig in resetAxis.ChildNodes)
                                                                        {
                                                                            if (axisConfig.Name.EndsWith("AxisConfig"))
                                                                            {
                                                                                foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                                                                {
                                                                                    if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                                                    {
                                                                                        foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                                                        {
                                                                                            if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property" && axisConfig.ChildNodes.Count > 0)
                                                                                            {
                                                                                                IsExistReplace = SetControlNodePropertyValue(axisConfig, childChildCrossRefModel);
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
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region HMIHtColumnChart
                // Historical column chart node: BaseAxis covers CategoryAxis and
                // ColumnNumericalAxis, and series use the SeriesCollection walk of the line
                // charts.
                case "HMIHtColumnChart":
                    {
                        switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
                        {
                            case "Property":
                                {
                                    string str = crossRefModel.ModelInfo.Text;
                                    string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                                    if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                                    {
                                        str = GetAttributeValue(currentElement, propertyName).GetDefaultContent();
                                    }

                                    currentElement.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                    IsExistReplace = true;
                                }
                                break;
                            case "BaseAxis":
                                string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                                switch (basetype)
                                {
                                    // The category axis is found by a child name ending in
                                    // "CategoryAxis", and its child nodes are indexed by each
                                    // Property model's '@' suffix.
                                    case "CategoryAxis":

                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("CategoryAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[attributeIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }

                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }



                                                }
                                            }
                                        }

                                        break;
                                    // The XML axis name is "ColumnNumericalAxis", the same as the
                                    // live path segment for this axis.
                                    case "ColumnNumericalAxis":
                                        if (currentElement.HasChildNodes)
                                        {
                                            foreach (XmlNode ct in currentElement.ChildNodes)
                                            {
                                                if (ct.Name.EndsWith("ColumnNumericalAxis"))
                                                {
                                                    foreach (var childElementNode in crossRefModel.Children)
                                                    {
                                                        if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                                        {
                                                            var reArray = childElementNode.Name.Split('@');
                                                            string propertyName = reArray.FirstOrDefault();
                                                            if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                            {
                                                                int aaIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                                XmlNode destNode = ct.ChildNodes[aaIndex];
                                                                string str = childElementNode.ModelInfo.Text;
                                                                if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                                {
                                                                    str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                                }

                                                                destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                                IsExistReplace = true;
                                                            }
                                                        }

                                                    }


                                                }
                                            }
                                        }
                                        break;

                                }
                                break;
                            #region SeriesCollection
                            // Same series walk as the line charts: index and Name match,
                            // VerticalAxis models, then writes into the series node's first child.
                            case "SeriesCollection":
                                if (currentElement.HasChildNodes)
                                {
                                    foreach (XmlNode ct in currentElement.ChildNodes)
                                    {

                                        if (ct.Name.EndsWith("SeriesCollection") && ct.HasChildNodes)
                                        {
                                            foreach (var childElementNode in crossRefModel.Children)
                                            {
                                                var reArray = childElementNode.Name.Split('@');

                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                                    if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                                        {
                                                            if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "VerticalAxis")
                                                            {
                                                                foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                                {
                                                                    string vlaue = GetAttributeValue(itemChildNode, "ExtendedKeyValues").Trim();
                                                                    if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property" && itemChildNode.ChildNodes.Count > 0)
                                                                    {
                                                                        IsExistReplace = SetControlNodePropertyValue(itemChildNode.ChildNodes[0], childChildCrossRefModel);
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
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region DisplayItem 包含AxisName
                // DisplayItem node, which is the node GetElementNode returns for ExpressionTable
                // models: its Value attribute is read for the fallback and then written.
                case "DisplayItem":
                    {
                        string str = crossRefModel.ModelInfo.Text;
                        if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                        {
                            str = GetAttributeValue(currentElement, "Value").GetDefaultContent();
                        }
                        // replaceInfo is forwarded here, as in the discrete animation branch.
                        currentElement.SetAttributeValue("@Value", str, replaceInfo);
                        IsExistReplace = true;
                    }
                    break;
                #endregion
                // Any other node: only Property models are written, using the whole model Name,
                // '@' part included, as the attribute name. Other DisplayType values leave the
                // flag false.
                default:
                    {
                        if (crossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                        {
                            string str = crossRefModel.ModelInfo.Text;
                            if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                            {
                                str = GetAttributeValue(currentElement, crossRefModel.Name).GetDefaultContent();
                            }
                            currentElement.SetAttributeValueByComplexAttributeName("@" + crossRefModel.Name, str, null);
                            IsExistReplace = true;
                        }

                    }
                    break;
            }
            return IsExistReplace;
        }
        #endregion
        #region IReplaceMethod 成员
        /// <summary>
        /// Sets the value at the end of a dotted property path by reflection. It walks the path
        /// like GetControlPropertyValue and returns without writing on an empty path, a missing
        /// segment or a null intermediate. After the final set, the object that holds the last
        /// property is assigned back into its parent's property, which keeps the change when that
        /// object is a value type, because GetValue returns a boxed copy.
        /// </summary>
        private void SetControlPropertyValue(object control, string propertyName, object value)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }
            // The path is split at dots; the loop below stops early on a missing segment or a null
            // intermediate.
            string[] propertyArray = propertyName.Split('.');
            object newControl = control;
            object parentControl = null;
            for (int i = 0; i < propertyArray.Length; i++)
            {
                PropertyInfo pro = newControl.GetType().GetProperty(propertyArray[i]);
                if (pro == null)
                {
                    return;
                }

                if (i == propertyArray.Length - 1)
                {
                    // SetValue receives the value as given, so the final property has to accept
                    // its runtime type.
                    pro.SetValue(newControl, value);
                    if (parentControl != null)
                    {
                        // For "A.B.C" the walk gets A, then B, sets C on B, then assigns B back
                        // into A.B. A is not assigned back into the control, so the write-back
                        // covers one level. With a one-segment path parentControl stays null and
                        // nothing is written back.
                        parentControl.GetType().GetProperty(propertyArray[i - 1]).SetValue(parentControl, newControl);
                    }
                }
                else
                {
                    // Remembers the current object before stepping down, so the write-back above
                    // knows the parent.
                    parentControl = newControl;
                    newControl = pro.GetValue(newControl);
                    if (newControl == null)
                    {
                        return;
                    }
                }
            }
        }

        #endregion

        #region IWindowVariableReplaceBase 成员

        /// <summary>
        /// Same top-level walk as the two-argument overload, but passes replaceInfo to the
        /// per-element Replace, where only the panel recursion forwards it.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, HMIPanel window, ReplaceInfoModel replaceInfo)
        {
            foreach (HMIElement control in window.Children)
            {
                if (Replace(crossRefModel, control, replaceInfo))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes one attribute on a child of node, with the model's Name split at '@' into an
        /// attribute name and a child index. It returns true once the write is issued and false
        /// when the suffix fails the digit check. For example, a Name of "AxisName" with no '@' has
        /// the whole word as its last part and returns false.
        /// </summary>
        public bool SetControlNodePropertyValue(XmlNode node, CrossRefModel crossRefModel)
        {
            string reg = "^[0-9]*$";
            string[] childArray = crossRefModel.Name.Split('@');
            string attrbuteName = childArray.FirstOrDefault();
            if (Regex.IsMatch(childArray.LastOrDefault(), reg))
            {
                int itemIndex = Convert.ToInt32(childArray.LastOrDefault());
                // For "AxisName@1" the split gives "AxisName" and "1", so node.ChildNodes[1]
                // receives the AxisName attribute; the index has to lie within ChildNodes.
                XmlNode itemChildNode = node.ChildNodes[itemIndex];

                string str = crossRefModel.ModelInfo.Text;
                if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                {
                    // With empty Text the child's current attribute value is run through
                    // GetDefaultContent and written back.
                    str = GetAttributeValue(itemChildNode, attrbuteName).GetDefaultContent();
                }
                itemChildNode.SetAttributeValueByComplexAttributeName("@" + attrbuteName, str, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 对外替换HMITrendChart控件中使用到的本地化属性
        /// 属性名称“DateTimeAxis.AxisName@1”的测点“Axis1”
        /// </summary>
        private bool ReplaceHMITrendChartMultiLanguageProperty(CrossRefModel crossRefModel, HMIElement element)
        {
            // The model's Name prefix, compared with the chart's NamePath plus "DateTimeAxis",
            // "NumericalAxis" or the series-collection resource segment, selects what to write.
            // The three checks are independent, and isHandle becomes true once a Property child is
            // passed to SetControlPropertyValue.
            string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
            bool isHandle = false;
            string reg = "^[0-9]*$";

            #region HMITrendChartDateTimeAxis属性
            // The as-cast relies on the caller, which reaches this method only when the runtime
            // class name is HMITrendChart.
            var dateTimeAxis = (element as HMITrendChart).DateTimeAxis;
            // The segment is "DateTimeAxis" with a capital T, unlike the line charts'
            // "DatetimeAxis"; because the comparison ignores case, either spelling in the model
            // matches.
            if ((element.NamePath + ".DateTimeAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
            {
                foreach (var c in crossRefModel.Children)
                {
                    if (c.ModelInfo.TypeInfo.DisplayType == "Property")
                    {
                        SetControlPropertyValue(dateTimeAxis, c);
                        isHandle = true;
                    }
                }
            }
            #endregion

            #region HMITrendChartNumAxis属性
            var numaxis = (element as HMITrendChart).NumericalAxis;
            if ((element.NamePath + ".NumericalAxis").Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
            {
                foreach (CrossRefModel c in crossRefModel.Children)
                {
                    if (c.ModelInfo.TypeInfo.DisplayType == "Property")
                    {
                        SetControlPropertyValue(numaxis, c);
                        isHandle = true;
                    }
                }
            }
            #endregion

            #region HMITrendChartSeries属性
            // Series models use the Resource.AdvancedSeriesCollection segment, as for the line
            // charts.
            if ((element.NamePath + "." + Resource.AdvancedSeriesCollection).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + propertyName, StringComparison.OrdinalIgnoreCase))
            {
                foreach (CrossRefModel childCrossRefModel in crossRefModel.Children)
                {
                    string[] reArray = childCrossRefModel.Name.Split('@');
                    string childPropertyName = reArray.FirstOrDefault();
                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                    {
                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                        // The child model's '@' suffix indexes SeriesList, and the series' Name
                        // must equal the child's name prefix.
                        var series = (element as HMITrendChart).SeriesList[itemIndex];
                        if (series != null && (element.NamePath + "." + series.Name).Equals(crossRefModel.ModelInfo.ParentAbsolutePath + "." + childPropertyName, StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (CrossRefModel ChildChildCrossRefModel in childCrossRefModel.Children)
                            {
                                // Trend chart series use "AxisDisplay" grandchildren where the
                                // other charts use "VerticalAxis".
                                if (ChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "AxisDisplay")
                                {
                                    foreach (CrossRefModel ChildChildChildCrossRefModel in ChildChildCrossRefModel.Children)
                                    {
                                        if (ChildChildChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property")
                                        {
                                            // Property models under AxisDisplay are written onto
                                            // the series' MultiNumAxis.
                                            SetControlPropertyValue(series.MultiNumAxis, ChildChildChildCrossRefModel);
                                            isHandle = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            return isHandle;
        }
        #endregion

        /// <summary>
        /// 对内替换HMI控件使用到的多语言属性
        /// </summary>
        private bool ReplaceHMITrendChartMultiLanguageProperty(CrossRefModel crossRefModel, XmlNode elementNode)
        {
            // XML trend chart handling, dispatched on the model's DisplayType: Property writes an
            // attribute of the chart node, BaseAxis walks into the DateTimeAxis or NumericalAxis
            // child, and SeriesCollection walks series nodes. Any unlisted DisplayType returns
            // false.
            bool isHandle = false;
            string reg = "^[0-9]*$";
            switch (crossRefModel.ModelInfo.TypeInfo.DisplayType)
            {
                case "Property":
                    {
                        string str = crossRefModel.ModelInfo.Text;
                        string propertyName = crossRefModel.Name.Split('@').FirstOrDefault();
                        if (string.IsNullOrEmpty(crossRefModel.ModelInfo.Text))
                        {
                            str = GetAttributeValue(elementNode, propertyName).GetDefaultContent();
                        }

                        elementNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                        isHandle = true;
                    }
                    break;
                case "BaseAxis":
                    string basetype = crossRefModel.Name.Split('@').FirstOrDefault();
                    switch (basetype)
                    {
                        // A switch on a string is case-sensitive, so the Name prefix must be
                        // exactly "DateTimeAxis" here, whereas the live overload accepts any
                        // casing.
                        case "DateTimeAxis":

                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode ct in elementNode.ChildNodes)
                                {
                                    // EndsWith without a comparison argument is case-sensitive as
                                    // well, so a child name ending in "DatetimeAxis" does not
                                    // match.
                                    if (ct.Name.EndsWith("DateTimeAxis"))
                                    {
                                        foreach (var childElementNode in crossRefModel.Children)
                                        {
                                            if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                            {
                                                var reArray = childElementNode.Name.Split('@');
                                                string propertyName = reArray.FirstOrDefault();
                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int attributeIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    // As in the other axis walks, the '@' index selects
                                                    // a child node of the axis node, and the prefix
                                                    // names the attribute written on it.
                                                    XmlNode destNode = ct.ChildNodes[attributeIndex];
                                                    string str = childElementNode.ModelInfo.Text;
                                                    if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                    {
                                                        str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                    }
                                                    destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                    isHandle = true;
                                                }
                                            }

                                        }



                                    }
                                }
                            }

                            break;
                        case "NumericalAxis":
                            if (elementNode.HasChildNodes)
                            {
                                foreach (XmlNode ct in elementNode.ChildNodes)
                                {
                                    // EndsWith("NumericalAxis") also accepts longer names with the
                                    // same ending, and every matching child is walked.
                                    if (ct.Name.EndsWith("NumericalAxis"))
                                    {
                                        foreach (var childElementNode in crossRefModel.Children)
                                        {
                                            if (childElementNode.ModelInfo.TypeInfo.DisplayType == "Property")
                                            {
                                                var reArray = childElementNode.Name.Split('@');
                                                string propertyName = reArray.FirstOrDefault();
                                                if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                                {
                                                    int aaIndex = Convert.ToInt32(reArray.LastOrDefault());
                                                    XmlNode destNode = ct.ChildNodes[aaIndex];
                                                    string str = childElementNode.ModelInfo.Text;
                                                    if (string.IsNullOrEmpty(childElementNode.ModelInfo.Text))
                                                    {
                                                        str = GetAttributeValue(destNode, propertyName).GetDefaultContent();
                                                    }
                                                    destNode.SetAttributeValueByComplexAttributeName("@" + propertyName, str, null);
                                                    isHandle = true;
                                                }
                                            }

                                        }


                                    }
                                }
                            }
                            break;

                    }
                    break;
                #region SeriesCollection
                // SeriesCollection: series nodes are matched by index and by Name attribute
                // against the child model's DisplayName, and AxisDisplay models beneath are
                // written into the series node's first child.
                case "SeriesCollection":
                    if (elementNode.HasChildNodes)
                    {
                        foreach (XmlNode ct in elementNode.ChildNodes)
                        {
                            if (ct.Name.EndsWith("SeriesCollection") && ct.HasChildNodes)
                            {
                                foreach (var childElementNode in crossRefModel.Children)
                                {
                                    var reArray = childElementNode.Name.Split('@');

                                    if (Regex.IsMatch(reArray.LastOrDefault(), reg))
                                    {
                                        int itemIndex = Convert.ToInt32(reArray.LastOrDefault());
                                        XmlNode itemChildNode = ct.ChildNodes[itemIndex];

                                        if (string.Equals(GetAttributeValue(itemChildNode, "Name"), childElementNode.ModelInfo.TypeInfo.DisplayName, StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            foreach (CrossRefModel childCrossRefModel in childElementNode.Children)
                                            {
                                                if (childCrossRefModel.ModelInfo.TypeInfo.DisplayType == "AxisDisplay")
                                                {
                                                    foreach (CrossRefModel childChildCrossRefModel in childCrossRefModel.Children)
                                                    {
                                                        if (childChildCrossRefModel.ModelInfo.TypeInfo.DisplayType == "Property" && itemChildNode.ChildNodes.Count > 0)
                                                        {
                                                            // The series node's first child is the container
                                                            // passed in, and the Property model's '@' index
                                                            // picks the node inside it that receives the
                                                            // attribute.
                                                            isHandle = SetControlNodePropertyValue(itemChildNode.ChildNodes[0], childChildCrossRefModel);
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
                #endregion
            }

            // isHandle reports whether a write was issued in the branch that ran.
            return isHandle;
        }
    }
}
