using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;

namespace LantaDex.RTDB.Config.UserAuthority.View
{
    /// <summary>
    /// Sets a user's password: typed twice; Password stays null unless OK is pressed with both the same.
    /// </summary>
    public class ChangePassword : FormDialog
    {
        public ChangePassword(UserViewModel user) : base(Resource.Password)
        {
            var first = AddRow(Resource.Password, new PasswordBox());
            var second = AddRow(Resource.Confirm, new PasswordBox());
            Accept = () =>
            {
                if (first.Password != second.Password)
                {
                    MessageBox.Show(this, Resource.PasswordsDiffer);
                    return false;
                }
                Password = first.Password;
                return true;
            };
        }

        /// <summary>
        /// The new password; null when none was set.
        /// </summary>
        public string Password { get; private set; }
    }

    /// <summary>
    /// Picks the security areas of a user from those of the group.
    /// </summary>
    public class SelectSecurityAreaNamelist : FormDialog
    {
        public SelectSecurityAreaNamelist(SecurityAreaGroupViewModel securityAreas, string securityAreaNamelist) : base(Resource.SecurityAreas)
        {
            securityAreas.InitSelectSecurityArea(securityAreaNamelist);
            var list = new ListBox { Height = 220, ItemsSource = securityAreas.Children };
            var template = new DataTemplate();
            var check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay });
            check.SetBinding(ContentControl.ContentProperty, new Binding("Name"));
            template.VisualTree = check;
            list.ItemTemplate = template;
            AddRow(Resource.Areas, list);
            var all = AddRow(string.Empty, new CheckBox { Content = Resource.All });
            all.Click += (sender, e) =>
            {
                if (all.IsChecked == true) securityAreas.SelectAll(); else securityAreas.SelectClear();
            };
            Accept = () =>
            {
                SelectedSecurityAreaNameList = securityAreas.ConfirmSelect();
                return true;
            };
        }

        /// <summary>
        /// The areas chosen, comma separated.
        /// </summary>
        public string SelectedSecurityAreaNameList { get; private set; }
    }

    /// <summary>
    /// Sets when a user's password expires.
    /// </summary>
    public class SetExpireDate : FormDialog
    {
        public SetExpireDate(UserViewModel user, bool isEnabledSign) : base(Resource.PasswordExpiry)
        {
            var date = AddRow(Resource.Expires, new DatePicker { SelectedDate = user.PasswordExpireDt });
            Accept = () =>
            {
                if (date.SelectedDate.HasValue)
                {
                    user.PasswordExpireDt = date.SelectedDate.Value.Date.Add(user.PasswordExpireDt.TimeOfDay);
                }
                return true;
            };
        }
    }

    /// <summary>
    /// The password rule of the users: error count before lock, lock time, history, validity and strength.
    /// </summary>
    public class SetPasswordRule : FormDialog
    {
        public SetPasswordRule(UserGroupViewModel userGroupViewModel) : base(Resource.PasswordRule)
        {
            var viewModel = new PasswordRuleViewModel(userGroupViewModel);
            DataContext = viewModel;
            Bind(AddRow(Resource.WrongPasswordsBeforeLock, new TextBox()), TextBox.TextProperty, "InputErrPwdCnt");
            Bind(AddRow(Resource.LockTimeMinutes, new TextBox()), TextBox.TextProperty, "LockUserTime");
            Bind(AddRow(Resource.PasswordsRemembered, new TextBox()), TextBox.TextProperty, "HistoryTimes");
            Bind(AddRow(Resource.CheckStrength, new CheckBox()), CheckBox.IsCheckedProperty, "IsSettingPwdStrength");
            Bind(AddRow(Resource.StrengthRules, new TextBox()), TextBox.TextProperty, "StrengthRegex");
            Accept = () =>
            {
                viewModel.SaveOk();
                viewModel.Save();
                return true;
            };
        }

        private static void Bind(FrameworkElement element, DependencyProperty property, string path)
        {
            element.SetBinding(property, new Binding(path) { Mode = BindingMode.TwoWay, ValidatesOnDataErrors = true });
        }
    }
}
