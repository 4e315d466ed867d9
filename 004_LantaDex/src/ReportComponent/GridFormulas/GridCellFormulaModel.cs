/*
 * Turns cell text that starts with a formula character into a displayed value through a per-model
 * GridFormulaEngine, for both ordinary cells and conditional-format formulas. The parsed formula,
 * the location it was parsed at and the last computed text are cached in a GridFormulaTag. A cell
 * is recalculated only when that tag is dirty or the cell has moved. The constructor hooks grid
 * events so that committed value edits trigger a refresh and row or column inserts and removals
 * shift formula references. After a successful edit, the renderer clears the tag so the next
 * formatting call parses the new text again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent.GridFormulas
{
    /// <summary>
    /// Represents the <see cref="GridCellFormulaModel"/> class.
    /// </summary>
    public class GridCellFormulaModel : GridCellTextBoxModel
    {
        private GridModel grid;
        private GridFormulaEngine engine;
        public double ACC = 4d;
        /// <summary>
        /// A value of '\0' sends every non-empty text down the formula path in GetFormulaValue, and
        /// in GetFormattedText once the text has passed its leading "=" check.
        /// </summary>
        private char formulaChar = '=';

        /// <summary>
        /// Initializes a new instance of the <see cref="GridCellFormulaModel"/> class.
        /// </summary>
        /// <param name="grid">A GridModel instance.</param>
        public GridCellFormulaModel(GridModel grid)
        {
            this.grid = grid;

            // Each model owns its own engine. Its refresh, dirty tracking and CalculatingSuspended
            // state therefore belong to this model alone.
            engine = new GridFormulaEngine(grid);
            // The character is copied into the engine only here. Setting FormulaChar later changes
            // only this model's field, which the two formatting methods use, and not the engine's
            // copy.
            engine.formulaChar = FormulaChar;

            // Register only the sheet to do the refresh since all the other grids are linked to it.
            if (!GridFormulaEngine.GetSheetFamilyItem(grid).isSheeted)
            {
                grid.CommittedCellInfo += new GridCommitCellInfoEventHandler(grid_CommittedCellInfo);
            }

            // The structural handlers are attached only if the grid is already loaded when the
            // model is built. A model created earlier does not adjust references for inserts or
            // removals.
            if (grid.isLoaded)
            {
                grid.RowsInserted += new GridRangeInsertedEventHandler(grid_RowsInserted);
                grid.RowsRemoved += new GridRangeRemovedEventHandler(grid_RowsRemoved);

                grid.ColumnsInserted += new GridRangeInsertedEventHandler(grid_ColumnsInserted);
                grid.ColumnsRemoved += new GridRangeRemovedEventHandler(grid_ColumnsRemoved);
            }
        }

        /// <summary>
        /// Creates in instance of <see cref="GridCellFormulaRenderer"/>.
        /// </summary>
        /// <returns>An instance of <see cref="GridCellFormulaRenderer"/> class.</returns>
        public override IGridCellRenderer CreateRenderer()
        {
            GridCellFormulaRenderer r = new GridCellFormulaRenderer();
            // The renderer is handed this model before it is returned.
            r.RaiseCreated(this);
            return r;
        }

        /// <summary>
        /// Specifies the grid.
        /// </summary>
        public GridModel Grid
        {
            get { return grid; }
        }

        /// <summary>
        /// Specifies the Formula Char.
        /// </summary>
        public char FormulaChar
        {
            get { return formulaChar; }
            set { formulaChar = value; }
        }

        private void grid_RowsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            // The second argument is false in both row handlers and true in both column handlers.
            // The third is true only for inserts and the last is true only for removals. The range
            // is inclusive: inserting 3 rows at index 5 passes 5 through 7.
            this.Engine.AdjustReferencesForRangeChange(sender as GridModel, false, true, e.InsertAt, e.InsertAt + e.Count - 1, false);
        }

        private void grid_ColumnsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
            // For a removal, the range starts at RemoveAt and covers Count columns. For example,
            // removing 2 columns at 4 passes 4 and 5.
            this.Engine.AdjustReferencesForRangeChange(sender as GridModel, true, false, e.RemoveAt, e.RemoveAt + e.Count - 1, true);
        }

        private void grid_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            this.Engine.AdjustReferencesForRangeChange(sender as GridModel, true, true, e.InsertAt, e.InsertAt + e.Count - 1, false);
        }

        private void grid_RowsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
            this.Engine.AdjustReferencesForRangeChange(sender as GridModel, false, false, e.RemoveAt, e.RemoveAt + e.Count - 1, true);
        }

        private void grid_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            // A null property descriptor means the whole style was committed. Only that case, a
            // value change or a formula-tag change triggers recalculation; edits to other style
            // properties such as formatting do not.
            if (e.Sip == null || e.Sip == GridStyleInfoStore.CellValueProperty || e.Sip == GridStyleInfoStore.FormulaTagProperty)
            {
                this.RefreshCells(e.Cell.RowIndex, e.Cell.ColumnIndex);
            }
        }

        /// <summary>
        /// Performs the calculation of formulas in the GridControl Model.
        /// </summary>
        /// <param name="row">The cell row.</param>
        /// <param name="col">The cell column.</param>
        public void RefreshCells(int row, int col)
        {
            // While suspended, nothing is refreshed. Resuming does not replay the cells that were
            // committed in the meantime.
            if (CalculatingSuspended)
            {
                return;
            }

            GridSheetFamilyItem item = GridFormulaEngine.GetSheetFamilyItem(this.Grid);

            // The key is the cell's sheet token, or "" when the family has no token map, followed
            // by the column label and the row. A cell at label "C" in row 5 without tokens gives
            // "C5".
            string key = ((item.GridModelToToken != null) ? (item.GridModelToToken[this.Grid] as string) : "") + GridRangeInfo.GetAlphaLabel(col) + row.ToString();
            this.Engine.Refresh(key);
        }

        /// <summary>
        /// Gets or sets the value indicating if calculations are suspended.
        /// </summary>
        public bool CalculatingSuspended
        {
            // Reads and writes go straight to the engine, so this flag and
            // Engine.CalculatingSuspended are the same state.
            get { return Engine.CalculatingSuspended; }
            set { Engine.CalculatingSuspended = value; }
        }

        /// <summary>
        /// Gets the formatted text.
        /// </summary>
        /// <param name="style">The <see cref="GridStyleInfo"/> style.</param>
        /// <param name="value">GetFormattedText value.</param>
        /// <param name="textInfo">Value used for calculations.</param>
        /// <returns>The formatted text.</returns>
        public override string GetFormattedText(GridStyleInfo style, object value, int textInfo)
        {
            string s = style.Text;

            // Text that is empty, does not begin with "=", or whose part after "=" contains a
            // history or RTV function is returned exactly as typed. Such cells are never parsed or
            // computed here.
            if (string.IsNullOrEmpty(s)
                 || !s.StartsWith("=")
                 || HistoryFunctionEngine.GetInstance().IsContainFunc(s.Substring(1))
                 || RTVFunctionEngine.GetInstance().IsContainFuncs(s.Substring(1)))
            {
                return s;
            }
            // The engine may rewrite s through the ref parameter before the formula character is
            // checked.
            Engine.GetFormulaText(ref s);

            // This is true only when a formula character is set and is the first character of the
            // rewritten text.
            bool hasFormulaChar = (formulaChar != '\0') && s.Length > 0 && s[0] == formulaChar;

            if (formulaChar == '\0' || hasFormulaChar)
            {
                // While parsing is suspended on the grid, the formula is shown as text, with its
                // leading character kept.
                if (Grid.SuspendFormulaParsingAndCalculation)
                {
                    return s;
                }

                if (hasFormulaChar)
                {
                    s = s.Substring(1);
                }

                // A formula consisting of the character alone, or of it plus whitespace, displays
                // as an empty string.
                if (s.Trim().Length == 0)
                {
                    return "";
                }

                bool needToRefreshStyle = false;

                GridStyleInfoIdentity id = style.Identity as GridStyleInfoIdentity;

                if (style.FormulaTag == null)
                {
                    // The engine is told the current cell as an A1-style label before Parse, so
                    // the formula is parsed in the context of this cell. The new tag records the
                    // row and column it was parsed at, and marking the style for refresh makes
                    // sure the tag is stored back in the grid.
                    Engine.cell = GridRangeInfo.GetAlphaLabel(id.ColumnIndex) + id.RowIndex.ToString();
                    style.FormulaTag = new GridFormulaTag(Engine.Parse(s), null, id.RowIndex, id.ColumnIndex);
                    needToRefreshStyle = true;
                }

                GridFormulaTag parentTag = style.FormulaTag as GridFormulaTag;

                if (parentTag != null)
                {
                    // The tag was parsed at a different row or column, for example after the cell
                    // moved. Recording the new location and marking the tag dirty forces a
                    // recomputation for this position.
                    if (NeedToAdjustReferences(id, parentTag))
                    {
                        parentTag.ParsedRow = id.RowIndex;
                        parentTag.ParsedCol = id.ColumnIndex;
                        needToRefreshStyle = true;
                        Engine.SetDirty(parentTag);
                    }

                    // A clean tag skips computation and reuses the cached Text from an earlier
                    // call.
                    if (Engine.IsDirty(parentTag))
                    {
                        Engine.cell = GridRangeInfo.GetAlphaLabel(id.ColumnIndex) + id.RowIndex.ToString();

                        try
                        {
                            // With calculations disabled, the tag is left dirty and untouched. The
                            // cell shows a blank: empty for the ";;;" format, otherwise a single
                            // space.
                            if (grid.EnableFormulaCalculations)
                            {
                                string computedValue = Engine.ComputedValue(parentTag.Formula);

                                // Quotes are stripped from both ends of string results, so a
                                // computed "\"abc\"" is cached and shown as abc.
                                computedValue = computedValue.Trim('"');
                                parentTag.Text = computedValue;
                                needToRefreshStyle = true;
                            }
                            else
                            {
                                if (style.Format != null && style.Format == ";;;")
                                {
                                    return string.Empty;
                                }
                                else
                                {
                                    return " ";
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure in computation is displayed as the exception's message.
                            // The tag is not stored back, so it is still dirty on the next call.
                            return e.Message;
                        }
                    }

                    if (needToRefreshStyle)
                    {
                        // The tag is written into the grid's own cell style so that the parse and
                        // the computed text persist for later calls. IgnoreReadOnly is raised only
                        // for this assignment, which lets read-only cells accept it, and its
                        // earlier value is then restored.
                        bool saved = this.Grid.IgnoreReadOnly;
                        this.Grid.IgnoreReadOnly = true;
                        this.Grid[id.RowIndex, id.ColumnIndex].FormulaTag = parentTag;
                        this.Grid.IgnoreReadOnly = saved;
                    }

                    // A result whose first character is 127 is returned without that marker and
                    // bypasses all number and date formatting.
                    const char c_static = (char)127;
                    if (parentTag.Text != null && parentTag.Text.IndexOf(c_static) == 0)
                    {
                        return parentTag.Text.Remove(0, 1);
                    }

                    CultureInfo ci = style.GetCulture(true);

                    double v;

                    // check if the formula text is a double
                    if (parentTag.Text != null && double.TryParse(parentTag.Text, NumberStyles.Any, ci.NumberFormat, out v))
                    {
                        // A numeric result that contains a line break goes to the base formatter
                        // as raw text, keeping the break instead of being reformatted as a number.
                        if (parentTag.Text.Contains("\n"))
                        {
                            return base.GetFormattedText(style, parentTag.Text, textInfo);
                        }
                        else if (!IsEmpty(style.Format)&& !parentTag.Text.Contains("\n"))
                        {
                            // A set format is applied to the parsed number. With no format, the
                            // base formatter receives the double itself.
                            return ValueConvert.FormatValue(v, typeof(double), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                        }
                        else
                        {
                            return base.GetFormattedText(style, v, textInfo);
                        }
                    }

                    DateTime dt;

                    // check if the formula text is a DateTime
                    if (parentTag.Text != null && DateTime.TryParseExact(parentTag.Text, style.Format,
                        ci.NumberFormat, DateTimeStyles.None, out dt) && !string.IsNullOrEmpty(style.Format))
                    {
                        // A format is known to be set here, so a single-line date is formatted
                        // with it, while a date containing a line break is passed on unchanged.
                        if (!IsEmpty(style.Format) && !parentTag.Text.Contains("\n"))
                        {
                            return ValueConvert.FormatValue(dt, typeof(DateTime), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                        }
                        else if (parentTag.Text.Contains("\n"))
                        {
                            return base.GetFormattedText(style, parentTag.Text, textInfo);
                        }
                        else
                        {
                            return base.GetFormattedText(style, dt, textInfo);
                        }
                    }
                    // A tag that has never received a computed Text displays as empty.
                    if (parentTag.Text == null)
                    {
                        return string.Empty;
                    }

                    // The ";;;" format, with three empty sections, hides a non-numeric result as
                    // well.
                    if (style.Format == ";;;")
                    {
                        return string.Empty;
                    }

                    // Otherwise the cached text is shown, with any surrounding quotes removed.
                    return parentTag.Text.Trim('"');
                }

                return "";
            }

            // we just having formatting set, parse the current text
            if (!IsEmpty(style.Format))
            {
                // This branch handles ordinary text that has a format. Text ending in "%" is read
                // as a fraction of 100, so "50%" is formatted as 0.5.
                CultureInfo ci = style.GetCulture(true);

                double v;

                if (style.Text.EndsWith("%") && double.TryParse(style.Text.Remove(style.Text.Length - 1), NumberStyles.Any, ci.NumberFormat, out v))
                {
                    return ValueConvert.FormatValue(v / 100, typeof(double), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                }

                // check if style.Text is a double
                if (double.TryParse(style.Text, NumberStyles.Any, ci.NumberFormat, out v))
                {
                    // A plain number is formatted directly. A percent text that failed to parse
                    // above can still reach this check.
                    return ValueConvert.FormatValue(v, typeof(double), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                }

                DateTime dt;

                // check if style.Text is a DateTime
                if (style.Text != null && DateTime.TryParse(style.Text, ci.NumberFormat, DateTimeStyles.None, out dt))
                {
                    // Unlike the formula branch, this uses a general date parse rather than
                    // matching the format exactly.
                    return ValueConvert.FormatValue(dt, typeof(DateTime), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                }
            }

            // Text with no format, or text that is neither a number nor a date, is formatted by
            // the base model.
            return base.GetFormattedText(style, value, textInfo);
        }

        internal override string GetFormulaValue(GridStyleInfo style, object value, GridFormulaTag formulaTag)
        {
            // Computes the value of a formula held by a conditional format, passed in as value
            // along with its own tag. A null value is treated as an empty formula, and unlike
            // GetFormattedText it does not require a leading "=" or check for history or RTV
            // functions.
            string s = string.Empty;
            if (value != null)
            {
                s = value.ToString();
            }
            Engine.GetFormulaText(ref s);

            bool hasFormulaChar = (formulaChar != '\0') && s.Length > 0 && s[0] == formulaChar;

            if (formulaChar == '\0' || hasFormulaChar)
            {
                if (hasFormulaChar)
                {
                    s = s.Substring(1);
                }

                if (s.Trim().Length == 0)
                {
                    return "";
                }

                bool needToRefreshStyle = false;

                GridStyleInfoIdentity id = style.Identity as GridStyleInfoIdentity;

                if (formulaTag == null)
                {
#region 处理FormulaTag为null的情况

                    // The formula is parsed against the cell being formatted, not against the cell
                    // the conditional format is anchored to.
                    Engine.cell = GridRangeInfo.GetAlphaLabel(id.ColumnIndex) + id.RowIndex.ToString();
                    formulaTag = new GridFormulaTag(Engine.Parse(s), null, id.RowIndex, id.ColumnIndex);
                    // Every cell reference's row number is replaced with this cell's row, so one
                    // conditional formula evaluates against the current row.
                    formulaTag.Formula = AdjustRowIndex(formulaTag.Formula, id.RowIndex);
                    if(style.HasConditionalFormat && !style.ConditionalFormat.Cell.IsEmpty)
                    {
                        // When the format's anchor is in this row but a different column,
                        // references at the anchor's column label are shifted to this cell's
                        // column.
                        GridConditionalFormat format = style.ConditionalFormat;
                        if (id.RowIndex == format.Cell.RowIndex && id.ColumnIndex != format.Cell.ColumnIndex)
                        {
                            formulaTag.Formula = AdjustColumnIndex(formulaTag.Formula, GridRangeInfo.GetAlphaLabel(format.Cell.ColumnIndex), id.ColumnIndex);
                        }
                    }
                    else if( style.HasConditionalFormats)
                    {
                        // Only the first entry of the collection is used as the anchor.
                        GridConditionalFormat cformat = null;
                        foreach(GridConditionalFormat format in style.ConditionalFormats)
                        {
                            cformat = format;
                            break;
                        }
                        if(id.RowIndex == cformat.Cell.RowIndex && id.ColumnIndex != cformat.Cell.ColumnIndex)
                        {
                            formulaTag.Formula = AdjustColumnIndex(formulaTag.Formula, GridRangeInfo.GetAlphaLabel(cformat.Cell.ColumnIndex), id.ColumnIndex);
                        }
                    }
                    // This guarantees that the fresh tag is attached to the conditional format
                    // below, even if it is not dirty.
                    needToRefreshStyle = true;

#endregion
                }

                GridFormulaTag parentTag = formulaTag ;

                if (parentTag != null)
                {
                    if (NeedToAdjustReferences(id, parentTag))
                    {
                        parentTag.ParsedRow = id.RowIndex;
                        parentTag.ParsedCol = id.ColumnIndex;
                        needToRefreshStyle = true;
                        Engine.SetDirty(parentTag);
                    }

                    if (Engine.IsDirty(parentTag))
                    {
                        Engine.cell = GridRangeInfo.GetAlphaLabel(id.ColumnIndex) + id.RowIndex.ToString();

                        try
                        {
                            // The flag is raised only for the duration of this computation and is
                            // cleared on success and on failure, so ordinary cell formulas do not
                            // see it set.
                            Engine.isFormulainConditionalFormat = true;

                            string computedValue = Engine.ComputedValue(parentTag.Formula);

                            computedValue = computedValue.Trim('"');
                            parentTag.Text = computedValue;
                            needToRefreshStyle = true;
                            Engine.isFormulainConditionalFormat = false;
                        }
                        catch (Exception e)
                        {
                            // The flag is cleared before returning the error message as the value.
                            // The tag stays dirty and is not stored back.
                            Engine.isFormulainConditionalFormat = false;
                            return e.Message;
                        }
                    }

                    if (needToRefreshStyle)
                    {
                        bool saved = this.Grid.IgnoreReadOnly;
                        this.Grid.IgnoreReadOnly = true;

                        formulaTag = parentTag;

                        // The tag is cached on the conditional format rather than on the cell
                        // style. When several formats exist, every one of them receives the same
                        // tag.
                        if(style.HasConditionalFormat)
                        {
                            style.ConditionalFormat.FormulaTag = parentTag;
                        }
                        else if(style.HasConditionalFormats)
                        {
                            foreach (GridConditionalFormat format in style.ConditionalFormats)
                            {
                                format.FormulaTag = parentTag;
                            }
                        }

                        this.Grid.IgnoreReadOnly = saved;
                    }

                    const char c_static = (char)127;
                    if (parentTag.Text != null && parentTag.Text.IndexOf(c_static) == 0)
                    {
                        return parentTag.Text.Remove(0, 1);
                    }

                    CultureInfo ci = style.GetCulture(true);

                    double v;

                    // check if the formula text is a double
                    if (parentTag.Text != null && double.TryParse(parentTag.Text, NumberStyles.Any, ci.NumberFormat, out v))
                    {
                        // A number is formatted with the style's format when one is set; otherwise
                        // it goes to the base method as a double.
                        if (!IsEmpty(style.Format))
                        {
                            return ValueConvert.FormatValue(v, typeof(double), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                        }
                        else
                        {
                            return base.GetFormulaValue(style, v, formulaTag);
                        }
                    }

                    DateTime dt;

                    // check if the formula text is a DateTime
                    if (parentTag.Text != null && DateTime.TryParse(parentTag.Text, ci.NumberFormat, DateTimeStyles.None, out dt))
                    {
                        // A general date parse is used here; there is no exact-format requirement
                        // and no line-break handling.
                        if (!IsEmpty(style.Format))
                        {
                            return ValueConvert.FormatValue(dt, typeof(DateTime), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                        }
                        else
                        {
                            return base.GetFormulaValue(style, dt, formulaTag);
                        }
                    }
                    // The cached text is returned as it is. Quotes were already trimmed when it
                    // was computed, and no ";;;" check is made.
                    if (parentTag.Text == null)
                        return string.Empty;

                    return parentTag.Text;
                }

                return "";
            }

            // we just having formatting set, parse the current text
            if (!IsEmpty(style.Format))
            {
                CultureInfo ci = style.GetCulture(true);

                double v;

                // For non-formula values, only numbers are reformatted; dates and percent texts go
                // to the base method.
                if (double.TryParse(style.Text, NumberStyles.Any, ci.NumberFormat, out v))
                {
                    return ValueConvert.FormatValue(v, typeof(double), style.Format, ci, ci.NumberFormat, style.FormatProvider);
                }
            }

            return base.GetFormulaValue(style, value, formulaTag);
        }

        /// <summary>
        /// Replaces each row number (a digit run after a column letter or '$') with newIndex, for
        /// example "A1>10" with 7 gives "A7>10". Any other digit run, such as a number, is left as
        /// it is. IndexOf searches only the part of the formula after the previous run, and
        /// formulaDiff tracks the matching offset in the builder as replacements change its length.
        /// </summary>
        internal string AdjustRowIndex(string formula, int newIndex)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(formula);
            // Splitting on non-digit runs yields the digit runs in order, with an empty entry when
            // the text begins with a non-digit. For "A1>10" the result is "", "1" and "10".
            string[] str = System.Text.RegularExpressions.Regex.Split(formula, @"\D+");
            int formulaDiff = 0;

            foreach(string s in str)
            {
                if(string.IsNullOrEmpty(s))
                {
                    continue;
                }

                // formula is cut after each processed run, so this index is relative to the
                // unprocessed remainder, and formulaDiff converts it to a position in sb.
                int index = formula.IndexOf(s);

                // A run counts as a row number only if the character before it is an uppercase
                // letter or '$'. Constants such as the 10 in ">10" are skipped.
                if(index >0 && (char.IsUpper(formula[index -1]) || formula[index -1]=='$'))
                {
                // Trace for "A1>10" with 7: run "1" at index 1 after 'A' gives formulaDiff 1, and
                // "1" is replaced with "7". The remainder becomes ">10" and formulaDiff becomes 2,
                // just past the new number in sb.
                formulaDiff += index;
                sb =sb.Replace(s, newIndex.ToString(), formulaDiff, s.Length);
                formula = formula.Substring(index+s.Length);
                formulaDiff += newIndex.ToString().Length;
                }
                else
                {
                // Skipped runs only move the offset. For ">10" the index is 1 and the length 2, so
                // formulaDiff goes from 2 to 5, the end of "A7>10".
                formulaDiff += index + s.Length;
                formula = formula.Substring(index + s.Length);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Replaces the column label that ends just before each digit run with the label of
        /// newIndex. For example, "B2" with oldColumn "B" and a new label of "D" gives "D2". A run
        /// at position 0, or one that follows an 'n', is passed over.
        /// </summary>
        internal string AdjustColumnIndex(string formula, string oldColumn, int newIndex)
        {
            string column = GridRangeInfo.GetAlphaLabel(newIndex);
            System.Text.StringBuilder sb = new System.Text.StringBuilder(formula);
            // The runs are found the same way as in AdjustRowIndex, and each one marks the end of
            // the column label to replace.
            string[] str = System.Text.RegularExpressions.Regex.Split(formula, @"\D+");
            int formulaDiff = 0;

            foreach (string s in str)
            {
                if (string.IsNullOrEmpty(s))
                {
                    continue;
                }

                int index = formula.IndexOf(s);

                // Runs at the start of the remaining text, or ones that follow a lowercase 'n',
                // are passed over.
                if (index > 0 && formula[index - 1] != 'n')
                {
                    formulaDiff += index;
                    int length = sb.Length;
                    // The replacement is limited to the oldColumn.Length characters just before
                    // the run. If those characters are not oldColumn, nothing changes.
                    sb = sb.Replace(oldColumn, column, formulaDiff - oldColumn.Length, oldColumn.Length);
                    formula = formula.Substring(index + s.Length);
                    // The offset moves past the run and adds any change in label length. For
                    // example, replacing "B" with "AA" adds 1, so later positions still line up in
                    // sb.
                    formulaDiff += s.Length + sb.Length - length;
                }
                else
                {
                    formulaDiff += index + s.Length;
                    formula = formula.Substring(index + s.Length);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        ///检查string为空
        /// </summary>
        /// <param name="s">待检查的string</param>
        /// <returns></returns>
        public static bool IsEmpty(string s)
        {
            // Whitespace-only strings count as non-empty, so a format of " " is treated as set.
            return (s == null || s.Length == 0);
        }

        private bool NeedToAdjustReferences(GridStyleInfoIdentity id, GridFormulaTag tag)
        {
            // A parsed row or column of -1 means that axis was not recorded and never triggers an
            // adjustment. A tag parsed at row 3 and now shown at row 5 returns true.
            return (id.RowIndex != tag.ParsedRow && tag.ParsedRow != -1) || (id.ColumnIndex != tag.ParsedCol && (!(tag.ParsedCol == -1)));
        }

        /// <summary>
        /// Gets the <see cref="GridFormulaEngine"/> instance.
        /// </summary>
        public GridFormulaEngine Engine
        {
            get { return engine; }
        }

        /// <summary>
        /// Release the unmanaged and managed objects.
        /// </summary>
        /// <param name="disposing">
        /// False to release only the unananaged objects.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // All five handlers are removed when disposing, including ones the constructor
                // skipped because of the sheet or load checks.
                grid.CommittedCellInfo -= new GridCommitCellInfoEventHandler(grid_CommittedCellInfo);

                grid.RowsInserted -= new GridRangeInsertedEventHandler(grid_RowsInserted);
                grid.RowsRemoved -= new GridRangeRemovedEventHandler(grid_RowsRemoved);

                grid.ColumnsInserted -= new GridRangeInsertedEventHandler(grid_ColumnsInserted);
                grid.ColumnsRemoved -= new GridRangeRemovedEventHandler(grid_ColumnsRemoved);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Derived from <see cref="GridCellTextBoxRenderer"/> to provide formula support. 
    /// </summary>
    public class GridCellFormulaRenderer : GridCellTextBoxRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridCellFormulaRenderer"/> class.
        /// </summary>
        public GridCellFormulaRenderer()
        {
            // These flags allow the renderer to be recycled and focused, and to show the control
            // text from GetControlTextCore.
            this.SupportsRenderOptimization = true;
            this.AllowRecycle = true;
            this.IsControlTextShown = true;
            this.IsFocusable = true;
        }

        /// <summary>
        /// Gets the control text .
        /// </summary>
        /// <param name="style">The <see cref="GridRenderStyleInfo"/>.</param>
        /// <param name="cellValue">The cellValue.</param>
        /// <returns>The control value string.</returns>
        protected override string GetControlTextCore(GridRenderStyleInfo style, object cellValue)
        {
            // GetText returns the formula as typed, and GetFormattedText returns the value
            // computed by the model. The option decides which one is shown.
            switch (this.GridControl.Model.Options.FormulaDisplayBehavior)
            {
                case GridShowFormulaBehavior.Always:
                    return style.GetText(cellValue);
                case GridShowFormulaBehavior.WhenCurrent:
                    // The formula is revealed only in the current cell, whether or not it is being
                    // edited.
                    if (this.CurrentCell.HasCurrentCellAt(style.CellRowColumnIndex))
                        return style.GetText(cellValue);
                    return style.GetFormattedText(cellValue);
                case GridShowFormulaBehavior.WhenEditing:
                    // The formula is revealed only while the current cell is in edit mode; at all
                    // other times the computed value is shown.
                    if (this.CurrentCell.HasCurrentCellAt(style.CellRowColumnIndex) && this.CurrentCell.IsEditing)
                        return style.GetText(cellValue);
                    return style.GetFormattedText(cellValue);
                case GridShowFormulaBehavior.Never:
                default:
                    return style.GetFormattedText(cellValue);
            }
        }

        /// <summary>
        /// Called when changes are modified.
        /// </summary>
        /// <returns>A <see cref="T:System.Boolean"/>.</returns>
        protected override bool OnSaveChanges()
        {
            bool b = base.OnSaveChanges();

            if (b)
            {
                // Clearing the tag after a successful save makes the next GetFormattedText parse
                // the edited text again, instead of reusing the old formula and its cached result.
                this.CurrentStyle.ModelStyle.FormulaTag = null;
            }
            return b;
        }

        /// <summary>
        /// Called when editing is completed. Invalidates the edited cell.
        /// </summary>
        protected override void OnEditingComplete()
        {
            // The edited cell is repainted so that its display switches from the editor text to
            // the computed value.
            this.GridControl.InvalidateCell(this.CellRowColumnIndex);
        }
    }
}
