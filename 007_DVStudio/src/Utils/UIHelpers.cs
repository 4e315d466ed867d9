/*
 * Walks the WPF visual tree to find the nearest ancestor, or the first descendant in depth-first
 * order, that is of type T and, when a name is given, whose FrameworkElement Name equals it. Both
 * methods return null when nothing matches, and a null or empty name matches on type alone.
 */
using System.Windows;
using System.Windows.Media;

namespace DVStudio.Utils
{
  public static class UiHelpers
  {
    /// <summary>
    /// 根据控件名称寻找父控件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="child"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T GetVisualParent<T>(DependencyObject child, string name = null) where T : DependencyObject
    {
      // The search starts at the parent, so child itself is never returned even when it matches.
      var parent = VisualTreeHelper.GetParent(child);
      while (parent != null)
      {
        FrameworkElement element = parent as FrameworkElement;
        if (parent is T)
        {
          if (!string.IsNullOrEmpty(name))
          {
            if (element != null && element.Name == name)
            { return (T)parent; }
          }
          else
          {
            return (T)parent;
          }
        }
        parent = VisualTreeHelper.GetParent(parent);
      }
      return null;
    }

    /// <summary>
    /// 根据控件名称寻找子控件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T GetVisualChild<T>(DependencyObject parent, string name = null) where T : DependencyObject
    {

      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
      {
        DependencyObject child = VisualTreeHelper.GetChild(parent, i);
        FrameworkElement element = child as FrameworkElement;
        if (child is T)
        {
          if (!string.IsNullOrEmpty(name))
          {
            if (element != null && element.Name == name)
            {
              return (T)child;
            }
          }
          else { return (T)child; }
        }
        // Recurses into every child before moving to the next sibling, including a child of type T
        // whose name differed, so a deep match under child 0 wins over a shallow one under child
        // 1.
        var t = GetVisualChild<T>(child, name);
        if (t != null)
        {
          return t;
        }
      }
      return null;
    }
  }
}
