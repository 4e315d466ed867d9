using System;
using System.Collections.Generic;
using LantaDex.ReportComponent.GridFormulas;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A kind of cell: how its value shows as text and which renderer edits it.
    /// </summary>
    public abstract class GridCellModelBase : IDisposable
    {
        /// <summary>
        /// Raised when a renderer of this kind is created.
        /// </summary>
        public event EventHandler RendererCreated;

        /// <summary>
        /// The text the value shows in the style's format.
        /// </summary>
        public virtual string GetFormattedText(GridStyleInfo style, object value, int textInfo)
        {
            System.Globalization.CultureInfo culture = style.GetCulture(true);
            return ValueConvert.FormatValue(value, style.CellValueType, style.Format, culture, culture.NumberFormat, style.FormatProvider);
        }

        /// <summary>
        /// The value of a formula cell as text; a plain cell gives its formatted text.
        /// </summary>
        internal virtual string GetFormulaValue(GridStyleInfo style, object value, GridFormulaTag formulaTag)
        {
            return GetFormattedText(style, value, 0);
        }

        /// <summary>
        /// A renderer that edits cells of this kind.
        /// </summary>
        public abstract IGridCellRenderer CreateRenderer();

        internal void OnRendererCreated(IGridCellRenderer renderer)
        {
            EventHandler handler = RendererCreated;
            if (handler != null)
            {
                handler(renderer, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// A cell edited as text.
    /// </summary>
    public class GridCellTextBoxModel : GridCellModelBase
    {
        public override IGridCellRenderer CreateRenderer()
        {
            GridCellTextBoxRenderer renderer = new GridCellTextBoxRenderer();
            renderer.RaiseCreated(this);
            return renderer;
        }
    }

    /// <summary>
    /// The kinds of cell of a model by CellType name. "FormulaCell" computes formulas; every
    /// other name is a text cell.
    /// </summary>
    public class GridCellModelCollection
    {
        private readonly GridModel model;
        private readonly Dictionary<string, GridCellModelBase> models = new Dictionary<string, GridCellModelBase>();

        public GridCellModelCollection(GridModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// The kind of cell of that name, created on first use; null for a null name.
        /// </summary>
        public GridCellModelBase this[string cellType]
        {
            get
            {
                if (cellType == null)
                {
                    return null;
                }
                GridCellModelBase cellModel;
                if (!models.TryGetValue(cellType, out cellModel))
                {
                    cellModel = cellType == "FormulaCell" ? (GridCellModelBase)new GridCellFormulaModel(model) : new GridCellTextBoxModel();
                    models[cellType] = cellModel;
                }
                return cellModel;
            }
            set
            {
                models[cellType] = value;
            }
        }

        /// <summary>True when a kind of that name was created or set.</summary>
        public bool ContainsKey(string cellType)
        {
            return models.ContainsKey(cellType);
        }
    }

    /// <summary>
    /// Formats values for display.
    /// </summary>
    public static class ValueConvert
    {
        /// <summary>
        /// The value as text: a formattable value in the .NET format given, else its text; null
        /// gives an empty text.
        /// </summary>
        public static string FormatValue(object value, Type valueType, string format, System.Globalization.CultureInfo culture,
            System.Globalization.NumberFormatInfo numberFormat, IFormatProvider formatProvider)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (valueType != null && !valueType.IsInstanceOfType(value) && value is string)
            {
                try
                {
                    value = Convert.ChangeType(value, valueType, culture);
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(format))
            {
                try
                {
                    IFormatProvider provider = formatProvider ?? (value is DateTime ? (IFormatProvider)culture : numberFormat);
                    return formattable.ToString(format, provider);
                }
                catch (FormatException)
                {
                }
            }
            return formattable != null ? formattable.ToString(null, culture) : value.ToString();
        }
    }
}
