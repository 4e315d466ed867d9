namespace LantaDex.ReportComponent
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Dynamic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using LantaDex.ReportComponent.GridControl;
    using LantaDex.ReportComponent.Interfaces;
    using LantaDex.ReportComponent.Linq;

    /// <summary>
    /// Implements all the mandatory properties for the GridDataTable.
    /// </summary>
    public partial class GridDataTableModel : GridModel, ISupportInitialize
    {
        /// <summary>
        /// Constructs the GridDataVisibleColumns list on the basis of underlying members of View.Records item.
        /// External factors like attributes on the fields, AutoPopulate properties and dynamic members are also taken into account.
        /// </summary>
        /// <returns>GridDataVisibleColumns list instance.</returns>
        public GridDataVisibleColumns GetVisibleColumns()
        {
            var result = new GridDataVisibleColumns();
            if (this.View == null)
            {
                return result;
            }

            var props = this.View.GetItemProperties();

            // Please note that if it is a dynamic type, then we do not need to add the columns. The
            // records will implement dynamic properly and hence we will get the dynamic columns later.
            if (!this.TableProperties.IsDynamicItemsSource)
            {
                foreach (PropertyDescriptor pd in props)
                {
                    // Complex members normally become master-detail relations rather than columns,
                    // but byte arrays are kept as columns. InitializeTable applies the same byte[]
                    // exception when it builds relations, so the two rules must change together.
                    var isValidProperty = !ListUtil.IsComplexType(pd) || typeof(byte[]).IsAssignableFrom(pd.PropertyType);
                    var displayAttribute = (DisplayAttribute)null;

                    // isValidProperty and hasDisplayAttribute are passed by ref, so the attribute
                    // can veto the column and set the flag. hasDisplayAttribute is an instance
                    // field shared with InitializeTable, not a per-loop local.
                    this.GetDisplayAttribute(pd, ref isValidProperty, ref this.hasDisplayAttribute, out displayAttribute);

                    var bindableAttribute = (BindableAttribute)null;
                    this.GetBindableAttribute(pd, ref isValidProperty, ref this.hasBindableAttribute, out bindableAttribute);

                    // If BindableAttribute exists and it is not Visible, then we do not need the display attribute and its
                    // interpretation.
                    if (this.hasBindableAttribute)
                    {
                        // A BindableAttribute overrides any DisplayAttribute for this property, so
                        // ProcessDisplayAttribute below is skipped even when a display attribute
                        // was found.
                        this.hasDisplayAttribute = false;
                    }

                    // If Valid property, then build the default column des ription.
                    if (isValidProperty)
                    {
                        var column = new GridDataVisibleColumn
                        {
                            MappingName = pd.Name,
                            Width = this.ResolveColumnSizer(props.IndexOf(pd) + 1, props.Count),
                            IsReadOnly = pd.IsReadOnly,
                            AllowDrag = this.TableProperties.AllowDragColumns,
                            AllowFilter = this.TableProperties.ShowFilters,
                            AllowResize = this.TableProperties.AllowResizeColumns,
                            AllowGroup = this.TableProperties.AllowGroup,
                            AllowSort = this.TableProperties.AllowSort,
                            ShowColumnOptions = this.TableProperties.ShowColumnOptions,
                            HeaderCellTemplate = this.TableProperties.HeaderCellTemplate,
                            UpdateMode = this.TableProperties.UpdateMode
                        };

                        // Populate other member properties if asked for, so that end user does
                        // not need to perform tedious arrangement.
                        if (this.TableProperties.AutoGenerateColumnsInfo)
                        {
                            // The order matters: the type-based editor is set first, then display
                            // attribute settings, and only then the header fallback. The fallback
                            // applies only when neither step set a header.
                            this.AutoGenerateColumnsInfo(column, pd);
                        }

                        // Then check if there is display attribute applied.
                        if (this.hasDisplayAttribute)
                        {
                            this.ProcessDisplayAttribute(displayAttribute, column);
                        }

                        // Apply a naive fallback here...
                        if (column != null && string.IsNullOrEmpty(column.HeaderText))
                        {
                            // A property named "Temperature" with no display name gets the header
                            // "Temperature".
                            column.HeaderText = column.MappingName;
                        }

                        result.Add(column);
                    }
                }
            }

            // For a dynamic items source this is always empty; InitializeTable fills the columns
            // afterwards from GetDynamicVisibleColumns once records exist.
            return result;
        }

        /// <summary>
        /// The job here is to figure the dynamic members, and in case of dictionary, just build the
        /// dynamic member list, and generate the columns.
        /// </summary>
        /// <returns>GridDataVisibleColumns list instance.</returns>
        public GridDataVisibleColumns GetDynamicVisibleColumns()
        {
            var result = new GridDataVisibleColumns();
            // Only the first record is inspected, so a member present on later records but missing
            // from the first gets no column. The caller must ensure Records is non-empty;
            // InitializeTable checks Count > 0 before calling. If the first record's Data is not
            // dynamic, an empty list comes back and VisibleColumns is left untouched.
            var dynamicObject = this.View.Records[0].Data as IDynamicMetaObjectProvider;
            if (dynamicObject != null)
            {
                // Existing declared columns are dropped here, before any member is read, and the
                // caller then replaces VisibleColumns with the returned list. Declared column
                // settings do not survive for dynamic sources.
                this.TableProperties.VisibleColumns.Clear();
                var type = dynamicObject.GetType();
                // The parameter expression is only needed to obtain the meta object; its name has
                // no effect on which member names come back.
                var dynamicParam = System.Linq.Expressions.Expression.Parameter(type, type.Name);
                // These are the member names the object's own meta object reports, for example the
                // keys of a dictionary-backed dynamic object.
                var dynamicObjectMembers = dynamicObject.GetMetaObject(dynamicParam).GetDynamicMemberNames();

                foreach (var member in dynamicObjectMembers)
                {
                    // Do not generate a column for Python types or complex collections.
                    if (DynamicHelper.IsPythonType(member) || DynamicHelper.IsComplexCollection(dynamicObject, member))
                    {
                        continue;
                    }

                    var column = new GridDataVisibleColumn
                    {
                        MappingName = member,
                        Width = new GridDataControlLength(this.TableProperties.DefaultColumnWidth),
                        IsReadOnly = false,
                        AllowDrag = this.TableProperties.AllowDragColumns,
                        AllowFilter = this.TableProperties.ShowFilters,
                        AllowResize = this.TableProperties.AllowResizeColumns,
                        AllowGroup = this.TableProperties.AllowGroup,
                        AllowSort = this.TableProperties.AllowSort,
                        ShowColumnOptions = this.TableProperties.ShowColumnOptions,
                        HeaderCellTemplate = this.TableProperties.HeaderCellTemplate,
                        UpdateMode = this.TableProperties.UpdateMode
                    };

                    // Apply a naive fallback here...
                    if (string.IsNullOrEmpty(column.HeaderText))
                    {
                        column.HeaderText = column.MappingName;
                    }

                    result.Add(column);
                }
            }

            return result;
        }

        /// <summary>
        /// Populates other member properties if asked for, so that end user does not need to
        /// perform tedious arrangement. Is meant to be used so that still the option to can be
        /// left open for end user. The behavior is to add the cell inforamtion only if declaration
        /// is not overriden.
        /// </summary>
        /// <param name="column">GridDataVisibleColumn instance.</param>
        /// <param name="pd">PropertyDescriptor instance.</param>
        private void AutoGenerateColumnsInfo(GridDataVisibleColumn column, PropertyDescriptor pd)
        {
            // A new style is created only when none exists, so a style already on the column keeps
            // its other settings. Only the fields for the matched type are written.
            if (column.ColumnStyle == null)
            {
                column.ColumnStyle = new GridDataColumnStyle();
            }

            // Enum is tested first. A nullable enum is not IsEnum, so it falls through every
            // branch and keeps a style without a cell type.
            if (pd.PropertyType.IsEnum)
            {
                var enumTypes = Enum.GetValues(pd.PropertyType.UnderlyingSystemType);
                column.ColumnStyle.CellType = "ComboBox";
                // The drop-down lists every value the enum declares, in the order Enum.GetValues
                // returns them.
                column.ColumnStyle.ItemsSource = enumTypes;
                column.ColumnStyle.DropDownStyle = GridDropDownStyle.Editable;
                return;
            }

            if (typeof(string).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "TextBox";
                return;
            }

            if (typeof(bool).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "CheckBox";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Center;
                // A plain bool can never be null, so two states suffice. The bool? branch below
                // switches to three states so a null value has its own display state.
                column.ColumnStyle.IsThreeState = false;
                return;
            }

            if (typeof(bool?).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "CheckBox";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Center;
                column.ColumnStyle.IsThreeState = true;
                return;
            }

            if (typeof(Uri).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "Hyperlink";
                return;
            }

            // IsAssignableFrom on a value type matches only that exact type, so byte, sbyte, uint,
            // ulong and ushort get no editor here.
            if (typeof(int).IsAssignableFrom(pd.PropertyType) || typeof(int).IsAssignableFrom(pd.PropertyType) || typeof(long).IsAssignableFrom(pd.PropertyType) || typeof(short).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "IntegerEdit";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }

            // Nullable integers get the same editor and alignment as their non-nullable forms.
            if (typeof(int?).IsAssignableFrom(pd.PropertyType) || typeof(int?).IsAssignableFrom(pd.PropertyType) || typeof(long?).IsAssignableFrom(pd.PropertyType) || typeof(short?).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "IntegerEdit";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }

            // float is not matched here, so a float property keeps a style without a cell type.
            // double and decimal share the same editor.
            if (typeof(double).IsAssignableFrom(pd.PropertyType) || typeof(decimal).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "DoubleEdit";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }

            if (typeof(double?).IsAssignableFrom(pd.PropertyType) || typeof(decimal?).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "DoubleEdit";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }

            // DateTime and DateTime? share one branch.
            if (typeof(DateTime).IsAssignableFrom(pd.PropertyType) || typeof(DateTime?).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "DateTimeEdit";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }

            // Only non-nullable TimeSpan is matched. TimeSpan? and any other type not tested above
            // end with an empty style and no cell type.
            if (typeof(TimeSpan).IsAssignableFrom(pd.PropertyType))
            {
                column.ColumnStyle.CellType = "TimeSpanEdit";
                column.ColumnStyle.HorizontalAlignment = HorizontalAlignment.Right;
                return;
            }
        }

        /// <summary>
        /// Initializes relation table source. This looks for any complex type
        /// property and assigns it to underlying collection to be used by inner
        /// grids.
        /// </summary>
        private void InitializeTable()
        {
            // Very important -- if there is some change in TableProperties it
            // is notified back to Control, which in turn re-initializes the whole
            // of the code. Hence users must unhook and then reattach all events
            // correctly.
            this.TableProperties.UnwireEvents();

            // Event handlers were unhooked just above and are rehooked only by WireEvents at the
            // end. Any new exit path between the two must also rewire, or TableProperties changes
            // stop reaching the control.
            var props = this.View.GetItemProperties();
            // When no item properties are available, column and relation setup are skipped
            // entirely, but events are still rewired.
            if (props != null)
            {
                // Task of intialization is to...
                // 1. If AutoPopulateColumns: Generate only if ColumnStyle type information if AutoGenerateColumnsInfo is true.
                if (this.TableProperties.AutoPopulateColumns)
                {
                    // The previous column list is disposed before it is replaced, so nothing may
                    // keep a reference to the old list.
                    this.TableProperties.VisibleColumns.Dispose();
                    // For a dynamic source this assigns an empty list. The dynamic branch below
                    // replaces it only when records exist, so a dynamic table with no records ends
                    // up with no columns.
                    this.TableProperties.VisibleColumns = this.GetVisibleColumns();
                }
                else
                {
                    // Else check if HeaderDisplayAttribute is present on any of the columns and that column HeaderText
                    // is not set, then do so.
                    foreach (PropertyDescriptor pd in props)
                    {
                        var isValidProperty = !ListUtil.IsComplexType(pd) || typeof(byte[]).IsAssignableFrom(pd.PropertyType);
                        var displayAttribute = (DisplayAttribute)null;

                        this.GetDisplayAttribute(pd, ref isValidProperty, ref this.hasDisplayAttribute, out displayAttribute);

                        var bindableAttribute = (BindableAttribute)null;
                        this.GetBindableAttribute(pd, ref isValidProperty, ref this.hasBindableAttribute, out bindableAttribute);

                        // If BindableAttribute exists and it is not Visible, then we do not need the display attribute and its
                        // interpretation.
                        if (this.hasBindableAttribute)
                        {
                            this.hasDisplayAttribute = false;
                        }

                        if (isValidProperty)
                        {
                            var column = this.tableProperties.VisibleColumns.FirstOrDefault(col =>
                            {
                                // Matching uses string.Equals, which is case-sensitive and
                                // ordinal, so a declared MappingName must match the property name
                                // exactly.
                                return pd.Name.Equals(col.MappingName);
                            });

                            // The ShortName of a DisplayAttribute is used only when the declared
                            // column has no header yet. A header the user set is never
                            // overwritten.
                            if (column != null && string.IsNullOrEmpty(column.HeaderText) && this.hasDisplayAttribute && displayAttribute != null)
                            {
                                var shortName = displayAttribute.GetShortName();
                                if (!string.IsNullOrEmpty(shortName))
                                {
                                    column.HeaderText = shortName;
                                }
                            }

                            // If neither the user nor the attribute supplied a header, the mapping
                            // name becomes the header.
                            if (column != null && string.IsNullOrEmpty(column.HeaderText))
                            {
                                column.HeaderText = column.MappingName;
                            }
                        }
                    }
                }

                // If your items sources are dynamic, then lets populate the columns from here as
                //TableView will not have anything to work on. The job here is to figure the dynamic
                // members, and in case of dictionary, just build the dynamic member list, and generate
                // the columns.
                if (this.TableProperties.IsDynamicItemsSource)
                {
                    // Dynamic columns are read from the first record, so they are generated only
                    // when at least one record exists.
                    if (this.TableProperties.AutoPopulateColumns && View.Records.Count > 0)
                    {
                        this.TableProperties.VisibleColumns = this.GetDynamicVisibleColumns();
                    }
                }

                // 2. If AutoPopulateRelations: Fill up Relations Collection in GridModel.
                if (this.TableProperties.AutoPopulateRelations)
                {
                    // Relations are rebuilt from scratch in both TableProperties and the view, so
                    // relations added by hand are discarded while AutoPopulateRelations is on.
                    this.TableProperties.Relations.Clear();
                    if (this.View.Relations != null)
                    {
                        this.View.Relations.Clear();
                    }

                    foreach (PropertyDescriptor pd in props)
                    {
                        // For object sources, every complex member other than a byte array becomes
                        // a relation unless its DisplayAttribute turns generation off. Legacy data
                        // tables take their relations from ListUtil instead.
                        if (!this.IsLegacyDataTable)
                        {
                            // There must not be display attribute or if it is visible it must be true.
                            if (ListUtil.IsComplexType(pd.PropertyType) && !typeof(byte[]).IsAssignableFrom(pd.PropertyType))
                            {
                                bool isVisible = true;
                                var attrResult = pd.Attributes.ToList<Attribute>().FirstOrDefault(a =>
                                {
                                    // The attribute is matched by its exact runtime type, not by
                                    // IsInstanceOfType.
                                    return a.GetType() == typeof(DisplayAttribute);
                                });

                                DisplayAttribute attr = null;
                                if (attrResult != null)
                                {
                                    attr = attrResult as DisplayAttribute;
                                    // GetAutoGenerateField returns null when AutoGenerateField was
                                    // never set. An unset value counts as visible, so only an
                                    // explicit false suppresses the relation.
                                    if (attr.GetAutoGenerateField().HasValue)
                                    {
                                        isVisible = attr.AutoGenerateField;
                                    }
                                }

                                if (isVisible)
                                {
                                    this.ExtractRelationalColumn(pd);
                                }
                            }
                        }
                        else
                        {
                            // A member with no data relation produces nothing. Each relation found
                            // is added as one shared instance to both TableProperties.Relations
                            // and View.Relations.
                            var relation = ListUtil.GetDataRelation(pd);
                            if (relation != null)
                            {
                                var sharpDataRelation = new GridDataRelation { RelationType = RelationType.MasterDetails, RelationalColumn = relation.RelationName };
                                this.TableProperties.Relations.Add(sharpDataRelation);
                                this.View.Relations.Add(sharpDataRelation);
                            }
                        }
                    }
                }
                else
                {
                    // With AutoPopulateRelations off, the declared relations are handed to the
                    // view exactly as given.
                    foreach (GridDataRelation relation in this.TableProperties.Relations)
                    {
                        this.View.Relations.Add(relation);
                    }
                }
            }

            // This must stay the last step so that the changes made above do not trigger a
            // re-initialization through TableProperties events.
            this.TableProperties.WireEvents();
        }

        /// <summary>
        /// Gets the brush to be used for selectio of row.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetRowHeaderSelectionBackground()
        {
            // Every style getter in this file follows the same rule: a non-null value in the
            // per-table StyleManager wins. A null TableProperties, StyleManager, appearance group
            // or value falls back to the shared GridVisualStyle theme.
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.RowHeaderSelectionBackground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.RowHeaderSelectionBackground;
                }
            }

            return this.GridVisualStyle.RowHeaderSelectionBackground;
        }

        /// <summary>
        /// Gets the brush to be used for plus minus button fill color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetPlusMinusButtonBackgroundBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.ExpanderAppearence != null)
            {
                if (this.TableProperties.StyleManager.ExpanderAppearence.PlusMinusButtonBackground != null)
                {
                    return this.TableProperties.StyleManager.ExpanderAppearence.PlusMinusButtonBackground;
                }
            }

            return this.GridVisualStyle.PlusMinusButtonBackground;
        }

        /// <summary>
        /// Gets the brush to be used for plus minus button border color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetPlusMinusButtonBorderBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.ExpanderAppearence != null)
            {
                if (this.TableProperties.StyleManager.ExpanderAppearence.PlusMinusButtonBorderBrush != null)
                {
                    return this.TableProperties.StyleManager.ExpanderAppearence.PlusMinusButtonBorderBrush;
                }
            }

            return this.GridVisualStyle.PlusMinusButtonBorderBrush;
        }

        /// <summary>
        /// Gets the brush to be used for plus minus button symbol color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetPlusMinusButtonForeground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.ExpanderAppearence != null)
            {
                if (this.TableProperties.StyleManager.ExpanderAppearence.PlusMinusButtonForeground != null)
                {
                    return this.TableProperties.StyleManager.ExpanderAppearence.PlusMinusButtonForeground;
                }
            }

            return this.GridVisualStyle.PlusMinusButtonForeground;
        }

        /// <summary>
        /// Gets the Drag and Drop indicator brush for inner part of group area header.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetDragDropIndicatorBrush()
        {
            // The parameterless overloads pass GridVisualStyle as the fallback theme. The
            // overloads that take a style let a caller supply another theme, while per-table
            // settings still take precedence.
            return this.GetDragDropIndicatorBrush(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the Drag and Drop indicator brush for outer part of group area header.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetDragDropIndicatorOuterBrush()
        {
            return this.GetDragDropIndicatorOuterBrush(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the Drag and Drop indicator brush for inner part of group area header. Used by Designer.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle style.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetDragDropIndicatorBrush(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.DragDropIndicatorBrush != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.DragDropIndicatorBrush;
                }
            }

            // The fallback is read from the supplied style, so value must not be null when no
            // per-table brush is set.
            return value.DragDropIndicatorBrush;
        }

        /// <summary>
        /// Gets the Drag and Drop indicator brush for outer transparent part of group area header. Used by Designer.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle style.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetDragDropIndicatorOuterBrush(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.DragDropIndicatorBrush != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.DragDropIndicatorBrush;
                }
            }

            return value.DragDropIndicatorOuterBrush;
        }

        /// <summary>
        /// Gets the brush to be used for row header foreground color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetRowHeaderForeground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.RowHeaderForeground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.RowHeaderForeground;
                }
            }

            return this.GridVisualStyle.RowHeaderForeground;
        }

        /// <summary>
        /// Gets the brush to be used for row background color.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle style.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetRowBackground(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.RowBackground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.RowBackground;
                }
            }

            // Only the fallback comes from the caller's style; a per-table RowBackground is
            // returned regardless of the style passed in.
            return value.RowBackground;
        }

        /// <summary>
        /// Gets the brush to be used for group header background color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetGroupAreaBackgroundBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.GroupAreaBackgroundBrush != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.GroupAreaBackgroundBrush;
                }
            }

            return this.GridVisualStyle.GroupAreaBackgroundBrush;
        }

        /// <summary>
        /// Gets the brush to be used for group header foreground color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetGroupAreaForegroundBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.GroupAreaForegroundBrush != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.GroupAreaForegroundBrush;
                }
            }

            return this.GridVisualStyle.GroupAreaForegroundBrush;
        }

        /// <summary>
        /// Gets the font information.
        /// </summary>
        /// <returns>GridFontInfo instance.</returns>
        internal GridFontInfo GetGroupHeaderFont()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.GroupHeaderFont != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.GroupHeaderFont;
                }
            }

            return this.GridVisualStyle.GroupHeaderFont;
        }

        /// <summary>
        /// Gets the cell borders information.
        /// </summary>
        /// <returns>CellBordersInfo instance.</returns>
        internal CellBordersInfo GetGroupCellBorders()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.GroupCellBorders != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.GroupCellBorders;
                }
            }

            return this.GridVisualStyle.GroupCellBorders;
        }

        /// <summary>
        /// Gets the cell borders margin that needs to be considered for rendering values.
        /// </summary>
        /// <returns>CellMarginsInfo instance.</returns>
        internal CellMarginsInfo GetGroupCellBorderMargins()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.GroupAreaAppearence != null)
            {
                if (this.TableProperties.StyleManager.GroupAreaAppearence.GroupCellBorderMargins != null)
                {
                    return this.TableProperties.StyleManager.GroupAreaAppearence.GroupCellBorderMargins;
                }
            }

            return this.GridVisualStyle.GroupCellBorderMargins;
        }

        /// <summary>
        /// Gets the brush to be used for selected row background color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHighlightSelectionBackground()
        {
            return this.GetHighlightSelectionBackground(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the brush to be used for selected row background color. Used by Designer as different.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle style.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetHighlightSelectionBackground(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.HighlightSelectionBackground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.HighlightSelectionBackground;
                }
            }

            // The per-table selection brush takes precedence over the supplied style in the same
            // way as the other getters.
            return value.HighlightSelectionBackground;
        }

        /// <summary>
        /// Gets the brush to be used for selected row foreground color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHighlightSelectionForeground()
        {
            return this.GetHighlightSelectionForeground(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the brush to be used for selected row foreground color. Used by
        /// Designer as different.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle style.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetHighlightSelectionForeground(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.HighlightSelectionForeground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.HighlightSelectionForeground;
                }
            }

            return value.HighlightSelectionForeground;
        }

        /// <summary>
        /// Gets the font of summary caption to be used for summary caption.
        /// </summary>
        /// <returns>GridFontInfo instance.</returns>
        internal GridFontInfo GetSummaryCaptionFont()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.SummaryCaptionFont != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.SummaryCaptionFont;
                }
            }

            return this.GridVisualStyle.SummaryCaptionFont;
        }

        /// <summary>
        /// Gets the font of summary row to be used for summary row.
        /// </summary>
        /// <returns>GridFontInfo instance.</returns>
        internal GridFontInfo GetSummaryRowFont()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.SummaryRowFont != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.SummaryRowFont;
                }
            }

            return this.GridVisualStyle.SummaryRowFont;
        }

        /// <summary>
        /// Gets the background of summary row to be used for summary row background.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetSummaryRowBackground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.SummaryRowBackground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.SummaryRowBackground;
                }
            }

            return this.GridVisualStyle.SummaryRowBackground;
        }

        /// <summary>
        /// Gets the foreground of summary row to be used for summary row foreground.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetSummaryRowForeground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.SummaryRowForeground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.SummaryRowForeground;
                }
            }

            return this.GridVisualStyle.SummaryRowForeground;
        }

        /// <summary>
        /// Gets the foreground of summary caption to be used for summary caption foreground.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetSummaryCaptionForeground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.SummaryCaptionForeground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.SummaryCaptionForeground;
                }
            }

            return this.GridVisualStyle.SummaryCaptionForeground;
        }

        /// <summary>
        /// Gets the background of summary caption to be used for summary caption background.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetSummaryCaptionBackground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.SummaryCaptionBackground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.SummaryCaptionBackground;
                }
            }

            return this.GridVisualStyle.SummaryCaptionBackground;
        }

        /// <summary>
        /// Gets the header background.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderBackground()
        {
            return this.GetHeaderBackground(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the header foreground to be used for header foreground.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderForeground()
        {
            return this.GetHeaderForeground(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the brush to be used for row header background color.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetRowHeaderBackground()
        {
            return this.GetRowHeaderBackground(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the brush to be used for row header background color.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle instance.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetRowHeaderBackground(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.RowAppearence != null)
            {
                if (this.TableProperties.StyleManager.RowAppearence.RowHeaderBackground != null)
                {
                    return this.TableProperties.StyleManager.RowAppearence.RowHeaderBackground;
                }
            }

            return value.RowHeaderBackground;
        }

        /// <summary>
        /// Gets the header background.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle value.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderBackground(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderBackgroundBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderBackgroundBrush;
                }
            }

            return value.HeaderBackgroundBrush;
        }

        /// <summary>
        /// Gets the Header foreground to be used for header foreground.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle value.</param>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderForeground(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderForegroundBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderForegroundBrush;
                }
            }

            return value.HeaderForegroundBrush;
        }

        /// <summary>
        /// Gets the header background to be used for hover mode header background.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderHoverBackground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderHoverBackgroundBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderHoverBackgroundBrush;
                }
            }

            return this.GridVisualStyle.HeaderHoverBackgroundBrush;
        }

        /// <summary>
        /// Gets the header foreground to be used for hover mode header foreground.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderHoverForeground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderHoverForegroundBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderHoverForegroundBrush;
                }
            }

            return this.GridVisualStyle.HeaderHoverForegroundBrush;
        }

        /// <summary>
        /// Gets the header cell borders.
        /// </summary>
        /// <returns>CellBordersInfo instance.</returns>
        internal CellBordersInfo GetHeaderCellBorders()
        {
            return this.GetHeaderCellBorders(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the header cell borders.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle value.</param>
        /// <returns>CellBordersInfo instance.</returns>
        internal CellBordersInfo GetHeaderCellBorders(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderCellBorders != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderCellBorders;
                }
            }

            return value.HeaderCellBorders;
        }

        /// <summary>
        /// Gets the header inner border.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderInnerBorder()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderInnerBorder != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderInnerBorder;
                }
            }

            return this.GridVisualStyle.HeaderInnerBorder;
        }

        /// <summary>
        /// Gets the header options hover background.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderOptionsHoverBackground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderOptionsHoverBackground != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderOptionsHoverBackground;
                }
            }

            return this.GridVisualStyle.HeaderOptionsHoverBackground;
        }

        /// <summary>
        /// Gets the header options border.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderOptionsBorderBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderOptionsBorderBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderOptionsBorderBrush;
                }
            }

            return this.GridVisualStyle.HeaderOptionsBorderBrush;
        }

        /// <summary>
        /// Gets the header options brush.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetHeaderOptionsCheckedBackground()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderOptionsCheckedBackground != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderOptionsCheckedBackground;
                }
            }

            return this.GridVisualStyle.HeaderOptionsCheckedBackground;
        }

        /// <summary>
        /// Gets the header inner border thickness.
        /// </summary>
        /// <returns>Thickness instance.</returns>
        internal Thickness GetHeaderInnerBorderThickness()
        {
            // Thickness is a struct, so no null test is possible. Whenever HeaderAppearence exists
            // its thickness is returned even if it was never set, so a zero thickness there hides
            // the theme value. The theme is used only when HeaderAppearence itself is null.
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                return this.TableProperties.StyleManager.HeaderAppearence.HeaderInnerBorderThickness;
            }

            return this.GridVisualStyle.HeaderInnerBorderThickness;
        }

        /// <summary>
        /// Gets the header font.
        /// </summary>
        /// <returns>GridFontInfo instance.</returns>
        internal GridFontInfo GetHeaderFont()
        {
            return this.GetHeaderFont(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the header font.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle value.</param>
        /// <returns>GridFontInfo instance.</returns>
        internal GridFontInfo GetHeaderFont(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderFont != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderFont;
                }
            }

            // The fallback font comes from the supplied style, not always from GridVisualStyle.
            return value.HeaderFont;
        }

        /// <summary>
        /// Gets the header text margins.
        /// </summary>
        /// <returns>CellMarginsInfo instance.</returns>
        internal CellMarginsInfo GetHeaderTextMargins()
        {
            return this.GetHeaderTextMargins(this.GridVisualStyle);
        }

        /// <summary>
        /// Gets the header text margins.
        /// </summary>
        /// <param name="value">IGridDataVisualStyle value.</param>
        /// <returns>CellMarginsInfo instance.</returns>
        internal CellMarginsInfo GetHeaderTextMargins(IGridDataVisualStyle value)
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.HeaderTextMargins != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.HeaderTextMargins;
                }
            }

            // The margins follow the same rule: the per-table value if set, otherwise the supplied
            // style's value.
            return value.HeaderTextMargins;
        }

        /// <summary>
        /// Gets the sort widget brush.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetSortWidgetBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.SortWidgetBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.SortWidgetBrush;
                }
            }

            return this.GridVisualStyle.SortWidgetBrush;
        }

        /// <summary>
        /// Gets the filter button inner brush.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetFilterButtonInnerBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.FilterButtonInnerBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.FilterButtonInnerBrush;
                }
            }

            return this.GridVisualStyle.FilterButtonInnerBrush;
        }

        /// <summary>
        /// Gets the filter button outer brush.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetFilterButtonOuterBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.FilterButtonOuterBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.FilterButtonOuterBrush;
                }
            }

            return this.GridVisualStyle.FilterButtonOuterBrush;
        }

        /// <summary>
        /// Gets the filter button hover inner brush.
        /// </summary>
        /// <returns>Brush instance.</returns>
        internal Brush GetFilterButtonHoverInnerBrush()
        {
            if (this.TableProperties != null && this.TableProperties.StyleManager != null && this.TableProperties.StyleManager.HeaderAppearence != null)
            {
                if (this.TableProperties.StyleManager.HeaderAppearence.FilterButtonHoverInnerBrush != null)
                {
                    return this.TableProperties.StyleManager.HeaderAppearence.FilterButtonHoverInnerBrush;
                }
            }

            return this.GridVisualStyle.FilterButtonHoverInnerBrush;
        }
    }
}
