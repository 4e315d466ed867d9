/*
 * Connects property-grid edits to a control. RowCount, ColumnCount, IsRowColumnHeadersVisible and
 * NavigationVisibility act only on a real change: each one marks the control with IsChange and
 * then raises PropertyChanged. The header setter also shows or hides the first row and column of
 * the active grid. The remaining properties only store the value and notify.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Windows;

namespace LantaDex.ReportComponent.ViewModel
{
    using System.ComponentModel;

    /// <summary>
    /// Layout settings of a DiaViewMainControl exposed to a property grid through the Browsable,
    /// Category and Description attributes. Layout setters flag the control through IsChange.
    /// </summary>
    public class MainControlViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Set by the constructor and cleared by Dispose. Every layout setter and grid helper reads
        /// it, so it must be non-null while they are in use.
        /// </summary>
        private DiaViewMainControl _control;

        public MainControlViewModel(DiaViewMainControl control)
        {
            this._control = control;
        }

        [Browsable(false)]
        public DiaViewMainControl MainControl
        {
            get
            {
                return _control;
            }
            private set
            {
                _control = value;
            }
        }

        private bool fuctionVisibility;

        public bool IsStartSettting;

        [Browsable(true), Category("PropertyCategory_HMI_Layout"), DisplayName("IsShowFunctionBar")]
        [Description("Des_IsShowFunctionBar")]
        public bool FuctionVisibility
        {
            get
            {
                return fuctionVisibility;
            }
            set
            {
                // Unlike the layout setters, this stores and notifies on every assignment, even an
                // unchanged one, and leaves IsChange alone.
                fuctionVisibility = value;
                this.RaisePropertyChanged("FuctionVisibility");
            }
        }

        /// <summary>
        /// Defaults to 50 rows. The setter compares Count rather than the object, so assigning a
        /// new RowNumber with Count 50 keeps this instance, raises nothing and leaves IsChange as
        /// it was.
        /// </summary>
        private RowNumber _rowCount = new RowNumber { Count = 50 };

        [Browsable(true), Category("PropertyCategory_HMI_Layout"), DisplayName("Dis_RowCounts")]
        [Description("Des_RowCounts")]
        public RowNumber RowCount
        {
            get
            {
                return this._rowCount;
            }
            set
            {
                // A null value throws here, because Count is read before any other check.
                if (this._rowCount.Count != value.Count)
                {
                    this._rowCount = value;
                    this._control.IsChange = true;
                    this.RaisePropertyChanged("RowCount");
                }
            }
        }

        /// <summary>
        /// Defaults to 20 columns and uses the same Count comparison as RowCount.
        /// </summary>
        private ColumnNumber _columnCount = new ColumnNumber { Count = 20 };

        [Browsable(true), Category("PropertyCategory_HMI_Layout"), DisplayName("Dis_ColumnCounts")]
        [Description("Des_ColumnCounts")]
        public ColumnNumber ColumnCount
        {
            get
            {
                return this._columnCount;
            }
            set
            {
                if (this._columnCount.Count != value.Count)
                {
                    this._columnCount = value;
                    this._control.IsChange = true;
                    this.RaisePropertyChanged("ColumnCount");
                }
            }
        }

        /// <summary>
        /// Applies the gridline flag to the active grid and invalidates its cells so they repaint.
        /// With no active grid it does nothing.
        /// </summary>
        private void SetGridLinesVisibility(bool IsVisible)
        {
            if (this._control.ActiveGrid != null)
            {
                this._control.ActiveGrid.ShowGridLines = IsVisible;
                this._control.ActiveGrid.InvalidateCells();
            }
        }

        /// <summary>
        /// Starts true, so assigning true first is ignored and the grid is updated only when the
        /// value flips.
        /// </summary>
        private bool isRowColumnHeadersVisible = true;

        [Browsable(true), Category("PropertyCategory_HMI_Layout"), DisplayName("IsRowColumnHeader")]
        [Description("Des_IsRowColumnHeader")]
        public bool IsRowColumnHeadersVisible
        {
            get
            {
                return this.isRowColumnHeadersVisible;
            }
            set
            {
                if (this.isRowColumnHeadersVisible != value)
                {
                    // The field is stored before the helper runs, so the helper receives the new
                    // value, and IsChange is set before listeners hear of the change.
                    this.isRowColumnHeadersVisible = value;
                    this._control.IsChange = true;
                    this.SetRowColumnHeadersVisibility(isRowColumnHeadersVisible);
                    this.RaisePropertyChanged("IsRowColumnHeadersVisible");
                }
            }

        }

        private bool navigationVisibility = true;

        /// <summary>
        /// Browsable(false) keeps it off the property grid despite its category and description,
        /// yet a change still marks IsChange.
        /// </summary>
        [Browsable(false), Category("PropertyCategory_HMI_Layout"), DisplayName("IsShowNavigation")]
        [Description("Des_IsShowNavigation")]
        public bool NavigationVisibility
        {
            get
            {
                return this.navigationVisibility;
            }
            set
            {
                if (this.navigationVisibility != value)
                {
                    this.navigationVisibility = value;
                    this._control.IsChange = true;
                    this.RaisePropertyChanged("NavigationVisibility");
                }
            }
        }

        /// <summary>
        /// This property and the four after it are hidden from the grid. They store every
        /// assignment and notify without comparing or touching the control.
        /// </summary>
        private bool isShowToolBar = true;
        [Browsable(false)]
        public bool ToolBarVisibility
        {
            get { return isShowToolBar; }
            set
            {
                this.isShowToolBar = value;
                this.RaisePropertyChanged("ToolBarVisibility");
            }
        }
        private bool btnInsertVisibility = true;
        [Browsable(false)]
        public bool BtnInsertVisibility
        {
            get { return btnInsertVisibility; }
            set
            {
                this.btnInsertVisibility = value;
                this.RaisePropertyChanged("BtnInsertVisibility");
            }
        }
        /// <summary>
        /// The defaults are 32 for toolbar and icon height and 12 for font size. No range is
        /// enforced, so zero or negative values are stored as given.
        /// </summary>
        private int _toolbarHeight = 32;
        [Browsable(false)]
        public int ToolbarHeight
        {
            get { return _toolbarHeight; }
            set
            {
                this._toolbarHeight = value;
                this.RaisePropertyChanged("ToolbarHeight");
            }
        }
        private int _icoHeight = 32;
        [Browsable(false)]
        public int IcoHeight
        {
            get { return _icoHeight; }
            set
            {
                this._icoHeight = value;
                this.RaisePropertyChanged("IcoHeight");
            }
        }
        private int _textFontSize = 12;
        [Browsable(false)]
        public int TextFontSize
        {
            get { return _textFontSize; }
            set
            {
                this._textFontSize = value;
                this.RaisePropertyChanged("TextFontSize");
            }
        }

        private void SetRowColumnHeadersVisibility(bool IsVisible)
        {
            if (this._control.ActiveGrid != null)
            {
                // Hides or shows the range from index 0 to 0 in both row heights and column
                // widths, that is, the first row and the first column.
                if (!IsVisible)
                {
                    this._control.ActiveGrid.Model.RowHeights.SetHidden(0, 0, true);
                    this._control.ActiveGrid.Model.ColumnWidths.SetHidden(0, 0, true);
                }
                else
                {
                    this._control.ActiveGrid.Model.RowHeights.SetHidden(0, 0, false);
                    this._control.ActiveGrid.Model.ColumnWidths.SetHidden(0, 0, false);
                }
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the check and the call on the same instance if
            // a handler unsubscribes in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void Dispose()
        {
            // Only the reference is dropped: no handlers are detached and the control itself is
            // not disposed.
            _control = null;
        }
    }
}
