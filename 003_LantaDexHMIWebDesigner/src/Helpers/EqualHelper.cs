/*
 * Compares WPF geometry, rotation and brush values field by field and returns false on the first
 * kind of mismatch found. The Geometry overload dispatches by runtime type to private line,
 * rectangle and path comparers and descends one level into GeometryGroup children. The Brush
 * overload likewise dispatches to the solid, linear and radial gradient comparers. Doubles compare
 * after rounding to two decimals, while geometry and brush fields compare exactly. Only the Brush
 * overload checks its arguments for null; the try/catch blocks rethrow unchanged.
 */
using System;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    class EqualHelper
    {
        /// <summary>
        /// 两个double值是否相等（保留两位小数 四舍五入后判断）
        /// </summary>
        /// <param name="k1"></param>
        /// <param name="k2"></param>
        /// <returns></returns>
        public static Boolean Equal(double k1, double k2)
        {
            try
            {
                // NaN on either side gives false, even when both are NaN. Example: 2.344 and 2.341
                // both round to 2.34 and match; 2.344 and 2.346 round to 2.34 and 2.35 and differ.
                if (double.IsNaN(k1) == false && double.IsNaN(k2) == false)
                {
                    if (Math.Round(k1, 2) == Math.Round(k2, 2)) return true;
                }
                return false;
            }
            catch
            {
                throw;
            }
            
        }

        /// <summary>
        /// 两个几何对象是否相等
        /// </summary>
        /// <param name="gy1"></param>
        /// <param name="gy2"></param>
        /// <returns></returns>
        public static Boolean Equal(Geometry gy1, Geometry gy2)
        {
            // Different runtime types are unequal at once. Past this check the types match, so
            // each as cast below to the same type yields a non-null value.
            if (gy1.GetType().Equals(gy2.GetType()) == false) return false;

            // In a group, the child counts and each child's type must match in order. Line,
            // rectangle and path children are compared by content; children of any other type,
            // including nested groups, are accepted after the type check.
            if (gy1 is GeometryGroup)
            {
                if ((gy1 as GeometryGroup).Children.Count != (gy2 as GeometryGroup).Children.Count) return false;

                for (int i = 0; i < (gy1 as GeometryGroup).Children.Count; i++)
                {
                    if ((gy1 as GeometryGroup).Children[i].GetType().Equals((gy2 as GeometryGroup).Children[i].GetType()) == false) return false;

                    if ((gy1 as GeometryGroup).Children[i] is LineGeometry)
                    {
                        Boolean k = Equal(((gy1 as GeometryGroup).Children[i] as LineGeometry), ((gy2 as GeometryGroup).Children[i] as LineGeometry));
                        if (k == false) return k;
                    }
                    else if ((gy1 as GeometryGroup).Children[i] is RectangleGeometry)
                    {
                        Boolean k = Equal(((gy1 as GeometryGroup).Children[i] as RectangleGeometry), ((gy2 as GeometryGroup).Children[i] as RectangleGeometry));
                        if (k == false) return k;
                    }
                    else if ((gy1 as GeometryGroup).Children[i] is PathGeometry)
                    {
                        Boolean k = Equal(((gy1 as GeometryGroup).Children[i] as PathGeometry), ((gy2 as GeometryGroup).Children[i] as PathGeometry));
                        if (k == false) return k;
                    }
                }
            }

            // A top-level geometry of any other type, such as EllipseGeometry, reaches the final
            // true with only its type compared.
            if (gy1 is LineGeometry)
            {
                Boolean K = Equal((gy1 as LineGeometry), (gy2 as LineGeometry));
                if (K == false) return K;
            }
            else if (gy1 is RectangleGeometry)
            {
                Boolean k = Equal((gy1 as RectangleGeometry), (gy2 as RectangleGeometry));
                if (k == false) return k;
            }
            else if (gy1 is PathGeometry)
            {
                Boolean k = Equal((gy1 as PathGeometry), (gy2 as PathGeometry));
                if (k == false) return k;
            }

            return true;
        }

        private static Boolean Equal(LineGeometry gy1, LineGeometry gy2)
        {
            // Point.Equals is exact, with none of the rounding the double overload applies.
            if (gy1.StartPoint.Equals(gy2.StartPoint) && gy1.EndPoint.Equals(gy2.EndPoint)) return true;
            else return false;
        }

        private static Boolean Equal(RectangleGeometry gy1, RectangleGeometry gy2)
        {
            // The rectangle and both corner radii must match exactly.
            if (gy1.Rect.Equals(gy2.Rect) && gy1.RadiusX.Equals(gy2.RadiusX) && gy1.RadiusY.Equals(gy2.RadiusY))
                return true;
            else return false;
        }

        /// <summary>
        /// Figures must match in count, order, start point and segment count. Each segment pair
        /// must be the same type, and PolyLineSegment points must match exactly in order. Other
        /// segment types, such as LineSegment or BezierSegment, are compared by type only.
        /// </summary>
        private static Boolean Equal(PathGeometry gy1, PathGeometry gy2)
        {
            if (gy1.Figures.Count == gy2.Figures.Count)
            {
                for (int i = 0; i < gy1.Figures.Count; i++)
                {
                    if(gy1.Figures[i].StartPoint.Equals(gy2.Figures[i].StartPoint) && gy1.Figures[i].Segments.Count == gy2.Figures[i].Segments.Count)
                    {
                        for (int j = 0; j < gy1.Figures[i].Segments.Count; j++)
                        {
                            if (gy1.Figures[i].Segments[j].GetType().Equals(gy2.Figures[i].Segments[j].GetType()) == false) return false;

                            if (gy1.Figures[i].Segments[j] is PolyLineSegment)
                            {
                                if ((gy1.Figures[i].Segments[j] as PolyLineSegment).Points.Count == (gy2.Figures[i].Segments[j] as PolyLineSegment).Points.Count)
                                {
                                    for (int k = 0; k < (gy1.Figures[i].Segments[j] as PolyLineSegment).Points.Count; k++)
                                    {
                                        if ((gy1.Figures[i].Segments[j] as PolyLineSegment).Points[k].Equals((gy2.Figures[i].Segments[j] as PolyLineSegment).Points[k]) == false) return false;
                                    }
                                }
                                else return false;
                            }
                        }
                    }
                    else return false;
                }
                // Reached when every figure matched; two paths with zero figures are equal.
                return true;
            }
            else return false;
        }

        public static Boolean Equal(RotateTransform rt, RotateTransform rt1)
        {
            // Center and angle compare exactly with ==, so angles 0 and 360 count as different.
            if (rt.CenterX == rt1.CenterX && rt.CenterY == rt1.CenterY && rt.Angle == rt1.Angle) return true;
            else return false;
        }

        /// <summary>
        /// 两个颜色是否相等
        /// </summary>
        /// <param name="brush1"></param>
        /// <param name="brush2"></param>
        /// <returns></returns>
        public static bool Equal(Brush brush1, Brush brush2)
        {
            try
            {
                // If either brush is null the result is false, even when both are null. Brush
                // types other than the three below, such as ImageBrush, also reach the final
                // false.
                if (brush1 != null && brush2 != null)
                {
                    if (brush1.GetType() != brush2.GetType()) return false;

                    if (brush1.GetType().Equals(typeof(SolidColorBrush)))
                        return Equal(brush1 as SolidColorBrush, brush2 as SolidColorBrush);
                    else if (brush1.GetType().Equals(typeof(LinearGradientBrush)))
                        return Equal(brush1 as LinearGradientBrush, brush2 as LinearGradientBrush);
                    else if (brush1.GetType().Equals(typeof(RadialGradientBrush)))
                        return Equal(brush1 as RadialGradientBrush, brush2 as RadialGradientBrush);
                }

                return false;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 单色颜色判断
        /// </summary>
        /// <param name="brush1"></param>
        /// <param name="brush2"></param>
        /// <returns></returns>
        public static Boolean Equal(SolidColorBrush brush1, SolidColorBrush brush2)
        {
            try
            {
                // Only the colors are compared; the brushes' Opacity is not, unlike in the
                // gradient comparisons.
                Boolean i = brush1.Color.Equals(brush2.Color);
                return i;
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// 线性渐变判断
        /// </summary>
        /// <param name="brush1"></param>
        /// <param name="brush2"></param>
        /// <returns></returns>
        public static Boolean Equal(LinearGradientBrush brush1, LinearGradientBrush brush2)
        {
            try
            {
                // Every check below runs even after a mismatch, because i only ever moves from
                // true to false.
                Boolean i = true;

                if (brush1.StartPoint != brush2.StartPoint) i = false;
                if (brush1.EndPoint != brush2.EndPoint) i = false;
                if (brush1.Opacity != brush2.Opacity) i = false;
                // Stops are compared pairwise by index, so the same stops in a different order
                // count as different. A count mismatch, or a null collection on one side only,
                // gives false; null on both sides passes.
                if (brush1.GradientStops != null && brush2.GradientStops != null)
                {
                    if (brush1.GradientStops.Count != brush2.GradientStops.Count) i = false;
                    else
                    {
                        for (int j = 0; j < brush1.GradientStops.Count; j++)
                        {
                            if (brush1.GradientStops[j].Color != brush2.GradientStops[j].Color)
                            {
                                i = false;
                                break;
                            }

                            if (brush1.GradientStops[j].Offset != brush2.GradientStops[j].Offset)
                            {
                                i = false;
                                break;
                            }
                        }
                    }
                }
                else if (brush1.GradientStops == null && brush2.GradientStops != null) i = false;
                else if (brush1.GradientStops != null && brush2.GradientStops == null) i = false;


                // Mapping mode and spread method must also match.
                if (brush1.MappingMode != brush2.MappingMode) i = false;
                if (brush1.SpreadMethod != brush2.SpreadMethod) i = false;

                return i;
            }
            catch
            {
                throw;
            }

        }
        /// <summary>
        /// 径向渐变判断
        /// </summary>
        /// <param name="brush1"></param>
        /// <param name="brush2"></param>
        /// <returns></returns>
        public static Boolean Equal(RadialGradientBrush brush1, RadialGradientBrush brush2)
        {
            try
            {
                // Follows the linear comparison, and also requires equal radii, GradientOrigin,
                // ColorInterpolationMode and Center.
                Boolean i = true;
                if (brush1.RadiusX != brush2.RadiusX) i = false;
                if (brush1.RadiusY != brush2.RadiusY) i = false;
                if (brush1.Opacity != brush2.Opacity) i = false;
                if (brush1.GradientStops != null && brush2.GradientStops != null)
                {
                    if (brush1.GradientStops.Count != brush2.GradientStops.Count) i = false;
                    else
                    {
                        for (int j = 0; j < brush1.GradientStops.Count; j++)
                        {
                            if (brush1.GradientStops[j].Color != brush2.GradientStops[j].Color)
                            {
                                i = false;
                                break;
                            }

                            if (brush1.GradientStops[j].Offset != brush2.GradientStops[j].Offset)
                            {
                                i = false;
                                break;
                            }
                        }
                    }
                }
                else if (brush1.GradientStops == null && brush2.GradientStops != null) i = false;
                else if (brush1.GradientStops != null && brush2.GradientStops == null) i = false;
                if (brush1.MappingMode != brush2.MappingMode) i = false;
                if (brush1.SpreadMethod != brush2.SpreadMethod) i = false;
                if (brush1.GradientOrigin != brush2.GradientOrigin) i = false;
                if (brush1.ColorInterpolationMode != brush2.ColorInterpolationMode) i = false;
                if (brush1.Center != brush2.Center) i = false;

                return i;
            }
            catch
            {
                throw;
            }

        }
    }
}
