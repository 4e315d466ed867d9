using System;

namespace LantaDex.ReportComponent.GridFormulas
{
    /// <summary>
    /// When a formula cell shows its formula instead of its result.
    /// </summary>
    public enum GridShowFormulaBehavior
    {
        /// <summary>The result is always shown.</summary>
        Never,
        /// <summary>The formula is shown in the current cell.</summary>
        WhenCurrent,
        /// <summary>The formula is shown while the cell is edited.</summary>
        WhenEditing,
        /// <summary>The formula is always shown.</summary>
        Always
    }

    /// <summary>
    /// A parsed formula kept on its cell, with the last result and the cell it was parsed at.
    /// </summary>
    [Serializable]
    public class GridFormulaTag
    {
        public GridFormulaTag(string formula, string text, int parsedRow, int parsedCol)
        {
            Formula = formula;
            Text = text;
            ParsedRow = parsedRow;
            ParsedCol = parsedCol;
            ComputedVersion = -1;
        }

        /// <summary>The parsed formula.</summary>
        public string Formula { get; set; }

        /// <summary>The last result as text; null until computed.</summary>
        public string Text { get; set; }

        /// <summary>Row the formula was parsed at; -1 for any.</summary>
        public int ParsedRow { get; set; }

        /// <summary>Column the formula was parsed at; -1 for any.</summary>
        public int ParsedCol { get; set; }

        /// <summary>The engine's change count the result was computed at.</summary>
        internal int ComputedVersion { get; set; }
    }

    /// <summary>
    /// The grids that share formula references: a grid on its own has no token map.
    /// </summary>
    public class GridSheetFamilyItem
    {
        /// <summary>True when the grid is one sheet of several linked ones.</summary>
        public bool isSheeted;

        /// <summary>The sheet token of each linked grid; null for a grid on its own.</summary>
        public System.Collections.Hashtable GridModelToToken;
    }
}
