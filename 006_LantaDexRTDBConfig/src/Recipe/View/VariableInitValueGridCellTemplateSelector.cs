/*
 * Chooses the grid cell template for a recipe element's initial value: the combo-box template for
 * digital variables, the text-box template for any other type.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Recipe.ViewModel;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Recipe.View {
    class VariableInitValueGridCellTemplateSelector : DataTemplateSelector {
        public DataTemplate ComBoxTemplate { get; set; }

        public DataTemplate TextBoxTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            RecipeElementViewModel variable = item as RecipeElementViewModel;

            // Items that are not recipe element view models get whatever the base selector
            // returns.
            if (variable == null) return base.SelectTemplate(item, container);

            if (variable.VariableType != typeof (DigitalVariable).Name) {
                return TextBoxTemplate;
            }
            return ComBoxTemplate;
        }
    }
}
