using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// ExpanderAppearence 기존 Infragistic의 UltraExpander에서 사용하던 속성들을 차용.
    /// </summary>
    public class ExpanderAppearence : Appearence
    {
        /// <summary>
        /// PlusPath Expander의 값을 펼치는 Plus의 Path
        /// </summary>
        public static readonly DependencyProperty PlusPathProperty = DependencyProperty.Register("PlusPath", typeof(Path), typeof(ExpanderAppearence), null);
        /// <summary>
        /// MinusPath Expander의 값을 접는 Minus의 Path
        /// </summary>
        public static readonly DependencyProperty MinusPathProperty = DependencyProperty.Register("MinusPath", typeof(Path), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusButtonBackground Expander 일반 상태시 배경색
        /// </summary>
        public static readonly DependencyProperty PlusMinusButtonBackgroundProperty = DependencyProperty.Register("PlusMinusButtonBackground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusButtonBorderBrush Expander 일반 상태시 윤곽선 색
        /// </summary>
        public static readonly DependencyProperty PlusMinusButtonBorderBrushProperty = DependencyProperty.Register("PlusMinusButtonBorderBrush", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusButtonForeground Expander 일반 상태시 Path 색
        /// </summary>
        public static readonly DependencyProperty PlusMinusButtonForegroundProperty = DependencyProperty.Register("PlusMinusButtonForeground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusExpandedButtonBackground Expander의 값이 펼쳐진 경우 상태시 배경색
        /// </summary>
        public static readonly DependencyProperty PlusMinusExpandedButtonBackgroundProperty = DependencyProperty.Register("PlusMinusExpandedButtonBackground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusExpandedButtonBorderBrush Expander의 값이 펼쳐진 경우 상태시 윤곽선 색
        /// </summary>
        public static readonly DependencyProperty PlusMinusExpandedButtonBorderBrushProperty = DependencyProperty.Register("PlusMinusExpandedButtonBorderBrush", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusExpandedButtonForeground Expander의 값이 펼쳐진 경우 상태시 Path 색
        /// </summary>
        public static readonly DependencyProperty PlusMinusExpandedButtonForegroundProperty = DependencyProperty.Register("PlusMinusExpandedButtonForeground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusHoverButtonBackground Expander의 Hovering 상태시 배경색
        /// </summary>
        public static readonly DependencyProperty PlusMinusHoverButtonBackgroundProperty = DependencyProperty.Register("PlusMinusHoverButtonBackground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusHoverButtonBorderBrush Expander의 Hovering 상태시 윤곽선 색
        /// </summary>
        public static readonly DependencyProperty PlusMinusHoverButtonBorderBrushProperty = DependencyProperty.Register("PlusMinusHoverButtonBorderBrush", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// PlusMinusHoverButtonForeground Expander의 Hovering 상태시 Path 색
        /// </summary>
        public static readonly DependencyProperty PlusMinusHoverButtonForegroundProperty = DependencyProperty.Register("PlusMinusHoverButtonForeground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// Expander 선택상태시 버튼 백그라운드(Obsolete)
        /// </summary>
        public static readonly DependencyProperty PlusMinusCaptionSelectedButtonBackgroundProperty = DependencyProperty.Register("PlusMinusCaptionSelectedButtonBackground", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// Expander 선택상태시 버튼 보더라인(Obsolete)
        /// </summary>
        public static readonly DependencyProperty PlusMinusCaptionSelectedButtonBorderBrushProperty = DependencyProperty.Register("PlusMinusCaptionSelectedButtonBorderBrush", typeof(Brush), typeof(ExpanderAppearence), null);
        /// <summary>
        /// Expander 선택상태시 버튼 포그라운드(Obsolete)
        /// </summary>
        public static readonly DependencyProperty PlusMinusCaptionSelectedButtonForegroundProperty = DependencyProperty.Register("PlusMinusCaptionSelectedButtonForeground", typeof(Brush), typeof(ExpanderAppearence), null);

        /// <summary>
        /// PlusPath 접힌 상태시 안으로 접혀 들어가는 표시 프로퍼티
        /// </summary>
        public Path PlusPath
        {
            // The wrapper name must stay equal to the string "PlusPath" passed at registration,
            // since XAML and bindings find the dependency property by that name.
            get
            {
                // Registered with null metadata, so this reads back as null until a value or a
                // style sets it. Callers must cope with a missing plus glyph.
                return (Path)this.GetValue(ExpanderAppearence.PlusPathProperty);
            }
            set
            {
                // XAML and bindings write through PlusPathProperty directly and skip this setter.
                // Any check or side effect added to this or any other setter here would not run
                // for them.
                this.SetValue(ExpanderAppearence.PlusPathProperty, value);
            }
        }

        /// <summary>
        /// MinusPath 펼쳐진 상태시 바깥으로 퍼지는 표시 프로퍼티
        /// </summary>
        public Path MinusPath
        {
            get
            {
                // A Path is an element, so one instance placed directly into a visual tree can sit
                // in only one place at a time. This matters if the same MinusPath is handed to
                // several buttons shown at once.
                return (Path)this.GetValue(ExpanderAppearence.MinusPathProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.MinusPathProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusButtonBackground 논리 버튼 일반 상태의 배경색 프로퍼티
        /// </summary>
        public Brush PlusMinusButtonBackground
        {
            get
            {
                // No validation or coercion callback is registered, so any Brush, including null,
                // is stored as given.
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusButtonBackgroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusButtonBackgroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusButtonBorderBrush 논리 버튼 일반 상태의 윤곽선 색 프로퍼티
        /// </summary>
        public Brush PlusMinusButtonBorderBrush
        {
            get
            {
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusButtonBorderBrushProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusButtonBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusButtonForeground 논리 버튼 일반 상태의 글씨색 및 아이콘 색 프로퍼티
        /// </summary>
        public Brush PlusMinusButtonForeground
        {
            get
            {
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusButtonForegroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusButtonForegroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusExpandedButtonBackground 논리 버튼이 펼쳐진 상태의 배경색 프로퍼티
        /// </summary>
        public Brush PlusMinusExpandedButtonBackground
        {
            get
            {
                // Nothing here falls back to PlusMinusButtonBackground when the expanded brush is
                // unset. Any fallback between states has to live in whatever reads these values.
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusExpandedButtonBackgroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusExpandedButtonBackgroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusExpandedButtonBorderBrush 논리 버튼이 펼쳐진 상태의 윤곽선 색 프로퍼티
        /// </summary>
        public Brush PlusMinusExpandedButtonBorderBrush
        {
            get
            {
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusExpandedButtonBorderBrushProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusExpandedButtonBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusExpandedButtonForeground 논리 버튼이 펼쳐진 상태의 글씨 색 및 아이콘 색  프로퍼티
        /// </summary>
        public Brush PlusMinusExpandedButtonForeground
        {
            get
            {
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusExpandedButtonForegroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusExpandedButtonForegroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusHoverButtonBackground 논리 버튼 Hovering 상태의 배경색 프로퍼티
        /// </summary>
        public Brush PlusMinusHoverButtonBackground
        {
            get
            {
                // The hover brushes are kept apart from the normal and expanded ones. Leaving one
                // unset yields null rather than the matching brush of another state.
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusHoverButtonBackgroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusHoverButtonBackgroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusHoverButtonBorderBrush 논리 버튼 Hovering 상태의 윤곽선 색 프로퍼티
        /// </summary>
        public Brush PlusMinusHoverButtonBorderBrush
        {
            get
            {
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusHoverButtonBorderBrushProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusHoverButtonBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusHoverButtonForeground 논리 버튼 Hovering 상태의 글씨색 및 아이콘 색 프로퍼티
        /// </summary>
        public Brush PlusMinusHoverButtonForeground
        {
            get
            {
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusHoverButtonForegroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusHoverButtonForegroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusCaptionSelectedButtonBackground 논리 버튼 선택된 상태의 배경 프로퍼티 Obsolete
        /// </summary>
        [System.Obsolete]
        public Brush PlusMinusCaptionSelectedButtonBackground
        {
            get
            {
                // [Obsolete] only raises a compile-time warning for code that uses this wrapper.
                // The value is still stored and returned, and XAML can still set it through the
                // registered property.
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusCaptionSelectedButtonBackgroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusCaptionSelectedButtonBackgroundProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusCaptionSelectedButtonBorderBrush 논리 버튼 선택된 상태의 윤곽선 색 프로퍼티
        /// </summary>
        [System.Obsolete]
        public Brush PlusMinusCaptionSelectedButtonBorderBrush
        {
            get
            {
                // Kept, like the other two selected-state brushes, so existing settings that
                // assign it still load. Removing the registration would break those assignments.
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusCaptionSelectedButtonBorderBrushProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusCaptionSelectedButtonBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// PlusMinusCaptionSelectedButtonForeground 논리 버튼 선택된 상태의 글씨 색 및 아이콘 색 프로퍼티
        /// </summary>
        [System.Obsolete]
        public Brush PlusMinusCaptionSelectedButtonForeground
        {
            get
            {
                // Same as the other selected-state brushes: the value is stored and returned
                // unchanged, and only callers using this wrapper get a warning.
                return (Brush)this.GetValue(ExpanderAppearence.PlusMinusCaptionSelectedButtonForegroundProperty);
            }
            set
            {
                this.SetValue(ExpanderAppearence.PlusMinusCaptionSelectedButtonForegroundProperty, value);
            }
        }
    }
}
