using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// A canvas that shows visuals added to it, e.g. the pages of a print preview.
    /// </summary>
    public class DrawingCanvas : Canvas
    {
        private readonly List<Visual> visuals = new List<Visual>();

        protected override int VisualChildrenCount
        {
            get { return base.VisualChildrenCount + visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            int count = base.VisualChildrenCount;
            return index < count ? base.GetVisualChild(index) : visuals[index - count];
        }

        /// <summary>
        /// Shows the visual on the canvas.
        /// </summary>
        public void AddVisual(Visual visual)
        {
            if (visual == null)
            {
                return;
            }
            ContainerVisual oldParent = VisualTreeHelper.GetParent(visual) as ContainerVisual;
            if (oldParent != null)
            {
                oldParent.Children.Remove(visual);
            }
            visuals.Add(visual);
            AddVisualChild(visual);
            AddLogicalChild(visual);
        }

        /// <summary>
        /// Removes every visual added.
        /// </summary>
        public void RemoveAll()
        {
            foreach (Visual visual in visuals)
            {
                RemoveVisualChild(visual);
                RemoveLogicalChild(visual);
            }
            visuals.Clear();
        }
    }
}
