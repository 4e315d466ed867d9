using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LantaDex.HMI.MainControl
{
    /// <summary>
    /// An entry of a group bar: an icon and a text; clicking it selects it in its bar.
    /// </summary>
    public class GroupViewItemEx : ContentControl
    {
        /// <summary>
        /// The text shown beside the icon.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(GroupViewItemEx), new PropertyMetadata(null));

        /// <summary>
        /// The icon.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(GroupViewItemEx), new PropertyMetadata(null));

        /// <summary>
        /// Whether the entry is the selected one of its bar.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(GroupViewItemEx), new PropertyMetadata(false));

        public GroupViewItemEx()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            var image = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) };
            image.SetBinding(Image.SourceProperty, new System.Windows.Data.Binding("ImageSource") { Source = this });
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Text") { Source = this });
            panel.Children.Add(image);
            panel.Children.Add(text);
            Content = panel;
        }

        /// <summary>
        /// The text shown beside the icon.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// The icon.
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Whether the entry is the selected one of its bar.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            DependencyObject parent = this;
            while (parent != null && !(parent is GroupBarEx))
            {
                parent = VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);
            }
            var bar = parent as GroupBarEx;
            if (bar != null)
            {
                bar.SelectedObject = this;
            }
        }
    }
}
