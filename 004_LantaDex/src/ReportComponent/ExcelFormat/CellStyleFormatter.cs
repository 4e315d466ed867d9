/*
 * Fills a cell from a data source item along one of three paths: a template style only for rows
 * past a set index, a value written with a date-time format, or a plain value. In both value
 * paths, the first pattern in RegexParameter that matches the value's text chooses the cell's
 * style.
 */
using DIAView.Common.Log;
using LantaDex.IOC.BB.Model;
using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace LantaDex.ReportComponent.ExcelFormat
{
    public class CellStyleFormatter<TSource> : SimpleFormatter<TSource>
    {
        /// <summary>
        /// Rows whose adapter index is at or below this get a value. Rows above it only receive the
        /// copied style, when one exists.
        /// </summary>
        private int InheritedStyleRowIndex;
        private string _dateTimeFormat = string.Empty;
        private RegexParameter _regexParameter;
        private ICellStyle _copyStyle;
        public CellStyleFormatter(Parameter parameter, Func<TSource, object> dgSetValue, ICell copyCell, int inheritedStyleRowIndex,
            string dateTimeFormat, RegexParameter regexParameter) : base(parameter, dgSetValue)
        {
            CopyCell = copyCell;
            // The style is read once here (none without a copy cell); later changes to CopyCell
            // do not affect _copyStyle.
            _copyStyle = copyCell?.CellStyle;
            InheritedStyleRowIndex = inheritedStyleRowIndex;
            _dateTimeFormat = dateTimeFormat;
            _regexParameter = regexParameter;
        }

        public override void Format(SheetAdapter sheetAdapter, TSource dataSource)
        {
            IRow row = sheetAdapter.GetRow(Parameter.RowIndex);
            if (row == null)
            {
                Logger.Warn("row is null");
                return;
            }
            ICell cell = row.GetCell(Parameter.ColumnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(Parameter.ColumnIndex);
            }
            // This branch sets only the style: no value is written and the regex rules are not
            // checked.
            if (_copyStyle != null && sheetAdapter.GetRowIndex(Parameter.RowIndex) > InheritedStyleRowIndex)
            {
                cell.CellStyle = _copyStyle;
            }
            else if (!string.IsNullOrEmpty(_dateTimeFormat))
            {
                cell.SetValue(DgSetValue.Invoke(dataSource), _dateTimeFormat);
                if (_regexParameter != null)
                {
                    // RegexStrs and CellStyles are read by the same index, so CellStyles needs an
                    // entry for each pattern. The loop stops at the first match, so pattern order
                    // sets priority.
                    for (int regexIndex = 0; regexIndex < _regexParameter.RegexStrs.Count(); regexIndex++)
                    {
                        // The value delegate is called again for each pattern tested.
                        if (Regex.IsMatch(DgSetValue.Invoke(dataSource).ToString(), _regexParameter.RegexStrs[regexIndex]))
                        {
                            cell.CellStyle = _regexParameter.CellStyles[regexIndex];
                            break;
                        }
                    }
                }
                return;
            }
            // After writing the value without a format, the same first-match style rule as the
            // date path applies.
            cell.SetValue(DgSetValue.Invoke(dataSource));
            if (_regexParameter != null)
            {
                for (int regexIndex = 0; regexIndex < _regexParameter.RegexStrs.Count(); regexIndex++)
                {
                    if (Regex.IsMatch(DgSetValue.Invoke(dataSource).ToString(), _regexParameter.RegexStrs[regexIndex]))
                    {
                        cell.CellStyle = _regexParameter.CellStyles[regexIndex];
                        break;
                    }
                }
            }
        }
    }
}
