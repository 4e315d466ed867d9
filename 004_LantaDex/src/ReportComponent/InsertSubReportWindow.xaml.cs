/*
 * Dialog for inserting a sub-report from a template. The constructor fills the view model from the
 * host control's template names and generates an unused default name. It then binds the name box
 * in code, attaching a validation rule that enables or disables OK as the user types. The caller
 * reads the view model after the dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


using System.Windows;
using System.Windows.Controls;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// SubReportTemplateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SubReportTemplateWindow : Window
    {
        #region  属性 
        private DiaViewMainControl _control;
        private List<string> _subReportNames;

        private InsertSubReportViewModel model = new InsertSubReportViewModel();
        public InsertSubReportViewModel SubReportViewModel
        {
            get
            {
                return this.model;
            }

            set
            {
                this.model = value;
            }
        }

        #endregion  属性 end

        #region  构造函数 
        /// <summary>
        /// subReportNames lists the names already in use. Both the default-name generator and the
        /// validation rule check against it.
        /// </summary>
        public SubReportTemplateWindow( DiaViewMainControl control, bool enable, List<string> subReportNames)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _control = control;
            _subReportNames = subReportNames;
            model.ReportNames = _control.GetReportTemplateNames();
            model.SubReportName = GetSubReportName();
            // With no templates, ReportName stays null.
            if (model.ReportNames != null && model.ReportNames.Count() > 0)
            {
                model.ReportName = model.ReportNames[0];
            }
            System.Windows.Data.Binding bind = new System.Windows.Data.Binding("SubReportName");
            // PropertyChanged makes validation run on every keystroke rather than when focus
            // leaves the box.
            bind.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            // The rule gets the OK button itself so it can switch IsEnabled directly.
            var validationRules = new TextBoxValidationRule { SubReportNames = subReportNames, TextBoxObj = BtnOK};
            bind.ValidationRules.Add(validationRules);
            TbSubReportName.SetBinding(TextBox.TextProperty, bind);
            this.DataContext = this.SubReportViewModel;
            // Set after the binding, so the caller's flag decides the initial state. The rule only
            // runs once the user edits the text, and then overrides it.
            BtnOK.IsEnabled = enable;
        }

        #endregion  构造函数 end

        #region  事件处理 
        private void OnSubmit(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Finds the lowest suffix whose name is not taken. For example, with existing names
        /// SubReport0 and SubReport1, suffixes 0 and 1 match and the result is SubReport2. The
        /// comparison is exact and case-sensitive.
        /// </summary>
        private string GetSubReportName()
        {
            int suffix = 0;
            while (true)
            {
                bool hasEqualName = false;
                for (int i = 0; i < _subReportNames.Count; i++)
                {
                    string name = _subReportNames[i];
                    if (("SubReport" + suffix.ToString() == name))
                    {
                        hasEqualName = true;
                        break;
                    }
                }

                if (hasEqualName)
                {
                    suffix++;
                }
                else
                {
                    break;
                }
            }

            return "SubReport" + suffix.ToString(CultureInfo.InvariantCulture);
        }
        #endregion  事件处理 end
    }
}
