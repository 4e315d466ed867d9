/*
 * Helpers for walking the WPF visual tree upward or downward from an element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.ReportComponent
{
    static class WindowServices
    {
        /// <summary>
        /// Tests the sender itself first and then each visual parent. A non-DependencyObject
        /// sender, or no match, returns default(T).
        /// </summary>
        public static T GetAncestor<T>(object sender)
        {
            var obj = sender as DependencyObject;

            while (obj != null)
            {
                if (obj is T)
                    return (T)(object)obj;
                else
                    obj = VisualTreeHelper.GetParent(obj);
            }

            return default(T);
        }

        /// <summary>
        /// Excludes the starting visual and stops at the first parent that is missing or not a
        /// Visual.
        /// </summary>
        public static IEnumerable<Visual> GetAncestors(Visual visual)
        {
            var current = VisualTreeHelper.GetParent(visual) as Visual;

            while (current != null)
            {
                yield return current;

                current = VisualTreeHelper.GetParent(current) as Visual;
            }
        }

        /// <summary>
        /// A recursive pre-order walk that yields the root and then each child's subtree in child
        /// order.
        /// </summary>
        internal static IEnumerable<Visual> GetDescendants(Visual root)
        {
            yield return root;

            int count = VisualTreeHelper.GetChildrenCount(root);

            for (int i = 0; i < count; ++i)
            {
                Visual child = VisualTreeHelper.GetChild(root, i) as Visual;

                foreach (Visual descendant in GetDescendants(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// At each step it also returns the element's TemplatedParent when that parent is a T, so
        /// controls hosting a template are found.
        /// </summary>
        public static T GetAncestorUsingTemplatedParent<T>(object sender)
        {
            var obj = sender as DependencyObject;

            while (obj != null)
            {
                if (obj is T)
                    return (T)(object)obj;

                var fe = obj as FrameworkElement;
                if (fe != null &&
                    fe.TemplatedParent is T)
                {
                    return (T)(object)fe.TemplatedParent;
                }

                obj = VisualTreeHelper.GetParent(obj);
            }

            return default(T);
        }
    }
}
