using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DiaView.PropertyGrid.CommonDialog.Controls
{
    /// <summary>
    /// Edits one brush; shows the brush it is given.
    /// </summary>
    public class SingleBrushEditorControl : Border
    {
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(Brush), typeof(SingleBrushEditorControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBrushChanged));

        /// <summary>
        /// Creates the editor.
        /// </summary>
        public SingleBrushEditorControl()
        {
            MinHeight = 20;
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
        }

        /// <summary>
        /// The brush edited.
        /// </summary>
        public Brush Brush
        {
            get { return (Brush)GetValue(BrushProperty); }
            set { SetValue(BrushProperty, value); }
        }

        private static void OnBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SingleBrushEditorControl)d).Background = e.NewValue as Brush;
        }
    }
}
