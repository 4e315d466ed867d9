/*
 * Adds an attached string property for TextBox. When a non-empty value is set, the first
 * occurrence of that string in the box's text is selected, and the box becomes the focused element
 * of its parent's focus scope. The callback runs only when the value changes, so setting the same
 * string twice in a row does not select it again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DVStudio.WindowSearchAndReplace.AdditionalAttribute
{
    /// <summary>
    /// 文本框扩展属性
    /// </summary>
    public class TextBoxAdditional : DependencyObject
    {
        /// <summary>
        /// 需要选中的内容
        /// </summary>
        public static readonly DependencyProperty SelectedContentProperty =
            DependencyProperty.RegisterAttached("SelectedContent",
            typeof(string),
            typeof(TextBoxAdditional),
            new PropertyMetadata(string.Empty, OnSelectedTextChanged));

        public static string GetSelectedContent(DependencyObject obj)
        {
            return (string)obj.GetValue(SelectedContentProperty);
        }

        public static void SetSelectedContent(DependencyObject obj, string value)
        {
            obj.SetValue(SelectedContentProperty, value);
        }

        private static void OnSelectedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            // A null or empty value, or an element that is not a TextBox, does nothing, and any
            // earlier selection stays as it was.
            if (textBox != null && textBox.Text != null && !string.IsNullOrEmpty(e.NewValue as string))
            {
                var search = (string)e.NewValue;
                // The search is case-sensitive. Only the first hit is used: with text "ab ab" and
                // value "ab", characters 0 to 1 are selected.
                var index = textBox.Text.IndexOf(search);
                if (index >= 0)
                {
                    textBox.SelectionStart = index;
                    textBox.SelectionLength = search.Length;
                }
                // Focus moves to the box even when the string is not found, so the caret lands in
                // it either way.
                FocusManager.SetFocusedElement(textBox.Parent, textBox);
            }
        }
    }
}
