/*
 * Builds a tree of CrossRefModel nodes that lists the variable expressions held by advanced
 * controls in one window, grouped by control and then by property such as max/min line, axis
 * bounds, series or category. The window is read in one of two forms: a live HMIPanel object tree,
 * walked by GetChildrenAdvancedControlCrossRefModel, or its XML form, walked by
 * ControlCrossRefModel. ControlCrossRefModel hands known advanced-control elements to
 * GetAdvanceControlPropertyCrossRefModel, which uses GetSeriesCrossRefModel for single attributes
 * and line-chart series. In both forms a control node starts with DisplayType "Control",
 * SetelEmentCrossRefModel appends the control's type once something is added, and a node left
 * without children comes back as null and is left out of its parent. Collection items are named
 * "name@index" by their position in the source list, and the class keeps no state between calls.
 */
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.HMI.Charts;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.HtLineChart;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Gauges;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.Window.Search;
using SCADA.HMI.Windows.HMIWindows;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;


namespace DVStudio.WindowSearchAndReplace.Implement.Window.Search
{
    /// <summary>
    /// Implements IWindowSearchBase through two independent paths, Search(HMIPanel) over live
    /// objects and Search(XmlDocument) over serialized XML. They build trees of the same kind but
    /// not node for node alike. DisplayType strings, the order of min and max leaves and which
    /// empty container nodes survive all differ per control. Code that compares or merges the
    /// results of both paths should therefore match on the expression text in ModelInfo.Text rather
    /// than on tree shape.
    /// </summary>
    public class AdvanceControlSearchImplement : IWindowSearchBase
    {
        /// <summary>
        /// Returns a root whose Children hold the results for the panel's direct children. It never
        /// returns null, so a window without any recognised expression gives a root with zero
        /// children. Only the root's Children list is touched here; its Name and ModelInfo stay as
        /// the CrossRefModel constructor leaves them.
        /// </summary>
        public CrossRefModel Search(HMIPanel hmiWindow)
        {
            // The root has no Name or ModelInfo set; callers reach the content only through
            // Children.
            CrossRefModel hmiWindowSearch = new CrossRefModel();

            foreach (var item in hmiWindow.Children)
            {
                // Each child goes through the recursive builder, which returns null when neither
                // the child nor anything below it produced an entry. For a window of three buttons
                // and one chart with only MaxLineVarExp set, the builder returns null three times
                // and the root ends with one child.
                var childModel = GetChildrenAdvancedControlCrossRefModel(item);
                // The null test is what keeps the root free of empty placeholders; the builder
                // itself never adds a null.
                if (childModel != null)
                {
                    hmiWindowSearch.Children.Add(childModel);
                }
            }
            // The root is returned even when Children is empty, so callers test Children.Count
            // rather than null.
            return hmiWindowSearch;
        }


        /// <summary>
        /// Tags a control node with the type that contributed entries. With str = "HMIRtLineChart",
        /// DisplayType "Control" becomes "Control:HMIRtLineChart". The Contains(":") guard makes
        /// repeated calls harmless: every later call for the same node sees the colon and leaves
        /// the value unchanged. A DisplayType that already holds a colon for any other reason is
        /// never extended either.
        /// </summary>
        private void SetelEmentCrossRefModel(ref CrossRefModel elementCrossRefModel, string str)
        {
            // The colon test is the only idempotence check; the str argument is not compared, so
            // the first type tagged on a node wins.
            if (!elementCrossRefModel.ModelInfo.TypeInfo.DisplayType.Contains(":"))
            {
                // The base label is kept in front of the colon, so the value still starts with
                // "Control".
                elementCrossRefModel.ModelInfo.TypeInfo.DisplayType = elementCrossRefModel.ModelInfo.TypeInfo.DisplayType + ":" + str;
            }
        }

        /// <summary>
        /// Builds the node for one element of the live tree and returns it only when it gained at
        /// least one child. Panels are recursed, advanced controls are inspected by their exact
        /// runtime type name, and any other element falls straight to the final empty check and
        /// returns null. Each branch that adds an entry also calls SetelEmentCrossRefModel, so
        /// DisplayType names the control's type only when a property branch contributed.
        /// </summary>
        private CrossRefModel GetChildrenAdvancedControlCrossRefModel(HMIElement element)
        {
            // IsObj = true marks a control node, in contrast to the IsObj = false property and
            // expression nodes built below. Name and DisplayName both take element.Name, and no
            // CrossRefType is set on control nodes in this path, unlike the XML path.
            CrossRefModel elementCrossRefModel = new CrossRefModel()
            {
                Name = element.Name,
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayName = element.Name,
                        DisplayType = "Control",
                    }
                }
            };

            // Panels are tested before advanced controls. A panel adds no properties of its own,
            // so its node keeps DisplayType "Control" without a suffix and survives only when some
            // descendant produced a node.
            if (element is HMIPanel)
            {
                // The panel is cast again with as inside the loop header; the is-test just above
                // is what makes that cast succeed.
                foreach (var item in (element as HMIPanel).Children)
                {
                    // Recursion depth follows panel nesting. Each level repeats the null
                    // filtering, so empty branches are cut at every level rather than only under
                    // the window root.
                    var childModel = GetChildrenAdvancedControlCrossRefModel(item);
                    // A null here means the child and its whole subtree contributed nothing.
                    if (childModel != null)
                    {
                        // Children keep the panel's own child order, so the result mirrors the
                        // layout order of the window.
                        elementCrossRefModel.Children.Add(childModel);
                    }
                }
            }
            else if (element is HMIAdvancedControl)
            {
                // The switch compares the runtime type's simple Name with nameof of each known
                // class, so only those exact types match. A subclass of one of these charts
                // reports its own name and falls to default, contributing nothing. Within each
                // case the element is re-cast with as on every access, and that cast relies on the
                // type-name case just matched.
                switch (element.GetType().Name)
                {
                    // Extension chart: the chart-level max and min line expressions, the Y and X
                    // axis configurations, then each series' own reset Y axis. They are appended
                    // in that order, so with all present the children read max line, min line,
                    // vertical axis, horizontal axis, series collection.
                    case nameof(HMIExtensionChart):
                        // Max and min line expressions are each optional. A null or empty string
                        // adds nothing and does not tag the control.
                        if (!string.IsNullOrEmpty((element as HMIExtensionChart).MaxLineVarExp))
                        {
                            // The expression goes into ModelInfo.Text, while Name and DisplayName
                            // carry the resource label. Two charts with the same max line
                            // expression therefore give leaves that differ only by the control
                            // node above them.
                            CrossRefModel maxLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMaxLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIExtensionChart).MaxLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                        DisplayType = "MaxLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // Tagging happens inside each contributing branch, so the suffix is
                            // added exactly when a branch adds an entry. The final null check
                            // looks only at Children and is independent of the tag.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIExtensionChart));
                            // The leaf goes straight under the control node, with no grouping node
                            // between them.
                            elementCrossRefModel.Children.Add(maxLine);
                        }
                        // Checked independently of the max line, so a chart with only
                        // MinLineVarExp set gets a single min-line leaf. Its DisplayType
                        // "MinLineVarExp" tells it apart from the max leaf, which has the same
                        // structure.
                        if (!string.IsNullOrEmpty((element as HMIExtensionChart).MinLineVarExp))
                        {
                            // Same shape as the max-line leaf, with the AdvancedMinLineVar label
                            // and the min expression as Text.
                            CrossRefModel minLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMinLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIExtensionChart).MinLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMinLineVar,
                                        DisplayType = "MinLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // A second tagging call on the same node is a no-op thanks to the
                            // colon guard.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIExtensionChart));
                            elementCrossRefModel.Children.Add(minLine);
                        }

                        // The Y axis branch only needs AxisConfig to be non-null. The vertical
                        // node is appended and the control tagged even when the config is not a
                        // NumericalAxisModel or holds no bound expressions. Any extension chart
                        // with a Y axis config is therefore kept, possibly with a childless
                        // vertical-axis node.
                        if ((element as HMIExtensionChart).YAxisType.AxisConfig != null)
                        {
                            // Unlike the leaves, this axis node has no Text; it groups the bound
                            // expressions under DisplayType "VerticalAxis".
                            CrossRefModel verticalCrossRefModel = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedVerticalAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                        DisplayType = "VerticalAxis",
                                    }
                                }
                            };
                            // Bound expressions are read only from a NumericalAxisModel. Any other
                            // AxisConfig type skips both reads and leaves the vertical node
                            // childless.
                            if ((element as HMIExtensionChart).YAxisType.AxisConfig is LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel)
                            {
                                // Max is tested and appended before min, so the vertical node
                                // lists VarExpMax first. Each bound is skipped on its own when
                                // null or empty.
                                if (!string.IsNullOrEmpty((((element as HMIExtensionChart).YAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax)))
                                {
                                    // Leaf DisplayType here is "VarExpMax", while per-series axes
                                    // below use "MaxinumVariablePath" for the same kind of bound.
                                    // The string depends on where the bound lives, so new cases
                                    // should copy the one that matches their location.
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = (((element as HMIExtensionChart).YAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax),
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "VarExpMax",
                                            }
                                        }
                                    };
                                    // A leaf is added only under the axis node, never directly
                                    // under the control.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }

                                // Follows the same rule as the max bound: an empty VarExpMin adds
                                // no leaf, so an axis with only a max expression has one child.
                                if (!string.IsNullOrEmpty((((element as HMIExtensionChart).YAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin)))
                                {
                                    // Min leaf: AdvancedVarExpMin label, DisplayType "VarExpMin",
                                    // the axis model's VarExpMin as Text.
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = (((element as HMIExtensionChart).YAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin),
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "VarExpMin",
                                            }
                                        },
                                    };
                                    // With both bounds set, the vertical node ends with two
                                    // children, max then min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                            }
                            // Tagging and appending follow both bound checks and do not depend on
                            // how many leaves were added, zero included.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIExtensionChart));
                            // Appending the vertical node makes Children non-empty, which alone
                            // keeps the chart from being returned as null.
                            elementCrossRefModel.Children.Add(verticalCrossRefModel);
                        }

                        // Mirrors the Y axis branch for XAxisType and labels the node
                        // "HorizontalAxis". It is appended after the vertical node, so with both
                        // configs present the vertical node comes first among the chart's
                        // children.
                        if ((element as HMIExtensionChart).XAxisType.AxisConfig != null)
                        {
                            // Same grouping node as the vertical axis, without Text, with the
                            // AdvancedHorizontalAxis label.
                            CrossRefModel horizontalCrossRefModel = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedHorizontalAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedHorizontalAxis,
                                        DisplayType = "HorizontalAxis",
                                    }
                                }
                            };
                            // The X config goes through the same NumericalAxisModel test; any
                            // other config type gives an empty horizontal node.
                            if ((element as HMIExtensionChart).XAxisType.AxisConfig is LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel)
                            {
                                // Max is again checked before min, keeping the same child order as
                                // the vertical node.
                                if (!string.IsNullOrEmpty((((element as HMIExtensionChart).XAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax)))
                                {
                                    // Horizontal max leaf with DisplayType "VarExpMax", the same
                                    // string used on the vertical axis; the parent node tells them
                                    // apart.
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = (((element as HMIExtensionChart).XAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax),
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "VarExpMax",
                                            }
                                        }
                                    };
                                    // Leaves added here belong to the horizontal node only.
                                    horizontalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }

                                // Empty VarExpMin on the X axis just omits this leaf.
                                if (!string.IsNullOrEmpty((((element as HMIExtensionChart).XAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin)))
                                {
                                    // Horizontal min leaf built like the vertical one, with the X
                                    // axis model's VarExpMin as Text.
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = (((element as HMIExtensionChart).XAxisType.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin),
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "VarExpMin",
                                            }
                                        }
                                    };
                                    // With both bounds set the horizontal node holds two leaves,
                                    // max then min.
                                    horizontalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                            }
                            // As on the Y axis, tagging and appending do not depend on any leaf
                            // having been added.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIExtensionChart));
                            // The horizontal node is appended even when childless.
                            elementCrossRefModel.Children.Add(horizontalCrossRefModel);
                        }

                        // The series collection node is created up front but appended only if some
                        // series contributed, which is checked after the loop. It sets no
                        // CrossRefType.
                        CrossRefModel crossRefModelSeries = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedSeriesCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                    DisplayType = "SeriesModelCollection"
                                }
                            }
                        };
                        // The index counts every series, including ones that contribute nothing,
                        // so the "@n" suffix is the series' position in SeriesList. With series A,
                        // B, C where only C has a numerical reset axis, the single entry is named
                        // "C@2".
                        int extendChartSeriesIndex = 0;
                        // Series are visited in SeriesList order, which is also the order of the
                        // surviving entries.
                        foreach (var series in (element as HMIExtensionChart).SeriesList)
                        {
                            // Series entries get CrossRefType.Variable and DisplayName =
                            // series.Name. Name adds the position so two series with the same name
                            // stay distinct, for example "Line@0" and "Line@1".
                            CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                            {
                                Name = series.Name + "@" + extendChartSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = series.Name,
                                        DisplayType = "SeriesModel",
                                    }
                                }
                            };

                            // A series contributes only through its own reset Y axis, and only
                            // when that AxisConfig is a NumericalAxisModel. The vertical node is
                            // then added to the series even if neither bound is set, which in turn
                            // keeps the series entry.
                            if (((series.YResetAxisConfig.AxisConfig) is LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel))
                            {
                                // This per-series vertical node also sets Text to its label,
                                // unlike the chart-level vertical node, which has none.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis"
                                        }
                                    }
                                };

                                // Bound expressions are read into locals once. Their leaves use
                                // DisplayType "MaxinumVariablePath" and "MininumVariablePath", the
                                // same strings the XML path gives series axes.
                                string varmax = (series.YResetAxisConfig.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax;
                                // An empty max path omits the leaf but not the vertical node.
                                if (!string.IsNullOrEmpty(varmax))
                                {
                                    // Per-series max leaf: AdvancedVarExpMax label, the reset axis
                                    // VarExpMax as Text.
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max is added first, so a series axis with both bounds lists
                                    // max then min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // The min path is read with the same cast as the max path.
                                string varmin = (series.YResetAxisConfig.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin;
                                // An empty min path omits only this leaf.
                                if (!string.IsNullOrEmpty(varmin))
                                {
                                    // Per-series min leaf with DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf goes under the series' vertical node, not under the
                                    // chart-level one.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                                // Appended whenever the reset axis is numerical, whether or not
                                // either leaf was added.
                                crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                            }
                            // A series entry is empty only when its reset axis config is not a
                            // NumericalAxisModel, since the vertical node is added whenever it is;
                            // such entries are skipped here.
                            if (crossRefModelSeriesModel.Children.Count != 0)
                            {
                                // Surviving series are added in SeriesList order.
                                crossRefModelSeries.Children.Add(crossRefModelSeriesModel);
                            }

                            // The increment sits after the skip test, so skipped series still
                            // advance the index.
                            extendChartSeriesIndex++;
                        }
                        // The control is tagged for the series collection only when some series
                        // entry survived.
                        if (crossRefModelSeries.Children.Count != 0)
                        {
                            // This may be the first tag call for the chart if no line or axis
                            // branch contributed.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIExtensionChart));
                            // The collection is always the last child of an extension chart node.
                            elementCrossRefModel.Children.Add(crossRefModelSeries);
                        }

                        // Ends the extension chart case; the shared empty check after the switch
                        // decides whether the node is returned.
                        break;
                    // Realtime line chart: max and min line expressions, the NumericalAxis bounds,
                    // then per-series VarExp and fixed-axis bound expressions. HMIHtLineChart
                    // below repeats the same steps with only the type differing.
                    case nameof(HMIRtLineChart):
                        // The max line leaf for this chart has the same shape as the extension
                        // chart's.
                        if (!string.IsNullOrEmpty((element as HMIRtLineChart).MaxLineVarExp))
                        {
                            CrossRefModel maxLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMaxLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIRtLineChart).MaxLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                        DisplayType = "MaxLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // First contributing branch tags the node as "Control:HMIRtLineChart".
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtLineChart));
                            elementCrossRefModel.Children.Add(maxLine);
                        }

                        // Independent of the max line; either can be present alone.
                        if (!string.IsNullOrEmpty((element as HMIRtLineChart).MinLineVarExp))
                        {
                            CrossRefModel minLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMinLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIRtLineChart).MinLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMinLineVar,
                                        DisplayType = "MinLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // Repeated tagging is a no-op once the colon is present.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtLineChart));
                            elementCrossRefModel.Children.Add(minLine);
                        }

                        // The guard tests the string form of NumericalAxis, not its bound
                        // expressions. Whenever that string is non-empty the axis node is appended
                        // and the control tagged, even if both VarExpMax and VarExpMin are empty,
                        // which keeps the chart in the result.
                        if (!string.IsNullOrEmpty((element as HMIRtLineChart).NumericalAxis.ToString()))
                        {
                            // DisplayType "NumericalAxis" with Text set to the label; its children
                            // use DisplayType "VarExpMax" and "VarExpMin".
                            CrossRefModel crossRefModelNumericalAxis = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedNumericalAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = Resources.Resource.AdvancedNumericalAxis,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "NumericalAxis",
                                    }
                                }
                            };

                            // NumericalAxis is read directly here, with no type test, unlike the
                            // extension chart's AxisConfig.
                            if (!string.IsNullOrEmpty((element as HMIRtLineChart).NumericalAxis.VarExpMax))
                            {
                                // Max leaf under the numerical axis node, Text =
                                // NumericalAxis.VarExpMax.
                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMax,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIRtLineChart).NumericalAxis.VarExpMax,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                            DisplayType = "VarExpMax",
                                        }
                                    }
                                };
                                // Max first, matching the other axis nodes in this method.
                                crossRefModelNumericalAxis.Children.Add(varCrossRefModelMax);
                            }

                            // An empty min bound simply leaves the axis with at most one leaf.
                            if (!string.IsNullOrEmpty((element as HMIRtLineChart).NumericalAxis.VarExpMin))
                            {
                                // Min leaf under the numerical axis node, Text =
                                // NumericalAxis.VarExpMin.
                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMin,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIRtLineChart).NumericalAxis.VarExpMin,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                            DisplayType = "VarExpMin",
                                        }
                                    },
                                };
                                // With both set, the axis holds max then min.
                                crossRefModelNumericalAxis.Children.Add(varCrossRefModelMin);
                            }
                            // Tagging is unconditional once the ToString guard has passed.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtLineChart));
                            // The numerical axis node sits between the line leaves and the series
                            // collection.
                            elementCrossRefModel.Children.Add(crossRefModelNumericalAxis);
                        }

                        // This collection has CrossRefType.Variable and DisplayType "SeriesList",
                        // whereas the extension chart's collection used "SeriesModelCollection"
                        // and no CrossRefType.
                        CrossRefModel crossRefModelSeriesRtLine = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedSeriesCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    CrossRefType = CrossRefType.Variable,
                                    DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                    DisplayType = "SeriesList",
                                }
                            }
                        };

                        // Counts every series in SeriesList; used only for the "@n" suffix.
                        int rTLineChartSeriesIndex = 0;
                        // Series are visited in list order, and all of them end up in the
                        // collection.
                        foreach (var series in (element as HMIRtLineChart).SeriesList)
                        {
                            // The entry's own Text is the raw series.VarExp, untrimmed, while the
                            // child leaf below holds a trimmed copy. A series with VarExp " T1 "
                            // gets entry Text " T1 " and leaf Text "T1".
                            CrossRefModel crossRefModelSeriesSeries = new CrossRefModel()
                            {
                                Name = series.Name + "@" + rTLineChartSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = series.VarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = series.Name,
                                        DisplayType = "Series",
                                    }
                                }
                            };

                            // VarExp is copied to a local so the null test and the Trim call read
                            // the same value.
                            var varExp = series.VarExp;
                            // Null or empty VarExp skips the leaf, but the series entry is still
                            // appended after the axis check.
                            if (!string.IsNullOrEmpty(varExp))
                            {
                                // DisplayType comes from nameof(series.VarExp), which is the
                                // literal "VarExp", the same string hard-coded by the historical
                                // column chart and the XML path.
                                CrossRefModel varCrossRefModelVarExp = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpression,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = varExp.Trim(),
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpression,
                                            DisplayType = nameof(series.VarExp),
                                        },
                                    }
                                };
                                // The VarExp leaf is the series entry's first child, ahead of any
                                // vertical node.
                                crossRefModelSeriesSeries.Children.Add(varCrossRefModelVarExp);
                            }

                            // FixAxisConfig is cast with as and dereferenced directly, so every
                            // line-chart series is expected to hold an HMINumericalAxis. The
                            // vertical node exists only when its MaxMinExpression is set, and it
                            // is then appended even if both paths inside are empty.
                            if ((series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression != null)
                            {
                                // Per-series vertical node with Text set to its label, like the
                                // extension chart's series axis.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis",
                                        }
                                    }
                                };

                                // Paths come from MaxMinExpression.MaxinumVariablePath and
                                // MininumVariablePath, and the leaf DisplayTypes reuse those
                                // property names.
                                string varmax = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MaxinumVariablePath;
                                // An empty max path omits the leaf only.
                                if (!string.IsNullOrEmpty(varmax))
                                {
                                    // Max leaf for the series' fixed axis; Text is the path as
                                    // stored, with no trimming.
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max before min within the series axis.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // Min path read from the same MaxMinExpression object.
                                string varmin = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MininumVariablePath;
                                // An empty min path omits this leaf only.
                                if (!string.IsNullOrEmpty(varmin))
                                {
                                    // Min leaf with DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf goes under this series' vertical node.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                                // Added whenever MaxMinExpression is non-null.
                                crossRefModelSeriesSeries.Children.Add(verticalCrossRefModel);
                            }
                            // Every series is appended regardless of children, so unlike the
                            // extension chart, any line chart with at least one series gets a
                            // non-empty collection.
                            crossRefModelSeriesRtLine.Children.Add(crossRefModelSeriesSeries);
                            // Incremented for every series, so "@n" always equals the list
                            // position here.
                            rTLineChartSeriesIndex++;
                        }

                        // Count is non-zero whenever SeriesList was non-empty, because the loop
                        // above never skips a series.
                        if (crossRefModelSeriesRtLine.Children.Count != 0)
                        {
                            // Tags the chart if no earlier branch did.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtLineChart));
                            // The collection is the last child of the line chart node.
                            elementCrossRefModel.Children.Add(crossRefModelSeriesRtLine);
                        }



                        // Ends the realtime line chart case.
                        break;
                    // Historical line chart: same steps, casts and DisplayTypes as the realtime
                    // line chart, tagged HMIHtLineChart, with its own series counter.
                    case nameof(HMIHtLineChart):
                        // Max line leaf, shaped as in the realtime line chart.
                        if (!string.IsNullOrEmpty((element as HMIHtLineChart).MaxLineVarExp))
                        {
                            CrossRefModel maxLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMaxLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIHtLineChart).MaxLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                        DisplayType = "MaxLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // First contributing branch tags the node as "Control:HMIHtLineChart".
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtLineChart));
                            elementCrossRefModel.Children.Add(maxLine);
                        }

                        // Min line checked independently of max.
                        if (!string.IsNullOrEmpty((element as HMIHtLineChart).MinLineVarExp))
                        {
                            CrossRefModel minLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMinLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIHtLineChart).MinLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMinLineVar,
                                        DisplayType = "MinLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // No-op if the node already carries a tag.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtLineChart));
                            elementCrossRefModel.Children.Add(minLine);
                        }

                        // Same ToString-based guard as the realtime line chart; when it passes,
                        // the axis node is appended with or without bound leaves.
                        if (!string.IsNullOrEmpty((element as HMIHtLineChart).NumericalAxis.ToString()))
                        {
                            // Numerical axis grouping node with Text and DisplayType
                            // "NumericalAxis".
                            CrossRefModel crossRefModelNumericalAxis = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedNumericalAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = Resources.Resource.AdvancedNumericalAxis,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "NumericalAxis",
                                    }
                                }
                            };

                            // Max bound read straight from NumericalAxis.
                            if (!string.IsNullOrEmpty((element as HMIHtLineChart).NumericalAxis.VarExpMax))
                            {
                                // Max leaf, DisplayType "VarExpMax".
                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMax,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIHtLineChart).NumericalAxis.VarExpMax,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                            DisplayType = "VarExpMax",
                                        }
                                    }
                                };
                                // Max precedes min in the axis node.
                                crossRefModelNumericalAxis.Children.Add(varCrossRefModelMax);
                            }

                            // Empty min bound adds nothing.
                            if (!string.IsNullOrEmpty((element as HMIHtLineChart).NumericalAxis.VarExpMin))
                            {
                                // Min leaf, DisplayType "VarExpMin".
                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMin,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIHtLineChart).NumericalAxis.VarExpMin,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                            DisplayType = "VarExpMin",
                                        }
                                    },
                                };
                                // Both bounds present gives two leaves, max then min.
                                crossRefModelNumericalAxis.Children.Add(varCrossRefModelMin);
                            }
                            // Tagged once the guard has passed, whatever the leaf count.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtLineChart));
                            // Appended after the line leaves, before the series collection.
                            elementCrossRefModel.Children.Add(crossRefModelNumericalAxis);
                        }

                        // Series collection with DisplayType "SeriesList" and
                        // CrossRefType.Variable, identical to the realtime line chart's.
                        CrossRefModel crossRefModelSeriesHtLine = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedSeriesCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    CrossRefType = CrossRefType.Variable,
                                    DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                    DisplayType = "SeriesList",
                                }
                            }
                        };
                        // Position counter for this chart's series names.
                        int hTLineChartSeriesIndex = 0;
                        // Every series in SeriesList is visited and, below, always appended.
                        foreach (var series in (element as HMIHtLineChart).SeriesList)
                        {
                            // Entry Text is the untrimmed VarExp; the leaf holds the trimmed copy.
                            CrossRefModel crossRefModelSeriesSeries = new CrossRefModel()
                            {
                                Name = series.Name + "@" + hTLineChartSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = series.VarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = series.Name,
                                        DisplayType = "Series",
                                    }
                                }
                            };

                            // Local copy used for both the null test and Trim.
                            var varExp = series.VarExp;
                            // Missing VarExp drops only the leaf.
                            if (!string.IsNullOrEmpty(varExp))
                            {
                                // VarExp leaf, DisplayType "VarExp" via nameof.
                                CrossRefModel varCrossRefModelVarExp = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpression,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = varExp.Trim(),
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpression,
                                            DisplayType = nameof(series.VarExp),
                                        },
                                    }
                                };
                                // VarExp leaf comes before any vertical node in the series entry.
                                crossRefModelSeriesSeries.Children.Add(varCrossRefModelVarExp);
                            }

                            // Same direct dereference of the as-cast FixAxisConfig as in the
                            // realtime line chart.
                            if ((series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression != null)
                            {
                                // Vertical node for this series' fixed axis, with Text set to its
                                // label.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis",
                                        }
                                    }
                                };

                                // Max path from MaxMinExpression.
                                string varmax = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MaxinumVariablePath;
                                // Empty max path omits the leaf.
                                if (!string.IsNullOrEmpty(varmax))
                                {
                                    // Max leaf, DisplayType "MaxinumVariablePath".
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max added before min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // Min path from the same MaxMinExpression.
                                string varmin = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MininumVariablePath;
                                // Empty min path omits the leaf.
                                if (!string.IsNullOrEmpty(varmin))
                                {
                                    // Min leaf, DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf sits under the series axis node.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                                // Vertical node appended whenever MaxMinExpression is non-null,
                                // even with no leaves.
                                crossRefModelSeriesSeries.Children.Add(verticalCrossRefModel);
                            }

                            // Unconditional append, so every series shows up.
                            crossRefModelSeriesHtLine.Children.Add(crossRefModelSeriesSeries);
                            // Counter advances once per series, giving "@0", "@1" and so on in
                            // list order.
                            hTLineChartSeriesIndex++;
                        }
                        // Non-empty whenever the chart has any series.
                        if (crossRefModelSeriesHtLine.Children.Count != 0)
                        {
                            // Tags the chart if nothing else did.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtLineChart));
                            // Series collection is the last child.
                            elementCrossRefModel.Children.Add(crossRefModelSeriesHtLine);
                        }
                        // Ends the historical line chart case.
                        break;
                    // Realtime column chart: max and min lines, the Y axis bounds, then each
                    // series' variable items and reset Y axis.
                    case nameof(HMIRtColumnChart):
                        // Max line leaf with the standard shape.
                        if (!string.IsNullOrEmpty((element as HMIRtColumnChart).MaxLineVarExp))
                        {
                            CrossRefModel maxLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMaxLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIRtColumnChart).MaxLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                        DisplayType = "MaxLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // First contributing branch tags "Control:HMIRtColumnChart".
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtColumnChart));
                            elementCrossRefModel.Children.Add(maxLine);
                        }
                        // Min line, independent of max.
                        if (!string.IsNullOrEmpty((element as HMIRtColumnChart).MinLineVarExp))
                        {
                            CrossRefModel minLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMinLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIRtColumnChart).MinLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMinLineVar,
                                        DisplayType = "MinLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // Repeat tag call is harmless.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtColumnChart));
                            elementCrossRefModel.Children.Add(minLine);
                        }

                        //RtColumnYAxis
                        if (!string.IsNullOrEmpty((element as HMIRtColumnChart).YAxis.ToString()))
                        {
                            // As with the line charts' NumericalAxis, entry depends only on
                            // YAxis.ToString being non-empty, and the node is appended whatever
                            // leaves it gains.
                            CrossRefModel verticalCrossRefModel = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedVerticalAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                        DisplayType = "VerticalAxis",
                                    }
                                }
                            };

                            //RtColumnYAxisVarMaxMin
                            if (!string.IsNullOrEmpty(((element as HMIRtColumnChart).YAxis.AxisModel as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax))
                            {
                                // YAxis.AxisModel is cast to NumericalAxisModel with as and
                                // dereferenced in the guard just above, so the column chart's Y
                                // axis model is expected to be numerical. The cast is repeated for
                                // every read.
                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMax,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = ((element as HMIRtColumnChart).YAxis.AxisModel as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                            DisplayType = "VarExpMax",
                                        }
                                    }
                                };
                                // Max leaf precedes min under the vertical node.
                                verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                            }
                            // Min bound read through the same cast.
                            if (!string.IsNullOrEmpty(((element as HMIRtColumnChart).YAxis.AxisModel as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin))
                            {
                                // Min leaf, DisplayType "VarExpMin".
                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMin,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = ((element as HMIRtColumnChart).YAxis.AxisModel as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                            DisplayType = "VarExpMin",
                                        }
                                    },
                                };
                                // Vertical node now holds up to two leaves.
                                verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                            }
                            // Tagged whenever the ToString guard passed.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtColumnChart));
                            // Vertical node follows the line leaves among the chart's children.
                            elementCrossRefModel.Children.Add(verticalCrossRefModel);
                        }

                        //RtColumnSeriesCollection
                        CrossRefModel crossRefModelSeriesColumn = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedSeriesCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                    DisplayType = "SeriesModelCollection",
                                }
                            }
                        };
                        // Two counters: colmnSeriesIndex numbers series within SeriesList, and
                        // colmnItemIndex restarts at zero for each series' VariableItems. Item
                        // names are therefore unique only within their series, and "Flow@1" can
                        // appear under two different series.
                        int colmnSeriesIndex = 0;
                        // All series are visited, but only those with content are kept below.
                        foreach (var series in (element as HMIRtColumnChart).SeriesList)
                        {
                            // Series entries use DisplayType "ColumnItemSeriesModel" and have no
                            // Text.
                            CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                            {
                                Name = series.Name + "@" + colmnSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = series.Name,
                                        DisplayType = "ColumnItemSeriesModel",
                                    }
                                }
                            };

                            // VariableItems may be null; the item loop is then skipped and only
                            // the reset axis can make the series contribute.
                            if (series.VariableItems != null)
                            {
                                // Restarted per series.
                                int colmnItemIndex = 0;
                                // Items are visited in list order.
                                foreach (var item in series.VariableItems)
                                {
                                    // Items without a ValuePath are skipped but still counted: X
                                    // (path), Y (none), Z (path) yield "X@0" and "Z@2".
                                    if (!string.IsNullOrEmpty(item.ValuePath))
                                    {
                                        // Item leaves are named by Category, hold the ValuePath in
                                        // Text and use DisplayType "HMIPieCategory", the same
                                        // string as the 2D pie chart's category leaves.
                                        CrossRefModel crossRefModelValuePath = new CrossRefModel()
                                        {
                                            Name = item.Category + "@" + colmnItemIndex,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = item.Category,
                                                    DisplayType = "HMIPieCategory",
                                                },
                                                Text = item.ValuePath
                                            }
                                        };
                                        // Item leaves go directly under the series entry.
                                        crossRefModelSeriesModel.Children.Add(crossRefModelValuePath);
                                    }
                                    // Increment sits outside the ValuePath test, which is why the
                                    // indices skip.
                                    colmnItemIndex++;
                                }
                            }

                            // Reset axis is read only when its AxisConfig is a NumericalAxisModel.
                            if ((series.YResetAxisConfig.AxisConfig) is LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel)
                            {
                                // Vertical node for this series, with Text set to its label.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis"
                                        }
                                    }
                                };

                                // Max bound from the reset axis model.
                                string varColumnMax = (series.YResetAxisConfig.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMax;
                                // Empty max bound omits the leaf.
                                if (!string.IsNullOrEmpty(varColumnMax))
                                {
                                    // Max leaf, DisplayType "MaxinumVariablePath", as for other
                                    // series axes.
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varColumnMax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max before min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // Min bound from the same model.
                                string varColumnMin = (series.YResetAxisConfig.AxisConfig as LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel).VarExpMin;
                                // Empty min bound omits the leaf.
                                if (!string.IsNullOrEmpty(varColumnMin))
                                {
                                    // Min leaf, DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varColumnMin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf added to the series' vertical node.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                                // Appended whenever the axis is numerical, after any item leaves.
                                crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                            }

                            // A column series is kept when it has at least one item with a
                            // ValuePath or a numerical reset axis.
                            if (crossRefModelSeriesModel.Children.Count != 0)
                            {
                                // Kept series appear in list order, possibly with gaps in their
                                // "@n" suffixes.
                                crossRefModelSeriesColumn.Children.Add(crossRefModelSeriesModel);
                            }
                            // Counts all series, kept or not.
                            colmnSeriesIndex++;
                        }
                        // Collection appended only when some series survived.
                        if (crossRefModelSeriesColumn.Children.Count != 0)
                        {
                            // Tags the chart if no earlier branch did.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtColumnChart));
                            // The collection uses DisplayType "SeriesModelCollection" and no
                            // CrossRefType.
                            elementCrossRefModel.Children.Add(crossRefModelSeriesColumn);
                        }

                        // Ends the realtime column chart case.
                        break;
                    // Historical column chart reads MaxLineVarExps and MinLineVarExps, plural
                    // names reused as DisplayType, then its NumericalAxis bounds, then categories
                    // and series into one shared collection.
                    case nameof(HMIHtColumnChart):
                        // Optional max expression; empty adds nothing.
                        if (!string.IsNullOrEmpty((element as HMIHtColumnChart).MaxLineVarExps))
                        {
                            // Leaf DisplayType "MaxLineVarExps", which differs from the
                            // "MaxLineVarExp" used by the other charts.
                            CrossRefModel maxLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMaxLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIHtColumnChart).MaxLineVarExps,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                        DisplayType = "MaxLineVarExps",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // First contributing branch tags "Control:HMIHtColumnChart".
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtColumnChart));
                            elementCrossRefModel.Children.Add(maxLine);
                        }

                        // Min expressions, independent of max.
                        if (!string.IsNullOrEmpty((element as HMIHtColumnChart).MinLineVarExps))
                        {
                            // Leaf DisplayType "MinLineVarExps".
                            CrossRefModel minLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMinLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIHtColumnChart).MinLineVarExps,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMinLineVar,
                                        DisplayType = "MinLineVarExps",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // Harmless repeat tag.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtColumnChart));
                            elementCrossRefModel.Children.Add(minLine);
                        }

                        // ToString-based guard again; when it passes, the node is appended even
                        // with no bounds.
                        if (!string.IsNullOrEmpty((element as HMIHtColumnChart).NumericalAxis.ToString()))
                        {
                            // This numerical axis node has no Text, unlike the line charts'
                            // numerical axis node.
                            CrossRefModel crossRefModelNumericalAxis = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedNumericalAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                        DisplayType = "NumericalAxis",
                                    }
                                }
                            };

                            // Max bound read directly from NumericalAxis.
                            if (!string.IsNullOrEmpty((element as HMIHtColumnChart).NumericalAxis.VarExpMax))
                            {
                                // Max leaf, DisplayType "VarExpMax".
                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMax,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIHtColumnChart).NumericalAxis.VarExpMax,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                            DisplayType = "VarExpMax",
                                        }
                                    }
                                };
                                // Max before min.
                                crossRefModelNumericalAxis.Children.Add(varCrossRefModelMax);
                            }

                            // Empty min bound adds nothing.
                            if (!string.IsNullOrEmpty((element as HMIHtColumnChart).NumericalAxis.VarExpMin))
                            {
                                // Min leaf, DisplayType "VarExpMin".
                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMin,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIHtColumnChart).NumericalAxis.VarExpMin,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                            DisplayType = "VarExpMin",
                                        }
                                    },
                                };
                                // Axis node holds up to two leaves.
                                crossRefModelNumericalAxis.Children.Add(varCrossRefModelMin);
                            }
                            // Tag applied whenever the guard passed.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtColumnChart));
                            elementCrossRefModel.Children.Add(crossRefModelNumericalAxis);
                        }
                        // One collection, DisplayType "CategoryList", receives both the category
                        // leaves and the series entries below, so its children list categories
                        // first, then series.
                        CrossRefModel crossRefModelSeriesHtColumn = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedSeriesCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                    DisplayType = "CategoryList"
                                }
                            }
                        };

                        // Category position counter, independent of the series counter.
                        int hTColumnChartCategroyIndex = 0;
                        // Categories are visited in CategoryList order.
                        foreach (var category in (element as HMIHtColumnChart).CategoryList)
                        {
                            //varcolumn
                            if (!string.IsNullOrEmpty(category.ValuePath))
                            {
                                // Category leaves: Name "category@index", Text = ValuePath,
                                // DisplayType "HMIHtCategory".
                                CrossRefModel crossRefModelCategory = new CrossRefModel()
                                {
                                    Name = category.Category + "@" + hTColumnChartCategroyIndex,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = category.ValuePath,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = category.Category,
                                            DisplayType = "HMIHtCategory",
                                        }
                                    }
                                };
                                // Categories go straight into the shared collection, with no
                                // per-category grouping node.
                                crossRefModelSeriesHtColumn.Children.Add(crossRefModelCategory);
                            }
                            // Counted even when ValuePath is empty, so names keep their list
                            // positions.
                            hTColumnChartCategroyIndex++;
                        }

                        // Series numbering starts again at zero, so a category "A@0" and a series
                        // "A@0" can both sit in the shared collection, told apart only by
                        // DisplayType ("HMIHtCategory" versus "Series").
                        int hTColumnChartSeriesIndex = 0;
                        // Series come from SeriesCollection rather than SeriesList on this chart.
                        foreach (var series in (element as HMIHtColumnChart).SeriesCollection)
                        {
                            // Entry Text is the untrimmed VarExp, as on the line charts.
                            CrossRefModel crossRefModelSeriesSeries = new CrossRefModel()
                            {
                                Name = series.Name + "@" + hTColumnChartSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = series.VarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = series.Name,
                                        DisplayType = "Series",
                                    }
                                }
                            };
                            // Local copy for the null test and Trim.
                            var varExp = series.VarExp;
                            // Empty VarExp skips only the leaf.
                            if (!string.IsNullOrEmpty(varExp))
                            {
                                // DisplayType is the hard-coded "VarExp", the same value nameof
                                // gives on the line charts.
                                CrossRefModel varCrossRefModelVarExp = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpression,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = varExp.Trim(),
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpression,
                                            DisplayType = "VarExp",
                                        },
                                    }
                                };
                                // VarExp leaf first in the series entry.
                                crossRefModelSeriesSeries.Children.Add(varCrossRefModelVarExp);
                            }

                            // FixAxisConfig is again cast and dereferenced directly, expecting an
                            // HMINumericalAxis.
                            if ((series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression != null)
                            {
                                // Per-series vertical node, Text set to its label.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis"
                                        }
                                    }
                                };

                                // Max path from MaxMinExpression.
                                string varmax = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MaxinumVariablePath;
                                // Empty max path omits the leaf.
                                if (!string.IsNullOrEmpty(varmax))
                                {
                                    // Max leaf, DisplayType "MaxinumVariablePath".
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max before min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // Min path from the same object.
                                string varmin = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MininumVariablePath;
                                // Empty min path omits the leaf.
                                if (!string.IsNullOrEmpty(varmin))
                                {
                                    // Min leaf, DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf under the series' vertical node.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                                // Appended whenever MaxMinExpression is set.
                                crossRefModelSeriesSeries.Children.Add(verticalCrossRefModel);
                            }
                            // Every series is appended, so a chart with any series has a non-empty
                            // collection.
                            crossRefModelSeriesHtColumn.Children.Add(crossRefModelSeriesSeries);
                            // One step per series.
                            hTColumnChartSeriesIndex++;
                        }
                        // Non-empty if any category had a ValuePath or any series existed.
                        if (crossRefModelSeriesHtColumn.Children.Count != 0)
                        {
                            // Here the collection is appended before the control is tagged; the
                            // order has no effect because tagging changes only DisplayType.
                            elementCrossRefModel.Children.Add(crossRefModelSeriesHtColumn);
                            // Tag added after the append, unlike most branches.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIHtColumnChart));
                        }
                        // Ends the historical column chart case.
                        break;
                    // XY chart: max and min lines, X and Y axis bounds, then realtime series from
                    // SeriesList and historical series from SeriesListConfig, kept in two separate
                    // collections.
                    case nameof(HMIRtXyChart):

                        // Optional max line expression.
                        if (!string.IsNullOrEmpty((element as HMIRtXyChart).MaxLineVarExp))
                        {
                            CrossRefModel maxLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMaxLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIRtXyChart).MaxLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                        DisplayType = "MaxLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // First contributing branch tags "Control:HMIRtXyChart".
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtXyChart));
                            elementCrossRefModel.Children.Add(maxLine);
                        }

                        // Optional min line expression.
                        if (!string.IsNullOrEmpty((element as HMIRtXyChart).MinLineVarExp))
                        {
                            CrossRefModel minLine = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedMinLineVar,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMIRtXyChart).MinLineVarExp,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = Resources.Resource.AdvancedMinLineVar,
                                        DisplayType = "MinLineVarExp",
                                        CrossRefType = CrossRefType.Variable,
                                    }
                                }
                            };
                            // Repeat tag is a no-op.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtXyChart));
                            elementCrossRefModel.Children.Add(minLine);
                        }


                        // The X axis branch uses the same ToString-based guard, so the node is
                        // appended even with no bounds.
                        if (!string.IsNullOrEmpty((element as HMIRtXyChart).XAxis.ToString()))
                        {
                            // X axis node: DisplayType "XAxis", AdvancedXAxis label, no Text.
                            CrossRefModel xAxis = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedXAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedXAxis,
                                        DisplayType = "XAxis",
                                    }
                                }
                            };

                            // Max bound read directly from XAxis.
                            if (!string.IsNullOrEmpty((element as HMIRtXyChart).XAxis.VarExpMax))
                            {
                                // Max leaf under the X axis node.
                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMax,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIRtXyChart).XAxis.VarExpMax,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                            DisplayType = "VarExpMax",
                                        }
                                    }
                                };
                                // Max before min.
                                xAxis.Children.Add(varCrossRefModelMax);
                            }

                            // Empty min bound adds nothing.
                            if (!string.IsNullOrEmpty((element as HMIRtXyChart).XAxis.VarExpMin))
                            {
                                // Min leaf under the X axis node.
                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMin,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIRtXyChart).XAxis.VarExpMin,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                            DisplayType = "VarExpMin",
                                        }
                                    },
                                };
                                // X axis holds up to two leaves.
                                xAxis.Children.Add(varCrossRefModelMin);
                            }
                            // Tagged once the guard passed.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtXyChart));
                            // X axis node comes before the Y axis node.
                            elementCrossRefModel.Children.Add(xAxis);
                        }

                        // Y axis branch, same guard and shape as the X axis.
                        if (!string.IsNullOrEmpty((element as HMIRtXyChart).YAxis.ToString()))
                        {
                            // Y axis node: DisplayType "YAxis", AdvancedYAxis label.
                            CrossRefModel crossRefModelYAxis = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedYAxis,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedYAxis,
                                        DisplayType = "YAxis",
                                    }
                                }
                            };

                            // Max bound from YAxis.
                            if (!string.IsNullOrEmpty((element as HMIRtXyChart).YAxis.VarExpMax))
                            {
                                // Max leaf under the Y axis node.
                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMax,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIRtXyChart).YAxis.VarExpMax,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                            DisplayType = "VarExpMax",
                                        }
                                    }
                                };
                                // Max before min.
                                crossRefModelYAxis.Children.Add(varCrossRefModelMax);
                            }

                            // Empty min bound omits the leaf.
                            if (!string.IsNullOrEmpty((element as HMIRtXyChart).YAxis.VarExpMin))
                            {
                                // Min leaf under the Y axis node.
                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpMin,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = (element as HMIRtXyChart).YAxis.VarExpMin,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                            DisplayType = "VarExpMin",
                                        }
                                    },
                                };
                                // Y axis holds up to two leaves.
                                crossRefModelYAxis.Children.Add(varCrossRefModelMin);
                            }
                            // Tag applied whenever the guard passed.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtXyChart));
                            // Y axis node follows the X axis node.
                            elementCrossRefModel.Children.Add(crossRefModelYAxis);
                        }

                        // Two collections are built side by side: realtime uses the
                        // AdvancedXYSeries label and DisplayType "SeriesList", history uses
                        // AdvancedXYHistorySeries and "SeriesListConfig". Neither sets a
                        // CrossRefType.
                        CrossRefModel crossRefModelSeriesRTXy = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedXYSeries,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = Resources.Resource.AdvancedXYSeries,
                                    DisplayType = "SeriesList",
                                }
                            }
                        };

                        // History collection, filled from SeriesListConfig after the realtime
                        // loop.
                        CrossRefModel crossRefModelSeriesHtXy = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedXYHistorySeries,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    DisplayName = Resources.Resource.AdvancedXYHistorySeries,
                                    DisplayType = "SeriesListConfig",
                                }
                            }
                        };
                        // Counter for realtime series only.
                        int rTXyChartSeriesIndex = 0;
                        // Realtime series in SeriesList order.
                        foreach (var series in (element as HMIRtXyChart).SeriesList)
                        {
                            // XY series entries carry DisplayType "HMIXySeries" and, unlike other
                            // series entries, no CrossRefType and no Text.
                            CrossRefModel crossRefModelSeriesSeries = new CrossRefModel()
                            {
                                Name = series.Name + "@" + rTXyChartSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = series.Name,
                                        DisplayType = "HMIXySeries",
                                    }
                                }
                            };

                            // VarExp is stored under the AdvancedVarExpX label and VarExpY under
                            // AdvancedVarExpY. Each is optional and neither is trimmed here.
                            if (!string.IsNullOrEmpty(series.VarExp))
                            {
                                // X expression leaf, DisplayType "VarExp".
                                CrossRefModel crossRefModelSeriesVarExpX = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpX,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = series.VarExp,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpX,
                                            DisplayType = "VarExp",
                                        }
                                    }
                                };
                                // X leaf precedes the Y leaf.
                                crossRefModelSeriesSeries.Children.Add(crossRefModelSeriesVarExpX);
                            }

                            // Y expression tested separately from X.
                            if (!string.IsNullOrEmpty(series.VarExpY))
                            {
                                // Y expression leaf, DisplayType "VarExpY".
                                CrossRefModel crossRefModelSeriesVarExpY = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpY,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = series.VarExpY,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpY,
                                            DisplayType = "VarExpY",
                                        }
                                    }
                                };
                                // Y leaf follows X.
                                crossRefModelSeriesSeries.Children.Add(crossRefModelSeriesVarExpY);
                            }

                            // The same direct dereference of the as-cast FixAxisConfig as on the
                            // line charts.
                            if ((series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression != null)
                            {
                                // Vertical node for this XY series, Text set to its label.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis"
                                        }
                                    }
                                };

                                // Max path from MaxMinExpression.
                                string varmax = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MaxinumVariablePath;
                                // Empty max path omits the leaf.
                                if (!string.IsNullOrEmpty(varmax))
                                {
                                    // Max leaf, DisplayType "MaxinumVariablePath".
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max before min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // Min path from the same object.
                                string varmin = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MininumVariablePath;
                                // Empty min path omits the leaf.
                                if (!string.IsNullOrEmpty(varmin))
                                {
                                    // Min leaf, DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf under the series' vertical node.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }
                                // Vertical node appended whenever MaxMinExpression is set.
                                crossRefModelSeriesSeries.Children.Add(verticalCrossRefModel);
                            }
                            // Every realtime series is appended, with or without children.
                            crossRefModelSeriesRTXy.Children.Add(crossRefModelSeriesSeries);
                            // One step per realtime series.
                            rTXyChartSeriesIndex++;
                        }

                        // Non-empty whenever SeriesList had any series.
                        if (crossRefModelSeriesRTXy.Children.Count != 0)
                        {
                            elementCrossRefModel.Children.Add(crossRefModelSeriesRTXy);
                            // Tag after append; the order does not matter for the result.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtXyChart));

                        }

                        // Separate counter starting at zero for history series, so "S@0" can occur
                        // in both collections.
                        int hTXyChartSeriesIndex = 0;
                        // History series come from SeriesListConfig.
                        foreach (var series in (element as HMIRtXyChart).SeriesListConfig)
                        {
                            // Same entry shape as realtime XY series, DisplayType "HMIXySeries".
                            CrossRefModel crossRefModelSeriesSeries = new CrossRefModel()
                            {
                                Name = series.Name + "@" + hTXyChartSeriesIndex,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        DisplayName = series.Name,
                                        DisplayType = "HMIXySeries",
                                    }
                                }
                            };

                            // X expression of a history series.
                            if (!string.IsNullOrEmpty(series.VarExp))
                            {
                                // X leaf, DisplayType "VarExp".
                                CrossRefModel crossRefModelSeriesVarExpX = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpX,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = series.VarExp,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpX,
                                            DisplayType = "VarExp",
                                        }
                                    }
                                };
                                // X before Y.
                                crossRefModelSeriesSeries.Children.Add(crossRefModelSeriesVarExpX);
                            }

                            // Y expression of a history series.
                            if (!string.IsNullOrEmpty(series.VarExpY))
                            {
                                // Y leaf, DisplayType "VarExpY".
                                CrossRefModel crossRefModelSeriesVarExpY = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVarExpY,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = series.VarExpY,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVarExpY,
                                            DisplayType = "VarExpY",
                                        }
                                    }
                                };
                                // Y after X.
                                crossRefModelSeriesSeries.Children.Add(crossRefModelSeriesVarExpY);
                            }

                            // Same FixAxisConfig expectation as the realtime loop.
                            if ((series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression != null)
                            {
                                // Vertical node for the history series.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis"
                                        }
                                    }
                                };

                                // Max path from MaxMinExpression.
                                string varmax = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MaxinumVariablePath;
                                // Empty max path omits the leaf.
                                if (!string.IsNullOrEmpty(varmax))
                                {
                                    // Max leaf, DisplayType "MaxinumVariablePath".
                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMax,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmax,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                DisplayType = "MaxinumVariablePath",
                                            }
                                        }
                                    };
                                    // Max before min.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                }
                                // Min path from the same object.
                                string varmin = (series.FixAxisConfig as LantaDex.HMI.Charts.Axis.HMINumericalAxis).MaxMinExpression.MininumVariablePath;
                                // Empty min path omits the leaf.
                                if (!string.IsNullOrEmpty(varmin))
                                {
                                    // Min leaf, DisplayType "MininumVariablePath".
                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpMin,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varmin,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                DisplayType = "MininumVariablePath",
                                            }
                                        },
                                    };
                                    // Leaf under this history series' vertical node.
                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                }

                                // Appended whenever MaxMinExpression is set.
                                crossRefModelSeriesSeries.Children.Add(verticalCrossRefModel);
                            }
                            // Every history series is appended.
                            crossRefModelSeriesHtXy.Children.Add(crossRefModelSeriesSeries);
                            // One step per history series.
                            hTXyChartSeriesIndex++;
                        }

                        // History collection kept when SeriesListConfig had any series.
                        if (crossRefModelSeriesHtXy.Children.Count != 0)
                        {
                            elementCrossRefModel.Children.Add(crossRefModelSeriesHtXy);
                            // Tag after append, as in the realtime block.
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtXyChart));

                        }

                        // Ends the XY chart case.
                        break;
                    // A 3D pie chart contributes only category value paths. If none has a
                    // ValuePath the case breaks early, leaving the control untagged and childless,
                    // so it is returned as null.
                    case nameof(HMIRtPieChart3D):
                        // Collection node with CrossRefType.Variable and DisplayType
                        // "CategoryCollection".
                        CrossRefModel crossRefModelCategoryCollection = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    CrossRefType = CrossRefType.Variable,
                                    DisplayName = Resources.Resource.AdvancedCollection,
                                    DisplayType = "CategoryCollection",
                                }
                            }
                        };

                        // Position counter for category names.
                        int rTPieChart3dCategoryIndex = 0;
                        // Categories in CategoryCollection order.
                        foreach (var category in (element as HMIRtPieChart3D).CategoryCollection)
                        {
                            //Pie3D

                            if (!string.IsNullOrEmpty(category.ValuePath))
                            {
                                // Category leaf: Name "category@index", Text = ValuePath,
                                // DisplayType "HMICategory".
                                CrossRefModel crossRefModelValuePath = new CrossRefModel()
                                {
                                    Name = category.Category + "@" + rTPieChart3dCategoryIndex,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = category.ValuePath,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = category.Category,
                                            DisplayType = "HMICategory",
                                        }
                                    }
                                };
                                // Leaf added to the collection, not to the control.
                                crossRefModelCategoryCollection.Children.Add(crossRefModelValuePath);
                            }
                            // Counted even when skipped, keeping list positions in names.
                            rTPieChart3dCategoryIndex++;
                        }

                        // An empty collection ends the case before tagging.
                        if (crossRefModelCategoryCollection.Children.Count == 0)
                        {
                            break;
                        }
                        // Reached only with at least one category leaf.
                        SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtPieChart3D));
                        // The collection is the chart's only child.
                        elementCrossRefModel.Children.Add(crossRefModelCategoryCollection);
                        break;
                    // 2D pie chart: same logic as the 3D case, but labelled
                    // AdvancedPieChartCollection with leaf DisplayType "HMIPieCategory" instead of
                    // "HMICategory".
                    case nameof(HMIRtPieChart):
                        // Collection node, DisplayType "CategoryCollection".
                        CrossRefModel crossRefModelPieChart = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedPieChartCollection,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                TypeInfo = new TypeInfo()
                                {
                                    CrossRefType = CrossRefType.Variable,
                                    DisplayName = Resources.Resource.AdvancedPieChartCollection,
                                    DisplayType = "CategoryCollection",
                                }
                            }
                        };

                        // Position counter for pie categories.
                        int rTPieChartIndex = 0;
                        // Categories in CategoryCollection order.
                        foreach (var category in (element as HMIRtPieChart).CategoryCollection)
                        {
                            //PieChart

                            if (!string.IsNullOrEmpty(category.ValuePath))
                            {
                                // Category leaf with the ValuePath as Text.
                                CrossRefModel crossRefModelValuePath = new CrossRefModel()
                                {
                                    Name = category.Category + "@" + rTPieChartIndex,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = category.ValuePath,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = category.Category,
                                            DisplayType = "HMIPieCategory",
                                        }
                                    }
                                };
                                // Leaf goes into the collection.
                                crossRefModelPieChart.Children.Add(crossRefModelValuePath);
                            }
                            // Incremented for every category.
                            rTPieChartIndex++;
                        }

                        // No value paths means no tag and no child.
                        if (crossRefModelPieChart.Children.Count == 0)
                        {
                            break;
                        }
                        // Tag added only when leaves exist.
                        SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMIRtPieChart));
                        // Collection is the only child.
                        elementCrossRefModel.Children.Add(crossRefModelPieChart);
                        break;
                    // Line gauge: a single expression property, VarValueExpression.
                    case nameof(HMILineGauge):
                        // Empty expression ends the case with nothing added.
                        if (string.IsNullOrEmpty((element as HMILineGauge).VarValueExpression))
                        {
                            break;
                        }
                        // Leaf labelled AdvancedVarExpression with DisplayType
                        // "VarValueExpression".
                        CrossRefModel varValueExpression = new CrossRefModel()
                        {
                            Name = Resources.Resource.AdvancedVarExpression,
                            ModelInfo = new ModelInfo()
                            {
                                IsObj = false,
                                Text = (element as HMILineGauge).VarValueExpression,
                                TypeInfo = new TypeInfo()
                                {
                                    CrossRefType = CrossRefType.Variable,
                                    DisplayName = Resources.Resource.AdvancedVarExpression,
                                    DisplayType = "VarValueExpression",
                                },
                            }
                        };
                        // Tagged "Control:HMILineGauge".
                        SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMILineGauge));
                        // The gauge node holds this one leaf.
                        elementCrossRefModel.Children.Add(varValueExpression);
                        break;
                    // Circle gauge: single expression property, CircleVarExpValue.
                    case nameof(HMICircleGauge):
                        // Non-empty expression adds one leaf; otherwise nothing.
                        if (!string.IsNullOrEmpty((element as HMICircleGauge).CircleVarExpValue))
                        {
                            // Leaf with DisplayType "CircleVarExpValue".
                            CrossRefModel circleVarExpValue = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedVarExpression,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    Text = (element as HMICircleGauge).CircleVarExpValue,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedVarExpression,
                                        DisplayType = "CircleVarExpValue",
                                    },
                                }
                            };
                            // Tagged "Control:HMICircleGauge".
                            SetelEmentCrossRefModel(ref elementCrossRefModel, nameof(HMICircleGauge));
                            // One leaf for the circle gauge.
                            elementCrossRefModel.Children.Add(circleVarExpValue);
                            break;
                        }
                        break;
                    // Advanced controls of any other type add nothing and, having no children,
                    // come back as null.
                    default:
                        break;
                }
            }
            // A single exit rule for both panels and controls: no children means null, so the
            // callers' null checks prune the branch.
            if (elementCrossRefModel.Children.Count == 0)
            {
                return null;
            }
            // Returned with at least one child.
            return elementCrossRefModel;
        }

        /// <summary>
        /// Walks the serialized window. The document element's direct children are candidate
        /// controls, except elements whose names end with ChildScript, MenuItems, .Actions or
        /// .Animations, which are skipped along with everything under them. The returned root is
        /// never null.
        /// </summary>
        public CrossRefModel Search(XmlDocument document)
        {
            // Root node with only Children filled in, as in the object-tree path.
            CrossRefModel webWindowSearch = new CrossRefModel();

            // DocumentElement is dereferenced directly, so the document must already hold a root
            // element. Only its direct children are enumerated here; deeper levels come from
            // ControlCrossRefModel's own recursion.
            var wenWindowNode = document.DocumentElement.ChildNodes;
            // A root with no child nodes returns the empty result node.
            if (wenWindowNode != null && wenWindowNode.Count != 0)
            {
                // Child nodes are visited in document order.
                foreach (XmlNode element in wenWindowNode)
                {
                    // Suffix tests are case-sensitive and apply only at this top level. Nested
                    // levels filter just .Actions and .Animations, so a nested element ending in
                    // ChildScript or MenuItems is still recursed into. An element named
                    // "X.Actions" is skipped here.
                    if (!element.Name.EndsWith("ChildScript")
                       && !element.Name.EndsWith("MenuItems")
                       && !element.Name.EndsWith(".Actions")
                       && !element.Name.EndsWith(".Animations"))
                    {

                        // Returns null for elements without a NamePath or without any
                        // contribution.
                        var childModel = ControlCrossRefModel(element);
                        if (childModel != null)
                        {
                            // Kept top-level controls appear in document order.
                            webWindowSearch.Children.Add(childModel);
                        }
                    }
                }
            }

            // Never null, possibly with no children.
            return webWindowSearch;
        }

        /// <summary>
        /// Turns one XML element into a control node when it has a NamePath attribute, adds
        /// advanced-control properties if the element name is a known advanced control, and
        /// recurses into child elements. Returns null when NamePath is empty or when nothing was
        /// added. An element without NamePath is dropped with its whole subtree, because recursion
        /// happens only inside the NamePath branch.
        /// </summary>
        private CrossRefModel ControlCrossRefModel(XmlNode node)
        {
            // NamePath is trimmed before the empty test, so a value made only of spaces counts as
            // missing.
            var controlName = SearchAndReplaceHelper.GetAttributeValue(node, "@NamePath").Trim();
            // Everything below, recursion included, depends on this test.
            if (!string.IsNullOrEmpty(controlName))
            {
                // Keeps the text after the last dot: "Main.Group1.Chart1" has its last dot at
                // index 11, so Remove(0, 12) leaves "Chart1". A path without a dot gives
                // LastIndexOf -1 and Remove(0, 0), leaving it whole.
                controlName = controlName.Remove(0, controlName.LastIndexOf('.') + 1).Trim();
                // Unlike the object-tree path, the XML control node sets CrossRefType.Variable;
                // IsObj and DisplayType "Control" match it.
                CrossRefModel childWindowSearch = new CrossRefModel(){
                    Name = controlName,
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            CrossRefType = CrossRefType.Variable,
                            DisplayName = controlName,
                            DisplayType = "Control",
                        }
                    }
                };

                //高级控件特殊属性表达式检查
                if (AdvanceControlDictionary.AdvanceControlDic.ContainsKey(node.Name))
                {
                    // Property entries are collected into a list first, so the control is tagged
                    // only when the list is non-empty. Unnamed entries have already been removed,
                    // but the list may still hold named container nodes with no children.
                    var advancedControlCrossRefModelList = GetAdvanceControlPropertyCrossRefModel(node);

                    // An empty list leaves the node untagged; it can still survive through
                    // descendants.
                    if (advancedControlCrossRefModelList.Count != 0)
                    {
                        // The tag uses the XML element name rather than a runtime type, e.g.
                        // DisplayType "Control:HMIRtXyChart".
                        SetelEmentCrossRefModel(ref childWindowSearch, node.Name);
                        // Property entries are added before any nested control nodes, so they come
                        // first among the control's children.
                        foreach (var item in advancedControlCrossRefModelList)
                        {
                            // Entries keep the order in which the switch case produced them.
                            childWindowSearch.Children.Add(item);
                        }
                    }
                }
                //所有控件表达式检查
                if (node.HasChildNodes)
                {
                    // Every child element is considered, including configuration elements of the
                    // control itself.
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Only .Actions and .Animations suffixes are excluded at this level.
                        if (!childNode.Name.EndsWith(".Actions") && !childNode.Name.EndsWith(".Animations"))
                        {
                            // Child elements without a NamePath return null here, so only
                            // descendants carrying NamePath appear as nested controls.
                            var childModel = ControlCrossRefModel(childNode);
                            if (childModel != null)
                            {
                                // Nested controls follow the property entries.
                                childWindowSearch.Children.Add(childModel);
                            }
                        }
                    }
                }

                // A control with neither properties nor nested controls is dropped.
                if (childWindowSearch.Children.Count == 0)
                {
                    return null;
                }
                // Returned with at least one child.
                return childWindowSearch;
            }
            else
            {
                // Missing NamePath: the element and all its descendants are left out.
                return null;
            }
        }

        /// <summary>
        /// Collects the expression entries of one advanced-control element, dispatching on its
        /// element name. Simple attributes go through GetSeriesCrossRefModel, while nested axis and
        /// series configuration is read by walking expected child element names and scanning the
        /// ExtendedKeyValues attribute text with regular expressions. Entries without a Name are
        /// removed before returning, which is how absent attributes disappear; named container
        /// nodes stay even if they gathered no children.
        /// </summary>
        private List<CrossRefModel> GetAdvanceControlPropertyCrossRefModel(XmlNode node)
        {
            // Filled by the matching case and filtered once at the end.
            List<CrossRefModel> advancedControlCrossRefModelList = new List<CrossRefModel>();

            // Case labels are nameof strings, so they match element names equal to the bare class
            // name. XmlNode.Name includes any prefix, so a prefixed name such as "x:HMIRtXyChart"
            // falls to default.
            switch (node.Name)
            {
                // XY chart in XML: max and min line attributes, then child elements for series,
                // the X axis and the Y axis.
                case nameof(HMIRtXyChart):
                    // Each helper call adds one entry. When the attribute is blank, that entry is
                    // the unnamed model the helper starts with, and the RemoveAll at the end drops
                    // it.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MaxLineVarExp", node));
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MinLineVarExp", node));
                    // Without child elements only the two line attributes can contribute.
                    if (node.HasChildNodes)
                    {
                        // Child elements are scanned by name suffix, so one element can match at
                        // most one of the three tests that follow, given their different suffixes.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // Any child element whose name ends with "SeriesCollection" produces
                            // both collections, once per such element, and they are appended even
                            // when empty.
                            if (item.Name.EndsWith("SeriesCollection"))
                            {
                                // Realtime collection, DisplayType "SeriesList", no CrossRefType.
                                CrossRefModel crossRefModelSeriesCollection = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedXYSeries,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = Resources.Resource.AdvancedXYSeries,
                                            DisplayType = "SeriesList",
                                        }
                                    }
                                };

                                // History collection, DisplayType "SeriesListConfig".
                                CrossRefModel crossRefModelSeriesConfigCollection = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedXYHistorySeries,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = Resources.Resource.AdvancedXYHistorySeries,
                                            DisplayType = "SeriesListConfig",
                                        }
                                    }
                                };
                                // One counter runs across all series elements in document order,
                                // whichever collection they land in, so indices in each collection
                                // can have gaps. Children Rt, Ht, Rt give "a@0" and "c@2" in
                                // realtime and "b@1" in history.
                                int xyChartSeriesIndex = 0;
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Entry DisplayType is the series element's own name; @Name is
                                    // read and trimmed twice, once for Name and once for
                                    // DisplayName.
                                    CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                                    {
                                        Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim() + "@" + xyChartSeriesIndex,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim(),
                                                DisplayType = childNode.Name,
                                            }
                                        }
                                    };
                                    // Both axis expressions are read up front and trimmed; empty
                                    // values add no leaf.
                                    string varExp = SearchAndReplaceHelper.GetAttributeValue(childNode, "@VarExp").Trim();
                                    string varExpY = SearchAndReplaceHelper.GetAttributeValue(childNode, "@VarExpY").Trim();

                                    // X expression leaf only when non-empty.
                                    if (!string.IsNullOrEmpty(varExp))
                                    {
                                        // X leaf labelled AdvancedVarExpX, DisplayType "VarExp",
                                        // Text already trimmed.
                                        CrossRefModel crossRefModelSeriesVarExpX = new CrossRefModel()
                                        {
                                            Name = Resources.Resource.AdvancedVarExpX,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = varExp,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = Resources.Resource.AdvancedVarExpX,
                                                    DisplayType = "VarExp",
                                                }
                                            }
                                        };
                                        // X leaf first in the series entry.
                                        crossRefModelSeriesModel.Children.Add(crossRefModelSeriesVarExpX);
                                    }

                                    // Y expression tested independently.
                                    if (!string.IsNullOrEmpty(varExpY))
                                    {
                                        // Y leaf, DisplayType "VarExpY".
                                        CrossRefModel crossRefModelSeriesVarExpY = new CrossRefModel()
                                        {
                                            Name = Resources.Resource.AdvancedVarExpY,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = varExpY,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = Resources.Resource.AdvancedVarExpY,
                                                    DisplayType = "VarExpY",
                                                }
                                            }
                                        };
                                        // Y leaf follows X.
                                        crossRefModelSeriesModel.Children.Add(crossRefModelSeriesVarExpY);
                                    }

                                    //扩展属性
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {
                                        // ExtendedKeyValues holds markup as attribute text and is
                                        // read twice, once for the test and once here. It is not
                                        // parsed as XML but scanned with regular expressions.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                        // The vertical node is created for any non-empty
                                        // ExtendedKeyValues and appended after the scans, so a
                                        // series whose extended values name neither path still
                                        // gets a childless vertical node.
                                        CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                        {
                                            Name = Resources.Resource.AdvancedVerticalAxis,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = Resources.Resource.AdvancedVerticalAxis,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                    DisplayType = "VerticalAxis",
                                                }
                                            }
                                        };

                                        // Contains is case-sensitive and acts as a gate. The regex
                                        // inside is case-insensitive, but it only runs when the
                                        // exact-case tag name appears.
                                        if (serviceXml.Contains("MininumVariablePath"))
                                        {
                                            // Lookbehind and lookahead keep the tags out of the
                                            // match and the lazy .*? stops at the first closing
                                            // tag, so two MininumVariablePath elements holding T1
                                            // and T2 yield two matches, "T1" and "T2". Without
                                            // Singleline the dot does not cross line breaks, so a
                                            // value spanning lines is not matched; Multiline
                                            // affects only ^ and $, which the pattern does not
                                            // use.
                                            Regex regex = new Regex(@"(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                            // Each match becomes its own min leaf, and min leaves
                                            // are added before max leaves, the reverse of the
                                            // object-tree order.
                                            foreach (Match match in regex.Matches(serviceXml))
                                            {
                                                // Leaf Text is the raw match, not trimmed, with
                                                // DisplayType "MininumVariablePath".
                                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                {
                                                    Name = Resources.Resource.AdvancedVarExpMin,
                                                    ModelInfo = new ModelInfo()
                                                    {
                                                        IsObj = false,
                                                        Text = match.Value,
                                                        TypeInfo = new TypeInfo()
                                                        {
                                                            CrossRefType = CrossRefType.Variable,
                                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                            DisplayType = "MininumVariablePath",
                                                        }
                                                    }
                                                };
                                                // Leaves go under this series' vertical node.
                                                verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                            }
                                        }
                                        // Same gate for the max path.
                                        if (serviceXml.Contains("MaxinumVariablePath"))
                                        {
                                            // Same scan for MaxinumVariablePath. An element with
                                            // nothing between its tags gives an empty match, and
                                            // therefore a leaf with empty Text.
                                            Regex regex = new Regex(@"(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                            // One max leaf per match, in text order.
                                            foreach (Match match in regex.Matches(serviceXml))
                                            {
                                                // Max leaf, DisplayType "MaxinumVariablePath".
                                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                {
                                                    Name = Resources.Resource.AdvancedVarExpMax,
                                                    ModelInfo = new ModelInfo()
                                                    {
                                                        IsObj = false,
                                                        Text = match.Value,
                                                        TypeInfo = new TypeInfo()
                                                        {
                                                            CrossRefType = CrossRefType.Variable,
                                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                            DisplayType = "MaxinumVariablePath",
                                                        }
                                                    }
                                                };
                                                // Added after all min leaves.
                                                verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                            }
                                        }
                                        // Appended to the series whenever ExtendedKeyValues was
                                        // non-empty.
                                        crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                                    }

                                    // Routing is by the series element's name prefix: names
                                    // starting "HMIHtXy" go to the history collection, names
                                    // starting "HMIRtXy" to the realtime one, and any other child
                                    // is built but discarded while still using up an index.
                                    if (childNode.Name.StartsWith("HMIHtXy"))
                                    {
                                        // History series entries are appended even without
                                        // children.
                                        crossRefModelSeriesConfigCollection.Children.Add(crossRefModelSeriesModel);
                                    }
                                    else if (childNode.Name.StartsWith("HMIRtXy"))
                                    {
                                        // Realtime series entries likewise.
                                        crossRefModelSeriesCollection.Children.Add(crossRefModelSeriesModel);
                                    }
                                    // Increments for every child element, routed or not.
                                    xyChartSeriesIndex++;
                                }

                                // Both collections are appended after the loop, whether or not
                                // they received entries.
                                advancedControlCrossRefModelList.Add(crossRefModelSeriesCollection);
                                // History collection follows the realtime collection.
                                advancedControlCrossRefModelList.Add(crossRefModelSeriesConfigCollection);
                            }
                            // X axis element: the name must end with "XyChartNumXAxis" and the
                            // element must have children; each direct child's ExtendedKeyValues is
                            // scanned.
                            if (item.Name.EndsWith("XyChartNumXAxis") && item.HasChildNodes)
                            {
                                // X axis node with DisplayType "XyChartNumXAxis" and the
                                // AdvancedXAxis label.
                                CrossRefModel horizontalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedXAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedXAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedXAxis,
                                            DisplayType = "XyChartNumXAxis",
                                        }
                                    }
                                };

                                // Each direct child of the axis element is checked separately, so
                                // leaves from several children accumulate in one node.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Children with empty ExtendedKeyValues are skipped.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {
                                        // Re-read for scanning.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                        // This pattern splits the extended text into tags:
                                        // "<[^>]+?>" matches each run from "<" to the next ">", so
                                        // a text holding two self-closing tags gives two matches.
                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                        // Tags are scanned in text order.
                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                        foreach (var metchCollection in metchCollections)
                                        {
                                            // The loop variable declared with var is object here,
                                            // because MatchCollection's public enumerator is
                                            // non-generic; hence the explicit cast to Match.
                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                            // Matches every stretch between two consecutive quote
                                            // characters. A tag such as <VarExpMin Value="T1"/>
                                            // has one quoted run and yields "T1"; a tag with
                                            // several quoted attributes yields one match per gap
                                            // between successive quotes, each becoming a leaf.
                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                            // A tag qualifies when its text contains both
                                            // "VarExpMin" and "Value", case-sensitively. A tag
                                            // containing both VarExpMin and VarExpMax would be
                                            // scanned by both branches.
                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One min leaf per quoted stretch in the tag.
                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Trim strips spaces around the quoted text;
                                                    // DisplayType here is "VarExpMin", not the
                                                    // "MininumVariablePath" used for series axes.
                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                DisplayType = "VarExpMin",
                                                            }
                                                        }
                                                    };
                                                    // Min leaf goes under the X axis node.
                                                    horizontalCrossRefModel.Children.Add(varCrossRefModelMin);
                                                }
                                            }
                                            // Same test for max tags, made independently of the
                                            // min test.
                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One max leaf per quoted stretch.
                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Max leaf, DisplayType "VarExpMax".
                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                DisplayType = "VarExpMax",
                                                            }
                                                        }
                                                    };
                                                    // Max leaves follow min leaves from the same tag.
                                                    horizontalCrossRefModel.Children.Add(varCrossRefModelMax);
                                                }
                                            }
                                        }
                                    }
                                }

                                // The X axis node is appended once the element qualified, even if
                                // no tag matched.
                                advancedControlCrossRefModelList.Add(horizontalCrossRefModel);
                            }
                            // Y axis element: name ending "XyChartNumYAxis" with children, scanned
                            // the same way as the X axis.
                            if (item.Name.EndsWith("XyChartNumYAxis") && item.HasChildNodes)
                            {
                                // Y axis node with DisplayType "XyChartNumYAxis" and the
                                // AdvancedYAxis label.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedYAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedYAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedYAxis,
                                            DisplayType = "XyChartNumYAxis",
                                        }
                                    }
                                };

                                // Each direct child contributes its own matches.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Empty ExtendedKeyValues skips the child.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {
                                        // Text scanned for tags below.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                        // Same tag-splitting pattern as for the X axis.
                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                        // Tags in text order.
                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                        foreach (var metchCollection in metchCollections)
                                        {
                                            // Cast needed for the same reason as on the X axis.
                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                            // Quoted-stretch pattern, as on the X axis.
                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                            // Case-sensitive test for a min tag.
                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                            {
                                                // Each quoted stretch becomes a min leaf.
                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Min leaf with trimmed Text, DisplayType
                                                    // "VarExpMin".
                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                DisplayType = "VarExpMin",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the Y axis node.
                                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                                }
                                            }
                                            // Independent test for a max tag.
                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                            {
                                                // Each quoted stretch becomes a max leaf.
                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Max leaf, DisplayType "VarExpMax".
                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                DisplayType = "VarExpMax",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the Y axis node.
                                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Appended once the element qualified, even with no leaves.
                                advancedControlCrossRefModelList.Add(verticalCrossRefModel);
                            }

                        }
                    }
                    // Ends the XY chart case.
                    break;
                // Gauges contribute a single attribute each. With the attribute blank, the list is
                // empty after RemoveAll, the control is not tagged, and it survives only if a
                // descendant contributes.
                case nameof(HMICircleGauge):
                    // Reads @CircleVarExpValue through the helper.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("CircleVarExpValue", node));

                    // Nothing else is read for a circle gauge.
                    break;
                // Line gauge: only the VarValueExpression attribute.
                case nameof(HMILineGauge):
                    // Blank attribute gives the unnamed model, removed at the end.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("VarValueExpression", node));

                    // No child elements are inspected for line gauges.
                    break;
                // Historical column chart in XML: plural max and min line attributes, then the
                // axis, category list and series child elements.
                case nameof(HMIHtColumnChart):
                    // Attribute names are @MaxLineVarExps and @MinLineVarExps, matching the
                    // object-tree property names.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MaxLineVarExps", node));
                    // Min line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MinLineVarExps", node));

                    // Without child elements only the two attributes can contribute.
                    if (node.HasChildNodes)
                    {
                        // Child elements scanned by suffix.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // Axis element: name ending "ColumnNumericalAxis" with children.
                            if (item.Name.EndsWith("ColumnNumericalAxis") && item.HasChildNodes)
                            {
                                // Numerical axis node, DisplayType "NumericalAxis", with Text set
                                // to its label.
                                CrossRefModel numericalAxisCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedNumericalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedNumericalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                            DisplayType = "NumericalAxis",
                                        }
                                    }
                                };

                                // Each direct child of the axis element is checked.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Children with empty ExtendedKeyValues are skipped.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {
                                        // Text scanned for tags.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                        // Tag-splitting pattern.
                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                        // Tags in text order.
                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                        foreach (var metchCollection in metchCollections)
                                        {
                                            // Cast from object to Match.
                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                            // Quoted-stretch pattern.
                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                            //最小值
                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One min leaf per quoted stretch.
                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Min leaf, DisplayType "VarExpMin", trimmed Text.
                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                DisplayType = "VarExpMin",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the numerical axis node.
                                                    numericalAxisCrossRefModel.Children.Add(varCrossRefModelMin);
                                                }
                                            }
                                            //最大值
                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One max leaf per quoted stretch.
                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Max leaf, DisplayType "VarExpMax".
                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                DisplayType = "VarExpMax",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the numerical axis node.
                                                    numericalAxisCrossRefModel.Children.Add(varCrossRefModelMax);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Appended once the element qualified, even if empty.
                                advancedControlCrossRefModelList.Add(numericalAxisCrossRefModel);
                            }
                            // CategoryList needs no HasChildNodes test; an empty list still
                            // appends a named empty collection.
                            if (item.Name.EndsWith("CategoryList"))
                            {
                                // Collection node with DisplayType "CategoryList" and no
                                // CrossRefType.
                                CrossRefModel crossRefModelCategoryList = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedSeriesCollection,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                            DisplayType = "CategoryList",
                                        }
                                    }
                                };
                                // Position counter for category names.
                                int hTColumnCategoryListIndex = 0;
                                // Category elements in document order.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // ValuePath is read into a local for the test and read again
                                    // for Text, both trimmed, so they hold the same value.
                                    string valuePath = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ValuePath").Trim();
                                    // Blank ValuePath skips the leaf but not the index.
                                    if (!string.IsNullOrEmpty(valuePath))
                                    {
                                        // Leaf DisplayType here is "ValuePath", where the
                                        // object-tree path uses "HMIHtCategory".
                                        CrossRefModel crossRefModelValuePath = new CrossRefModel()
                                        {
                                            Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Category").Trim() + "@" + hTColumnCategoryListIndex,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ValuePath").Trim(),
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Category").Trim(),
                                                    DisplayType = "ValuePath",
                                                }
                                            }
                                        };
                                        // Leaf goes into the category collection.
                                        crossRefModelCategoryList.Children.Add(crossRefModelValuePath);
                                    }
                                    // Counted whether or not a leaf was added.
                                    hTColumnCategoryListIndex++;
                                }

                                // Appended whatever its child count.
                                advancedControlCrossRefModelList.Add(crossRefModelCategoryList);
                            }
                            // Series element: name ending "SeriesCollection" with children.
                            if (item.Name.EndsWith("SeriesCollection") && item.HasChildNodes)
                            {
                                // Container Name and DisplayName come from the
                                // AdvancedDateCondition resource and its DisplayType is
                                // "SeriesCollection"; the entries below are named per series.
                                CrossRefModel crossRefModelSeriesCollection = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedDateCondition,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedNumericalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedDateCondition,
                                            DisplayType = "SeriesCollection",
                                        }
                                    }
                                };

                                // Position counter for series names.
                                int htColumnSeriesCollectionIndex = 0;

                                // Each child element is one series.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Entry DisplayType is the series element's name, and Name is
                                    // "@Name trimmed" plus "@index".
                                    CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                                    {
                                        Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim() + "@" + htColumnSeriesCollectionIndex,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim(),
                                                DisplayType = childNode.Name,
                                            }
                                        }
                                    };

                                    // Only series with non-empty ExtendedKeyValues get a vertical
                                    // node.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {

                                        // Text scanned for path tags.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();


                                        // Vertical node created before the scans and appended
                                        // after them.
                                        CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                        {
                                            Name = Resources.Resource.AdvancedVerticalAxis,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = Resources.Resource.AdvancedVerticalAxis,
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                    DisplayType = "VerticalAxis",
                                                }
                                            }
                                        };

                                        // Case-sensitive gate for min path tags.
                                        if (serviceXml.Contains("MininumVariablePath"))
                                        {
                                            // Same lookaround pattern as for XY series, one match
                                            // per tag pair.
                                            Regex regex = new Regex(@"(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                            // Each match becomes a min leaf with untrimmed Text.
                                            foreach (Match match in regex.Matches(serviceXml))
                                            {
                                                // Min leaf, DisplayType "MininumVariablePath".
                                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                {
                                                    Name = Resources.Resource.AdvancedVarExpMin,
                                                    ModelInfo = new ModelInfo()
                                                    {
                                                        IsObj = false,
                                                        Text = match.Value,
                                                        TypeInfo = new TypeInfo()
                                                        {
                                                            CrossRefType = CrossRefType.Variable,
                                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                            DisplayType = "MininumVariablePath",
                                                        }
                                                    }
                                                };
                                                // Min leaves come first.
                                                verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                            }
                                        }

                                        // Gate for max path tags.
                                        if (serviceXml.Contains("MaxinumVariablePath"))
                                        {
                                            // Max path pattern.
                                            Regex regex = new Regex(@"(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                            // One max leaf per match.
                                            foreach (Match match in regex.Matches(serviceXml))
                                            {
                                                // Max leaf, DisplayType "MaxinumVariablePath".
                                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                {
                                                    Name = Resources.Resource.AdvancedVarExpMax,
                                                    ModelInfo = new ModelInfo()
                                                    {
                                                        IsObj = false,
                                                        Text = match.Value,
                                                        TypeInfo = new TypeInfo()
                                                        {
                                                            CrossRefType = CrossRefType.Variable,
                                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                            DisplayType = "MaxinumVariablePath",
                                                        }
                                                    }
                                                };
                                                // Max leaves follow min leaves.
                                                verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                            }
                                        }
                                        // Appended whenever ExtendedKeyValues was non-empty.
                                        crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                                    }
                                    // Each series is appended even without a vertical node.
                                    crossRefModelSeriesCollection.Children.Add(crossRefModelSeriesModel);
                                    // Incremented for every series element.
                                    htColumnSeriesCollectionIndex++;
                                }
                                // Container appended whenever the series element qualified.
                                advancedControlCrossRefModelList.Add(crossRefModelSeriesCollection);
                            }
                        }
                    }
                    // Ends the historical column chart case.
                    break;
                // Realtime column chart in XML: max and min line attributes, then Y axis and
                // SeriesModelCollection child elements.
                case nameof(HMIRtColumnChart):
                    // Singular attribute names, unlike the historical column chart.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MaxLineVarExp", node));
                    // Min line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MinLineVarExp", node));

                    // Child elements are needed for axis and series entries.
                    if (node.HasChildNodes)
                    {
                        // Child elements scanned by suffix.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // Y axis element: name ending "YAxis" with children.
                            if (item.Name.EndsWith("YAxis") && item.HasChildNodes)
                            {
                                // Vertical node built once per qualifying Y axis element.
                                CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "VerticalAxis",
                                        }
                                    }
                                };

                                // Path walked: YAxis element, then HMIAxisExt, then an element
                                // ending "AxisModel", then NumericalAxisModel carrying
                                // ExtendedKeyValues. HMIAxisExt and NumericalAxisModel are
                                // compared with Equals, so only those exact names are entered.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Other children of the Y axis element are ignored.
                                    if (childNode.Name.Equals("HMIAxisExt") && childNode.HasChildNodes)
                                    {
                                        // Scans the HMIAxisExt element's children.
                                        foreach (XmlNode childNode2 in childNode.ChildNodes)
                                        {
                                            // Any child name ending "AxisModel" with children
                                            // qualifies.
                                            if (childNode2.Name.EndsWith("AxisModel") && childNode2.HasChildNodes)
                                            {
                                                // Looks for the NumericalAxisModel element among
                                                // them.
                                                foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                                {
                                                    // Exact name plus non-empty ExtendedKeyValues
                                                    // required.
                                                    if (childNode3.Name.Equals("NumericalAxisModel") && !string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode3, "@ExtendedKeyValues").Trim()))
                                                    {
                                                        // Text scanned for tags.
                                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@ExtendedKeyValues").Trim();

                                                        // Tag-splitting pattern.
                                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                                        // Tags in text order.
                                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        foreach (var metchCollection in metchCollections)
                                                        {
                                                            // Cast from object to Match.
                                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                                            // Quoted-stretch pattern.
                                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                                            //最小值
                                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                                            {
                                                                // One min leaf per quoted stretch.
                                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                {
                                                                    // Min leaf, DisplayType "VarExpMin".
                                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                                DisplayType = "VarExpMin",
                                                                            }
                                                                        }
                                                                    };
                                                                    // Leaf under the vertical node.
                                                                    verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                                                }
                                                            }
                                                            //最大值
                                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                                            {
                                                                // One max leaf per quoted stretch.
                                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                {
                                                                    // Max leaf, DisplayType "VarExpMax".
                                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                                DisplayType = "VarExpMax",
                                                                            }
                                                                        }
                                                                    };
                                                                    // Leaf under the vertical node.
                                                                    verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Appended inside the HMIAxisExt branch: once each time an
                                        // HMIAxisExt child with children is met, and not at all
                                        // when there is none.
                                        advancedControlCrossRefModelList.Add(verticalCrossRefModel);
                                    }

                                }
                            }

                            // SeriesModelCollection needs no HasChildNodes test; with no children
                            // an empty named collection is appended.
                            if (item.Name.EndsWith("SeriesModelCollection"))
                            {
                                // Collection node, DisplayType "SeriesModelCollection".
                                CrossRefModel suCrossRefModelSeriesModelCollection = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedSeriesCollection,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                            DisplayType = "SeriesModelCollection",
                                        }
                                    }
                                };

                                // Position counter for series names.
                                int rtColumnSeriesModelCollectionIndex = 0;

                                // Each child element is one series.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Series entries here use DisplayType "Series", not the
                                    // element name.
                                    CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                                    {
                                        Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim() + "@" + rtColumnSeriesModelCollectionIndex,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim(),
                                                DisplayType = "Series",
                                            }
                                        }
                                    };

                                    // A series element's children are scanned for item lists and
                                    // reset axis settings.
                                    foreach (XmlNode childNode2 in childNode.ChildNodes)
                                    {
                                        // Any child name ending "Items" is read as an item list.
                                        if (childNode2.Name.EndsWith("Items"))
                                        {
                                            // Restarted per item list, so item indices are local
                                            // to that list.
                                            int rComnChartSeriesModelItemIndex = 0;
                                            // Items in document order.
                                            foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                            {
                                                // Items with a blank ValuePath are skipped but
                                                // counted.
                                                if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode3, "@ValuePath").Trim()))
                                                {
                                                    // Item leaf: Name "category@index", Text = trimmed
                                                    // ValuePath, DisplayType "ValuePath".
                                                    CrossRefModel valuePathCrossRefModel = new CrossRefModel()
                                                    {
                                                        Name = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@Category").Trim() + "@" + rComnChartSeriesModelItemIndex,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@ValuePath").Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@Category").Trim(),
                                                                DisplayType = "ValuePath"
                                                            }
                                                        }
                                                    };
                                                    // Item leaves go directly under the series entry.
                                                    crossRefModelSeriesModel.Children.Add(valuePathCrossRefModel);
                                                }
                                                // Increment outside the test, keeping positions.
                                                rComnChartSeriesModelItemIndex++;
                                            }
                                        }

                                        // Reset axis element: name ending "YResetAxisConfig" with
                                        // children.
                                        if (childNode2.Name.EndsWith("YResetAxisConfig") && childNode2.HasChildNodes)
                                        {
                                            // Looks for HMIAxisConfig children.
                                            foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                            {
                                                // Exact name match required.
                                                if (childNode3.Name.Equals("HMIAxisConfig"))
                                                {
                                                    // Enumerating an XmlNode directly visits its child
                                                    // nodes, the same as ChildNodes.
                                                    foreach (XmlNode childNode4 in childNode3)
                                                    {
                                                        // Any child name ending "AxisConfig" qualifies.
                                                        if (childNode4.Name.EndsWith("AxisConfig"))
                                                        {
                                                            // Its children are the candidate axis models.
                                                            foreach (XmlNode childNode5 in childNode4.ChildNodes)
                                                            {
                                                                // Only those with non-empty ExtendedKeyValues are
                                                                // scanned.
                                                                if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim()))
                                                                {
                                                                    // Text scanned for tags.
                                                                    string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim();
                                                                    // One vertical node per qualifying axis-model
                                                                    // element, so a series can get more than one.
                                                                    CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = Resources.Resource.AdvancedVerticalAxis,
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                                DisplayType = "VerticalAxis"
                                                                            }
                                                                        }
                                                                    };
                                                                    // Tag-splitting pattern.
                                                                    string regexKeyValueEndPatternString = @"<[^>]+?>";
                                                                    // Tags in text order.
                                                                    MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                    foreach (var metchCollection in metchCollections)
                                                                    {
                                                                        // Cast from object to Match.
                                                                        string metchCollectionValue = ((Match)metchCollection).Value;
                                                                        // Quoted-stretch pattern.
                                                                        string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                                                        //最小值
                                                                        if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                                                        {
                                                                            // One min leaf per quoted stretch.
                                                                            foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                            {
                                                                                // Min leaf, DisplayType "VarExpMin".
                                                                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                                                {
                                                                                    Name = Resources.Resource.AdvancedVarExpMin,
                                                                                    ModelInfo = new ModelInfo()
                                                                                    {
                                                                                        IsObj = false,
                                                                                        Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                                                        TypeInfo = new TypeInfo()
                                                                                        {
                                                                                            CrossRefType = CrossRefType.Variable,
                                                                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                                            DisplayType = "VarExpMin",
                                                                                        }
                                                                                    }
                                                                                };
                                                                                // Leaf under this vertical node.
                                                                                verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                                                            }
                                                                        }
                                                                        //最大值
                                                                        if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                                                        {
                                                                            // One max leaf per quoted stretch.
                                                                            foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                            {
                                                                                // Max leaf, DisplayType "VarExpMax".
                                                                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                                                {
                                                                                    Name = Resources.Resource.AdvancedVarExpMax,
                                                                                    ModelInfo = new ModelInfo()
                                                                                    {
                                                                                        IsObj = false,
                                                                                        Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                                                        TypeInfo = new TypeInfo()
                                                                                        {
                                                                                            CrossRefType = CrossRefType.Variable,
                                                                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                                            DisplayType = "VarExpMax",
                                                                                        }
                                                                                    }
                                                                                };
                                                                                // Leaf under this vertical node.
                                                                                verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                                                            }
                                                                        }
                                                                    }
                                                                    // Appended even when no tag matched.
                                                                    crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Series entry appended whether or not it gained children.
                                    suCrossRefModelSeriesModelCollection.Children.Add(crossRefModelSeriesModel);
                                    // Incremented for every series element.
                                    rtColumnSeriesModelCollectionIndex++;
                                }
                                // Collection appended once the element qualified.
                                advancedControlCrossRefModelList.Add(suCrossRefModelSeriesModelCollection);
                            }
                        }
                    }
                    // Ends the realtime column chart case.
                    break;
                // Extension chart in XML: max and min line attributes, then X axis, Y axis and
                // series child elements.
                case nameof(HMIExtensionChart):
                    // Max line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MaxLineVarExp", node));
                    // Min line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MinLineVarExp", node));


                    // Child elements are needed for axes and series.
                    if (node.HasChildNodes)
                    {
                        // Child elements scanned by suffix.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // X axis element: name ending "XAxisType" with children.
                            if (item.Name.EndsWith("XAxisType") && item.HasChildNodes)
                            {
                                // X axis node, DisplayType "XAxisType", Name and DisplayName from
                                // AdvancedHorizontalAxis.
                                CrossRefModel xAxisCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedHorizontalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedHorizontalAxis,
                                            DisplayType = "XAxisType",
                                        }
                                    }
                                };

                                // Looks for HMIAxisConfig children.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Exact name with children required.
                                    if (childNode.Name.Equals("HMIAxisConfig") && childNode.HasChildNodes)
                                    {
                                        // Scans the config's children.
                                        foreach (XmlNode childNode4 in childNode.ChildNodes)
                                        {
                                            // Any child name ending "AxisConfig".
                                            if (childNode4.Name.EndsWith("AxisConfig"))
                                            {
                                                // Its children are the candidate axis models.
                                                foreach (XmlNode childNode5 in childNode4.ChildNodes)
                                                {
                                                    // Only those with non-empty ExtendedKeyValues are
                                                    // scanned.
                                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim()))
                                                    {
                                                        // Text scanned for tags.
                                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim();
                                                        // Tag-splitting pattern.
                                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                                        // Tags in text order.
                                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        foreach (var metchCollection in metchCollections)
                                                        {
                                                            // Cast from object to Match.
                                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                                            // Quoted-stretch pattern.
                                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                                            //最小值
                                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                                            {
                                                                // One min leaf per quoted stretch.
                                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                {
                                                                    // Min leaf, DisplayType "VarExpMin".
                                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                                DisplayType = "VarExpMin",
                                                                            }
                                                                        }
                                                                    };
                                                                    // Leaf under the X axis node.
                                                                    xAxisCrossRefModel.Children.Add(varCrossRefModelMin);
                                                                }
                                                            }
                                                            //最大值
                                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                                            {
                                                                // One max leaf per quoted stretch.
                                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                {
                                                                    // Max leaf, DisplayType "VarExpMax".
                                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                                DisplayType = "VarExpMax",
                                                                            }
                                                                        }
                                                                    };
                                                                    // Leaf under the X axis node.
                                                                    xAxisCrossRefModel.Children.Add(varCrossRefModelMax);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Appended once the element qualified, even if empty.
                                advancedControlCrossRefModelList.Add(xAxisCrossRefModel);
                            }

                            // Y axis element: name ending "YAxisType" with children, read the same
                            // way as the X axis.
                            if (item.Name.EndsWith("YAxisType") && item.HasChildNodes)
                            {
                                // Y axis node, DisplayType "YAxisType", AdvancedVerticalAxis
                                // label.
                                CrossRefModel yAxisCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedVerticalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedVerticalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                            DisplayType = "YAxisType",
                                        }
                                    }
                                };

                                // Looks for HMIAxisConfig children.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Exact name with children required.
                                    if (childNode.Name.Equals("HMIAxisConfig") && childNode.HasChildNodes)
                                    {
                                        // Scans the config's children.
                                        foreach (XmlNode childNode4 in childNode.ChildNodes)
                                        {
                                            // Any child name ending "AxisConfig".
                                            if (childNode4.Name.EndsWith("AxisConfig"))
                                            {
                                                // Candidate axis models.
                                                foreach (XmlNode childNode5 in childNode4.ChildNodes)
                                                {
                                                    // Empty ExtendedKeyValues skips the model.
                                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim()))
                                                    {
                                                        // Text scanned for tags.
                                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim();
                                                        // Tag-splitting pattern.
                                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                                        // Tags in text order.
                                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                        foreach (var metchCollection in metchCollections)
                                                        {
                                                            // Cast from object to Match.
                                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                                            // Quoted-stretch pattern.
                                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                                            //最小值
                                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                                            {
                                                                // One min leaf per quoted stretch.
                                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                {
                                                                    // Min leaf, DisplayType "VarExpMin".
                                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                                DisplayType = "VarExpMin",
                                                                            }
                                                                        }
                                                                    };
                                                                    // Leaf under the Y axis node.
                                                                    yAxisCrossRefModel.Children.Add(varCrossRefModelMin);
                                                                }
                                                            }
                                                            //最大值
                                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                                            {
                                                                // One max leaf per quoted stretch.
                                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                {
                                                                    // Max leaf, DisplayType "VarExpMax".
                                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                                DisplayType = "VarExpMax",
                                                                            }
                                                                        }
                                                                    };
                                                                    // Leaf under the Y axis node.
                                                                    yAxisCrossRefModel.Children.Add(varCrossRefModelMax);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                
                                // Appended once the element qualified.
                                advancedControlCrossRefModelList.Add(yAxisCrossRefModel);
                            }

                            // SeriesModelCollection is read as on the realtime column chart: item
                            // value paths and reset axis bounds per series.
                            if (item.Name.EndsWith("SeriesModelCollection"))
                            {
                                // Collection node, DisplayType "SeriesModelCollection".
                                CrossRefModel crossRefModelSeriesModelCollection = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedSeriesCollection,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo()
                                        {
                                            DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                            DisplayType = "SeriesModelCollection",
                                        }
                                    }
                                };

                                // Position counter for series names.
                                int chartSeriesModelCollectionIndex = 0;

                                // Each child element is one series.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Series entry with DisplayType "Series".
                                    CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                                    {
                                        Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim() + "@" + chartSeriesModelCollectionIndex,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim(),
                                                DisplayType = "Series",
                                            }
                                        }
                                    };

                                    // Both patterns are declared once per child element here,
                                    // instead of once per tag; the strings are the same as
                                    // elsewhere.
                                    foreach (XmlNode childNode2 in childNode.ChildNodes)
                                    {
                                        // Tag-splitting pattern for this series.
                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                        // Quoted-stretch pattern for this series.
                                        string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                        // Item list children.
                                        if (childNode2.Name.EndsWith("Items"))
                                        {
                                            // Item index restarts per list.
                                            int rComnChartSeriesModelItemIndex = 0;
                                            // Items in document order.
                                            foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                            {
                                                // Blank ValuePath skips the leaf but not the index.
                                                if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode3, "@ValuePath").Trim()))
                                                {
                                                    // Item leaf, DisplayType "ValuePath".
                                                    CrossRefModel valuePathCrossRefModel = new CrossRefModel()
                                                    {
                                                        Name = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@Category").Trim() + "@" + rComnChartSeriesModelItemIndex,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@ValuePath").Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode3, "@Category").Trim(),
                                                                DisplayType = "ValuePath"
                                                            }
                                                        }
                                                    };
                                                    // Item leaves go under the series entry.
                                                    crossRefModelSeriesModel.Children.Add(valuePathCrossRefModel);
                                                }
                                                // Counted whether added or not.
                                                rComnChartSeriesModelItemIndex++;
                                            }
                                        }

                                        // Reset axis element with children.
                                        if (childNode2.Name.EndsWith("YResetAxisConfig") && childNode2.HasChildNodes)
                                        {

                                            // Looks for HMIAxisConfig children.
                                            foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                            {
                                                // Exact name required.
                                                if (childNode3.Name.Equals("HMIAxisConfig"))
                                                {
                                                    // Direct enumeration of the node's children.
                                                    foreach (XmlNode childNode4 in childNode3)
                                                    {
                                                        // Any child name ending "AxisConfig".
                                                        if (childNode4.Name.EndsWith("AxisConfig"))
                                                        {
                                                            // Candidate axis models.
                                                            foreach (XmlNode childNode5 in childNode4.ChildNodes)
                                                            {
                                                                // Only non-empty ExtendedKeyValues are scanned.
                                                                if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim()))
                                                                {
                                                                    // Text scanned for tags.
                                                                    string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode5, "@ExtendedKeyValues").Trim();


                                                                    // One vertical node per qualifying axis model.
                                                                    CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                                                    {
                                                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                                                        ModelInfo = new ModelInfo()
                                                                        {
                                                                            IsObj = false,
                                                                            Text = Resources.Resource.AdvancedVerticalAxis,
                                                                            TypeInfo = new TypeInfo()
                                                                            {
                                                                                CrossRefType = CrossRefType.Variable,
                                                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                                                DisplayType = "VerticalAxis"
                                                                            }
                                                                        }
                                                                    };

                                                                    // Tags in text order, each checked for min and max
                                                                    // markers.
                                                                    MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                                                    //最小、最大值
                                                                    foreach (var metchCollection in metchCollections)
                                                                    {
                                                                        // Cast from object to Match.
                                                                        string metchCollectionValue = ((Match)metchCollection).Value;
                                                                        //最小值
                                                                        if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                                                        {
                                                                            // One min leaf per quoted stretch.
                                                                            foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                            {
                                                                                // Min leaf, DisplayType "VarExpMin".
                                                                                CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                                                {
                                                                                    Name = Resources.Resource.AdvancedVarExpMin,
                                                                                    ModelInfo = new ModelInfo()
                                                                                    {
                                                                                        IsObj = false,
                                                                                        Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                                                        TypeInfo = new TypeInfo()
                                                                                        {
                                                                                            CrossRefType = CrossRefType.Variable,
                                                                                            DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                                            DisplayType = "VarExpMin",
                                                                                        }
                                                                                    }
                                                                                };
                                                                                // Leaf under this vertical node.
                                                                                verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                                                            }
                                                                        }
                                                                        //最大值
                                                                        if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                                                        {
                                                                            // One max leaf per quoted stretch.
                                                                            foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                                            {
                                                                                // Max leaf, DisplayType "VarExpMax".
                                                                                CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                                                {
                                                                                    Name = Resources.Resource.AdvancedVarExpMax,
                                                                                    ModelInfo = new ModelInfo()
                                                                                    {
                                                                                        IsObj = false,
                                                                                        Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                                                        TypeInfo = new TypeInfo()
                                                                                        {
                                                                                            CrossRefType = CrossRefType.Variable,
                                                                                            DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                                            DisplayType = "VarExpMax",
                                                                                        }
                                                                                    }
                                                                                };
                                                                                // Leaf under this vertical node.
                                                                                verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                                                            }
                                                                        }
                                                                    }
                                                                    // Appended even with no matched tags.
                                                                    crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Every series is appended.
                                    crossRefModelSeriesModelCollection.Children.Add(crossRefModelSeriesModel);
                                    // Incremented for every series element.
                                    chartSeriesModelCollectionIndex++;
                                }
                                // Collection appended once the element qualified.
                                advancedControlCrossRefModelList.Add(crossRefModelSeriesModelCollection);
                            }
                        }
                    }
                    // Ends the extension chart case.
                    break;
                // Realtime line chart in XML: max and min line attributes, the series collection
                // through the helper, then numerical axis child elements.
                case nameof(HMIRtLineChart):
                    // Max line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MaxLineVarExp", node));
                    // Min line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MinLineVarExp", node));
                    // The helper returns a named container only when a child element ending
                    // "SeriesCollection" exists; otherwise the unnamed model is removed at the
                    // end.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("SeriesCollection", node));

                    // Child elements needed for the axis.
                    if (node.HasChildNodes)
                    {
                        // Child elements scanned by suffix.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // Axis element: name ending "NumericalAxis" with children.
                            if (item.Name.EndsWith("NumericalAxis") && item.HasChildNodes)
                            {
                                // Numerical axis node with Text set to its label.
                                CrossRefModel numericalAxisCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedNumericalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedNumericalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                            DisplayType = "NumericalAxis",
                                        }
                                    }
                                };

                                // Each direct child of the axis element is checked.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Empty ExtendedKeyValues skips the child.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {
                                        // Text scanned for tags.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                        // Tag-splitting pattern.
                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                        // Tags in text order.
                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                        foreach (var metchCollection in metchCollections)
                                        {
                                            // Cast from object to Match.
                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                            // Quoted-stretch pattern.
                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                            //最小值
                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One min leaf per quoted stretch.
                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Min leaf, DisplayType "VarExpMin".
                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                DisplayType = "VarExpMin",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the numerical axis node.
                                                    numericalAxisCrossRefModel.Children.Add(varCrossRefModelMin);
                                                }
                                            }
                                            //最大值
                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One max leaf per quoted stretch.
                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Max leaf, DisplayType "VarExpMax".
                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                DisplayType = "VarExpMax",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the numerical axis node.
                                                    numericalAxisCrossRefModel.Children.Add(varCrossRefModelMax);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Appended once the element qualified.
                                advancedControlCrossRefModelList.Add(numericalAxisCrossRefModel);
                            }
                        }
                    }
                    // Ends the realtime line chart case.
                    break;
                // Historical line chart in XML: identical steps to the realtime line chart case.
                case nameof(HMIHtLineChart):
                    // Max line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MaxLineVarExp", node));
                    // Min line attribute.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("MinLineVarExp", node));
                    // Series collection through the helper.
                    advancedControlCrossRefModelList.Add(GetSeriesCrossRefModel("SeriesCollection", node));

                    // Child elements needed for the axis.
                    if (node.HasChildNodes)
                    {
                        // Child elements scanned by suffix.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // Axis element ending "NumericalAxis" with children.
                            if (item.Name.EndsWith("NumericalAxis") && item.HasChildNodes)
                            {
                                // Numerical axis node with Text set to its label.
                                CrossRefModel numericalAxisCrossRefModel = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedNumericalAxis,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = Resources.Resource.AdvancedNumericalAxis,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedNumericalAxis,
                                            DisplayType = "NumericalAxis",
                                        }
                                    }
                                };

                                // Each direct child checked.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Empty ExtendedKeyValues skips the child.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                    {
                                        // Text scanned for tags.
                                        string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                        // Tag-splitting pattern.
                                        string regexKeyValueEndPatternString = @"<[^>]+?>";
                                        // Tags in text order.
                                        MatchCollection metchCollections = Regex.Matches(serviceXml, regexKeyValueEndPatternString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                        foreach (var metchCollection in metchCollections)
                                        {
                                            // Cast from object to Match.
                                            string metchCollectionValue = ((Match)metchCollection).Value;
                                            // Quoted-stretch pattern.
                                            string regexKeyValueStringPattern = "(?<=\").*?(?=\")";
                                            //最小值
                                            if (metchCollectionValue.Contains("VarExpMin") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One min leaf per quoted stretch.
                                                foreach (Match metchCollectionMin in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Min leaf, DisplayType "VarExpMin".
                                                    CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMin,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMin.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                                DisplayType = "VarExpMin",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the numerical axis node.
                                                    numericalAxisCrossRefModel.Children.Add(varCrossRefModelMin);
                                                }
                                            }
                                            //最大值
                                            if (metchCollectionValue.Contains("VarExpMax") && metchCollectionValue.Contains("Value"))
                                            {
                                                // One max leaf per quoted stretch.
                                                foreach (Match metchCollectionMax in Regex.Matches(metchCollectionValue, regexKeyValueStringPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                                                {
                                                    // Max leaf, DisplayType "VarExpMax".
                                                    CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                                    {
                                                        Name = Resources.Resource.AdvancedVarExpMax,
                                                        ModelInfo = new ModelInfo()
                                                        {
                                                            IsObj = false,
                                                            Text = metchCollectionMax.Value.Replace('"', ' ').Trim(),
                                                            TypeInfo = new TypeInfo()
                                                            {
                                                                CrossRefType = CrossRefType.Variable,
                                                                DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                                DisplayType = "VarExpMax",
                                                            }
                                                        }
                                                    };
                                                    // Leaf under the numerical axis node.
                                                    numericalAxisCrossRefModel.Children.Add(varCrossRefModelMax);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Appended once the element qualified.
                                advancedControlCrossRefModelList.Add(numericalAxisCrossRefModel);
                            }
                        }
                    }
                    // Ends the historical line chart case.
                    break;
                // 3D pie chart in XML, read by position rather than by name.
                case nameof(HMIRtPieChart3D):
                    // Navigation is positional: the control's first child, that child's first
                    // child, and its first child, whose children are the category items. A
                    // different child order, or a leading node of another kind, changes what is
                    // read.
                    if (node.HasChildNodes)
                    {
                        // 饼图
                        XmlNode pie3D = node.ChildNodes[0];
                        // Without grandchildren nothing is added.
                        if (pie3D.HasChildNodes)
                        {
                            // First child of the first child, taken as the category collection.
                            XmlNode categoryCollection = pie3D.ChildNodes[0];

                            // Collection node, DisplayType "CategoryCollection".
                            CrossRefModel crossRefModelCategoryCollection = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedCollection,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedCollection,
                                        DisplayType = "CategoryCollection",
                                    }
                                }
                            };
                            // Leaves are gathered in a separate list so the collection can be
                            // replaced when empty.
                            List<CrossRefModel> crossRefModelValuePath = new List<CrossRefModel>();

                            // An empty collection element leaves the list empty.
                            if (categoryCollection.HasChildNodes)
                            {
                                // Position counter for category names.
                                int rTPieChartCategoryCollectionIndex = 0;

                                // Items are the children of the collection's first child.
                                foreach (XmlNode item in categoryCollection.ChildNodes[0].ChildNodes)
                                {
                                    // Blank ValuePath skips the item but not the index.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(item, "@ValuePath").Trim()))
                                    {
                                        // Category leaf, DisplayType "Category", Text = trimmed
                                        // ValuePath.
                                        CrossRefModel valuePathCrossRefModel = new CrossRefModel()
                                        {
                                            Name = SearchAndReplaceHelper.GetAttributeValue(item, "@Category").Trim() + "@" + rTPieChartCategoryCollectionIndex,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = SearchAndReplaceHelper.GetAttributeValue(item, "@ValuePath").Trim(),
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = SearchAndReplaceHelper.GetAttributeValue(item, "@Category").Trim(),
                                                    DisplayType = "Category",
                                                }
                                            }
                                        };
                                        // Collected first, moved into the node below.
                                        crossRefModelValuePath.Add(valuePathCrossRefModel);
                                    }
                                    // Counted whether kept or not.
                                    rTPieChartCategoryCollectionIndex++;
                                }
                            }
                            // Non-empty list: leaves are moved into the named collection in order.
                            if (crossRefModelValuePath.Count != 0)
                            {
                                // Copies each gathered leaf.
                                foreach (var item in crossRefModelValuePath)
                                {
                                    crossRefModelCategoryCollection.Children.Add(item);
                                }

                            }
                            else
                            {
                                // Replaced with a fresh model with no Name assigned, which the
                                // final RemoveAll drops when its Name is empty.
                                crossRefModelCategoryCollection = new CrossRefModel();
                            }
                            // Added in both cases; only the named version survives the filter.
                            advancedControlCrossRefModelList.Add(crossRefModelCategoryCollection);
                        }
                    }
                    // Ends the 3D pie chart case.
                    break;
                // 2D pie chart in XML: categories come from any child element whose name ends with
                // "Items".
                case nameof(HMIRtPieChart):
                    // No children means no entry.
                    if (node.HasChildNodes)
                    {
                        // Child elements scanned by suffix.
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            // Each matching element builds its own collection.
                            if (item.Name.EndsWith("Items"))
                            {
                                // Collection node, DisplayType "CategoryCollection".
                                CrossRefModel crossRefModelCategoryCollection = new CrossRefModel()
                                {
                                    Name = Resources.Resource.AdvancedPieChartCollection,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = Resources.Resource.AdvancedPieChartCollection,
                                            DisplayType = "CategoryCollection",
                                        }
                                    }
                                };
                                // Position counter per collection.
                                int rTPieChartCategoryCollectionIndex = 0;

                                // Items in document order.
                                foreach (XmlNode childNode in item.ChildNodes)
                                {
                                    // Blank ValuePath skips the leaf.
                                    if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ValuePath").Trim()))
                                    {
                                        // Category leaf, DisplayType "Category".
                                        CrossRefModel valuePathCrossRefModel = new CrossRefModel()
                                        {
                                            Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Category").Trim() + "@" + rTPieChartCategoryCollectionIndex,
                                            ModelInfo = new ModelInfo()
                                            {
                                                IsObj = false,
                                                Text = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ValuePath").Trim(),
                                                TypeInfo = new TypeInfo()
                                                {
                                                    CrossRefType = CrossRefType.Variable,
                                                    DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Category").Trim(),
                                                    DisplayType = "Category",
                                                }
                                            }
                                        };
                                        // Leaf under the collection.
                                        crossRefModelCategoryCollection.Children.Add(valuePathCrossRefModel);
                                    }
                                    // Counted whether kept or not.
                                    rTPieChartCategoryCollectionIndex++;
                                }
                                // Appended even if empty, unlike the 3D case.
                                advancedControlCrossRefModelList.Add(crossRefModelCategoryCollection);
                            }
                        }
                    }
                    // Ends the 2D pie chart case.
                    break;
                // Unknown advanced control names contribute nothing.
                default:
                    break;
            }

            // Removes entries whose Name is null or empty: the bare models from
            // GetSeriesCrossRefModel and the replaced 3D pie collection. Named containers without
            // children are kept.
            advancedControlCrossRefModelList.RemoveAll(s => string.IsNullOrEmpty(s.Name));
            // Returned list may be empty but never null.
            return advancedControlCrossRefModelList;
        }

        /// <summary>
        /// Builds one entry for a named property of the element. For the attribute keys it reads
        /// "@" plus the key from node, and for "SeriesCollection" it reads the first child element
        /// whose name ends with that text. It starts from a bare CrossRefModel and replaces it only
        /// when there is something to report, so a blank attribute, an unknown key or a missing
        /// series element returns the bare model, which the caller's RemoveAll discards.
        /// </summary>
        private CrossRefModel GetSeriesCrossRefModel(string xPath, XmlNode node)
        {
            // Default result, kept when nothing qualifies.
            var seriesCrossRefModel = new CrossRefModel();

            // xPath is compared as a plain key; the attribute paths are fixed inside each case.
            switch (xPath)
            {
                //曲线配置属性集合
                case "MaxLineVarExp":
                    // Attribute value, trimmed before the test.
                    string maxLineVarExp = SearchAndReplaceHelper.GetAttributeValue(node, "@MaxLineVarExp").Trim();
                    // Blank value leaves the bare default.
                    if (string.IsNullOrEmpty(maxLineVarExp))
                    {
                        break;
                    }
                    // Max line entry, DisplayType "MaxLineVarExp", Text trimmed.
                    seriesCrossRefModel = new CrossRefModel()
                    {
                        Name = Resources.Resource.AdvancedMaxLineVar,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = maxLineVarExp,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Variable,
                                DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                DisplayType = "MaxLineVarExp",
                            }
                        }
                    };
                    break;
                // Min line key.
                case "MinLineVarExp":
                    // Trimmed min attribute.
                    string minLineVarExp = SearchAndReplaceHelper.GetAttributeValue(node, "@MinLineVarExp").Trim();
                    // Blank value keeps the default.
                    if (string.IsNullOrEmpty(minLineVarExp))
                    {
                        break;
                    }
                    // Min line entry, DisplayType "MinLineVarExp".
                    seriesCrossRefModel = new CrossRefModel()
                    {
                        Name = Resources.Resource.AdvancedMinLineVar,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = minLineVarExp,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Variable,
                                DisplayName = Resources.Resource.AdvancedMinLineVar,
                                DisplayType = "MinLineVarExp",
                            }
                        }
                    };
                    break;
                // Series collection key, used by the line chart cases.
                case "SeriesCollection":
                    // No child elements means the default is returned.
                    if (!node.HasChildNodes)
                    {
                        break;
                    }
                    // Scans child elements by suffix.
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        // Only the first element ending "SeriesCollection" is used; the inner
                        // break stops the scan.
                        if (item.Name.EndsWith("SeriesCollection"))
                        {
                            // Named container, DisplayType "SeriesCollection", set before its
                            // items are read, so it survives even with no series.
                            seriesCrossRefModel = new CrossRefModel()
                            {
                                Name = Resources.Resource.AdvancedSeriesCollection,
                                ModelInfo = new ModelInfo()
                                {
                                    IsObj = false,
                                    TypeInfo = new TypeInfo()
                                    {
                                        CrossRefType = CrossRefType.Variable,
                                        DisplayName = Resources.Resource.AdvancedSeriesCollection,
                                        DisplayType = "SeriesCollection",
                                    }
                                }
                            };

                            // Position counter for series names.
                            int hTLineChartSeriesIndex = 0;
                            // Each child element is one series.
                            foreach (XmlNode childNode in item.ChildNodes)
                            {
                                // Series entry Text is the series name, not an expression.
                                CrossRefModel crossRefModelSeriesModel = new CrossRefModel()
                                {
                                    Name = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim() + "@" + hTLineChartSeriesIndex,
                                    ModelInfo = new ModelInfo()
                                    {
                                        IsObj = false,
                                        Text = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim(),
                                        TypeInfo = new TypeInfo()
                                        {
                                            CrossRefType = CrossRefType.Variable,
                                            DisplayName = SearchAndReplaceHelper.GetAttributeValue(childNode, "@Name").Trim(),
                                            DisplayType = "Series",
                                        }
                                    }
                                };
                                // VarExp attribute, trimmed.
                                string varExpPath = SearchAndReplaceHelper.GetAttributeValue(childNode, "@VarExp").Trim();

                                // Blank VarExp skips the leaf.
                                if (!string.IsNullOrEmpty(varExpPath))
                                {
                                    // VarExp leaf, DisplayType "VarExp".
                                    CrossRefModel crossRefModelSeriesVarExp = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVarExpression,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = varExpPath,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVarExpression,
                                                DisplayType = "VarExp"
                                            }
                                        }
                                    };
                                    // VarExp leaf first in the series entry.
                                    crossRefModelSeriesModel.Children.Add(crossRefModelSeriesVarExp);
                                }

                                // Extended values are optional per series.
                                if (!string.IsNullOrEmpty(SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim()))
                                {
                                    // Text scanned for path tags.
                                    string serviceXml = SearchAndReplaceHelper.GetAttributeValue(childNode, "@ExtendedKeyValues").Trim();

                                    // Vertical node appended after the scans, even if empty.
                                    CrossRefModel verticalCrossRefModel = new CrossRefModel()
                                    {
                                        Name = Resources.Resource.AdvancedVerticalAxis,
                                        ModelInfo = new ModelInfo()
                                        {
                                            IsObj = false,
                                            Text = Resources.Resource.AdvancedVerticalAxis,
                                            TypeInfo = new TypeInfo()
                                            {
                                                CrossRefType = CrossRefType.Variable,
                                                DisplayName = Resources.Resource.AdvancedVerticalAxis,
                                                DisplayType = "VerticalAxis",
                                            }
                                        }
                                    };

                                    // Case-sensitive gate for min paths.
                                    if (serviceXml.Contains("MininumVariablePath"))
                                    {
                                        // Lookaround pattern between MininumVariablePath tags.
                                        Regex regex = new Regex(@"(?<=<MininumVariablePath>).*?(?=</MininumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                        // One min leaf per match.
                                        foreach (Match match in regex.Matches(serviceXml))
                                        {
                                            // Min leaf, DisplayType "MininumVariablePath",
                                            // untrimmed match.
                                            CrossRefModel varCrossRefModelMin = new CrossRefModel()
                                            {
                                                Name = Resources.Resource.AdvancedVarExpMin,
                                                ModelInfo = new ModelInfo()
                                                {
                                                    IsObj = false,
                                                    Text = match.Value,
                                                    TypeInfo = new TypeInfo()
                                                    {
                                                        CrossRefType = CrossRefType.Variable,
                                                        DisplayName = Resources.Resource.AdvancedVarExpMin,
                                                        DisplayType = "MininumVariablePath",
                                                    }
                                                }
                                            };
                                            // Min leaves first.
                                            verticalCrossRefModel.Children.Add(varCrossRefModelMin);
                                        }
                                    }
                                    // Gate for max paths.
                                    if (serviceXml.Contains("MaxinumVariablePath"))
                                    {
                                        // Lookaround pattern for MaxinumVariablePath.
                                        Regex regex = new Regex(@"(?<=<MaxinumVariablePath>).*?(?=</MaxinumVariablePath>)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                                        // One max leaf per match.
                                        foreach (Match match in regex.Matches(serviceXml))
                                        {
                                            // Max leaf, DisplayType "MaxinumVariablePath".
                                            CrossRefModel varCrossRefModelMax = new CrossRefModel()
                                            {
                                                Name = Resources.Resource.AdvancedVarExpMax,
                                                ModelInfo = new ModelInfo()
                                                {
                                                    IsObj = false,
                                                    Text = match.Value,
                                                    TypeInfo = new TypeInfo()
                                                    {
                                                        CrossRefType = CrossRefType.Variable,
                                                        DisplayName = Resources.Resource.AdvancedVarExpMax,
                                                        DisplayType = "MaxinumVariablePath",
                                                    }
                                                }
                                            };
                                            // Max leaves follow min leaves.
                                            verticalCrossRefModel.Children.Add(varCrossRefModelMax);
                                        }
                                    }

                                    // Appended whenever ExtendedKeyValues was non-empty.
                                    crossRefModelSeriesModel.Children.Add(verticalCrossRefModel);
                                }
                                // Every series is appended.
                                seriesCrossRefModel.Children.Add(crossRefModelSeriesModel);
                                // Incremented for each series.
                                hTLineChartSeriesIndex++;
                            }
                            // Exits the foreach after the first matching element.
                            break;
                        }
                    }

                    // Ends the series case.
                    break;

                // Circle gauge key.
                case "CircleVarExpValue":
                    // Trimmed attribute value.
                    string circleVarExpValue = SearchAndReplaceHelper.GetAttributeValue(node, "@CircleVarExpValue").Trim();
                    if (string.IsNullOrEmpty(circleVarExpValue))
                    {
                        break;
                    }
                    // Entry labelled AdvancedVarExpression, DisplayType "CircleVarExpValue".
                    seriesCrossRefModel = new CrossRefModel()
                    {
                        Name = Resources.Resource.AdvancedVarExpression,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = circleVarExpValue,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Variable,
                                DisplayName = Resources.Resource.AdvancedVarExpression,
                                DisplayType = "CircleVarExpValue",
                            }
                        }
                    };
                    break;

                // Line gauge key.
                case "VarValueExpression":
                    // Trimmed attribute value.
                    string varValueExpression = SearchAndReplaceHelper.GetAttributeValue(node, "@VarValueExpression").Trim();
                    if (string.IsNullOrEmpty(varValueExpression))
                    {
                        break;
                    }
                    // Entry with DisplayType "VarValueExpression".
                    seriesCrossRefModel = new CrossRefModel()
                    {
                        Name = Resources.Resource.AdvancedVarExpression,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = varValueExpression,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Variable,
                                DisplayName = Resources.Resource.AdvancedVarExpression,
                                DisplayType = "VarValueExpression",
                            }
                        }
                    };
                    break;

                // Plural max key used by the historical column chart.
                case "MaxLineVarExps":
                    // Trimmed attribute value.
                    string maxLineVarExps = SearchAndReplaceHelper.GetAttributeValue(node, "@MaxLineVarExps").Trim();
                    if (string.IsNullOrEmpty(maxLineVarExps))
                    {
                        break;
                    }
                    // Entry with DisplayType "MaxLineVarExps".
                    seriesCrossRefModel = new CrossRefModel()
                    {
                        Name = Resources.Resource.AdvancedMaxLineVar,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = maxLineVarExps,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Variable,
                                DisplayName = Resources.Resource.AdvancedMaxLineVar,
                                DisplayType = "MaxLineVarExps",
                            }
                        }
                    };
                    break;
                // Plural min key.
                case "MinLineVarExps":
                    // Trimmed attribute value.
                    string minLineVarExps = SearchAndReplaceHelper.GetAttributeValue(node, "@MinLineVarExps").Trim();
                    if (string.IsNullOrEmpty(minLineVarExps))
                    {
                        break;
                    }
                    // Entry with DisplayType "MinLineVarExps".
                    seriesCrossRefModel = new CrossRefModel()
                    {
                        Name = Resources.Resource.AdvancedMinLineVar,
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = minLineVarExps,
                            TypeInfo = new TypeInfo()
                            {
                                CrossRefType = CrossRefType.Variable,
                                DisplayName = Resources.Resource.AdvancedMinLineVar,
                                DisplayType = "MinLineVarExps",
                            },
                        }
                    };
                    break;
                // Unknown keys return the default.
                default:
                    break;
            }
            // Either the built entry or the unnamed default.
            return seriesCrossRefModel;
        }

        /// <summary>
        /// Forwards to the XML Search; both names give identical results.
        /// </summary>
        public CrossRefModel SearchVariable(XmlDocument document)
        {
            return Search(document);
        }

        /// <summary>
        /// Forwards to the panel Search.
        /// </summary>
        public CrossRefModel SearchVariable(HMIPanel hmiPanel)
        {
            return Search(hmiPanel);
        }
    }
}
