/*
 * Adds a bindable NumberFormatInfo to a column control. During InitializeGridStyle, the base chain
 * runs first and this value is then written onto the style's NumberFormat.
 */
using System.Windows;
using System.Globalization;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    public class GridDataNumberFormatStyleControl : GridDataVisibleColumnControl
    {
        public GridDataNumberFormatStyleControl()
        {
        }

        /// <summary>
        /// The default is read from GridStyleInfo.Default.NumberFormat once, when the static field
        /// is initialized, and every instance that never sets the property shares that default.
        /// </summary>
        public static readonly DependencyProperty NumberFormatInfoProperty =
              DependencyProperty.Register("NumberFormatInfo", typeof(NumberFormatInfo), typeof(GridDataNumberFormatStyleControl), new PropertyMetadata(GridStyleInfo.Default.NumberFormat));

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            base.InitializeGridStyle(gridStyle);

            // If the property is null, the style keeps whatever NumberFormat the base chain or the
            // style already had. Base initialization runs first, so a non-null value here wins
            // over it.
            if (NumberFormatInfo != null)
            {
                gridStyle.NumberFormat = NumberFormatInfo;
            }
        }

        public NumberFormatInfo NumberFormatInfo
        {
            get => (NumberFormatInfo)this.GetValue(NumberFormatInfoProperty);

            set => this.SetValue(NumberFormatInfoProperty, value);
        }
    }
}
