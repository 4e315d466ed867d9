/*
 * Searches a visual tree depth first for the first descendant of type childItem. It tests each
 * child before descending into it and returns null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace LantaDex.ReportComponent.Views
{
    internal class VisualHelper
    {
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                    return (childItem)child;

                childItem childOfChild = FindVisualChild<childItem>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }
    }
}
