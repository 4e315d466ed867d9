/*
 * Picks the editor shown in each recipe grid cell and converts cell values between a recipe row
 * and that editor. SelectTemplate decides by the column element's variable type: digital variables
 * get a combo box and every other type gets a text box. RecipeValuesConverter receives the row
 * view model as the first element of the binding parameter. On the way out it reads the row's
 * value for the column key. On the way back it takes the column from the DataGrid's current cell
 * and writes the parsed value into the row's RecipeValues.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Recipe.View;
using LantaDex.RTDB.Config.Recipe.ViewModel;
using SCADA.RTDB.Model.Variable;
using System;
using System.Globalization;
using System.Windows.Data;
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.Config.Recipe.View {
    /// <summary>
    /// RecipeGridCellTemplateSelector 表格样式筛选器
    /// </summary>
    class RecipeGridCellTemplateSelector : DataTemplateSelector {
        /// <summary>
        /// ComBoxTemplate
        /// </summary>
        public DataTemplate ComBoxTemplate { get; set; }

        /// <summary>
        /// TextBoxTemplate
        /// </summary>
        public DataTemplate TextBoxTemplate { get; set; }

        /// <summary>
        /// 通过Cell属性选择Template
        /// </summary>
        /// <param name="item">格子内容</param>
        /// <param name="container">容器</param>
        /// <returns>Cell的Template</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Cells whose item is not a column element get the default template from the base
            // class.
            var it = item as RecipeElementViewModel;
            if (it == null) return base.SelectTemplate(item, container);

            // The type is compared by class name, so the string must match
            // typeof(DigitalVariable).Name exactly.
            if (it.VariableType != typeof(DigitalVariable).Name) {
                return TextBoxTemplate;
            }

            return ComBoxTemplate;
        }
    }

    /// <summary>
    /// Converter RecipeValue 转换
    /// </summary>
    public class RecipeValuesConverter : IValueConverter {
        /// <summary>
        /// IValueConverter Convert
        /// 将RecipeTag值转换为Show值
        /// </summary>
        /// <param name="value">数据</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域</param>
        /// <returns>目标tag值</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The parameter must be an object array whose first element is the row view model, and
            // the value is the column key.
            var ele = (RecipeItemViewModel)((object[])parameter)[0];
            // A key that is not among the parent's child elements shows as 0.
            if (!ele.Parent.ChildItemViewModels.ContainsKey(value.ToString())) {
                return 0;
            }

            if (ele.Parent != null) {
                var viewModel = ele.Parent.ChildItemViewModels[value.ToString()] as RecipeElementViewModel;
                if (viewModel != null && viewModel.VariableType == typeof(DigitalVariable).Name) {
                    if (ele.RecipeValues[value.ToString()] == null) {
                        return false;
                    }

                    // A case-sensitive text compare, so only a stored value whose ToString is
                    // "True" shows as checked.
                    return ele.RecipeValues[value.ToString()].ToString() == "True";
                }
            }

            return ele.RecipeValues[value.ToString()];
        }

        /// <summary>
        /// IValueConverter ConvertBack
        /// 将Show值写回RecipeTag的值
        /// </summary>
        /// <param name="value">数据</param>
        /// <param name="targetType">目标类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域</param>
        /// <returns>始终为null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            var ca = (object[])parameter;
            // The write-back needs both the row view model and the DataGrid in the parameter, so
            // with fewer elements nothing is written.
            if (ca.Length < 2) return null;
            var ele = (RecipeItemViewModel)ca[0];
            var recipeElementViewModel = ((DataGrid)ca[1]).CurrentCell.Item as RecipeElementViewModel;
            if (recipeElementViewModel == null) {
                return null;
            }

            // nameof(AnalogVariable) yields the same plain class name that typeof(...).Name gives,
            // so these cases match the strings tested in Convert.
            switch (recipeElementViewModel.VariableType) {
                case nameof(AnalogVariable):
                    // Bounds are inclusive and apply only when set. With MaxValue 100, "100" is
                    // stored, while "150" or unparsable text is dropped silently and the old value
                    // stays.
                    if (double.TryParse(value.ToString(), out var v)
                        && (!recipeElementViewModel.MaxValue.HasValue || v <= recipeElementViewModel.MaxValue)
                        && (!recipeElementViewModel.MinValue.HasValue || v >= recipeElementViewModel.MinValue)) ele.RecipeValues[recipeElementViewModel.Name] = v;
                    break;
                case nameof(DigitalVariable):
                    if (bool.TryParse(value.ToString(), out var boolValue)) ele.RecipeValues[recipeElementViewModel.Name] = boolValue;
                    break;
                default:
                    ele.RecipeValues[recipeElementViewModel.Name] = value;
                    break;
            }

            // The real write happens on RecipeValues above, and the return value is always null.
            return null;
        }
    }
}
