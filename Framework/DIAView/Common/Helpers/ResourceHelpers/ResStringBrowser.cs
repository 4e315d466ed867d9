using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Resource;

namespace DIAView.Common.Helpers.ResourceHelpers
{
    /// <summary>
    /// Picks a text: typed in, or one of the open project's string resources (then the value is the resource
    /// expression, carrying the resource's default-culture text).
    /// </summary>
    public class ResStringBrowser : Window
    {
        private readonly TextBox _textBox;
        private readonly ListBox _resources = new ListBox { Height = 200, DisplayMemberPath = "Display" };

        /// <summary>
        /// Shows the text (a resource expression selects its resource); multiLine lets the text take lines.
        /// </summary>
        public ResStringBrowser(string content, bool multiLine)
        {
            Title = "String";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _textBox = new TextBox { AcceptsReturn = multiLine, Margin = new Thickness(5), Text = (content ?? string.Empty).GetDefaultContent() };

            var applet = ProjectManager.CreateInstance().CurrentProject?.ServerApplets["Resource"] as ResourceApplet;
            var items = new List<Entry>();
            if (applet != null)
            {
                ResourceItemCollection collection;
                if (applet.RootGroup.ResourceItmes.TryGetValue(applet.DefaultCulture, out collection))
                {
                    items = collection.Where(i => i.ResType == ResourceType.String)
                        .Select(i => new Entry { Guid = i.Guid, Value = i.Value, Display = i.Name + " (" + i.Value + ")" }).ToList();
                }
            }
            _resources.ItemsSource = items;
            var guid = AnalyzeResourceHelper.GetResourceGuid(content);
            _resources.SelectedItem = items.FirstOrDefault(i => i.Guid == guid);
            _resources.SelectionChanged += (sender, e) =>
            {
                var entry = _resources.SelectedItem as Entry;
                if (entry != null) _textBox.Text = entry.Value;
            };
            _textBox.TextChanged += (sender, e) =>
            {
                var entry = _resources.SelectedItem as Entry;
                if (entry != null && entry.Value != _textBox.Text) _resources.SelectedItem = null;
            };

            var ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(0, 0, 5, 0), IsDefault = true };
            ok.Click += (sender, e) => DialogResult = true;
            var cancel = new Button { Content = "Cancel", MinWidth = 75, IsCancel = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(5) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(_textBox);
            panel.Children.Add(_resources);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// The text picked: the resource expression of the chosen resource, or the text typed.
        /// </summary>
        public string GetValue()
        {
            var entry = _resources.SelectedItem as Entry;
            return entry != null ? AnalyzeResourceHelper.GenerateResourceFormat(entry.Value, entry.Guid) : _textBox.Text;
        }

        /// <summary>
        /// A string resource listed.
        /// </summary>
        public sealed class Entry
        {
            public string Guid { get; set; }
            public string Value { get; set; }
            public string Display { get; set; }
        }
    }
}
