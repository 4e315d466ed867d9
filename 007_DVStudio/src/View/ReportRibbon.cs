/*
 * Ribbon user control for a report sheet that turns ribbon input into formatting commands on the
 * active DiaViewMainControl. The constructor fills the font and size combo boxes, wires the color
 * pickers and split buttons, loads tooltip text into the view model and makes that view model the
 * DataContext. Each handler builds a new command around the current Control and runs it with a
 * value taken from a picker, a combo box, a button name or a flag on the view model. Control is
 * assigned from outside and cleared by Dispose, and the four font handlers return early while it
 * is null. The query methods report the selection state of ribbon buttons and adjust menu headers.
 */
using Delta.Windows.Tools.Controls;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DVStudio.ViewModel;
using ReportRibbonViewModel = DVStudio.ViewModel.ReportRibbonViewModel;

namespace DVStudio.View
{
    /// <summary>
    /// ReportRibbon.xaml 的互動邏輯
    /// </summary>
    public partial class ReportRibbon : UserControl, IPassingActiveControl, IDisposable
    {
        #region private members
        /// <summary>
        /// Kept so that handlers can read TiggerEnable and the IsBold, IsItalic, IsUnderline and
        /// IsWrapText flags. It is the same object the constructor sets as DataContext.
        /// </summary>
        private ReportRibbonViewModel _reportViewModel;
        /// <summary>
        /// Backing field for Control. Every command is built around this value, so it has to be set
        /// before ribbon input has any effect.
        /// </summary>
        private DiaViewMainControl control;
        #endregion

        #region constructor
        public ReportRibbon(ReportRibbonViewModel viewModel)
        {
            // Must run first, because the combo boxes, pickers and split buttons used below are
            // only created by InitializeComponent.
            InitializeComponent();

            // The font and size lists are filled before any sheet is attached. Their edit-text
            // handlers see a null Control and return, so building the lists sends no commands.
            InitializeFontComboBox(fontNames);
            InitializeFontSizeComboBox(fontSizes);
            // Choosing a color in a picker applies it straight away. Clicking the main part of a
            // split button applies the picker's current color again, so the last color can be
            // reused with one click.
            this.ForegroundColorPicker.ColorChanged += new PropertyChangedCallback(ForegroundColorPicker_ColorChanged);
            this.BackgroundColorPicker.ColorChanged += new PropertyChangedCallback(BackgroundColorPicker_ColorChanged);
            this.ForeColorSplitButton.Click += new RoutedEventHandler(ForeColorSplitButton_Click);
            this.BGColorSplitButton.Click += new RoutedEventHandler(BGColorSplitButton_Click);
            // Tooltip text is filled before DataContext is assigned, so the bindings read
            // localized text from the start.
            InitBindingLanguage(ref viewModel);
            DataContext = viewModel;
            _reportViewModel = viewModel;
        }
        #endregion

        #region binding languages
        /// <summary>
        /// Copies localized resource strings into the tooltip title and description properties. For
        /// the alignment, bold, italic and underline pairs, the title and the description come from
        /// the same resource. The font face, font size and wrap pairs use a separate resource for
        /// the description.
        /// </summary>
        private void InitBindingLanguage(ref ReportRibbonViewModel viewmodel)
        {
            // align
            viewmodel.BottomAlignToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Bottom_Align;
            viewmodel.BottomAlignToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Bottom_Align;
            viewmodel.MiddleAlignToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Middle_Align;
            viewmodel.MiddleAlignToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Middle_Align;
            viewmodel.TopAlignToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Top_Align;
            viewmodel.TopAlignToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Top_Align;

            viewmodel.LeftAlignToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Align_Text_Left;
            viewmodel.LeftAlignToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Align_Text_Left;
            viewmodel.CenterAlignToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Align_Center;
            viewmodel.CenterAlignToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Align_Center;
            viewmodel.RightAlignToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Align_Text_Right;
            viewmodel.RightAlignToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Align_Text_Right;

            // font
            viewmodel.FontFamilyToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Font_Face;
            viewmodel.FontFamilyToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Font_Face_Change;
            viewmodel.FontSizeToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Font_Size;
            viewmodel.FontSizeToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_Font_Size_Change;
            viewmodel.BoldToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_BoldToolTip1;
            viewmodel.BoldToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_BoldToolTip1;
            viewmodel.ItalicToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_ItalicToolTip1;
            viewmodel.ItalicToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_ItalicToolTip1;
            viewmodel.UnderlineToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_UnderlineToolTip1;
            viewmodel.UnderlineToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_UnderlineToolTip1;

            //wraptext
            viewmodel.WrapToolTipTitle = LantaDex.IOC.BB.Resources.Resource.IOC_BB_WrapText;
            viewmodel.WrapToolTipDescription = LantaDex.IOC.BB.Resources.Resource.IOC_BB_WrapTextDes;
        }
        #endregion

        #region buttings click events
        private void BGColorSplitButton_Click(object sender, RoutedEventArgs e)
        {
            // The click reuses the picker's current color and does not open the picker, so the
            // fill matches whatever was picked last.
            Color color = BackgroundColorPicker.Color;
            new FillColorCommand(Control).Execute(new SolidColorBrush(color));
            BGColorSplitButton.IsDropDownOpen = false;
        }

        private void ForeColorSplitButton_Click(object sender, RoutedEventArgs e)
        {
            Color color = this.ForegroundColorPicker.Color;
            new FontColorCommand(Control).Execute(new SolidColorBrush(color));
            ForeColorSplitButton.IsDropDownOpen = false;
        }

        private void BackgroundColorPicker_ColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Color color = BackgroundColorPicker.Color;
            // Runs for every color change in the background picker and closes the drop-down, so
            // one pick both applies the fill and dismisses the menu.
            new FillColorCommand(Control).Execute(new SolidColorBrush(color));
            BGColorSplitButton.IsDropDownOpen = false;
        }

        private void ForegroundColorPicker_ColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Color color = this.ForegroundColorPicker.Color;
            // Same flow as the background picker, but it runs FontColorCommand to set the text
            // color.
            new FontColorCommand(Control).Execute(new SolidColorBrush(color));
            ForeColorSplitButton.IsDropDownOpen = false;
        }
        /// <summary>
        /// 初始化字型组合框
        /// </summary>
        /// <param name="r_Combo">字型组合框</param>
        private void InitializeFontComboBox(RibbonComboBox r_Combo)
        {
            //清除现有项
            r_Combo.Items.Clear();

            // If FontFamilyModel.allFamilys is null or empty, no items are added and the list
            // stays empty.
            if (FontFamilyModel.allFamilys != null && FontFamilyModel.allFamilys.Count > 0)
                //循环增加项
                foreach (KeyValuePair<string, FontFamily> itemName in FontFamilyModel.allFamilys)
                {
                    RibbonComboBoxItem item = new RibbonComboBoxItem();
                    item.FontFamily = itemName.Value;
                    // Each entry previews its own typeface at a fixed size of 15. The dictionary
                    // key is shown as the text, and the FontFamily is kept in Tag for the
                    // selection handler.
                    item.FontSize = 15;
                    item.Tag = itemName.Value;
                    item.Content = itemName.Key;
                    r_Combo.Items.Add(item);
                }
            //选择默认项为第一项
            r_Combo.SelectedIndex = 0;

            // The handler is added on every call, so calling this method twice would apply each
            // typed change twice.
            r_Combo.EditTextChanged += r_Combo_EditTextChanged;
            return;
        }

        void r_Combo_EditTextChanged(object sender, EventArgs e)
        {
            // Edits made while TiggerEnable is false are ignored. This keeps text written into the
            // box by code from being sent back to the sheet as a command.
            if (Control == null || _reportViewModel.TiggerEnable == false)
            {
                return;
            }
            TextBox c = sender as TextBox;
            try
            {
                FontFamilyCommand fc = new FontFamilyCommand(Control as DiaViewMainControl);
                // Typed text is applied only when it exactly matches a dictionary key. A partly
                // typed name such as "Ari" does nothing until the full key has been typed.
                if (FontFamilyModel.allFamilys != null && FontFamilyModel.allFamilys.Count > 0 && FontFamilyModel.allFamilys.ContainsKey(c.Text))
                {
                    FontFamily fontSet = FontFamilyModel.allFamilys[c.Text];
                    // Exceptions from the lookup or the command are swallowed, including a sender
                    // that is not a TextBox, so a bad edit leaves the sheet as it was.
                    fc.Execute(fontSet);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 改变了字型
        /// </summary>
        /// <param name="sender">触发事件的控件</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void r_Combo_SelectionChanged1(object sender, SelectionChangedEventArgs e)
        {
            // Returns without doing anything when the sender is not a RibbonComboBox or no sheet
            // is attached.
            RibbonComboBox c = sender as RibbonComboBox;
            if (c != null)
            {
                if (Control == null)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            if (c.SelectedItem != null)
            {
                RibbonComboBoxItem item = c.SelectedItem as RibbonComboBoxItem;
                if (item == null)
                {
                    return;
                }
                FontFamilyCommand fc = new FontFamilyCommand(Control as DiaViewMainControl);
                // The FontFamily is read from Tag, where InitializeFontComboBox stored it, and not
                // from the displayed name.
                FontFamily fontSet = item.Tag as FontFamily;
                fc.Execute(fontSet);
            }
            return;
        }

        /// <summary>
        /// 初始化字型大小组合框
        /// </summary>
        /// <param name="r_combo">组合框控件</param>
        private void InitializeFontSizeComboBox(RibbonComboBox r_combo)
        {
            // Fixed list of standard point sizes shown in the drop-down. Any other positive value
            // can still be typed through the edit text.
            double[] sizes = new double[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 36, 48, 72 };

            //清除现有项
            r_combo.Items.Clear();
            int count = sizes.Length;
            //循环增加项
            for (int i = 0; i < count; i++)
            {
                RibbonComboBoxItem item = new RibbonComboBoxItem();
                item.Content = sizes[i];
                r_combo.Items.Add(item);
            }
            //选择默认项为第一项
            r_combo.SelectedIndex = 0;
            // As with the font list, the handler is added on each call.
            r_combo.EditTextChanged += r_combo_EditTextChanged;
            return;
        }

        private void r_combo_EditTextChanged(object sender, EventArgs e)
        {
            if (Control == null || _reportViewModel.TiggerEnable == false)
                return;
            TextBox c = sender as TextBox;

            try
            {
                FontSizeCommand command = new FontSizeCommand(Control as DiaViewMainControl);
                // Parsed with the current culture. For example, "12.5" gives 12.5, which is
                // applied, while "abc" throws and is caught below, so nothing is applied.
                double size = double.Parse(c.Text);

                // Zero or negative sizes are dropped. For example, typing "0" or "-4" sends no
                // command.
                if (size <= 0)
                {
                    return;//字型大小不能为零或为负
                }
                command.Execute(size);
                return;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 改变了字型大小
        /// </summary>
        /// <param name="sender">触发事件的控件</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void r_combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RibbonComboBox c = sender as RibbonComboBox;
            if (c != null)
            {
                if (Control == null)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            if (c.SelectedItem != null)
            {
                RibbonComboBoxItem item = c.SelectedItem as RibbonComboBoxItem;
                if (item == null)
                {
                    return;
                }
                try
                {
                    FontSizeCommand fc = new FontSizeCommand(Control as DiaViewMainControl);

                    // Content holds the double stored by InitializeFontSizeComboBox. Its text is
                    // parsed back into a number, and a parse failure is swallowed.
                    double size = double.Parse(item.Content.ToString());
                    fc.Execute(size);
                    return;
                }
                catch
                {
                    return;
                }
            }
        }
        #endregion

        #region public interface methods
        public void ChangeLanuage(ResourceDictionary dic)
        {
            // Always throws, so callers must not use it. Language text is set once, in the
            // constructor, through InitBindingLanguage.
            throw new NotSupportedException();
        }
        /// <summary>
        /// 当前活动的Tab里的GridControl !
        /// </summary>
        public DiaViewMainControl Control
        {
            // The grid control in the currently active tab. Every command receives this value as
            // its target.
            get
            {
                return control;
            }
            set { control = value; }
        }

        public SolidColorBrush FillColor
        {
            get
            {
                // Always returns null. FontColor below does the same.
                return null;
            }
        }

        public SolidColorBrush FontColor
        {
            get { return null; }
        }

        public FontFamily FontFamily
        {
            // Throws NotSupportedException, as does FontSize.
            get { throw new NotSupportedException(); }
        }

        public double FontSize
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Empty body, as is SetFontColorNull. A call has no effect.
        /// </summary>
        public void SetFillColorNull()
        {

        }

        public void SetFontColorNull()
        {

        }

        public bool CheckBold()
        {
            // Reads the state from the ribbon button itself, while the click handlers take the
            // view model's IsBold. The other Check methods follow the same pattern.
            return format_btnBold.IsSelected;
        }

        public bool CheckItalic()
        {
            return format_btnItali.IsSelected;
        }

        public bool CheckUnderline()
        {
            return format_btnunderline.IsSelected;
        }

        public void SetControlHeader(string name, string header)
        {
            // Names are matched exactly and are case sensitive, and names not listed here are
            // ignored. The three freeze entries take the given header.
            if (name == "FreezePanes")
            {
                if (FreezePanes != null)
                {
                    FreezePanes.Header = header;
                }
            }
            else if (name == "FreezeFirstColumn")
            {
                if (FreezeFirstColumn != null)
                {
                    FreezeFirstColumn.Header = header;
                }
            }
            else if (name == "FreezeTopRow")
            {
                if (FreezeTopRow != null)
                {
                    FreezeTopRow.Header = header;
                }
            }
            else if (name == "ProtectSheet")
            {
                // ProtectSheet ignores the header argument. It picks its own text from the active
                // table style and the DefaultLanguage setting, and nothing happens unless Control,
                // ActiveGrid, Model and TableStyle are all present.
                if (Control != null && Control.ActiveGrid != null && 
                    Control.ActiveGrid.Model != null && Control.ActiveGrid.Model.TableStyle != null)
                {
                    // On a read-only table, the header offers to remove protection and the font
                    // and size boxes are disabled, so the font cannot be changed. The else branch
                    // turns both back on.
                    if (Control.ActiveGrid.Model.TableStyle.ReadOnly)
                    {
                        if (System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"] == "en")
                        {
                            ProtectSheet.Header = "Cancel Protect Sheet";
                        }
                        else if (System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"].Contains("CHT"))
                        {
                            ProtectSheet.Header = "撤銷保護工作簿";
                        }
                        else
                        {
                            ProtectSheet.Header = "撤销工作表保护";
                        }

                        fontNames.IsEnabled = false;
                        fontSizes.IsEnabled = false;
                    }
                    else
                    {
                        if (System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"] == "en")
                        {
                            ProtectSheet.Header = "Protect Sheet";
                        }
                        else if (System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"].Contains("CHT"))
                        {
                            ProtectSheet.Header = "保護工作簿";
                        }
                        else
                        {
                            ProtectSheet.Header = "工作表保护";
                        }
                        fontNames.IsEnabled = true;
                        fontSizes.IsEnabled = true;
                    }
                }
            }
        }

        public bool GetMenuItemCheckStatus(string name)
        {
            // Returns false for every name.
            return false;
        }

        public bool CheckWrapText()
        {
            return WrapText.IsSelected;
        }
        #endregion

        #region IDisposable member
        public void Dispose()
        {
            // Only clears Control. Afterwards the font handlers return early, while the other
            // handlers still build commands with a null target.
            Control = null;
        }

        #endregion

        public void ChangeBorder(string name)
        {
            // Tag stores the last chosen border name. The icon is loaded as name plus ".png" from
            // the Images folder of the DiaView.IOC.BB assembly. For example, "AllBorders" loads
            // Images/AllBorders.png.
            format_borders.Tag = name;
            format_borders.SmallIcon = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/DiaView.IOC.BB;Component/Images/" + name + ".png"));
        }

        private void format_btnBold_Click(object sender, RoutedEventArgs e)
        {
            // Passes the view model's IsBold flag, not the button state, so the bound flag decides
            // whether bold is turned on or off.
            new BoldCommand(this.Control as DiaViewMainControl).Execute(_reportViewModel.IsBold);
        }

        private void format_btnItali_Click(object sender, RoutedEventArgs e)
        {
            new ItalicCommand(this.Control as DiaViewMainControl).Execute(_reportViewModel.IsItalic);
        }

        private void format_btnunderline_Click(object sender, RoutedEventArgs e)
        {
            new UnderlineCommand(this.Control as DiaViewMainControl).Execute(_reportViewModel.IsUnderline);
        }

        private void format_borders_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's name is the border the sheet draws (AllBorders, OutsideBorders, ...).
            new BorderCommand(Control).Execute(((RibbonMenuItem)sender).Name);
        }

        private void textVerticalAlign_Click(object sender, RoutedEventArgs e)
        {
            // A direct cast, so a sender that is not a RibbonButton throws here rather than
            // reaching the null check.
            RibbonButton c = (RibbonButton)sender;
            if (c == null)
            {
                return;
            }
            // Only a button that has become selected applies an alignment. Clicking a button that
            // is already turned off sends nothing.
            if (!c.IsSelected)
            {
                return;
            }
            string alignment = string.Empty;
            // Matching ignores case and takes the first hit. For example, "AlignMiddle" becomes
            // "alignmiddle", which gives "VerticalAlignment.Center". Any name with neither "top"
            // nor "middle" falls back to Bottom.
            if (c.Name.ToLower().Contains("top"))
            {
                alignment = "VerticalAlignment.Top";
            }
            else if (c.Name.ToLower().Contains("middle"))
            {
                alignment = "VerticalAlignment.Center";
            }
            else
            {
                alignment = "VerticalAlignment.Bottom";
            }
            new VerticalAlignmentCommand(Control).Execute(alignment);
        }

        private void textHorizontalAlign_Click(object sender, RoutedEventArgs e)
        {
            RibbonButton c = (RibbonButton)sender;
            if (c == null)
            {
                return;
            }
            if (!c.IsSelected)
            {
                return;
            }
            string alignment = string.Empty;
            // Same scheme as the vertical handler. A name containing "left" gives Left, one
            // containing "center" gives Center, and anything else gives
            // "HorizontalAlignment.Right".
            if (c.Name.ToLower().Contains("left"))
            {
                alignment = "HorizontalAlignment.Left";
            }
            else if (c.Name.ToLower().Contains("center"))
            {
                alignment = "HorizontalAlignment.Center";
            }
            else
            {
                alignment = "HorizontalAlignment.Right";
            }
            new HorizontalAlignmentCommand(Control).Execute(alignment);
        }

        private void WrapText_Click(object sender, RoutedEventArgs e)
        {
            // Like bold, this takes its on or off value from the view model's IsWrapText flag and
            // not from the WrapText button that CheckWrapText reads.
            new WrapTextCommand(Control).Execute(_reportViewModel.IsWrapText);
        }
    }
}
