/*
 * Chooses a DataGrid cell template for each row: a UserViewModel whose UserTypeName is
 * "SystemAdmin" gets FirstDataTemplate, any other UserViewModel gets SecondDataTemplate, and any
 * other item falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;

namespace LantaDex.RTDB.Config.UserAuthority.View
{
    class UserTypeGridCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SecondDataTemplate { get; set; }
        public DataTemplate FirstDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is UserViewModel column)) return base.SelectTemplate(item, container);
			if (column.UserTypeName == "SystemAdmin")
            {
                return FirstDataTemplate;
            }

            return SecondDataTemplate;

		}

    }
}
