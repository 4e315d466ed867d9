/*
 * Holds the settings for a date/time grid column as WPF dependency properties and pushes them onto
 * a grid column style. Most defaults come from the matching member of
 * GridDateTimeEditStyleInfo.Default, read when the type's static fields are initialized.
 * AutoCorrectedHighlightDuration, CorrectForeground and IsEditable use their own literals instead.
 * InitializeGridStyle requires a GridDataColumnStyle, runs the base initialization, then copies
 * each property value onto that style's DateTimeEdit. The copy happens once per call: none of the
 * registrations has a change callback, so values must be set before InitializeGridStyle runs, and
 * later changes reach the style only if it is called again.
 */
using System;
using System.Windows.Controls;
using Delta.Windows.ControlCommon;
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Date/time column control
    /// </summary>
    public class GridDataDateTimeVisibleColumnControl : GridDataVisibleColumnControl
    {
        /// <summary>
        /// init control
        /// </summary>
        public GridDataDateTimeVisibleColumnControl()
        {

        }

        #region DependencyProperty
        /// <summary>
        /// AutoCorrectedHighlightDuration
        /// </summary>
        public static readonly System.Windows.DependencyProperty AutoCorrectedHighlightDurationProperty =
        System.Windows.DependencyProperty.Register(
        "AutoCorrectedHighlightDuration",
        typeof(double),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(1.0));

        /// <summary>
        /// CorrectForeground
        /// </summary>
        public static readonly System.Windows.DependencyProperty CorrectForegroundProperty =
        System.Windows.DependencyProperty.Register(
        "CorrectForeground",
        typeof(System.Windows.Media.Brush),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(System.Windows.Media.Brushes.Blue));

        /// <summary>
        /// CustomPattern
        /// </summary>
        public static readonly System.Windows.DependencyProperty CustomPatternProperty =
        System.Windows.DependencyProperty.Register(
        "CustomPattern",
        typeof(string),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.CustomPattern));

        /// <summary>
        /// DateTimePattern
        /// </summary>
        public static readonly System.Windows.DependencyProperty DateTimePatternProperty =
        System.Windows.DependencyProperty.Register(
        "DateTimePattern",
        typeof(DateTimePattern),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.DateTimePattern));

        /// <summary>
        /// IncorrectForeground
        /// </summary>
        public static readonly System.Windows.DependencyProperty IncorrectForegroundProperty =
        System.Windows.DependencyProperty.Register(
        "IncorrectForeground",
        typeof(System.Windows.Media.Brush),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IncorrectForeground));

        /// <summary>
        /// IsAnimation
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAnimationProperty =
        System.Windows.DependencyProperty.Register(
        "IsAnimation",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsAnimation));

        /// <summary>
        /// IsAutoCorrect
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAutoCorrectProperty =
        System.Windows.DependencyProperty.Register(
        "IsAutoCorrect",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsAutoCorrect));

        /// <summary>
        /// IsButtonPopUpEnabledProperty
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsButtonPopUpEnabledProperty =
        System.Windows.DependencyProperty.Register(
        "IsButtonPopUpEnabled",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsButtonPopUpEnabled));

        /// <summary>
        /// IsCalendarEnabled
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsCalendarEnabledProperty =
        System.Windows.DependencyProperty.Register(
        "IsCalendarEnabled",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsCalendarEnabled));

        /// <summary>
        /// IsEditableProperty
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsEditableProperty =
        System.Windows.DependencyProperty.Register(
        "IsEditable",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(true));

        /// <summary>
        /// IsEmptyDateEnabled
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsEmptyDateEnabledProperty =
        System.Windows.DependencyProperty.Register(
        "IsEmptyDateEnabled",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsEmptyDateEnabled));

        /// <summary>
        /// IsEnabledRepeatButton
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsEnabledRepeatButtonProperty =
        System.Windows.DependencyProperty.Register(
        "IsEnabledRepeatButton",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsEnabledRepeatButton));

        /// <summary>
        /// IsHoldMaxWidth
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsHoldMaxWidthProperty =
        System.Windows.DependencyProperty.Register(
        "IsHoldMaxWidth",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsHoldMaxWidth));

        /// <summary>
        /// IsPopupEnabled
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsPopupEnabledProperty =
        System.Windows.DependencyProperty.Register(
        "IsPopupEnabled",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsPopupEnabled));

        /// <summary>
        /// IsScrollingOnCircle
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsScrollingOnCircleProperty =
        System.Windows.DependencyProperty.Register(
        "IsScrollingOnCircle",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsScrollingOnCircle));

        /// <summary>
        /// IsVisibleRepeatButton
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsVisibleRepeatButtonProperty =
        System.Windows.DependencyProperty.Register(
        "IsVisibleRepeatButton",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsVisibleRepeatButton));

        /// <summary>
        /// IsWatchEnabled
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsWatchEnabledProperty =
        System.Windows.DependencyProperty.Register(
        "IsWatchEnabled",
        typeof(bool),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.IsWatchEnabled));

        /// <summary>
        /// MaxDateTime
        /// </summary>
        public static readonly System.Windows.DependencyProperty MaxDateTimeProperty =
        System.Windows.DependencyProperty.Register(
        "MaxDateTime",
        typeof(DateTime),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.MaxDateTime));

        /// <summary>
        /// MinDateTime
        /// </summary>
        public static readonly System.Windows.DependencyProperty MinDateTimeProperty =
        System.Windows.DependencyProperty.Register(
        "MinDateTime",
        typeof(DateTime),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.MinDateTime));

        /// <summary>
        /// NoneDateText
        /// </summary>
        public static readonly System.Windows.DependencyProperty NoneDateTextProperty =
        System.Windows.DependencyProperty.Register(
        "NoneDateText",
        typeof(string),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.NoneDateText));

        /// <summary>
        /// RepeatButtonBackground
        /// </summary>
        public static readonly System.Windows.DependencyProperty RepeatButtonBackgroundProperty =
        System.Windows.DependencyProperty.Register(
        "RepeatButtonBackground",
        typeof(System.Windows.Media.Brush),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.RepeatButtonBackground));

        /// <summary>
        /// RepeatButtonBorderBrush
        /// </summary>
        public static readonly System.Windows.DependencyProperty RepeatButtonBorderBrushProperty =
        System.Windows.DependencyProperty.Register(
        "RepeatButtonBorderBrush",
        typeof(System.Windows.Media.Brush),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.RepeatButtonBorderBrush));

        /// <summary>
        /// UncertainForeground
        /// </summary>
        public static readonly System.Windows.DependencyProperty UncertainForegroundProperty =
        System.Windows.DependencyProperty.Register(
        "UncertainForeground",
        typeof(System.Windows.Media.Brush),
        typeof(GridDataDateTimeVisibleColumnControl),
        new System.Windows.PropertyMetadata(GridDateTimeEditStyleInfo.Default.UncertainForeground));
        #endregion

        #region Properties
        /// <summary>
        /// AutoCorrectedHighlightDuration
        /// </summary>
        public double AutoCorrectedHighlightDuration
        {
            // The default is the double literal 1.0 rather than a value from
            // GridDateTimeEditStyleInfo.Default. It must be a double because WPF rejects a default
            // whose type differs from the registered type, so an integer 1 would fail when the
            // type initializes. Unset, this returns 1.0.
            get { return (double)GetValue(AutoCorrectedHighlightDurationProperty); }
            // Stores a local value on this control only. It has no effect on any grid until
            // InitializeGridStyle copies it into DateTimeEdit.AutoCorrectedHighlightDuration.
            set { SetValue(AutoCorrectedHighlightDurationProperty, value); }
        }

        /// <summary>
        /// CorrectForeground
        /// </summary>
        public System.Windows.Media.Brush CorrectForeground
        {
            // Unset, this returns Brushes.Blue, a fixed default that does not follow
            // GridDateTimeEditStyleInfo.Default, unlike IncorrectForeground and
            // UncertainForeground.
            get { return (System.Windows.Media.Brush)GetValue(CorrectForegroundProperty); }
            // Null can be stored, since Brush is a reference type, and InitializeGridStyle passes
            // whatever is stored on to DateTimeEdit unchanged.
            set { SetValue(CorrectForegroundProperty, value); }
        }

        /// <summary>
        /// CustomPattern
        /// </summary>
        public string CustomPattern
        {
            // The cast returns null rather than throwing when null was stored. Unset, it returns
            // the value GridDateTimeEditStyleInfo.Default.CustomPattern had when this type was
            // initialized.
            get { return (string)GetValue(CustomPatternProperty); }
            set { SetValue(CustomPatternProperty, value); }
        }

        /// <summary>
        /// DateTimePattern
        /// </summary>
        public DateTimePattern DateTimePattern
        {
            // The cast cannot fail for stored values, because SetValue checks each value against
            // the registered DateTimePattern type and throws ArgumentException on a mismatch.
            get { return (DateTimePattern)GetValue(DateTimePatternProperty); }
            set { SetValue(DateTimePatternProperty, value); }
        }

        /// <summary>
        /// IncorrectForeground
        /// </summary>
        public System.Windows.Media.Brush IncorrectForeground
        {
            // Unset, returns the brush GridDateTimeEditStyleInfo.Default.IncorrectForeground held
            // at type initialization; the registration captured that value once, so later changes
            // to Default's member do not alter this default.
            get { return (System.Windows.Media.Brush)GetValue(IncorrectForegroundProperty); }
            set { SetValue(IncorrectForegroundProperty, value); }
        }

        /// <summary>
        /// IsAnimation
        /// </summary>
        public bool IsAnimation
        {
            // Unboxing to bool is safe for every bool property here because the registered type is
            // bool, so the stored value is true or false and never null.
            get { return (bool)GetValue(IsAnimationProperty); }
            set { SetValue(IsAnimationProperty, value); }
        }

        /// <summary>
        /// IsAutoCorrect
        /// </summary>
        public bool IsAutoCorrect
        {
            get { return (bool)GetValue(IsAutoCorrectProperty); }
            set { SetValue(IsAutoCorrectProperty, value); }
        }

        /// <summary>
        /// IsButtonPopUpEnabled
        /// </summary>
        public bool IsButtonPopUpEnabled
        {
            // The registered name is IsButtonPopUpEnabled even though the field carries a Property
            // suffix, and binding paths resolve by that registered name, which matches this CLR
            // property.
            get { return (bool)GetValue(IsButtonPopUpEnabledProperty); }
            set { SetValue(IsButtonPopUpEnabledProperty, value); }
        }

        /// <summary>
        /// IsCalendarEnabled
        /// </summary>
        public bool IsCalendarEnabled
        {
            // IsCalendarEnabled and IsPopupEnabled are independent here; each is copied to its own
            // DateTimeEdit member, and nothing in this class ties one to the other.
            get { return (bool)GetValue(IsCalendarEnabledProperty); }
            set { SetValue(IsCalendarEnabledProperty, value); }
        }


        /// <summary>
        /// IsEditable
        /// </summary>
        public bool IsEditable
        {
            // Unset, returns true from its own literal default rather than from
            // GridDateTimeEditStyleInfo.Default, so a new column is editable unless IsEditable is
            // set to false.
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// IsEmptyDateEnabled
        /// </summary>
        public bool IsEmptyDateEnabled
        {
            // Passed to DateTimeEdit.IsEmptyDateEnabled; NoneDateText is copied alongside it, but
            // this class does not link the two values.
            get { return (bool)GetValue(IsEmptyDateEnabledProperty); }
            set { SetValue(IsEmptyDateEnabledProperty, value); }
        }

        /// <summary>
        /// IsEnabledRepeatButton
        /// </summary>
        public bool IsEnabledRepeatButton
        {
            get { return (bool)GetValue(IsEnabledRepeatButtonProperty); }
            set { SetValue(IsEnabledRepeatButtonProperty, value); }
        }

        /// <summary>
        /// IsHoldMaxWidth
        /// </summary>
        public bool IsHoldMaxWidth
        {
            get { return (bool)GetValue(IsHoldMaxWidthProperty); }
            set { SetValue(IsHoldMaxWidthProperty, value); }
        }

        /// <summary>
        /// IsPopupEnabled
        /// </summary>
        public bool IsPopupEnabled
        {
            get { return (bool)GetValue(IsPopupEnabledProperty); }
            // Copied to DateTimeEdit.IsPopupEnabled; like most of the bool defaults here, it
            // follows GridDateTimeEditStyleInfo.Default unless set on this control.
            set { SetValue(IsPopupEnabledProperty, value); }
        }

        /// <summary>
        /// IsScrollingOnCircle
        /// </summary>
        public bool IsScrollingOnCircle
        {
            get { return (bool)GetValue(IsScrollingOnCircleProperty); }
            set { SetValue(IsScrollingOnCircleProperty, value); }
        }

        /// <summary>
        /// IsVisibleRepeatButton
        /// </summary>
        public bool IsVisibleRepeatButton
        {
            get { return (bool)GetValue(IsVisibleRepeatButtonProperty); }
            // IsVisibleRepeatButton and IsEnabledRepeatButton are separate flags, each copied to
            // its own DateTimeEdit member, so a button can be set visible but disabled.
            set { SetValue(IsVisibleRepeatButtonProperty, value); }
        }

        /// <summary>
        /// IsWatchEnabled
        /// </summary>
        public bool IsWatchEnabled
        {
            get { return (bool)GetValue(IsWatchEnabledProperty); }
            set { SetValue(IsWatchEnabledProperty, value); }
        }

        /// <summary>
        /// MaxDateTime
        /// </summary>
        public DateTime MaxDateTime
        {
            // DateTime is a value type, so the unbox is safe and never yields null. Unset, this
            // returns GridDateTimeEditStyleInfo.Default.MaxDateTime as read at type
            // initialization.
            get { return (DateTime)GetValue(MaxDateTimeProperty); }
            set { SetValue(MaxDateTimeProperty, value); }
        }

        /// <summary>
        /// MinDateTime
        /// </summary>
        public DateTime MinDateTime
        {
            get { return (DateTime)GetValue(MinDateTimeProperty); }
            set { SetValue(MinDateTimeProperty, value); }
        }

        /// <summary>
        /// NoneDateText
        /// </summary>
        public string NoneDateText
        {
            // Returns null if null was stored; InitializeGridStyle copies the value to
            // DateTimeEdit.NoneDateText as it is.
            get { return (string)GetValue(NoneDateTextProperty); }
            set { SetValue(NoneDateTextProperty, value); }
        }

        /// <summary>
        /// RepeatButtonBackground
        /// </summary>
        public System.Windows.Media.Brush RepeatButtonBackground
        {
            // RepeatButtonBackground and RepeatButtonBorderBrush default to the brushes from
            // GridDateTimeEditStyleInfo.Default, captured once when this type's static fields were
            // set up.
            get { return (System.Windows.Media.Brush)GetValue(RepeatButtonBackgroundProperty); }
            set { SetValue(RepeatButtonBackgroundProperty, value); }
        }

        /// <summary>
        /// RepeatButtonBorderBrush
        /// </summary>
        public System.Windows.Media.Brush RepeatButtonBorderBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(RepeatButtonBorderBrushProperty); }
            set { SetValue(RepeatButtonBorderBrushProperty, value); }
        }

        /// <summary>
        /// UncertainForeground
        /// </summary>
        public System.Windows.Media.Brush UncertainForeground
        {
            get { return (System.Windows.Media.Brush)GetValue(UncertainForegroundProperty); }
            set { SetValue(UncertainForegroundProperty, value); }
        }
        #endregion

        /// <summary>
        /// Initializes the grid style
        /// </summary>
        /// <param name="gridStyle">GridDataColumnStyle type</param>
        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // The as cast yields null for a null or non-matching gridStyle. The check that follows
            // throws before that null is used, so gridDataColumnStyle is non-null from the base
            // call onward.
            GridDataColumnStyle gridDataColumnStyle = gridStyle as GridDataColumnStyle;
            // Example: passing a plain GridStyleInfo, or null, makes this test true and raises
            // InvalidCastException; the base initialization is skipped and nothing on DateTimeEdit
            // is touched.
            if ((gridStyle is GridDataColumnStyle) == false)
            {
                throw new InvalidCastException(
                    "Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }
            // The base runs before the copies below, so where it also writes DateTimeEdit members,
            // the values from this control are the ones left in place.
            base.InitializeGridStyle(gridStyle);
            // Each line copies one property's current value, local or default, from this control
            // onto gridDataColumnStyle.DateTimeEdit. DateTimeEdit must therefore already be
            // non-null on the style passed in; a null DateTimeEdit throws NullReferenceException
            // here, after the base has already run.
            gridDataColumnStyle.DateTimeEdit.IsCalendarEnabled = this.IsCalendarEnabled;
            gridDataColumnStyle.DateTimeEdit.IsPopupEnabled = this.IsPopupEnabled;
            gridDataColumnStyle.DateTimeEdit.IsEditable = this.IsEditable;
            gridDataColumnStyle.DateTimeEdit.NoneDateText = this.NoneDateText;
            gridDataColumnStyle.DateTimeEdit.AutoCorrectedHighlightDuration = this.AutoCorrectedHighlightDuration;
            gridDataColumnStyle.DateTimeEdit.CorrectForeground = this.CorrectForeground;
            // Cursor is not one of the properties registered above; it comes from this control's
            // base class, so the column editor gets whatever cursor this control was given.
            gridDataColumnStyle.DateTimeEdit.Cursor = this.Cursor;
            gridDataColumnStyle.DateTimeEdit.CustomPattern = this.CustomPattern;
            // Both CustomPattern and DateTimePattern are passed on; this method does not choose
            // between them.
            gridDataColumnStyle.DateTimeEdit.DateTimePattern = this.DateTimePattern;
            gridDataColumnStyle.DateTimeEdit.IncorrectForeground = this.IncorrectForeground;
            gridDataColumnStyle.DateTimeEdit.IsAnimation = this.IsAnimation;
            gridDataColumnStyle.DateTimeEdit.IsAutoCorrect = this.IsAutoCorrect;
            gridDataColumnStyle.DateTimeEdit.IsButtonPopUpEnabled = this.IsButtonPopUpEnabled;
            gridDataColumnStyle.DateTimeEdit.IsCalendarEnabled = this.IsCalendarEnabled;
            gridDataColumnStyle.DateTimeEdit.IsEditable = this.IsEditable;
            gridDataColumnStyle.DateTimeEdit.IsEmptyDateEnabled = this.IsEmptyDateEnabled;
            gridDataColumnStyle.DateTimeEdit.IsEnabledRepeatButton = this.IsEnabledRepeatButton;
            gridDataColumnStyle.DateTimeEdit.IsHoldMaxWidth = this.IsHoldMaxWidth;
            gridDataColumnStyle.DateTimeEdit.IsPopupEnabled = this.IsPopupEnabled;
            gridDataColumnStyle.DateTimeEdit.IsScrollingOnCircle = this.IsScrollingOnCircle;
            gridDataColumnStyle.DateTimeEdit.IsVisibleRepeatButton = this.IsVisibleRepeatButton;
            gridDataColumnStyle.DateTimeEdit.IsWatchEnabled = this.IsWatchEnabled;
            // MaxDateTime is written before MinDateTime, and both are passed as they stand, with
            // no range comparison in this class.
            gridDataColumnStyle.DateTimeEdit.MaxDateTime = this.MaxDateTime;
            gridDataColumnStyle.DateTimeEdit.MinDateTime = this.MinDateTime;
            gridDataColumnStyle.DateTimeEdit.NoneDateText = this.NoneDateText;
            gridDataColumnStyle.DateTimeEdit.RepeatButtonBackground = this.RepeatButtonBackground;
            gridDataColumnStyle.DateTimeEdit.RepeatButtonBorderBrush = this.RepeatButtonBorderBrush;
            // The method returns nothing, so its only result is the changed DateTimeEdit on the
            // style object the caller passed in.
            gridDataColumnStyle.DateTimeEdit.UncertainForeground = this.UncertainForeground;
        }
    }

}
