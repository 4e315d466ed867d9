/*
 * Validation rule for a proposed sub-report name. It returns the result and also enables or
 * disables the Button in TextBoxObj. A name passes if it is well formed and differs, ignoring
 * case, from every name in SubReportNames.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;

namespace LantaDex.ReportComponent
{
    public class TextBoxValidationRule : ValidationRule
    {
        private object _textBoxObj;
        private List<string> _subReportNames;

        /// <summary>
        /// Typed as object but used as a Button.
        /// </summary>
        public object TextBoxObj
        {
            get { return this._textBoxObj; }
            set { this._textBoxObj = value; }
        }

        public List<string> SubReportNames
        {
            get { return this._subReportNames; }
            set { this._subReportNames = value; }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            Button button = this.TextBoxObj as Button;
            // InValidMessage returns true when the name is acceptable.
            if (!InValidMessage(value.ToString()))
            {
                button.IsEnabled = false;
                return new ValidationResult(false, "Validation Failed");
            }

            foreach (string name in this._subReportNames)
            {
                // Case-insensitive, so "subreport0" is rejected when "SubReport0" exists.
                if (string.Compare(value.ToString(), name, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    button.IsEnabled = false;
                    return new ValidationResult(false, "Validation Failed");
                }
            }

            button.IsEnabled = true;
            return new ValidationResult(true, null);
        }

        /// <summary>
        /// A name is rejected if it is empty, starts with anything but a letter or letter-number,
        /// or later contains anything other than letters, marks, modifier letters, decimal digits
        /// or underscores. It is also rejected when its weighted length exceeds 200.
        /// </summary>
        private bool InValidMessage(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            name = name.ToLower();
            short length = 0;
            for (int i = 0; i < name.Length; i++)
            {
                UnicodeCategory category = char.GetUnicodeCategory(name[i]);
                // OtherLetter characters, such as CJK ideographs, count 8 each and all others
                // count 1. So 25 ideographs (200) pass, while a 26th (208) fails.
                if (category == UnicodeCategory.OtherLetter)
                {
                    length += 8;
                }
                else
                {
                    length++;
                }

                bool label1 = (category == UnicodeCategory.UppercaseLetter) || (category == UnicodeCategory.LowercaseLetter) || (category == UnicodeCategory.TitlecaseLetter) || (category == UnicodeCategory.OtherLetter) || (category == UnicodeCategory.LetterNumber);
                bool label2 = (category == UnicodeCategory.NonSpacingMark) || (category == UnicodeCategory.SpacingCombiningMark) || (category == UnicodeCategory.ModifierLetter) || (category == UnicodeCategory.DecimalDigitNumber) || (name[i] == '_');
                // The length is checked per character, so a long name is rejected as soon as it
                // passes 200.
                if (length > 200)
                {
                    return false;
                }
               
                if (i == 0)
                {
                    if (!label1)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!(label1 || label2))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
