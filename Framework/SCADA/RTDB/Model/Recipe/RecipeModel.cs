using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DIAView.Common.Helpers;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Recipe
{
    /// <summary>
    /// An element of a recipe: a variable the recipe writes, its type and range.
    /// </summary>
    public class RecipeElement : INamedObject
    {
        public RecipeElement()
        {
        }

        public RecipeElement(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public string VariablePath { get; set; } = string.Empty;

        /// <summary>
        /// The variable of VariablePath in the open project; null when there is none.
        /// </summary>
        [JsonIgnore]
        public SCADA.RTDB.Model.Variable.VariableBase Variable
        {
            get
            {
                var applet = SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject?.ServerApplets["Variable"] as SCADA.RTDB.Model.Variable.VariableApplet;
                if (applet == null || string.IsNullOrEmpty(VariablePath) || !VariablePath.StartsWith(applet.RootGroup.AbsolutePath + ".", StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                return applet.RootGroup.FindVariable(VariablePath.Substring(applet.RootGroup.AbsolutePath.Length + 1));
            }
        }

        /// <summary>
        /// "AnalogVariable", "DigitalVariable" or "TextVariable".
        /// </summary>
        public string RecipeElementType { get; set; } = SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind;

        public double? MinValue { get; set; }

        public double? MaxValue { get; set; }
    }

    /// <summary>
    /// A set of values of a recipe, one per element (by element name).
    /// </summary>
    public class RecipeItem : INamedObject
    {
        public RecipeItem()
        {
        }

        public RecipeItem(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public Dictionary<string, object> RecipeValues { get; set; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// A recipe: its elements (rows) and its items (columns of values).
    /// </summary>
    public class Recipe : INamedObject
    {
        /// <summary>
        /// A copy of this recipe and all it holds, belonging to no parent.
        /// </summary>
        public Recipe Clone()
        {
            return JsonConvert.DeserializeObject<Recipe>(JsonConvert.SerializeObject(this, ServerApplet.Settings), ServerApplet.Settings);
        }

        /// <summary>
        /// The fixed columns of a recipe table, before one column per item.
        /// </summary>
        public static readonly string[] FixedColumns = { "Name", "RecipeType", "RecipeVariable", "MinValue", "MaxValue", "Description" };

        public Recipe()
        {
            ChildRecipeElements = new NamedCollection<RecipeElement>();
            ChildRecipeItems = new NamedCollection<RecipeItem>();
        }

        public Recipe(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public NamedCollection<RecipeElement> ChildRecipeElements { get; }

        public NamedCollection<RecipeItem> ChildRecipeItems { get; }

        /// <summary>
        /// The recipes holding this one; not written, set again when the recipe joins them.
        /// </summary>
        [JsonIgnore]
        public RecipeGroup ParentGroup { get; set; }

        [JsonIgnore]
        public RecipeAppletContext RecipeAppletContext
        {
            get { return ParentGroup == null ? null : ParentGroup.RecipeAppletContext; }
        }

        /// <summary>
        /// The recipe as a table named after it: a row per element (name, type, variable, minimum, maximum,
        /// description), then a column of values per item.
        /// </summary>
        public DataTable SaveToDataTable()
        {
            var table = new DataTable(Name);
            foreach (var column in FixedColumns)
            {
                table.Columns.Add(column);
            }
            foreach (var item in ChildRecipeItems)
            {
                table.Columns.Add(item.Name);
            }
            foreach (var element in ChildRecipeElements)
            {
                var row = table.NewRow();
                row[0] = element.Name;
                row[1] = element.RecipeElementType;
                row[2] = element.VariablePath;
                row[3] = element.MinValue.HasValue ? Convert.ToString(element.MinValue.Value, CultureInfo.InvariantCulture) : string.Empty;
                row[4] = element.MaxValue.HasValue ? Convert.ToString(element.MaxValue.Value, CultureInfo.InvariantCulture) : string.Empty;
                row[5] = element.Description;
                for (int i = 0; i < ChildRecipeItems.Count; i++)
                {
                    object value;
                    ChildRecipeItems[i].RecipeValues.TryGetValue(element.Name, out value);
                    row[i + FixedColumns.Length] = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Merges a table made by <see cref="SaveToDataTable"/> (or read from Excel) into the recipe: each valid
        /// row adds or updates its element, each item column adds or updates its item's values. A row or value
        /// that is refused is told in errorList.
        /// </summary>
        public void UpdateRecipeFromDataTable(DataTable dt, List<string> errorList)
        {
            if (dt == null)
            {
                return;
            }
            for (int c = FixedColumns.Length; c < dt.Columns.Count; c++)
            {
                string itemName = dt.Columns[c].ColumnName.Trim();
                if (ChildRecipeItems[itemName] == null)
                {
                    if (!NameValidationHelper.IsValidIdentifierName(itemName))
                    {
                        errorList?.Add("Invalid recipe item name: " + itemName);
                        continue;
                    }
                    ChildRecipeItems.Add(new RecipeItem(itemName));
                }
            }
            foreach (DataRow row in dt.Rows)
            {
                var checkedElement = CheckRecipeElementInfo(dt, row, errorList);
                if (checkedElement == null)
                {
                    continue;
                }
                var element = ChildRecipeElements[checkedElement.Name];
                if (element == null)
                {
                    ChildRecipeElements.Add(checkedElement);
                    element = checkedElement;
                }
                else
                {
                    element.RecipeElementType = checkedElement.RecipeElementType;
                    element.VariablePath = checkedElement.VariablePath;
                    element.MinValue = checkedElement.MinValue;
                    element.MaxValue = checkedElement.MaxValue;
                    element.Description = checkedElement.Description;
                }
                for (int c = FixedColumns.Length; c < dt.Columns.Count; c++)
                {
                    var item = ChildRecipeItems[dt.Columns[c].ColumnName.Trim()];
                    if (item == null)
                    {
                        continue;
                    }
                    object value;
                    if (TryConvertValue(element, Convert.ToString(row[c]).Trim(), out value))
                    {
                        item.RecipeValues[element.Name] = value;
                    }
                    else
                    {
                        errorList?.Add(string.Format("Invalid value of {0} in {1}: {2}", element.Name, item.Name, row[c]));
                        item.RecipeValues[element.Name] = DefaultValue(element);
                    }
                }
                foreach (var item in ChildRecipeItems.Where(i => !i.RecipeValues.ContainsKey(element.Name)))
                {
                    item.RecipeValues[element.Name] = DefaultValue(element);
                }
            }
        }

        /// <summary>
        /// The element a row of a recipe table describes; null (and the reason in errorList) when its name, type
        /// or range is not valid.
        /// </summary>
        public RecipeElement CheckRecipeElementInfo(DataTable dt, DataRow dr, List<string> errorList)
        {
            if (dt == null || dr == null || dt.Columns.Count < FixedColumns.Length)
            {
                errorList?.Add("The table does not have the recipe columns.");
                return null;
            }
            string name = Convert.ToString(dr[0]).Trim();
            if (!NameValidationHelper.IsValidIdentifierName(name) || NameValidationHelper.CheckIsKeyword(name))
            {
                errorList?.Add("Invalid element name: " + name);
                return null;
            }
            string type = Convert.ToString(dr[1]).Trim();
            if (type != SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind && type != SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind && type != SCADA.RTDB.Model.Variable.Variable.TextVariableKind)
            {
                errorList?.Add("Invalid type of " + name + ": " + type);
                return null;
            }
            var element = new RecipeElement(name)
            {
                RecipeElementType = type,
                VariablePath = Convert.ToString(dr[2]).Trim(),
                Description = Convert.ToString(dr[5]).Trim()
            };
            if (type == SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind)
            {
                double min, max;
                string minText = Convert.ToString(dr[3]).Trim(), maxText = Convert.ToString(dr[4]).Trim();
                bool hasMin = double.TryParse(minText, NumberStyles.Float, CultureInfo.InvariantCulture, out min);
                bool hasMax = double.TryParse(maxText, NumberStyles.Float, CultureInfo.InvariantCulture, out max);
                if ((minText.Length > 0 && !hasMin) || (maxText.Length > 0 && !hasMax) || (hasMin && hasMax && min > max))
                {
                    errorList?.Add("Invalid range of " + name + ": " + minText + " - " + maxText);
                    return null;
                }
                element.MinValue = hasMin ? min : (double?)null;
                element.MaxValue = hasMax ? max : (double?)null;
            }
            return element;
        }

        private static object DefaultValue(RecipeElement element)
        {
            switch (element.RecipeElementType)
            {
                case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                    return false;
                case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                    return string.Empty;
                default:
                    return element.MinValue ?? 0d;
            }
        }

        private static bool TryConvertValue(RecipeElement element, string text, out object value)
        {
            value = null;
            switch (element.RecipeElementType)
            {
                case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                    value = text;
                    return true;
                case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                    bool flag;
                    if (text == "1" || text == "0")
                    {
                        value = text == "1";
                        return true;
                    }
                    if (bool.TryParse(text, out flag))
                    {
                        value = flag;
                        return true;
                    }
                    return false;
                default:
                    double number;
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                        || (element.MinValue.HasValue && number < element.MinValue.Value)
                        || (element.MaxValue.HasValue && number > element.MaxValue.Value))
                    {
                        return false;
                    }
                    value = number;
                    return true;
            }
        }
    }

    /// <summary>
    /// The recipes of a project.
    /// </summary>
    public class RecipeGroup : INamedObject
    {
        public RecipeGroup()
        {
            ChildRecipes = new NamedCollection<Recipe>(r => r.ParentGroup = this, null);
        }

        public string Name { get; set; } = "Recipe";

        public NamedCollection<Recipe> ChildRecipes { get; }

        /// <summary>
        /// The recipe of that name; null when there is none.
        /// </summary>
        public Recipe this[string name]
        {
            get { return ChildRecipes[name]; }
        }

        [JsonIgnore]
        public RecipeAppletContext RecipeAppletContext { get; internal set; }
    }

    public class RecipeApplet : ServerApplet
    {
        public RecipeApplet()
        {
            Context = new RecipeAppletContext(this);
        }

        public RecipeGroup RootGroup { get; set; } = new RecipeGroup();

        [JsonIgnore]
        public RecipeAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.RecipeAppletContext = Context;
        }
    }

    public class RecipeAppletContext
    {
        public RecipeAppletContext(RecipeApplet applet)
        {
            RecipeApplet = applet;
        }

        public RecipeApplet RecipeApplet { get; }
    }
}
