using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using LantaDex.ReportComponent.GridControl;
using NPOI.HSSF.UserModel;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Eval;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.GridFormulas
{
    /// <summary>
    /// Computes the Excel formulas of a grid's cells. A formula is parsed and evaluated by NPOI
    /// against a workbook holding the grid's cell values (grid row r, column c at sheet row r-1,
    /// column c-1). Results are recomputed after any cell of the grid changed.
    /// </summary>
    public class GridFormulaEngine
    {
        private static readonly ConditionalWeakTable<GridModel, GridSheetFamilyItem> families = new ConditionalWeakTable<GridModel, GridSheetFamilyItem>();
        private static readonly Regex referencePattern = new Regex(@"(?<![A-Za-z_""])(\$?)([A-Z]{1,3})(\$?)([0-9]+)(?![0-9A-Za-z_(])", RegexOptions.Compiled);
        private readonly GridModel grid;
        private Hashtable libraryFunctions;
        private int version;

        /// <summary>The character a formula starts with.</summary>
        public char formulaChar = '=';

        /// <summary>The label of the cell the next Parse or ComputedValue is for, e.g. "B3".</summary>
        public string cell = "A1";

        /// <summary>True while a conditional format's formula is computed.</summary>
        public bool isFormulainConditionalFormat;

        public GridFormulaEngine(GridModel grid)
        {
            this.grid = grid;
        }

        /// <summary>The label of the cell the next Parse or ComputedValue is for.</summary>
        public string FormulaContextCell
        {
            get { return cell; }
            set { cell = value; }
        }

        /// <summary>True stops recomputing after changes.</summary>
        public bool CalculatingSuspended { get; set; }

        /// <summary>The names of the functions the engine computes.</summary>
        public Hashtable LibraryFunctions
        {
            get
            {
                if (libraryFunctions == null)
                {
                    libraryFunctions = new Hashtable(StringComparer.OrdinalIgnoreCase);
                    foreach (string name in FunctionEval.GetSupportedFunctionNames())
                    {
                        libraryFunctions[name] = name;
                    }
                }
                return libraryFunctions;
            }
        }

        /// <summary>
        /// The grids linked to this one; a grid on its own is not part of a family.
        /// </summary>
        public static GridSheetFamilyItem GetSheetFamilyItem(GridModel grid)
        {
            return families.GetValue(grid, g => new GridSheetFamilyItem());
        }

        /// <summary>
        /// Drops the leading formula character.
        /// </summary>
        public void GetFormulaText(ref string text)
        {
            if (!string.IsNullOrEmpty(text) && text[0] == formulaChar)
            {
                text = text.Substring(1);
            }
        }

        /// <summary>
        /// Checks the formula (without its leading character) and gives it back in NPOI's form;
        /// throws FormulaParseException on a syntax error.
        /// </summary>
        public string Parse(string formula)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            workbook.CreateSheet("Sheet1");
            HSSFEvaluationWorkbook evaluationWorkbook = HSSFEvaluationWorkbook.Create(workbook);
            NPOI.SS.Formula.PTG.Ptg[] tokens = FormulaParser.Parse(formula, evaluationWorkbook, FormulaType.Cell, 0);
            return FormulaRenderer.ToFormulaString(evaluationWorkbook, tokens);
        }

        /// <summary>
        /// Marks a result to be computed again.
        /// </summary>
        public void SetDirty(GridFormulaTag tag)
        {
            if (tag != null)
            {
                tag.ComputedVersion = -1;
            }
        }

        /// <summary>
        /// True when the result must be computed (again). The tag then counts as computed for the
        /// current state of the grid.
        /// </summary>
        public bool IsDirty(GridFormulaTag tag)
        {
            if (tag == null || tag.ComputedVersion == version)
            {
                return false;
            }
            if (!CalculatingSuspended || tag.Text == null)
            {
                tag.ComputedVersion = version;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Notes that the cell with that key (column label and row) changed: every result is
        /// computed again on its next read.
        /// </summary>
        public void Refresh(string key)
        {
            if (!CalculatingSuspended)
            {
                version++;
            }
        }

        /// <summary>
        /// The result of the formula at the cell FormulaContextCell names, as text: a number in
        /// the current culture, a text in quotes, TRUE/FALSE, or an error such as #DIV/0!.
        /// </summary>
        public string ComputedValue(string formula)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            int targetRow;
            int targetColumn;
            ParseCellLabel(cell, out targetRow, out targetColumn);
            foreach (KeyValuePair<int, int> key in grid.Data.Keys)
            {
                if (key.Key < 1 || key.Value < 1 || (key.Key == targetRow && key.Value == targetColumn))
                {
                    continue;
                }
                GridStyleInfoStore store = grid.Data[key.Key, key.Value];
                object value = store != null ? store.GetValue(GridStyleInfoStore.CellValueProperty) : null;
                if (value == null)
                {
                    continue;
                }
                ICell sheetCell = (sheet.GetRow(key.Key - 1) ?? sheet.CreateRow(key.Key - 1)).CreateCell(key.Value - 1);
                SetCellValue(sheetCell, value);
            }
            ICell target = (sheet.GetRow(targetRow - 1) ?? sheet.CreateRow(targetRow - 1)).CreateCell(targetColumn - 1);
            target.SetCellFormula(formula);
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            NPOI.SS.UserModel.CellValue result = evaluator.Evaluate(target);
            if (result == null)
            {
                return string.Empty;
            }
            switch (result.CellType)
            {
                case CellType.Numeric:
                    return result.NumberValue.ToString(CultureInfo.CurrentCulture);
                case CellType.String:
                    return "\"" + result.StringValue + "\"";
                case CellType.Boolean:
                    return result.BooleanValue ? "TRUE" : "FALSE";
                case CellType.Error:
                    return ErrorEval.GetText(result.ErrorValue);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Moves the references of the grid's formulas after rows or columns start..end were
        /// inserted or removed; a reference into removed lines becomes #REF!.
        /// </summary>
        public void AdjustReferencesForRangeChange(GridModel model, bool isColumn, bool isInsert, int start, int end, bool isRemove)
        {
            GridModel target = model ?? grid;
            int count = end - start + 1;
            foreach (KeyValuePair<int, int> key in target.Data.Keys)
            {
                GridStyleInfoStore store = target.Data[key.Key, key.Value];
                string text = store != null ? store.GetValue(GridStyleInfoStore.CellValueProperty) as string : null;
                if (string.IsNullOrEmpty(text) || text[0] != formulaChar)
                {
                    continue;
                }
                string adjusted = AdjustReferences(text, isColumn, isInsert && !isRemove, start, count);
                if (adjusted != text)
                {
                    store.SetValue(GridStyleInfoStore.CellValueProperty, adjusted);
                    store.ResetValue(GridStyleInfoStore.FormulaTagProperty);
                }
            }
            version++;
        }

        /// <summary>
        /// The formula with its cell references moved for count lines inserted or removed at
        /// start; text in quotes is left alone.
        /// </summary>
        internal static string AdjustReferences(string formula, bool isColumn, bool isInsert, int start, int count)
        {
            StringBuilder result = new StringBuilder();
            string[] parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                {
                    result.Append('"');
                }
                if (i % 2 == 1)
                {
                    result.Append(parts[i]);
                    continue;
                }
                result.Append(referencePattern.Replace(parts[i], m =>
                {
                    int column = GridRangeInfo.GetAlphaColumnNumber(m.Groups[2].Value);
                    int row = int.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture);
                    int line = isColumn ? column : row;
                    if (line >= start)
                    {
                        if (isInsert)
                        {
                            line += count;
                        }
                        else if (line < start + count)
                        {
                            return "#REF!";
                        }
                        else
                        {
                            line -= count;
                        }
                    }
                    if (isColumn)
                    {
                        column = line;
                    }
                    else
                    {
                        row = line;
                    }
                    return m.Groups[1].Value + GridRangeInfo.GetAlphaLabel(column) + m.Groups[3].Value + row.ToString(CultureInfo.InvariantCulture);
                }));
            }
            return result.ToString();
        }

        private void SetCellValue(ICell sheetCell, object value)
        {
            string text = value as string;
            if (text != null)
            {
                double number;
                if (text.Length > 1 && text[0] == formulaChar)
                {
                    try
                    {
                        sheetCell.SetCellFormula(text.Substring(1));
                        return;
                    }
                    catch (Exception)
                    {
                        sheetCell.SetCellValue(text);
                        return;
                    }
                }
                if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    sheetCell.SetCellValue(number);
                }
                else
                {
                    sheetCell.SetCellValue(text);
                }
                return;
            }
            if (value is bool)
            {
                sheetCell.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                sheetCell.SetCellValue((DateTime)value);
            }
            else if (value is IConvertible)
            {
                try
                {
                    sheetCell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                }
                catch (Exception)
                {
                    sheetCell.SetCellValue(value.ToString());
                }
            }
        }

        private static void ParseCellLabel(string label, out int row, out int column)
        {
            Match match = Regex.Match(label ?? string.Empty, @"([A-Za-z]+)([0-9]+)$");
            if (!match.Success)
            {
                row = 1;
                column = 1;
                return;
            }
            column = GridRangeInfo.GetAlphaColumnNumber(match.Groups[1].Value);
            row = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
        }
    }
}
