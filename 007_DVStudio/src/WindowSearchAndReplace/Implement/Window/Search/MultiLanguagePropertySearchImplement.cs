/*
 * Builds a CrossRefModel tree of the translatable, multi-language texts of an HMI window, either
 * from live HMIElement objects through Search(HMIPanel) or from the window's saved XML through
 * Search(XmlDocument). Both paths start at the window's top-level controls. They keep only those
 * whose type or tag name is a key of SearchAndReplaceHelper.ControlPropertyDic, or is HMIGroup.
 * Each kept control gets a node whose children are property leaves, discrete and analog
 * text-animation nodes, and per-chart containers for axes and series, and groups recurse into
 * their members. Leaves carry the current text in ModelInfo.Text and a localized caption from
 * GetCurrentCulturePropertyTitle, while containers are named with an "@MTL" suffix and repeated
 * items with an "@index" suffix. The object path reads values by reflection along dotted property
 * paths, the XML path reads attributes along matching dotted element paths, and a control that
 * yields no child node is left out of the tree.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIWindows;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.RTDB.Model;
using LantaDex.HMI.ExtendPropertyEditor;
using DVStudio.WindowSearchAndReplace.Helper;
using SCADA.HMI.Windows.BaseDataStruct;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Linq;
using LantaDex.HMI.Core.HMI.Animation;
using SCADA.HMI.Windows.HMIAnimations;
using System.Xml;
using System.Windows;
using System.Reflection.Emit;
using LantaDex.HMI.Core.Common;
using TypeInfo = DIAView.Common.CrossReferenceModel.Model.TypeInfo;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Search
{
    /// <summary>
    /// Implements the window search contract for multi-language properties. The class holds no
    /// fields of its own, so each call builds a fresh tree from its argument and the static
    /// dictionaries of SearchAndReplaceHelper.
    /// </summary>
    public class MultiLanguagePropertySearchImplement : IWindowSearchBase
    {
        //这里只是获取第一层， 获取下一层时需要先忽略这一层
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            // Root node for the whole window. It gets no Name or ModelInfo here, only children:
            // one per top-level control that yields translatable text. Nested controls are reached
            // through the HMIGroup recursion inside GetPropertyCrossRefModel, not through this
            // loop.
            CrossRefModel hmiPanelCrossRefModel = new CrossRefModel();
            foreach (HMIElement child in hmiWindow.Children)
            {
                // GetPropertyCrossRefModel returns null for controls whose short type name is
                // neither listed in ControlPropertyDic nor HMIGroup, and for listed controls that
                // produced no child node. Such controls simply don't appear in the window tree.
                var controlCrossRefModel = this.GetPropertyCrossRefModel(child);
                if (controlCrossRefModel == null)
                {
                    continue;
                }
                // The add is guarded. The handler below treats a sibling that already has the same
                // Name as a clash to log and skip, and treats any other exception as fatal for the
                // whole search.
                try
                {
                    hmiPanelCrossRefModel.Children.Add(controlCrossRefModel);
                }
                catch (Exception e)
                {
                    // Scans the siblings already added for one whose Name equals the failed
                    // control's Name. Only an existing sibling with that exact name turns the
                    // exception into a warning.
                    bool isRepeatName = false;
                    foreach (CrossRefModel item in hmiPanelCrossRefModel.Children)
                    {
                        // The static string.Equals is an ordinal, case-sensitive comparison, so
                        // "Button1" and "button1" are not seen as the same name here.
                        if (string.Equals(item.Name, (controlCrossRefModel as CrossRefModel).Name))
                        {
                            isRepeatName = true;
                            // The warning text is the window element's Name, the localized
                            // RepeatedControlName message and the clashing name, joined by spaces.
                            // The new control is left out, and the outer loop goes on with the
                            // next panel child.
                            LantaDex.HMI.Core.Common.CoreLogger.Warn(((HMIElement)hmiWindow).Name + " " + Resources.Resource.RepeatedControlName + " " + ((CrossRefModel)item).Name);
                            // This continue only advances the inner sibling scan; control returns
                            // to the outer loop after the catch either way.
                            continue;
                        }
                    }
                    // No sibling had the same name, so the failure has another cause. Its message
                    // is logged and the whole window result is discarded by returning null, not a
                    // partial tree.
                    if (!isRepeatName)
                    {
                        LantaDex.HMI.Core.Common.CoreLogger.Error(e.Message);
                        return null;
                    }
                }
            }

            // Also returned when no control qualified, in which case the root simply has no
            // children. Null comes back only from the non-clash failure above.
            return hmiPanelCrossRefModel;
        }

        /// <summary>
        /// Tags a control node with the kind of control it is by appending ":" and the type name to
        /// its DisplayType. For example, "Control" becomes "Control:HMIComboBox". The combo box,
        /// line chart, XY chart, extension chart, column chart and trend chart branches call this
        /// after building their containers.
        /// </summary>
        private void SetelEmentCrossRefModel(ref CrossRefModel elementCrossRefModel, string str)
        {
            // A colon already in DisplayType means a suffix was applied earlier. The chart
            // branches call this once per container, three or four times in a row, and only the
            // first call changes anything.
            if (!elementCrossRefModel.ModelInfo.TypeInfo.DisplayType.Contains(":"))
            {
                // Example: DisplayType "Control" with str "HMIRtLineChart" becomes
                // "Control:HMIRtLineChart", and a second call with the same or another str leaves
                // that value untouched.
                elementCrossRefModel.ModelInfo.TypeInfo.DisplayType = elementCrossRefModel.ModelInfo.TypeInfo.DisplayType + ":" + str;
            }
        }

        /// <summary>
        /// Builds the subtree for one live control, or returns null when its short runtime type
        /// name is neither a ControlPropertyDic key nor "HMIGroup", or when nothing was added to
        /// the node. The return type is object, so callers cast the result with as CrossRefModel.
        /// Children are added in this order: discrete animation, analog animation, then either the
        /// group's ToolTip and members or the listed properties followed by the type-specific
        /// containers.
        /// </summary>
        private object GetPropertyCrossRefModel(HMIElement child)
        {
            // The short runtime type name, without namespace, keys the dictionary lookups, the
            // HMIGroup test and the switch below. It is also passed on to the caption lookups.
            string typeName = child.GetType().Name;

            // Dotted reflection path used for every axis and series header in this method.
            // GetControlPropertyValue reads the DevTextInfo property of the axis object and then
            // Text on that value.
            string trendChartHeaderPropertyName = "DevTextInfo.Text";
            //动画列表包含了HMIElement中的和本身的控件中的

            if (SearchAndReplaceHelper.ControlPropertyDic.ContainsKey(typeName) || typeName == "HMIGroup")
            {
                // Control node named and captioned by the element's Name. IsObj marks it as an
                // object node rather than a text leaf, and DisplayType "Control" may later get a
                // type suffix from SetelEmentCrossRefModel.
                CrossRefModel controlCrossRefModel = new CrossRefModel()
                {
                    Name = child.Name,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo
                        {
                            CrossRefType = CrossRefType.MultiLanguageProperty,
                            DisplayName = child.Name,
                            DisplayType = "Control",
                        }
                    }
                };
                //discrete类型
                var discreteValueDisplayAnimation = child.Animations.ToList<HMIExpressionAnimation>().FirstOrDefault(ani => ani is HMIDiscreteValueDisplayAnimation) as HMIDiscreteValueDisplayAnimation;
                // Only the first animation of the discrete display type is used; later ones of the
                // same type in the list are not visited.
                if (discreteValueDisplayAnimation != null)
                {
                    // Animation node named by the animation's runtime type name.
                    // HMIAnimationManager turns that name into the caption, and the node holds the
                    // two text leaves built next.
                    CrossRefModel animationModel = new CrossRefModel()
                    {
                        Name = discreteValueDisplayAnimation.GetType().Name,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = true,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = HMIAnimationManager.GetDisplayName(discreteValueDisplayAnimation.GetType().Name),
                                DisplayType = "Animation",
                            }
                        }
                    };

                    // Leaf for the text shown in the true state. It is built even when TrueText is
                    // null or empty, so the discrete animation always contributes exactly two
                    // leaves.
                    CrossRefModel trueTextModel = new CrossRefModel()
                    {
                        Name = "TrueText",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = discreteValueDisplayAnimation.TrueText,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = "TrueText",
                                DisplayType = "Property",
                                CrossRefType = CrossRefType.MultiLanguageProperty,
                            }
                        }
                    };

                    // Matching leaf for the false state, built the same way from FalseText.
                    CrossRefModel falseTextModel = new CrossRefModel()
                    {
                        Name = "FalseText",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = discreteValueDisplayAnimation.FalseText,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = "FalseText",
                                DisplayType = "Property",
                                CrossRefType = CrossRefType.MultiLanguageProperty,
                            }
                        }
                    };

                    // Order is TrueText then FalseText under the animation node.
                    animationModel.Children.Add(trueTextModel);
                    animationModel.Children.Add(falseTextModel);

                    // Attached whether or not its texts are set, so the mere presence of a
                    // discrete display animation is enough to keep the control from being dropped
                    // at the end.
                    controlCrossRefModel.Children.Add(animationModel);
                }

                //analog 类型
                var analogValueStringAnimation = child.Animations.ToList<HMIExpressionAnimation>().FirstOrDefault(ani => ani is HMIAnalogValueStringAnimation) as HMIAnalogValueStringAnimation;
                // Only the first analog string animation is used, and its expression table is
                // scanned for text entries.
                if (analogValueStringAnimation != null)
                {
                    // id is the entry's position in the expression table and is counted for every
                    // entry, not only text ones. For example, entries of another type, then text,
                    // then text give leaves Item@1 and Item@2.
                    int id = 0;
                    // Leaves are collected here first so the animation and ExpressionTable nodes
                    // are created only when at least one text entry exists.
                    var expressionTable = new CrossRefModelCollection();
                    foreach (var item in analogValueStringAnimation.ExpressionTable)
                    {
                        // Each table entry is cast to HMIDiscreteItem and its Value is tested as a
                        // DisplayItem. Entries whose Value is not a DisplayItem add no leaf but
                        // still advance id.
                        var discreteItem = ((HMIDiscreteItem)item).Value as DisplayItem;
                        if (discreteItem != null)
                        {
                            // Only text-type display items carry translatable text; other display
                            // item types are counted but not listed.
                            if (discreteItem.Type == DisplayItemType.Text)
                            {
                                // Leaf name and caption are both "Item@" plus the table position,
                                // and Text holds the display item's Value.
                                CrossRefModel trueTextModel = new CrossRefModel()
                                {
                                    Name = "Item" + "@" + id.ToString(),
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = discreteItem.Value,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = "Item" + "@" + id.ToString(),
                                            DisplayType = "Property",
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                        }
                                    }
                                };
                                expressionTable.Add(trueTextModel);
                            }
                        }
                        // Incremented outside both ifs, which is what ties each leaf name to its
                        // position in the table rather than to its rank among text entries.
                        id++;
                    }
                    // An analog animation without any text entry adds nothing, unlike the discrete
                    // animation which is always attached.
                    if (expressionTable.Count > 0)
                    {
                        // Animation node named by the runtime type name and captioned by
                        // HMIAnimationManager, as for the discrete animation.
                        CrossRefModel animationModel = new CrossRefModel()
                        {
                            Name = analogValueStringAnimation.GetType().Name,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = true,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = HMIAnimationManager.GetDisplayName(analogValueStringAnimation.GetType().Name),
                                    DisplayType = "Animation",
                                }
                            }
                        };
                        // Intermediate node, so the path reads control, then animation, then
                        // ExpressionTable, then Item@n.
                        var expressionTableAnimationModel = new CrossRefModel()
                        {
                            Name = "ExpressionTable",
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = true,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = "ExpressionTable",
                                    DisplayType = "ExpressionTable",
                                }
                            }
                        };
                        // Moves the collected leaves under the ExpressionTable node in table
                        // order; the temporary collection is not kept.
                        foreach (var item in expressionTable)
                        {
                            expressionTableAnimationModel.Children.Add(item);
                        }
                        animationModel.Children.Add(expressionTableAnimationModel);
                        controlCrossRefModel.Children.Add(animationModel);
                    }
                }
                // Reused by every GetControlPropertyValue call below. After each call it tells
                // whether the configured path exists on this control.
                bool isExistProperty = false;

                // Groups list no properties of their own in ControlPropertyDic. They get a ToolTip
                // leaf and then one subtree per member.
                if (typeName == "HMIGroup")
                {
                    // ToolTip is read by reflection on the group's runtime type; a null value
                    // gives a null Text. The leaf is added unconditionally, so a group always has
                    // at least one child and is never dropped by the empty check at the end.
                    object hmiGroupTooltipObj = (child as SCADA.HMI.Windows.HMIGroups.HMIGroup).GetType().GetProperty("ToolTip").GetValue(child, null);
                    CrossRefModel groupToolTipCrossRefModel = new CrossRefModel()
                    {
                        Name = "ToolTip",
                        ModelInfo = new ModelInfo()
                        {
                            Text = hmiGroupTooltipObj == null ? null : hmiGroupTooltipObj.ToString(),
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                DisplayName = GetCurrentCulturePropertyTitle(typeName, "ToolTip"),
                                DisplayType = "Property",
                            }
                        }
                    };
                    controlCrossRefModel.Children.Add(groupToolTipCrossRefModel);
                    // Members are handled by this same method, so groups nest to any depth. A
                    // member that returns null, whether unlisted or empty, is skipped.
                    foreach (var item in (child as SCADA.HMI.Windows.HMIGroups.HMIGroup).Children)
                    {
                        var controlmodel = this.GetPropertyCrossRefModel(item) as CrossRefModel;
                        if (controlmodel != null)
                        {
                            controlCrossRefModel.Children.Add(controlmodel);
                        }
                    }
                }
                else
                {
                    // Each entry listed for this type in ControlPropertyDic is a property name or
                    // a dotted path, read from the control by reflection.
                    foreach (string propertyName in SearchAndReplaceHelper.ControlPropertyDic[typeName])
                    {
                        // The out flag tells a missing property apart from one whose value is
                        // null. A missing one is skipped entirely, while an existing property with
                        // a null value still gets a leaf with null Text.
                        object propertyValue = GetControlPropertyValue(child, propertyName, out isExistProperty);
                        if (!isExistProperty)
                        {
                            continue;
                        }
                        // Leaf named by the configured path. For the caption,
                        // GetMappedPropertyName may first swap the path for another key, and a key
                        // that GetCurrentCulturePropertyTitle doesn't know is shown as it stands.
                        CrossRefModel propertyModel = new CrossRefModel()
                        {
                            Name = propertyName,
                            ModelInfo = new ModelInfo()
                            {
                                Text = propertyValue == null ? null : propertyValue.ToString(),
                                TypeInfo = new TypeInfo()
                                {
                                    CrossRefType = CrossRefType.MultiLanguageProperty,
                                    DisplayName = GetCurrentCulturePropertyTitle(typeName, GetMappedPropertyName(typeName, propertyName)),
                                    DisplayType = "Property",
                                }
                            }
                        };
                        controlCrossRefModel.Children.Add(propertyModel);
                    }
                    // Adds the structures a flat property list can't express: combo box items, and
                    // chart axes and series. Types without a case here keep only the flat property
                    // leaves.
                    switch (typeName)
                    {
                        case "HMIComboBox":
                            // Container for the combo box items, named with the "@MTL" suffix and
                            // captioned by the WindowSubGroups resource. It is attached even when
                            // the collection is empty.
                            CrossRefModel ItemCollectionRefModel = new CrossRefModel
                            {
                                Name = "HMIItemCollection" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.WindowSubGroups,
                                        DisplayType = "HMIItemCollection",
                                    }
                                }
                            };
                            // Items are read by index, so each item node can carry its position in
                            // its name.
                            var hmiItemCollection = (child as SCADA.HMI.Windows.HMIControls.HMIComboBox).ItemCollection;
                            for (int i = 0; i < hmiItemCollection.Count; i++)
                            {
                                // The node name uses the zero-based index while the caption uses i
                                // + 1. For example, the first item is named Item@0 and captioned
                                // with the WindowMember text followed by 1.
                                CrossRefModel HMIComboItemCrossRefModel = new CrossRefModel
                                {
                                    Name = "Item" + "@" + i,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = Resources.Resource.WindowMember + (i + 1),
                                            DisplayType = "HMIComboItem",
                                        }
                                    }
                                };
                                // Text is read by reflection from the item's runtime type, so any
                                // item type exposing a public Text property works. The value is
                                // converted with ToString, and null stays null.
                                object ItemTextObj = hmiItemCollection[i].GetType().GetProperty("Text").GetValue(hmiItemCollection[i], null);
                                CrossRefModel TextCrossRefModel = new CrossRefModel
                                {
                                    Name = "Text",
                                    ModelInfo = new ModelInfo
                                    {
                                        Text = ItemTextObj == null ? null : ItemTextObj.ToString(),
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = GetCurrentCulturePropertyTitle("HMIComboBox", "Text"),
                                            DisplayType = "Property",
                                        }
                                    }
                                };
                                // Each item node wraps a single Text leaf, so the path reads
                                // control, then item collection, then Item@i, then Text.
                                HMIComboItemCrossRefModel.Children.Add(TextCrossRefModel);
                                ItemCollectionRefModel.Children.Add(HMIComboItemCrossRefModel);
                            }
                            // Marks the control node as a combo box, giving DisplayType
                            // "Control:HMIComboBox".
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIComboBox");
                            controlCrossRefModel.Children.Add(ItemCollectionRefModel);
                            break;

                        case "HMIRtLineChart":
                            // Real-time line chart: a date-time axis, a numeric axis and the
                            // series list, each under its own "@MTL" container captioned from the
                            // resources.
                            var datetimeRtAxis = (child as LantaDex.HMI.Charts.HMIRtLineChart).DatetimeAxis;
                            CrossRefModel rtChartDateTimeAxisModel = new CrossRefModel
                            {
                                Name = "DatetimeAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedDatetimeAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // Header leaf holding DevTextInfo.Text of the axis object. typeName is
                            // passed on, but it only affects the "Text" caption, so the leaf is
                            // captioned with the Header title.
                            var dateTimeAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(datetimeRtAxis, trendChartHeaderPropertyName, typeName, "Header");
                            rtChartDateTimeAxisModel.Children.Add(dateTimeAxisHeaderCrossRefModel);
                            // First suffix call in this branch and the only one that changes
                            // DisplayType; the later calls find the colon and do nothing.
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtLineChart");
                            controlCrossRefModel.Children.Add(rtChartDateTimeAxisModel);

                            // Numeric axis handled exactly like the time axis, with its own
                            // container and one header leaf.
                            var numRtAxis = (child as LantaDex.HMI.Charts.HMIRtLineChart).NumericalAxis;
                            //数值轴
                            CrossRefModel rtChartNumAxisModel = new CrossRefModel
                            {
                                Name = "NumericalAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            var numAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(numRtAxis, trendChartHeaderPropertyName, typeName, "Header");
                            rtChartNumAxisModel.Children.Add(numAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtLineChart");
                            controlCrossRefModel.Children.Add(rtChartNumAxisModel);

                            //序列
                            CrossRefModel rtChartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesList",
                                    }
                                }
                            };
                            // Counts every series, so node names are the series Name plus @0, @1
                            // and so on in list order. Two series with the same Name still get
                            // distinct node names.
                            int rtLineChartSeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HMIRtLineChart).SeriesList)
                            {
                                // Series node named from the series' Name and its index, and
                                // captioned with the bare Name.
                                CrossRefModel rtChartSeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + rtLineChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // A series gets a vertical-axis child only when its FixAxisConfig
                                // has a MaxMinExpression. Otherwise the series node stays
                                // childless but is still listed in the container.
                                if (item.FixAxisConfig.MaxMinExpression != null)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    // The header is read from FixAxisConfig itself. typeName null
                                    // does not change the caption, since the Header title ignores
                                    // the element name.
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.FixAxisConfig, trendChartHeaderPropertyName, null, "Header");
                                    verticalAxisModel.Children.Add(axis);
                                    rtChartSeriesModel.Children.Add(verticalAxisModel);
                                }
                                // Every series is attached, with or without its vertical-axis
                                // child.
                                rtChartSeriesCollectonModel.Children.Add(rtChartSeriesModel);
                                rtLineChartSeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtLineChart");
                            controlCrossRefModel.Children.Add(rtChartSeriesCollectonModel);

                            break;
                        // Historical line chart: same layout as the real-time chart, read from the
                        // HtLineChart types.
                        case "HMIHtLineChart":
                            var datetimeAxis = (child as LantaDex.HMI.Charts.HtLineChart.HMIHtLineChart).DatetimeAxis;
                            CrossRefModel chartDateTimeAxisModel = new CrossRefModel
                            {
                                Name = "DatetimeAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedDatetimeAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };


                            // Date-time axis header read through DevTextInfo.Text and captioned
                            // with the Header title.
                            var axisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(datetimeAxis, trendChartHeaderPropertyName, typeName, "Header");
                            chartDateTimeAxisModel.Children.Add(axisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIHtLineChart");
                            controlCrossRefModel.Children.Add(chartDateTimeAxisModel);

                            var numAxis = (child as LantaDex.HMI.Charts.HtLineChart.HMIHtLineChart).NumericalAxis;
                            //数值轴
                            CrossRefModel chartNumAxisModel = new CrossRefModel
                            {
                                Name = "NumericalAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // Numeric axis header, built the same way as the time axis header.
                            var htNumAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(numAxis, trendChartHeaderPropertyName, typeName, "Header");
                            chartNumAxisModel.Children.Add(htNumAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIHtLineChart");
                            controlCrossRefModel.Children.Add(chartNumAxisModel);

                            //序列
                            CrossRefModel chartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesList",
                                    }
                                }
                            };
                            // Index restarts at zero for this chart's series.
                            int htLineChartSeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HtLineChart.HMIHtLineChart).SeriesList)
                            {
                                CrossRefModel chartSeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + htLineChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "Series",
                                        }
                                    }
                                };

                                // Same vertical-axis rule as the real-time chart: a series only
                                // gets one when its FixAxisConfig has a MaxMinExpression.
                                if (item.FixAxisConfig.MaxMinExpression != null)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.FixAxisConfig, trendChartHeaderPropertyName, null, "Header");
                                    verticalAxisModel.Children.Add(axis);
                                    chartSeriesModel.Children.Add(verticalAxisModel);

                                }

                                chartSeriesCollectonModel.Children.Add(chartSeriesModel);
                                htLineChartSeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIHtLineChart");
                            controlCrossRefModel.Children.Add(chartSeriesCollectonModel);

                            break;
                        case "HMITrendChart":
                            // Trend charts are built by a separate overload that casts to its own
                            // HMITrendChart type.
                            AddHMITrendChartMultiLanguageProperty(child, controlCrossRefModel);
                            break;
                        // XY chart: X and Y numeric axes, the real-time SeriesList and the
                        // historical SeriesListConfig, giving four containers in that order.
                        case "HMIRtXyChart":
                            var xNumRtAxis = (child as LantaDex.HMI.Charts.HMIRtXyChart).XyChartNumXAxis;
                            //数值轴
                            CrossRefModel xyRtChartNumXAxisModel = new CrossRefModel
                            {
                                Name = "XyChartNumXAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedXAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // X axis header read from XyChartNumXAxis and captioned with the
                            // Header title.
                            var numRtXAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(xNumRtAxis, trendChartHeaderPropertyName, typeName, "Header");
                            xyRtChartNumXAxisModel.Children.Add(numRtXAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtXyChart");
                            controlCrossRefModel.Children.Add(xyRtChartNumXAxisModel);


                            var yNumRtAxis = (child as LantaDex.HMI.Charts.HMIRtXyChart).XyChartNumYAxis;
                            //数值轴
                            CrossRefModel xyRtChartNumAxisModel = new CrossRefModel
                            {
                                Name = "XyChartNumYAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedYAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // Y axis header read from XyChartNumYAxis, built the same way.
                            var numRtAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(yNumRtAxis, trendChartHeaderPropertyName, typeName, "Header");
                            xyRtChartNumAxisModel.Children.Add(numRtAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtXyChart");
                            controlCrossRefModel.Children.Add(xyRtChartNumAxisModel);


                            CrossRefModel xyRtChartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedXYSeries + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedXYSeries,
                                        DisplayType = "SeriesList",
                                    }
                                }
                            };

                            // Real-time series are indexed from 0 in list order.
                            int xyRtChartSeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HMIRtXyChart).SeriesList)
                            {
                                CrossRefModel xyRtChartSeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + xyRtChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // Same MaxMinExpression rule for the vertical axis as in the line
                                // charts.
                                if (item.FixAxisConfig.MaxMinExpression != null)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.FixAxisConfig, trendChartHeaderPropertyName, null, "Header");
                                    verticalAxisModel.Children.Add(axis);
                                    xyRtChartSeriesModel.Children.Add(verticalAxisModel);
                                }
                                xyRtChartSeriesCollectonModel.Children.Add(xyRtChartSeriesModel);
                                xyRtChartSeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtXyChart");
                            controlCrossRefModel.Children.Add(xyRtChartSeriesCollectonModel);

                            // Historical series get their own container, named from
                            // AdvancedXYHistorySeries and typed SeriesListConfig.
                            CrossRefModel xyRtChartHistorySeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedXYHistorySeries + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedXYHistorySeries,
                                        DisplayType = "SeriesListConfig",
                                    }
                                }
                            };

                            // Separate counter, so the first historical series is again @0 in this
                            // object path.
                            int xyRtChartHistorySeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HMIRtXyChart).SeriesListConfig)
                            {
                                // Historical series nodes are typed SeriesConfig, while real-time
                                // ones are typed Series.
                                CrossRefModel xyRtChartHistorySeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + xyRtChartHistorySeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "SeriesConfig",
                                        }
                                    }
                                };
                                // Historical series follow the same vertical-axis rule as the
                                // real-time ones.
                                if (item.FixAxisConfig.MaxMinExpression != null)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.FixAxisConfig, trendChartHeaderPropertyName, null, "Header");
                                    verticalAxisModel.Children.Add(axis);
                                    xyRtChartHistorySeriesModel.Children.Add(verticalAxisModel);
                                }
                                xyRtChartHistorySeriesCollectonModel.Children.Add(xyRtChartHistorySeriesModel);
                                xyRtChartHistorySeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtXyChart");
                            controlCrossRefModel.Children.Add(xyRtChartHistorySeriesCollectonModel);

                            break;
                        case "HMIExtensionChart":
                            // The axis config must be a AxisModel or a subclass of it.
                            // Otherwise 'as' gives null, and GetControlPropertyValue cannot start
                            // from a null object.
                            var xExtensionChart = (child as LantaDex.HMI.Charts.HMIExtensionChart).XAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.AxisModel;
                            //数值轴
                            CrossRefModel ExtensionChartNumXAxisModel = new CrossRefModel
                            {
                                Name = "XAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedHorizontalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // Built like the other axis headers, but its caption is overwritten
                            // right after with the ExtendHeader title.
                            var extensionChartNumXAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(xExtensionChart, trendChartHeaderPropertyName, typeName, "Header");
                            extensionChartNumXAxisHeaderCrossRefModel.ModelInfo.TypeInfo.DisplayName = GetCurrentCulturePropertyTitle(typeName, "ExtendHeader");
                            ExtensionChartNumXAxisModel.Children.Add(extensionChartNumXAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIExtensionChart");
                            controlCrossRefModel.Children.Add(ExtensionChartNumXAxisModel);

                            // Y axis config is cast to AxisModel the same way as the X axis
                            // config.
                            var yExtensionChart = (child as LantaDex.HMI.Charts.HMIExtensionChart).YAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.AxisModel;
                            CrossRefModel ExtensionChartNumYAxisModel = new CrossRefModel
                            {
                                Name = "YAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            var extensionChartNumYAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(yExtensionChart, trendChartHeaderPropertyName, typeName, "Header");
                            // Same ExtendHeader caption override as for the X axis.
                            extensionChartNumYAxisHeaderCrossRefModel.ModelInfo.TypeInfo.DisplayName = GetCurrentCulturePropertyTitle(typeName, "ExtendHeader");
                            ExtensionChartNumYAxisModel.Children.Add(extensionChartNumYAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIExtensionChart");
                            controlCrossRefModel.Children.Add(ExtensionChartNumYAxisModel);

                            CrossRefModel ExtensionChartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesList",
                                    }
                                }
                            };

                            // Index counts every series in SeriesList, starting at 0.
                            int ExtensionChartSeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HMIExtensionChart).SeriesList)
                            {
                                CrossRefModel ExtensionChartSeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + ExtensionChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // Extension chart series get a vertical-axis child only when their
                                // reset axis config is a NumericalAxisModel. The line charts use
                                // the MaxMinExpression test instead.
                                if (item.YResetAxisConfig.AxisConfig is LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    // The header is read from the reset axis config, and
                                    // showProperty gives the ExtendHeader caption directly, with
                                    // no override afterwards.
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.YResetAxisConfig.AxisConfig, trendChartHeaderPropertyName, null, "ExtendHeader");
                                    verticalAxisModel.Children.Add(axis);
                                    ExtensionChartSeriesModel.Children.Add(verticalAxisModel);
                                }
                                ExtensionChartSeriesCollectonModel.Children.Add(ExtensionChartSeriesModel);
                                ExtensionChartSeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIExtensionChart");
                            controlCrossRefModel.Children.Add(ExtensionChartSeriesCollectonModel);

                            break;
                        // Real-time column chart: the axes come from XAxis.AxisModel and
                        // YAxis.AxisModel, and the series follow the extension chart's
                        // NumericalAxisModel rule.
                        case "HMIRtColumnChart":
                            var xRtColAxis = (child as LantaDex.HMI.Charts.HMIRtColumnChart).XAxis.AxisModel;
                            //数值轴
                            CrossRefModel rtColumnChartNumXAxisModel = new CrossRefModel
                            {
                                Name = "XAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedHorizontalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // X axis header read from the axis model, then captioned with
                            // ExtendHeader on the next line.
                            var rtColNumXAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(xRtColAxis, trendChartHeaderPropertyName, typeName, "Header");
                            rtColNumXAxisHeaderCrossRefModel.ModelInfo.TypeInfo.DisplayName = GetCurrentCulturePropertyTitle(typeName, "ExtendHeader");
                            rtColumnChartNumXAxisModel.Children.Add(rtColNumXAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtColumnChart");
                            controlCrossRefModel.Children.Add(rtColumnChartNumXAxisModel);


                            var yRtColAxis = (child as LantaDex.HMI.Charts.HMIRtColumnChart).YAxis.AxisModel;
                            CrossRefModel rtColumnChartNumAxisModel = new CrossRefModel
                            {
                                Name = "YAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // Y axis header, read from the Y axis model and re-captioned as below.
                            var rtColAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(yRtColAxis, trendChartHeaderPropertyName, typeName, "Header");
                            //图表类型需要特殊处理，翻译为扩展用标题
                            rtColAxisHeaderCrossRefModel.ModelInfo.TypeInfo.DisplayName = GetCurrentCulturePropertyTitle(typeName, "ExtendHeader");
                            rtColumnChartNumAxisModel.Children.Add(rtColAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtColumnChart");
                            controlCrossRefModel.Children.Add(rtColumnChartNumAxisModel);


                            CrossRefModel rtColumnChartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesList",
                                    }
                                }
                            };
                            // Series index starts at 0 and counts every series.
                            int rtColumnChartSeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HMIRtColumnChart).SeriesList)
                            {
                                CrossRefModel rtColumnChartSeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + rtColumnChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // Same NumericalAxisModel test as the extension chart.
                                if (item.YResetAxisConfig.AxisConfig is LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    var headerObj = item.YResetAxisConfig.AxisConfig.GetType().GetProperty("ExtendHeader").GetValue(item.YResetAxisConfig.AxisConfig, null);
                                    // Header read from the reset axis config and captioned
                                    // ExtendHeader through showProperty.
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.YResetAxisConfig.AxisConfig, trendChartHeaderPropertyName, null, "ExtendHeader");
                                    verticalAxisModel.Children.Add(axis);
                                    rtColumnChartSeriesModel.Children.Add(verticalAxisModel);
                                }
                                rtColumnChartSeriesCollectonModel.Children.Add(rtColumnChartSeriesModel);
                                rtColumnChartSeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIRtColumnChart");
                            controlCrossRefModel.Children.Add(rtColumnChartSeriesCollectonModel);
                            break;
                        case "HMIHtColumnChart":
                            // The historical column chart has a category axis and a numerical
                            // axis. The numerical axis container is named
                            // "ColumnNumericalAxis@MTL", as on the XML path.
                            LantaDex.HMI.Charts.Axis.HMICategoryAxis categoryAxis = (child as LantaDex.HMI.Charts.HMIHtColumnChart).CategoryAxis;
                            //传入类别轴
                            CrossRefModel categoryAxisModel = new CrossRefModel
                            {
                                Name = "CategoryAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedCategoryAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };


                            // Category axis header, using the plain Header title, unlike the
                            // real-time column chart.
                            var categoryAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(categoryAxis, trendChartHeaderPropertyName, typeName, "Header");
                            categoryAxisModel.Children.Add(categoryAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIHtColumnChart");
                            controlCrossRefModel.Children.Add(categoryAxisModel);

                            // Numeric axis object of the historical column chart.
                            LantaDex.HMI.Charts.ViewModel.HtColumnChartNumAxis columnNumAxis = (child as LantaDex.HMI.Charts.HMIHtColumnChart).ColumnNumericalAxis;
                            CrossRefModel columnChartNumAxisModel = new CrossRefModel
                            {
                                Name = "ColumnNumericalAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };

                            // Its header leaf is built through the same DevTextInfo.Text path.
                            var columnNumAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(columnNumAxis, trendChartHeaderPropertyName, typeName, "Header");
                            columnChartNumAxisModel.Children.Add(columnNumAxisHeaderCrossRefModel);
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIHtColumnChart");
                            controlCrossRefModel.Children.Add(columnChartNumAxisModel);

                            CrossRefModel columnChartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesList",
                                    }
                                }
                            };
                            // Series are taken from SeriesCollection rather than a SeriesList
                            // property, and indexed from 0.
                            int columnChartSeriesIndex = 0;
                            foreach (var item in (child as LantaDex.HMI.Charts.HMIHtColumnChart).SeriesCollection)
                            {
                                CrossRefModel columnChartSeriesModel = new CrossRefModel
                                {
                                    Name = item.Name + "@" + columnChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = item.Name,
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // Vertical axis only when FixAxisConfig has a MaxMinExpression, as
                                // in the line charts.
                                if (item.FixAxisConfig.MaxMinExpression != null)
                                {
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };
                                    var headerProperty = item.FixAxisConfig.GetType().GetProperty("Header").GetValue(item.FixAxisConfig, null);
                                    // Header read from FixAxisConfig, captioned with the Header
                                    // title.
                                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.FixAxisConfig, trendChartHeaderPropertyName, null, "Header");
                                    verticalAxisModel.Children.Add(axis);
                                    columnChartSeriesModel.Children.Add(verticalAxisModel);

                                }
                                columnChartSeriesCollectonModel.Children.Add(columnChartSeriesModel);
                                columnChartSeriesIndex++;
                            }
                            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMIHtColumnChart");
                            controlCrossRefModel.Children.Add(columnChartSeriesCollectonModel);

                            break;
                        default:
                            break;
                    }
                }
                // Drops controls that produced no child at all, for example a listed type whose
                // paths all failed to resolve and which has no text animation. Groups and the
                // switch cases always add at least one node, so they never reach this null.
                if (controlCrossRefModel.Children.Count <= 0)
                {
                    return null;
                }

                return controlCrossRefModel;
            }
            // Types that are not listed return null at once, without any inspection.
            return null;
        }

        /// <summary>
        /// Turns a configured property path into the key used for the caption lookup. Both the type
        /// and the property must be present in ControlPropertyMapDic; otherwise the path comes back
        /// unchanged.
        /// </summary>
        private string GetMappedPropertyName(string typeName, string propertyName)
        {
            // Both dictionary levels are checked with ContainsKey before indexing, so a missing
            // type or property falls through to the original name instead of throwing.
            if (SearchAndReplaceHelper.ControlPropertyMapDic.ContainsKey(typeName) && SearchAndReplaceHelper.ControlPropertyMapDic[typeName].ContainsKey(propertyName))
                return SearchAndReplaceHelper.ControlPropertyMapDic[typeName][propertyName];
            return propertyName;
        }

        /// <summary>
        /// XML counterpart of the panel overload: each element directly under the document's root
        /// element is a candidate control, and the same duplicate-name handling applies.
        /// </summary>
        public CrossRefModel Search(XmlDocument document)
        {
            CrossRefModel windowCrossRefModel = new CrossRefModel();
            // SelectNodes("*") selects only element children of the root, so text and comment
            // nodes are never passed on.
            XmlNodeList children = document.DocumentElement.SelectNodes("*");
            // A root with no elements yields an empty window model rather than null.
            if (children == null || children.Count == 0)
            {
                return windowCrossRefModel;
            }
            foreach (XmlNode xmlNode in children)
            {
                // ControlCrossRefModel filters by tag name and catches its own exceptions,
                // returning null, so one failing control is skipped rather than ending the search.
                var controlCrossRefModel = this.ControlCrossRefModel(xmlNode);
                if (controlCrossRefModel == null)
                {
                    continue;
                }
                try
                {
                    windowCrossRefModel.Children.Add(controlCrossRefModel);
                }
                catch(Exception e)
                {
                    bool isRepeatName = false;
                    foreach (CrossRefModel item in windowCrossRefModel.Children)
                    {
                        // Same ordinal name comparison as in the panel overload.
                        if (string.Equals(item.Name, (controlCrossRefModel as CrossRefModel).Name))
                        {
                            isRepeatName = true;
                            // The window name for the warning is derived from BaseURI. Slashes
                            // become backslashes, the last segment is taken, and then the part
                            // before its first dot is used. For example, a URI ending in
                            // /Windows/Main.xml gives Main.xml and then Main. An empty BaseURI
                            // gives an empty name.
                            string path = document.BaseURI.Replace('/', '\\').Split(new char[] { '\\' }).LastOrDefault();
                            LantaDex.HMI.Core.Common.CoreLogger.Warn(path.Split(new char[] { '.' }).FirstOrDefault() + " " + Resources.Resource.RepeatedControlName + " " + ((CrossRefModel)item).Name);
                            continue;
                        }
                    }
                    // Any failure that isn't a name clash logs the exception object and discards
                    // the whole window model by returning null.
                    if (!isRepeatName)
                    {
                        LantaDex.HMI.Core.Common.CoreLogger.Error(e);
                        return null;
                    }
                }
            }
            // Returned with only the controls that were added; clashing ones were logged and left
            // out.
            return windowCrossRefModel;
        }

        /// <summary>
        /// Recognizes series child elements that hold axis settings by substring. Any tag
        /// containing "AxisConfig" or "MultiNumAxis" counts, wherever the substring occurs in the
        /// name.
        /// </summary>
        private bool IsAxisConfig(string nodeName)
        {
            return nodeName.Contains("AxisConfig") || nodeName.Contains("MultiNumAxis");
        }

        /// <summary>
        /// XML counterpart of GetPropertyCrossRefModel, keyed by the element's tag name instead of
        /// a runtime type name. Everything runs inside one try, so an exception anywhere while
        /// reading this element is logged and this call returns null. A failure inside a group
        /// member only drops that member, since the member's own call catches it.
        /// </summary>
        private object ControlCrossRefModel(XmlNode node)
        {
            try
            {
                // The tag must be a ControlPropertyDic key or HMIGroup. Other elements, such as
                // property elements met while walking a group, return null here.
                if (!SearchAndReplaceHelper.ControlPropertyDic.ContainsKey(node.Name) && node.Name != "HMIGroup")
                {
                    return null;
                }
                // NamePath holds a dotted path whose last segment is the control's own name. For
                // example, "Main.Group1.Button1" gives "Button1".
                var namePath = this.GetAttributeValue(node, "NamePath");
                string name = namePath.Split(new char[] { '.' }).Last();
                // A missing or empty NamePath splits into a single empty segment, because the
                // attribute reader returns an empty string. The Name attribute is then tried, and
                // after that the tag name.
                if (string.IsNullOrEmpty(name))
                {
                    name = this.GetAttributeValue(node, "Name");
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = node.Name;
                }
                // Control node named and captioned by the resolved name, in the same shape as the
                // object path's control node.
                CrossRefModel controlCrossRefModel = new CrossRefModel()
                {
                    Name = name,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo
                        {
                            CrossRefType = CrossRefType.MultiLanguageProperty,
                            DisplayName = name,
                            DisplayType = "Control",
                        }
                    }
                };
                //统一放在HMIElement的动画列表中
                if (node.HasChildNodes)
                {
                    // The first child whose tag ends with "Animations" is taken as the animation
                    // list; only that one child is searched for text animations.
                    var hmiAnimationsNode = node.ChildNodes.ToList<XmlNode>().FirstOrDefault(str => str.Name.EndsWith("Animations"));
                    // The pattern both null-checks the found node and binds it as hmiAnimations.
                    if (hmiAnimationsNode is XmlNode hmiAnimations)
                    {
                        //discrete类型
                        var discreteValueDisplayAnimation = hmiAnimations.ChildNodes.ToList<XmlNode>().FirstOrDefault(child => child.Name.Equals("HMIDiscreteValueDisplayAnimation"));
                        if (discreteValueDisplayAnimation != null)
                        {
                            // Named by the fixed tag name, which is also the key passed to
                            // HMIAnimationManager for the caption.
                            CrossRefModel animationModel = new CrossRefModel()
                            {
                                Name = "HMIDiscreteValueDisplayAnimation",
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = true,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = HMIAnimationManager.GetDisplayName("HMIDiscreteValueDisplayAnimation"),
                                        DisplayType = "Animation",
                                    }
                                }
                            };

                            // TrueText and FalseText come from attributes of the animation
                            // element. A missing attribute gives an empty Text, not null.
                            CrossRefModel trueTextModel = new CrossRefModel()
                            {
                                Name = "TrueText",
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = GetAttributeValue(discreteValueDisplayAnimation, "TrueText"),
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = "TrueText",
                                        DisplayType = "Property",
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                    }
                                }
                            };
                            CrossRefModel falseTextModel = new CrossRefModel()
                            {
                                Name = "FalseText",
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = GetAttributeValue(discreteValueDisplayAnimation, "FalseText"),
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = "FalseText",
                                        DisplayType = "Property",
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                    }
                                }
                            };
                            animationModel.Children.Add(trueTextModel);
                            animationModel.Children.Add(falseTextModel);

                            // Attached unconditionally, as in the object path, so a discrete
                            // animation alone keeps the control in the tree.
                            controlCrossRefModel.Children.Add(animationModel);
                        }

                        //analog 类型
                        var analogValueStringAnimation = hmiAnimations.ChildNodes.ToList<XmlNode>().FirstOrDefault(child => child.Name.Equals("HMIAnalogValueStringAnimation"));
                        // The pattern null-checks the found analog animation element and names it
                        // for the code below.
                        if (analogValueStringAnimation is XmlNode HMIAnalogValueStringAnimation)
                        {
                            int id = 0;
                            CrossRefModelCollection expressionTable = new CrossRefModelCollection();

                            // GetElementsByTagName searches every descendant, so DisplayItem
                            // elements at any depth under the animation are counted, in document
                            // order.
                            var discreteItems = ((XmlElement)HMIAnalogValueStringAnimation).GetElementsByTagName("DisplayItem");
                            if (discreteItems != null)
                            {
                                foreach (XmlElement discreteItem in discreteItems)
                                {
                                    // GetAttribute returns an empty string for an absent
                                    // attribute, so an item without a Type attribute is never
                                    // treated as text.
                                    var Value = discreteItem.GetAttribute("Value");
                                    string type = discreteItem.GetAttribute("Type");
                                    // Compares with the enum member's name, that is, the string
                                    // "Text".
                                    if (type == DisplayItemType.Text.ToString())
                                    {
                                        CrossRefModel trueTextModel = new CrossRefModel()
                                        {
                                            Name = "Item" + "@" + id.ToString(),
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = Value,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    DisplayName = "Item" + "@" + id.ToString(),
                                                    DisplayType = "Property",
                                                    CrossRefType = CrossRefType.MultiLanguageProperty,
                                                }
                                            }
                                        };
                                        expressionTable.Add(trueTextModel);
                                    }
                                    // id advances for every DisplayItem, text or not, keeping leaf
                                    // names tied to item positions as in the object path.
                                    id++;
                                }
                            }
                            // As in the object path, the animation is added only when at least one
                            // text item was found.
                            if (expressionTable.Count > 0)
                            {
                                // Animation node named by its tag name, which also keys the
                                // caption lookup.
                                CrossRefModel animationModel = new CrossRefModel()
                                {
                                    Name = HMIAnalogValueStringAnimation.Name,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = true,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = HMIAnimationManager.GetDisplayName(HMIAnalogValueStringAnimation.Name),
                                            DisplayType = "Animation",
                                        }
                                    }
                                };

                                CrossRefModel expressionTableModel = new CrossRefModel()
                                {
                                    Name = "ExpressionTable",
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = true,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = "ExpressionTable",
                                            DisplayType = "ExpressionTable",
                                        }
                                    }
                                };
                                foreach (var item in expressionTable)
                                {
                                    expressionTableModel.Children.Add(item);
                                }
                                animationModel.Children.Add(expressionTableModel);
                                controlCrossRefModel.Children.Add(animationModel);
                            }
                        }
                    }
                }


                // Not set by the XML branch below; property existence is not checked on this path.
                bool isExistProperty = false;
                if (node.Name == "HMIGroup")
                {
                    // ToolTip leaf from the element's ToolTip attribute. It is always added, so a
                    // group element always returns a model.
                    CrossRefModel groupToolTipCrossRefModel = new CrossRefModel()
                    {
                        Name = "ToolTip",
                        ModelInfo = new ModelInfo()
                        {
                            Text = this.GetAttributeValue(node, "ToolTip"),
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                DisplayName = GetCurrentCulturePropertyTitle(node.Name, "ToolTip"),
                                DisplayType = "Property",
                            }
                        }
                    };
                    controlCrossRefModel.Children.Add(groupToolTipCrossRefModel);
                    // Every child node is tried, including animation lists, property elements and
                    // non-element nodes. Those whose names fail the filter at the top return null
                    // and are skipped.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        var controlmodel = this.ControlCrossRefModel(child) as CrossRefModel;
                        if (controlmodel != null)
                        {
                            controlCrossRefModel.Children.Add(controlmodel);
                        }
                    }
                }
                else
                {
                    // Unlike the object path, a leaf is made for each listed property even when
                    // the attribute is absent; its Text is then an empty string.
                    foreach (string propertyName in SearchAndReplaceHelper.ControlPropertyDic[node.Name])
                    {
                        // A dotted path is followed through child elements by GetAttributeValue.
                        // For example, "DevTextInfo.Text" reads the Text attribute of the first
                        // child of the element whose tag ends with DevTextInfo.
                        CrossRefModel propertyModel = new CrossRefModel()
                        {
                            Name = propertyName,
                            ModelInfo = new ModelInfo()
                            {
                                Text = this.GetAttributeValue(node, propertyName),
                                TypeInfo = new TypeInfo
                                {
                                    CrossRefType = CrossRefType.MultiLanguageProperty,
                                    DisplayName = GetCurrentCulturePropertyTitle(node.Name, this.GetMappedPropertyName(node.Name, propertyName)),
                                    DisplayType = "Property",
                                }
                            }
                        };
                        controlCrossRefModel.Children.Add(propertyModel);
                    }

                    switch (node.Name)
                    {
                        case "HMIComboBox":
                            // Items are read from the element's first child. The container is
                            // built only when that child exists, with one entry per node beneath
                            // it.
                            if (node.HasChildNodes && node.FirstChild != null)
                            {
                                CrossRefModel ItemCollectionRefModel = new CrossRefModel
                                {
                                    Name = "HMIItemCollection" + "@MTL",
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = Resources.Resource.WindowSubGroups,
                                            DisplayType = "HMIItemCollection",
                                        }
                                    }
                                };
                                // All child nodes of the first child are taken as items, in
                                // document order.
                                var hmiItemCollection = node.FirstChild.ChildNodes;
                                for (int i = 0; i < hmiItemCollection.Count; i++)
                                {
                                    // Same naming as the object path: Item@0 captioned as
                                    // WindowMember followed by 1.
                                    CrossRefModel HMIComboItemCrossRefModel = new CrossRefModel
                                    {
                                        Name = "Item" + "@" + i,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.WindowMember + (i + 1),
                                                DisplayType = "HMIComboItem",
                                            }
                                        }
                                    };

                                    // The item's Text attribute. It is never null here, because
                                    // the reader returns an empty string when the attribute is
                                    // missing.
                                    string ItemTextObj = GetAttributeValue(hmiItemCollection[i], "Text");

                                    CrossRefModel TextCrossRefModel = new CrossRefModel
                                    {
                                        Name = "Text",
                                        ModelInfo = new ModelInfo
                                        {
                                            Text = ItemTextObj == null ? null : ItemTextObj.ToString(),
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = GetCurrentCulturePropertyTitle(node.Name, "Text"),
                                                DisplayType = "Property",
                                            }
                                        }
                                    };
                                    HMIComboItemCrossRefModel.Children.Add(TextCrossRefModel);
                                    ItemCollectionRefModel.Children.Add(HMIComboItemCrossRefModel);
                                }
                                controlCrossRefModel.Children.Add(ItemCollectionRefModel);
                            }
                            break;

                        // Real-time line chart in XML. Each child element's tag is cut at its last
                        // dot, so a tag like HMIRtLineChart.DatetimeAxis is matched as
                        // DatetimeAxis.
                        case "HMIRtLineChart":
                            //时间轴

                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    // A tag without a dot is matched whole, and names that match
                                    // no case add nothing.
                                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                                    switch (nodeName)
                                    {
                                        case "DatetimeAxis":
                                            CrossRefModel rtChartDateTimeAxisModel = new CrossRefModel
                                            {
                                                Name = "DatetimeAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedDatetimeAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            // Each child of the axis element is one axis object,
                                            // and each gets a header leaf named
                                            // DevTextInfo.Text@n, with n counting from 0.
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    // The chart's tag is passed as the element name;
                                                    // with the Header title it does not change the
                                                    // caption.
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    rtChartDateTimeAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            // The container is added even if the axis element had
                                            // no children.
                                            controlCrossRefModel.Children.Add(rtChartDateTimeAxisModel);
                                            break;
                                        case "NumericalAxis":
                                            CrossRefModel rtChartNumAxisModel = new CrossRefModel
                                            {
                                                Name = "NumericalAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            // Numeric axis children get header leaves indexed from
                                            // 0, exactly as for the time axis.
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    rtChartNumAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(rtChartNumAxisModel);
                                            break;
                                        case "SeriesCollection":
                                            CrossRefModel rtChartSereisCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                                        DisplayType = "SeriesCollection",
                                                    }
                                                }
                                            };
                                            // Index counts every child of the series collection,
                                            // whatever its tag.
                                            int rtLineChartSeriesIndex = 0;
                                            foreach (XmlNode series in childNode.ChildNodes)
                                            {
                                                // Name attribute, trimmed, plus the index. A series
                                                // without a Name gives names like "@0".
                                                CrossRefModel rtChartSeriesModel = new CrossRefModel
                                                {
                                                    Name = this.GetAttributeValue(series, "Name").Trim() + "@" + rtLineChartSeriesIndex,
                                                    ModelInfo = new ModelInfo
                                                    {
                                                        IsObj = false,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                                            DisplayName = this.GetAttributeValue(series, "Name").Trim(),
                                                            DisplayType = "Series",
                                                        }
                                                    }
                                                };
                                                // A vertical-axis node is made only when the
                                                // ExtendedKeyValues attribute is not blank. This is
                                                // the XML test used where the object path checks
                                                // MaxMinExpression.
                                                if (!string.IsNullOrEmpty(GetAttributeValue(series, "ExtendedKeyValues").Trim()))
                                                {
                                                    string maxValueStr = GetAttributeValue(series, "ExtendedKeyValues").Trim();
                                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                                    {
                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                        ModelInfo = new ModelInfo
                                                        {
                                                            IsObj = false,
                                                            TypeInfo = new TypeInfo
                                                            {
                                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                DisplayType = "VerticalAxis",
                                                            }
                                                        }
                                                    };
                                                    // Headers come from the series children that
                                                    // IsAxisConfig accepts, one per child of each such
                                                    // element. index restarts for each accepted element,
                                                    // so two of them can both yield DevTextInfo.Text@0.
                                                    if (series.HasChildNodes)
                                                    {
                                                        foreach (XmlNode node1 in series.ChildNodes)
                                                        {
                                                            if (IsAxisConfig(node1.Name))
                                                            {
                                                                int index = 0;
                                                                foreach (XmlNode node2 in node1.ChildNodes)
                                                                {
                                                                    var axis = CreateAxisHeaderCrossRefModel(node2.Name, node2, index, "Header");
                                                                    verticalAxisModel.Children.Add(axis);
                                                                    index++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Added even when no accepted element or header was
                                                    // found.
                                                    rtChartSeriesModel.Children.Add(verticalAxisModel);
                                                }
                                                rtChartSereisCollectonModel.Children.Add(rtChartSeriesModel);
                                                rtLineChartSeriesIndex++;
                                            }
                                            controlCrossRefModel.Children.Add(rtChartSereisCollectonModel);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;

                        // Historical line chart in XML, handled with the same tag cases and rules
                        // as the real-time one.
                        case "HMIHtLineChart":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                                    switch (nodeName)
                                    {
                                        case "DatetimeAxis":
                                            CrossRefModel chartDateTimeAxisModel = new CrossRefModel
                                            {
                                                Name = "DatetimeAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedDatetimeAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    // Header leaf per axis object, captioned with the
                                                    // Header title.
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    chartDateTimeAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(chartDateTimeAxisModel);
                                            break;
                                        case "NumericalAxis":
                                            CrossRefModel chartNumAxisModel = new CrossRefModel
                                            {
                                                Name = "NumericalAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    chartNumAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(chartNumAxisModel);
                                            break;
                                        case "SeriesCollection":
                                            CrossRefModel chartSeriesCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                                        DisplayType = "SeriesCollection",
                                                    }
                                                }
                                            };
                                            // Index over all children of the series collection,
                                            // starting at 0.
                                            int htLineChartSeriesIndex = 0;
                                            foreach (XmlNode series in childNode.ChildNodes)
                                            {
                                                CrossRefModel chartSeriesModel = new CrossRefModel
                                                {
                                                    Name = GetAttributeValue(series, "Name").Trim() + "@" + htLineChartSeriesIndex,
                                                    ModelInfo = new ModelInfo
                                                    {
                                                        IsObj = false,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                                            DisplayName = GetAttributeValue(series, "Name").Trim(),
                                                            DisplayType = "Series",
                                                        }
                                                    }
                                                };
                                                // Same ExtendedKeyValues test for the vertical-axis
                                                // node.
                                                if (!string.IsNullOrEmpty(GetAttributeValue(series, "ExtendedKeyValues").Trim()))
                                                {
                                                    string maxValueStr = GetAttributeValue(series, "ExtendedKeyValues").Trim();
                                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                                    {
                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                        ModelInfo = new ModelInfo
                                                        {
                                                            IsObj = false,
                                                            TypeInfo = new TypeInfo
                                                            {
                                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                DisplayType = "VerticalAxis",
                                                            }
                                                        }
                                                    };
                                                    if (series.HasChildNodes)
                                                    {
                                                        foreach (XmlNode node1 in series.ChildNodes)
                                                        {
                                                            if (IsAxisConfig(node1.Name))
                                                            {
                                                                int index = 0;

                                                                foreach (XmlNode node2 in node1.ChildNodes)
                                                                {
                                                                    // The axis child's own tag is passed as element
                                                                    // name, which the Header caption ignores.
                                                                    var axis = CreateAxisHeaderCrossRefModel(node2.Name, node2, index, "Header");
                                                                    verticalAxisModel.Children.Add(axis);
                                                                    index++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    chartSeriesModel.Children.Add(verticalAxisModel);
                                                }
                                                chartSeriesCollectonModel.Children.Add(chartSeriesModel);
                                                htLineChartSeriesIndex++;
                                            }
                                            controlCrossRefModel.Children.Add(chartSeriesCollectonModel);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;

                        case "HMITrendChart":
                            // The XML trend chart overload handles the DateTimeAxis, NumericalAxis
                            // and SeriesCollection tags.
                            AddHMITrendChartMultiLanguageProperty(node, controlCrossRefModel);
                            break;

                        // XY chart in XML: the X and Y axis elements, plus one SeriesCollection
                        // element that holds both kinds of series.
                        case "HMIRtXyChart":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                                    switch (nodeName)
                                    {
                                        case "XyChartNumXAxis":
                                            CrossRefModel xyRtChartNumXAxisModel = new CrossRefModel
                                            {
                                                Name = "XyChartNumXAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedXAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    // Header leaves for each object under the X axis
                                                    // element, indexed from 0.
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    xyRtChartNumXAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(xyRtChartNumXAxisModel);
                                            break;
                                        case "XyChartNumYAxis":
                                            CrossRefModel xyRtChartNumAxisModel = new CrossRefModel
                                            {
                                                Name = "XyChartNumYAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedYAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    // Same for the Y axis element.
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    xyRtChartNumAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(xyRtChartNumAxisModel);
                                            break;
                                        // One SeriesCollection element holds both real-time and
                                        // historical series; below, they are sorted into two
                                        // containers by tag prefix.
                                        case "SeriesCollection":
                                            CrossRefModel xyRtChartSereisCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedXYSeries + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedXYSeries,
                                                        DisplayType = "SeriesList",
                                                    }
                                                }
                                            };

                                            CrossRefModel xyRtChartHistorySereisCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedXYHistorySeries + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedXYHistorySeries,
                                                        DisplayType = "SeriesListConfig",
                                                    }
                                                }
                                            };

                                            // A single counter runs across both kinds. For
                                            // example, two real-time series followed by one
                                            // historical series end in @0, @1 and @2, while the
                                            // object path restarts the historical count at 0.
                                            int xyRtChartSeriesIndex = 0;
                                            foreach (XmlNode series in childNode.ChildNodes)
                                            {
                                                CrossRefModel xyRtChartSeriesModel = new CrossRefModel
                                                {
                                                    Name = GetAttributeValue(series, "Name").Trim() + "@" + xyRtChartSeriesIndex,
                                                    ModelInfo = new ModelInfo
                                                    {
                                                        IsObj = false,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                                            DisplayName = GetAttributeValue(series, "Name").Trim(),
                                                            DisplayType = "Series",
                                                        }
                                                    }
                                                };
                                                // Same ExtendedKeyValues test as the line charts.
                                                if (!string.IsNullOrEmpty(GetAttributeValue(series, "ExtendedKeyValues").Trim()))
                                                {
                                                    string maxValueStr = GetAttributeValue(series, "ExtendedKeyValues").Trim();
                                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                                    {
                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                        ModelInfo = new ModelInfo
                                                        {
                                                            IsObj = false,
                                                            TypeInfo = new TypeInfo
                                                            {
                                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                DisplayType = "VerticalAxis",
                                                            }
                                                        }
                                                    };
                                                    if (series.HasChildNodes)
                                                    {
                                                        foreach (XmlNode node1 in series.ChildNodes)
                                                        {
                                                            if (IsAxisConfig(node1.Name))
                                                            {
                                                                int index = 0;
                                                                foreach (XmlNode node2 in node1.ChildNodes)
                                                                {
                                                                    var axis = CreateAxisHeaderCrossRefModel(node2.Name, node2, index, "Header");
                                                                    verticalAxisModel.Children.Add(axis);
                                                                    index++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    xyRtChartSeriesModel.Children.Add(verticalAxisModel);
                                                }
                                                // Tags starting with HMIRtXy go to the real-time
                                                // container and tags starting with HMIHtXy to the
                                                // historical one. A series with neither prefix is
                                                // built and counted but attached to neither.
                                                if (series.Name.StartsWith("HMIRtXy"))
                                                {
                                                    xyRtChartSereisCollectonModel.Children.Add(xyRtChartSeriesModel);
                                                }
                                                else if (series.Name.StartsWith("HMIHtXy"))
                                                {
                                                    xyRtChartHistorySereisCollectonModel.Children.Add(xyRtChartSeriesModel);
                                                }
                                                xyRtChartSeriesIndex++;
                                            }
                                            // Both containers are added, even when one of them is
                                            // empty.
                                            controlCrossRefModel.Children.Add(xyRtChartSereisCollectonModel);
                                            controlCrossRefModel.Children.Add(xyRtChartHistorySereisCollectonModel);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        // Extension chart in XML, matched by the XAxisType, YAxisType and
                        // SeriesModelCollection tag parts.
                        case "HMIExtensionChart":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                                    switch (nodeName)
                                    {
                                        case "XAxisType":
                                            CrossRefModel ExtensionChartXAxisModel = new CrossRefModel
                                            {
                                                Name = "XAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedHorizontalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            // The header objects sit under an HMIAxisConfig child,
                                            // then under a child whose tag ends with AxisConfig
                                            // and has children. Each object there gives an
                                            // ExtendHeader leaf.
                                            if (childNode.HasChildNodes)
                                            {
                                                foreach (XmlNode item in childNode.ChildNodes)
                                                {
                                                    if (item.Name.Equals("HMIAxisConfig"))
                                                    {
                                                        foreach (var currentNode in item.ChildNodes)
                                                        {
                                                            XmlNode actualNode = currentNode as XmlNode;
                                                            if (actualNode.Name.EndsWith("AxisConfig") && actualNode.HasChildNodes)
                                                            {
                                                                int axisIndex = 0;
                                                                foreach (XmlNode axis in actualNode.ChildNodes)
                                                                {
                                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "ExtendHeader");
                                                                    ExtensionChartXAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                                    axisIndex++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Added only when XAxisType has children, unlike the
                                                // line chart axes, which are added regardless.
                                                controlCrossRefModel.Children.Add(ExtensionChartXAxisModel);
                                            }
                                            break;
                                        case "YAxisType":
                                            CrossRefModel ExtensionChartYAxisModel = new CrossRefModel
                                            {
                                                Name = "YAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            // The Y axis follows the same HMIAxisConfig route as
                                            // the X axis.
                                            if (childNode.HasChildNodes)
                                            {
                                                foreach (XmlNode item in childNode.ChildNodes)
                                                {
                                                    if (item.Name.Equals("HMIAxisConfig"))
                                                    {
                                                        foreach (var currentNode in item.ChildNodes)
                                                        {
                                                            XmlNode actualNode = currentNode as XmlNode;
                                                            if (actualNode.Name.EndsWith("AxisConfig") && actualNode.HasChildNodes)
                                                            {
                                                                int axisIndex = 0;
                                                                foreach (XmlNode axis in actualNode.ChildNodes)
                                                                {
                                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "ExtendHeader");
                                                                    ExtensionChartYAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                                    axisIndex++;
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                                // Same rule: the Y container is added only when
                                                // YAxisType had children.
                                                controlCrossRefModel.Children.Add(ExtensionChartYAxisModel);
                                            }
                                            break;
                                        case "SeriesModelCollection":
                                            CrossRefModel ExtensionChartSereisCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                                        DisplayType = "SeriesModelCollection",
                                                    }
                                                }
                                            };
                                            // Series index starts at 0 and counts every child of
                                            // SeriesModelCollection.
                                            int ExtensionChartSeriesIndex = 0;
                                            foreach (XmlNode series in childNode.ChildNodes)
                                            {
                                                CrossRefModel ExtensionChartSeriesModel = new CrossRefModel
                                                {
                                                    Name = GetAttributeValue(series, "Name").Trim() + "@" + ExtensionChartSeriesIndex,
                                                    ModelInfo = new ModelInfo
                                                    {
                                                        IsObj = false,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                                            DisplayName = GetAttributeValue(series, "Name").Trim(),
                                                            DisplayType = "Series",
                                                        }
                                                    }
                                                };
                                                // The vertical-axis route is YResetAxisConfig, then
                                                // HMIAxisConfig, then a tag ending in AxisConfig.
                                                // Each match adds its own vertical-axis node, with
                                                // no type test like the object path's
                                                // NumericalAxisModel check.
                                                if (series.HasChildNodes)
                                                {
                                                    foreach (var item in series.ChildNodes)
                                                    {
                                                        XmlNode childNode1 = item as XmlNode;
                                                        // Skips children that aren't a YResetAxisConfig
                                                        // element with content.
                                                        if (!childNode1.Name.EndsWith("YResetAxisConfig") || !childNode1.HasChildNodes)
                                                            continue;
                                                        var currentNodes = childNode1.ChildNodes;
                                                        foreach (var currentNode in currentNodes)
                                                        {
                                                            var actualNode = currentNode as XmlNode;
                                                            if (!actualNode.Name.Equals("HMIAxisConfig"))
                                                                continue;
                                                            foreach (var cNode in actualNode.ChildNodes)
                                                            {
                                                                var node1 = cNode as XmlNode;
                                                                if (node1.Name.EndsWith("AxisConfig"))
                                                                {
                                                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                                        ModelInfo = new ModelInfo
                                                                        {
                                                                            IsObj = false,
                                                                            TypeInfo = new TypeInfo
                                                                            {
                                                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                                DisplayType = "VerticalAxis",
                                                                            }
                                                                        }
                                                                    };
                                                                    int index = 0;
                                                                    foreach (var currentNode2 in node1.ChildNodes)
                                                                    {
                                                                        XmlNode node2 = currentNode2 as XmlNode;
                                                                        // Caption is the ExtendHeader title; the chart's tag
                                                                        // is passed as element name.
                                                                        var axis = CreateAxisHeaderCrossRefModel(node.Name, node2, index, "ExtendHeader");
                                                                        verticalAxisModel.Children.Add(axis);
                                                                        index++;
                                                                    }
                                                                    ExtensionChartSeriesModel.Children.Add(verticalAxisModel);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                ExtensionChartSereisCollectonModel.Children.Add(ExtensionChartSeriesModel);
                                                ExtensionChartSeriesIndex++;
                                            }
                                            controlCrossRefModel.Children.Add(ExtensionChartSereisCollectonModel);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        // Real-time column chart in XML, matched by the XAxis, YAxis and
                        // SeriesModelCollection tag parts.
                        case "HMIRtColumnChart":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                                    switch (nodeName)
                                    {
                                        case "XAxis":
                                            CrossRefModel rtColumnChartXAxisModel = new CrossRefModel
                                            {
                                                Name = "XAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedHorizontalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            // The axis objects sit under an HMIAxisExt child, then
                                            // under a tag ending in AxisModel. Every child there
                                            // gives an ExtendHeader leaf.
                                            if (childNode.HasChildNodes)
                                            {
                                                foreach (XmlNode item in childNode.ChildNodes)
                                                {
                                                    if (item.Name.Equals("HMIAxisExt"))
                                                    {
                                                        foreach (XmlNode axis in item.ChildNodes)
                                                        {
                                                            if (axis.Name.EndsWith("AxisModel"))
                                                            {
                                                                if (axis.HasChildNodes)
                                                                {
                                                                    int axisIndex = 0;
                                                                    foreach (XmlNode model in axis.ChildNodes)
                                                                    {
                                                                        var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, model, axisIndex, "ExtendHeader");
                                                                        rtColumnChartXAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                                        axisIndex++;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Added only when the XAxis element has children.
                                                controlCrossRefModel.Children.Add(rtColumnChartXAxisModel);
                                            }
                                            break;
                                        case "YAxis":
                                            CrossRefModel rtColumnChartYAxisModel = new CrossRefModel
                                            {
                                                Name = "YAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                foreach (XmlNode item in childNode.ChildNodes)
                                                {
                                                    if (item.Name.Equals("HMIAxisExt"))
                                                    {
                                                        foreach (XmlNode axis in item.ChildNodes)
                                                        {
                                                            if (axis.Name.EndsWith("AxisModel"))
                                                            {
                                                                if (axis.HasChildNodes)
                                                                {
                                                                    int axisIndex = 0;
                                                                    foreach (XmlNode model in axis.ChildNodes)
                                                                    {
                                                                        var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, model, axisIndex, "ExtendHeader");
                                                                        rtColumnChartYAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                                        axisIndex++;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Same condition for the Y axis container.
                                                controlCrossRefModel.Children.Add(rtColumnChartYAxisModel);
                                            }
                                            break;
                                        case "SeriesModelCollection":
                                            CrossRefModel rtColumnChartSereisCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                                        DisplayType = "SeriesModelCollection",
                                                    }
                                                }
                                            };
                                            // Series indexed from 0 over all children of
                                            // SeriesModelCollection.
                                            int rtColumnChartSeriesIndex = 0;
                                            foreach (XmlNode series in childNode.ChildNodes)
                                            {
                                                CrossRefModel rtColumnChartSeriesModel = new CrossRefModel
                                                {
                                                    Name = GetAttributeValue(series, "Name").Trim() + "@" + rtColumnChartSeriesIndex,
                                                    ModelInfo = new ModelInfo
                                                    {
                                                        IsObj = false,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                                            DisplayName = GetAttributeValue(series, "Name").Trim(),
                                                            DisplayType = "Series",
                                                        }
                                                    }
                                                };
                                                // Vertical axes follow the extension chart's route,
                                                // YResetAxisConfig, then HMIAxisConfig, then a tag
                                                // ending in AxisConfig, with one node per match.
                                                if (series.HasChildNodes)
                                                {
                                                    foreach (var item in series.ChildNodes)
                                                    {
                                                        XmlNode childNode1 = item as XmlNode;
                                                        if (!childNode1.Name.EndsWith("YResetAxisConfig") || !childNode1.HasChildNodes)
                                                            continue;
                                                        var currentNodes = childNode1.ChildNodes;
                                                        foreach (var currentNode in currentNodes)
                                                        {
                                                            var actualNode = currentNode as XmlNode;
                                                            if (actualNode.Name.Equals("HMIAxisConfig"))
                                                            {
                                                                foreach (var axisCNode in actualNode.ChildNodes)
                                                                {
                                                                    var node1 = axisCNode as XmlNode;
                                                                    if (node1.Name.EndsWith("AxisConfig"))
                                                                    {
                                                                        CrossRefModel verticalAxisModel = new CrossRefModel
                                                                        {
                                                                            Name = Resources.Resource.AdvancedVerticalAxis,
                                                                            ModelInfo = new ModelInfo
                                                                            {
                                                                                IsObj = false,
                                                                                TypeInfo = new TypeInfo
                                                                                {
                                                                                    CrossRefType = CrossRefType.MultiLanguageProperty,
                                                                                    DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                                    DisplayType = "VerticalAxis",
                                                                                }
                                                                            }
                                                                        };
                                                                        int index = 0;
                                                                        foreach (XmlNode node2 in node1.ChildNodes)
                                                                        {
                                                                            // Captioned with ExtendHeader, the same as the axis
                                                                            // headers of this chart.
                                                                            var axis = CreateAxisHeaderCrossRefModel(node.Name, node2, index, "ExtendHeader");
                                                                            verticalAxisModel.Children.Add(axis);
                                                                            index++;
                                                                        }
                                                                        rtColumnChartSeriesModel.Children.Add(verticalAxisModel);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                rtColumnChartSereisCollectonModel.Children.Add(rtColumnChartSeriesModel);
                                                rtColumnChartSeriesIndex++;
                                            }
                                            controlCrossRefModel.Children.Add(rtColumnChartSereisCollectonModel);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        // Historical column chart in XML, matched by the CategoryAxis,
                        // ColumnNumericalAxis and SeriesCollection tag parts.
                        case "HMIHtColumnChart":
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                                    switch (nodeName)
                                    {
                                        case "CategoryAxis":
                                            CrossRefModel categoryAxisModel = new CrossRefModel
                                            {
                                                Name = "CategoryAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedCategoryAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    // Category axis headers use the plain Header title.
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    categoryAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(categoryAxisModel);
                                            break;
                                        case "ColumnNumericalAxis":
                                            CrossRefModel columnChartNumAxisModel = new CrossRefModel
                                            {
                                                Name = "ColumnNumericalAxis" + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                                        DisplayType = "BaseAxis",
                                                    }
                                                }
                                            };
                                            if (childNode.HasChildNodes)
                                            {
                                                int axisIndex = 0;
                                                foreach (XmlNode axis in childNode.ChildNodes)
                                                {
                                                    // Numeric axis headers are indexed from 0 under
                                                    // ColumnNumericalAxis@MTL.
                                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                                    columnChartNumAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                    axisIndex++;
                                                }
                                            }
                                            controlCrossRefModel.Children.Add(columnChartNumAxisModel);
                                            break;
                                        // The container here is named and captioned from the
                                        // AdvancedDateCondition resource, while its DisplayType is
                                        // SeriesCollection.
                                        case "SeriesCollection":
                                            CrossRefModel columnChartSereisCollectonModel = new CrossRefModel
                                            {
                                                Name = Resources.Resource.AdvancedDateCondition + "@MTL",
                                                ModelInfo = new ModelInfo
                                                {
                                                    IsObj = false,
                                                    TypeInfo = new TypeInfo
                                                    {
                                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                                        DisplayName = Resources.Resource.AdvancedDateCondition,
                                                        DisplayType = "SeriesCollection",
                                                    }
                                                }
                                            };
                                            int columnChartSeriesIndex = 0;
                                            foreach (XmlNode series in childNode.ChildNodes)
                                            {
                                                CrossRefModel columnChartSeriesModel = new CrossRefModel
                                                {
                                                    Name = GetAttributeValue(series, "Name").Trim() + "@" + columnChartSeriesIndex,
                                                    ModelInfo = new ModelInfo
                                                    {
                                                        IsObj = false,
                                                        TypeInfo = new TypeInfo
                                                        {
                                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                                            DisplayName = GetAttributeValue(series, "Name").Trim(),
                                                            DisplayType = "Series",
                                                        }
                                                    }
                                                };
                                                // Same ExtendedKeyValues test for the vertical-axis
                                                // node as the line charts.
                                                if (!string.IsNullOrEmpty(GetAttributeValue(series, "ExtendedKeyValues").Trim()))
                                                {
                                                    string maxValueStr = GetAttributeValue(series, "ExtendedKeyValues").Trim();
                                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                                    {
                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                        ModelInfo = new ModelInfo
                                                        {
                                                            IsObj = false,
                                                            TypeInfo = new TypeInfo
                                                            {
                                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                DisplayType = "VerticalAxis",
                                                            }
                                                        }
                                                    };
                                                    if (series.HasChildNodes)
                                                    {
                                                        foreach (XmlNode node1 in series.ChildNodes)
                                                        {
                                                            if (IsAxisConfig(node1.Name))
                                                            {
                                                                int index = 0;
                                                                foreach (XmlNode node2 in node1.ChildNodes)
                                                                {
                                                                    var axis = CreateAxisHeaderCrossRefModel(node2.Name, node2, index, "Header");
                                                                    verticalAxisModel.Children.Add(axis);
                                                                    index++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    columnChartSeriesModel.Children.Add(verticalAxisModel);
                                                }
                                                columnChartSereisCollectonModel.Children.Add(columnChartSeriesModel);
                                                columnChartSeriesIndex++;
                                            }
                                            controlCrossRefModel.Children.Add(columnChartSereisCollectonModel);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Elements that produced no child are dropped, as in the object path.
                if (controlCrossRefModel.Children.Count == 0)
                {
                    return null;
                }
                return controlCrossRefModel;
            }
            catch (Exception ex)
            {
                // Any exception for this element is logged, and the caller then gets null, just as
                // for an unlisted tag.
                LantaDex.HMI.Core.Common.CoreLogger.Error(ex);
            }
            return null;
        }

        //仅仅获取Control中的属性值
        private object GetControlPropertyValue(object control, string propertyName, out bool isExistProperty)
        {
            // Walks a dotted property path by reflection, one segment per loop step;
            // "DevTextInfo.Text" reads DevTextInfo and then Text on its value. The flag becomes
            // true only when the last segment is found, even if its value is null. An empty path,
            // a missing segment or a null intermediate value give null with the flag false.
            isExistProperty = false;
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }
            // Split on dots, so a plain name like "Content" is a one-step path.
            string[] pathArray = propertyName.Split(new char[] { '.' });
            object currentValue = control;
            for (int i = 0; i < pathArray.Length; i++)
            {
                // GetProperty with only a name searches the public instance and static properties
                // of the value's runtime type, so properties declared on derived types are found.
                PropertyInfo property = currentValue.GetType().GetProperty(pathArray[i]);
                if (property == null)
                {
                    return null;
                }
                // Last segment: the flag is set and the value is returned as it stands, null
                // included.
                if (i == (pathArray.Length - 1))
                {
                    isExistProperty = true;
                    return property.GetValue(currentValue);
                }
                currentValue = property.GetValue(currentValue);
                // A null intermediate value stops the walk, since there is nothing to read the
                // next segment from.
                if (currentValue == null)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes a header leaf for a live axis object. The value at the dotted propertyName, which
        /// every caller in this class gives as "DevTextInfo.Text", becomes Text, and showProperty
        /// chooses the caption.
        /// </summary>
        private CrossRefModel CreateAxisDevTextInfoTextCrossRefModel(object axis, string propertyName, string typeName, string showProperty = "Header")
        {
            // The existence flag is not checked: a missing path and a null value both give null
            // Text, and the leaf is returned in either case.
            object propertyValue = this.GetControlPropertyValue(axis, propertyName, out bool isExistProperty);
            // Named by the path alone, with no index, unlike the XML header leaves, which end in
            // @n.
            CrossRefModel AxisHeaderCrossRefModel = new CrossRefModel
            {
                Name = propertyName,
                ModelInfo = new ModelInfo
                {
                    Text = propertyValue == null ? null : propertyValue.ToString(),
                    TypeInfo = new TypeInfo
                    {
                        CrossRefType = CrossRefType.MultiLanguageProperty,
                        DisplayName = GetCurrentCulturePropertyTitle(typeName, showProperty),
                        DisplayType = "Property",
                    }
                }
            };
            return AxisHeaderCrossRefModel;
        }

        /// <summary>
        /// On an element, the argument is an attribute name, and an absent attribute gives an empty
        /// string. For other node types it is evaluated as an XPath, and the selected node's Value
        /// is returned when not empty.
        /// </summary>
        private string GetAttributeValueBySimplePath(XmlNode xmlNode, string xpath)
        {
            if (xmlNode is XmlElement currentNode)
            {
                return currentNode.GetAttribute(xpath);
            }
            // Only reached for non-element nodes. A selected node without a value gives an empty
            // string.
            var tNode = xmlNode.SelectSingleNode(xpath);
            if (tNode != null && !string.IsNullOrEmpty(tNode.Value))
            {
                return tNode.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads a possibly dotted path from XML. With one segment it reads the attribute directly.
        /// With more, it finds the first child whose tag ends with the first segment, steps into
        /// that child's first child and repeats with the rest. Example: "DevTextInfo.Text" on an
        /// axis element finds a child tagged X.DevTextInfo and reads Text from that child's first
        /// child.
        /// </summary>
        private string GetAttributeValue(XmlNode xmlNode, string xPath)
        {
            string[] pathArray = xPath.Split(new char[] { '.' });
            if (pathArray.Length > 1)
            {
                // EndsWith accepts property-element tags with any owner prefix. Only the first
                // matching child is used.
                var childNode = xmlNode.ChildNodes.ToList<XmlNode>().FirstOrDefault(p => p.Name.EndsWith(pathArray[0]));
                if (childNode != null && childNode.HasChildNodes)
                {
                    // Only the part after the first dot is passed on, so a path like "A.B.C"
                    // recurses once per segment.
                    return GetAttributeValue(childNode.FirstChild, xPath.Substring(xPath.IndexOf(".") + 1));
                }
            }
            else
            {
                return GetAttributeValueBySimplePath(xmlNode, xPath);
            }
            // A missing child, or one without content, gives an empty string rather than null.
            return string.Empty;
        }

        /// <summary>
        /// XML header leaf for one axis object. It is named DevTextInfo.Text@itemIndex, reads its
        /// text through the dotted path, and is captioned from headerName.
        /// </summary>
        private CrossRefModel CreateAxisHeaderCrossRefModel(string elementName, XmlNode childNode, int itemIndex, string headerName = "Header")
        {
            CrossRefModel AxisHeaderCrossRefModel = new CrossRefModel
            {
                Name = "DevTextInfo.Text" + "@" + itemIndex,
                ModelInfo = new ModelInfo
                {
                    Text = this.GetAttributeValue(childNode, "DevTextInfo.Text"),
                    TypeInfo = new TypeInfo
                    {
                        CrossRefType = CrossRefType.MultiLanguageProperty,
                        DisplayName = this.GetCurrentCulturePropertyTitle(elementName, headerName),
                        DisplayType = "Property",
                    }
                }
            };
            return AxisHeaderCrossRefModel;
        }

        //图表扩展属性 扩展标题属性显示翻译处理
        private string GetCurrentCulturePropertyTitle(string elementName, string property)
        {
            // Maps a property key to its localized caption from the resources. Keys that no case
            // matches come back unchanged as their own caption.
            string name = string.Empty;
            switch (property)
            {
                case "ToolTip":
                    name = Resources.Resource.PropertyTitle_ToolTip;
                    break;

                case "Text":
                    // "Text" on the two gauge types shows the Header caption. Any other element,
                    // including a null element name, gets the Text caption.
                    name = elementName == "HMILineGauge" || elementName == "HMICircleGauge" ? Resources.Resource.PropertyTitle_Header : Resources.Resource.PropertyTitle_Text;
                    break;

                case "ImagePath":
                    name = Resources.Resource.PropertyTitle_ImagePath;
                    break;

                case "Content":
                    name = Resources.Resource.PropertyTitle_Content;
                    break;

                case "Header":
                    name = Resources.Resource.PropertyTitle_Header;
                    break;

                case "ChartHeader":
                    name = Resources.Resource.PropertyTitle_ChartHeader;
                    break;
                // The chart axis headers built with showProperty or headerName "ExtendHeader" get
                // this caption.
                case "ExtendHeader":
                    name = Resources.Resource.PropertyTitle_ExtendHeader;
                    break;

                default:
                    // For example, a dotted path such as "DevTextInfo.Text" with no mapping is
                    // shown exactly like that.
                    name = property;
                    break;
            }
            return name;
        }
        /// <summary>
        /// This search reports no variable references; both SearchVariable overloads return null.
        /// </summary>
        public CrossRefModel SearchVariable(XmlDocument document)
        {
            return null;
        }
        public CrossRefModel SearchVariable(HMIPanel hmiPanel)
        {
            return null;
        }


        //趋势图，因为控件部分修改，所以另一个方法此方法不能用（报错，所以作了修改）
        private void AddHMITrendChartMultiLanguageProperty(HMIElement child, CrossRefModel controlCrossRefModel)
        {
            // Builds the trend chart's date-time axis, numeric axis and series containers from the
            // live control, using the same header path as the other charts. typeName is the
            // control's short type name and is used only in caption lookups.
            string propertyName = "DevTextInfo.Text";
            string typeName = child.GetType().Name;

            // The cast expects DiaView.RENNOTIX.TB.TrendChart.HMITrendChart, although the caller
            // reaches here by the short name "HMITrendChart" alone.
            var dateTimeAxis = (child as LantaDex.RENNOTIX.TB.TrendChart.HMITrendChart).DateTimeAxis;
            //时间轴
            CrossRefModel dateTimeAxisModel = new CrossRefModel
            {
                Name = "DateTimeAxis" + "@MTL",
                ModelInfo = new ModelInfo
                {
                    IsObj = false,
                    TypeInfo = new TypeInfo
                    {
                        CrossRefType = CrossRefType.MultiLanguageProperty,
                        DisplayName = Resources.Resource.AdvancedDatetimeAxis,
                        DisplayType = "BaseAxis",
                    }
                }
            };

            // Time-axis header, read through DevTextInfo.Text under the container named
            // DateTimeAxis@MTL.
            var dateTimeAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(dateTimeAxis, propertyName, typeName, "Header");
            dateTimeAxisModel.Children.Add(dateTimeAxisHeaderCrossRefModel);
            // First of three suffix calls here; DisplayType becomes Control:HMITrendChart, and the
            // later calls leave it as it is.
            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMITrendChart");
            controlCrossRefModel.Children.Add(dateTimeAxisModel);

            var numAxis = (child as LantaDex.RENNOTIX.TB.TrendChart.HMITrendChart).NumericalAxis;
            //数值轴
            CrossRefModel numAxisModel = new CrossRefModel
            {
                Name = "NumericalAxis" + "@MTL",
                ModelInfo = new ModelInfo
                {
                    IsObj = false,
                    TypeInfo = new TypeInfo
                    {
                        CrossRefType = CrossRefType.MultiLanguageProperty,
                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                        DisplayType = "BaseAxis",
                    }
                }
            };
            // Numeric axis header, built the same way as the time axis header.
            var numAxisHeaderCrossRefModel = CreateAxisDevTextInfoTextCrossRefModel(numAxis, propertyName, typeName, "Header");
            numAxisModel.Children.Add(numAxisHeaderCrossRefModel);
            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMITrendChart");
            controlCrossRefModel.Children.Add(numAxisModel);

            //序列
            CrossRefModel seriesCollectonModel = new CrossRefModel
            {
                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                ModelInfo = new ModelInfo
                {
                    IsObj = false,
                    TypeInfo = new TypeInfo
                    {
                        CrossRefType = CrossRefType.MultiLanguageProperty,
                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                        DisplayType = "SeriesList",
                    }
                }
            };
            // Series indexed from 0 in list order.
            int trendChartSeriesIndex = 0;
            foreach (var item in (child as LantaDex.RENNOTIX.TB.TrendChart.HMITrendChart).SeriesList)
            {
                CrossRefModel seriesModel = new CrossRefModel
                {
                    Name = item.Name + "@" + trendChartSeriesIndex,
                    ModelInfo = new ModelInfo
                    {
                        IsObj = false,
                        TypeInfo = new TypeInfo
                        {
                            CrossRefType = CrossRefType.MultiLanguageProperty,
                            DisplayName = item.Name,
                            DisplayType = "Series",
                        }
                    }
                };

                // A series gets an axis node only when MultiNumAxis.IsShowMultiNumAxis is true.
                // That node is captioned AxisDisplay and typed AxisDisplay rather than
                // VerticalAxis.
                if (item.MultiNumAxis.IsShowMultiNumAxis == true)
                {
                    CrossRefModel verticalAxisModel = new CrossRefModel
                    {
                        Name = Resources.Resource.AdvancedVerticalAxis,
                        ModelInfo = new ModelInfo
                        {
                            IsObj = false,
                            TypeInfo = new TypeInfo
                            {
                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                DisplayName = Resources.Resource.AdvancedAxisDisplay,
                                DisplayType = "AxisDisplay",
                            }
                        }
                    };
                    // The header is read from the MultiNumAxis object itself.
                    var axis = CreateAxisDevTextInfoTextCrossRefModel(item.MultiNumAxis, propertyName, null, "Header");
                    verticalAxisModel.Children.Add(axis);
                    seriesModel.Children.Add(verticalAxisModel);
                }

                seriesCollectonModel.Children.Add(seriesModel);
                trendChartSeriesIndex++;
            }
            SetelEmentCrossRefModel(ref controlCrossRefModel, "HMITrendChart");
            controlCrossRefModel.Children.Add(seriesCollectonModel);
        }

        /// <summary>
        /// XML trend chart: each child tag is cut at its last dot. DateTimeAxis and NumericalAxis
        /// give one header leaf per axis object, and SeriesCollection gives the series nodes. Other
        /// tags add nothing, and an element without children adds nothing at all.
        /// </summary>
        private void AddHMITrendChartMultiLanguageProperty(XmlNode node, CrossRefModel controlCrossRefModel)
        {
            if (node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // A tag like HMITrendChart.DateTimeAxis is matched as DateTimeAxis, spelled
                    // with a capital T, unlike the line charts' DatetimeAxis.
                    string nodeName = childNode.Name.Split(new char[] { '.' }).LastOrDefault();
                    switch (nodeName)
                    {
                        case "DateTimeAxis":
                            //时间轴
                            CrossRefModel chartDateTimeAxisModel = new CrossRefModel
                            {
                                Name = "DateTimeAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedDatetimeAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };
                            if (childNode.HasChildNodes)
                            {
                                int axisIndex = 0;
                                // Each axis object under the element gives DevTextInfo.Text@n,
                                // captioned with the Header title.
                                foreach (XmlNode axis in childNode.ChildNodes)
                                {
                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                    chartDateTimeAxisModel.Children.Add(axisHeaderCrossRefModel);
                                    axisIndex++;
                                }
                            }
                            controlCrossRefModel.Children.Add(chartDateTimeAxisModel);
                            break;
                        case "NumericalAxis":
                            //数值轴
                            CrossRefModel chartNumAxisModel = new CrossRefModel
                            {
                                Name = "NumericalAxis" + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "BaseAxis",
                                    }
                                }
                            };
                            if (childNode.HasChildNodes)
                            {
                                int axisIndex = 0;
                                // Same for the numeric axis objects.
                                foreach (XmlNode axis in childNode.ChildNodes)
                                {
                                    var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(node.Name, axis, axisIndex, "Header");
                                    chartNumAxisModel.Children.Add(axisHeaderCrossRefModel);
                                    axisIndex++;
                                }
                            }
                            controlCrossRefModel.Children.Add(chartNumAxisModel);
                            break;
                        case "SeriesCollection":
                            //序列
                            CrossRefModel chartSeriesCollectonModel = new CrossRefModel
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection + "@MTL",
                                ModelInfo = new ModelInfo
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo
                                    {
                                        CrossRefType = CrossRefType.MultiLanguageProperty,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesCollection",
                                    }
                                }
                            };
                            // Index over all children of the series collection, starting at 0.
                            int trendChartSeriesIndex = 0;
                            foreach (XmlNode series in childNode.ChildNodes)
                            {
                                CrossRefModel chartSeriesModel = new CrossRefModel
                                {
                                    Name = GetAttributeValue(series, "Name").Trim() + "@" + trendChartSeriesIndex,
                                    ModelInfo = new ModelInfo
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo
                                        {
                                            CrossRefType = CrossRefType.MultiLanguageProperty,
                                            DisplayName = GetAttributeValue(series, "Name").Trim(),
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // The axis test looks only at the series' first child: when its
                                // tag contains MultiNumAxis, an AxisDisplay node is built. The
                                // series element must have at least one child for this read.
                                if (series.FirstChild.Name.Contains("MultiNumAxis"))
                                {
                                    var child = series.FirstChild;
                                    CrossRefModel verticalAxisModel = new CrossRefModel
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo
                                            {
                                                CrossRefType = CrossRefType.MultiLanguageProperty,
                                                DisplayName = Resources.Resource.AdvancedAxisDisplay,
                                                DisplayType = "AxisDisplay",
                                            }
                                        }
                                    };
                                    if (series.HasChildNodes)
                                    {
                                        // Once the test passes, every child of the series
                                        // contributes, not only the first. axisIndex restarts for
                                        // each child, so two children with one object each both
                                        // give DevTextInfo.Text@0.
                                        foreach (XmlNode item in series.ChildNodes)
                                        {
                                            int axisIndex = 0;
                                            foreach (XmlNode axis in item.ChildNodes)
                                            {
                                                // The axis object's own tag is passed as element
                                                // name; the Header caption does not depend on it.
                                                var axisHeaderCrossRefModel = CreateAxisHeaderCrossRefModel(axis.Name, axis, axisIndex, "Header");
                                                verticalAxisModel.Children.Add(axisHeaderCrossRefModel);
                                                axisIndex++;
                                            }
                                        }
                                    }
                                    chartSeriesModel.Children.Add(verticalAxisModel);
                                }
                                chartSeriesCollectonModel.Children.Add(chartSeriesModel);
                                trendChartSeriesIndex++;
                            }
                            // The series container is added even when the collection element had
                            // no series.
                            controlCrossRefModel.Children.Add(chartSeriesCollectonModel);
                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }
}
