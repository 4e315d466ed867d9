/*
 * Hosts one DrawingVisual as the only visual and logical child of a FrameworkElement, so drawn
 * content can be laid out and printed like any element.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridPrint
{
    public class GridPrintVisual : FrameworkElement
    {
        public GridPrintVisual()
        {
            ContentVisual = new DrawingVisual();
            AddVisualChild(ContentVisual);
            AddLogicalChild(ContentVisual);
        }

        public DrawingVisual ContentVisual { get; private set; }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // Index 0 is the only valid child; anything else throws ArgumentException.
            if (index < 0 || index >= 1)
            {
                throw new ArgumentException("index");
            }

            return ContentVisual;
        }
    }
}
