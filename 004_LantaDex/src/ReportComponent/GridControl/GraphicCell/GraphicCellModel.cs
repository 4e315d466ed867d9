using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl.GraphicCell
{
    /// <summary>
    /// Draws a graphic of the grid as a WPF element.
    /// </summary>
    public abstract class GraphicCellRendererBase<T> where T : FrameworkElement
    {
        /// <summary>
        /// The element of a graphic: built, then filled.
        /// </summary>
        public T CreateElement(GraphicStyleInfo style)
        {
            T element = CreateUIElement(style);
            if (element != null)
            {
                OnInitializeContent(element, style);
            }
            return element;
        }

        /// <summary>
        /// Builds the element: an Image for an image source, else a ContentControl.
        /// </summary>
        protected virtual T CreateUIElement(GraphicStyleInfo cellInfo)
        {
            FrameworkElement element;
            if (cellInfo != null && cellInfo.CellValue is ImageSource)
            {
                element = new Image { Stretch = Stretch.Fill };
            }
            else
            {
                element = new ContentControl();
            }
            return element as T;
        }

        /// <summary>
        /// Puts the graphic's content into the element.
        /// </summary>
        protected virtual void OnInitializeContent(T element, GraphicStyleInfo style)
        {
            if (style == null)
            {
                return;
            }
            Image image = element as Image;
            if (image != null)
            {
                image.Source = style.CellValue as ImageSource;
                return;
            }
            ContentControl content = element as ContentControl;
            if (content != null)
            {
                content.Content = style.CellValue;
            }
        }
    }

    /// <summary>
    /// A kind of graphic, drawn by a renderer of type TRenderer.
    /// </summary>
    public class GraphicCellModel<TRenderer> where TRenderer : new()
    {
        /// <summary>
        /// A new renderer for a graphic of this kind.
        /// </summary>
        public virtual TRenderer CreateRenderer()
        {
            return new TRenderer();
        }
    }
}
