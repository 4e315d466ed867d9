/*
 * Hosts the ribbon that edits a DiaViewMainControl report: font, size and alignment changes are
 * turned into command objects run against the report held in Control. The constructor builds the
 * font-family and font-size lists, writes tooltip text into the view model, sets that view model
 * as DataContext, and then links each named ribbon element to resource keys through Config. Font
 * handlers do nothing until the host assigns Control. Dispose detaches the named ribbon elements
 * from the view model by clearing their DataContext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using LantaDex.IOC.BB.Resources;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Config;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// RibbonUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class RibbonUserControl : System.Windows.Controls.UserControl, IPassingActiveControl, IDisposable, ILanguage
    {
        /// <summary>
        /// Backing field for Control; the font handlers test it and return early while it is null,
        /// so font edits have no effect until the host assigns it.
        /// </summary>
        private DiaViewMainControl control;

        /// <summary>
        /// View model passed to the constructor; InitBindingLanguage writes tooltip strings into
        /// it, and the same instance becomes the DataContext.
        /// </summary>
        private ReportRibbonViewModel _viewmodel;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewmodel"></param>
        public RibbonUserControl(ReportRibbonViewModel viewmodel)
        {
            // Must run first: it creates the named elements such as fontNames, fontSizes and every
            // element used by Config and Dispose.
            this.InitializeComponent();

            // Both lists are filled before the DataContext is set, so their items exist when
            // bindings are first resolved.
            this.InitializeFontComboBox(this.fontNames);
            this.InitializeFontSizeComboBox(this.fontSizes);

            // _viewmodel has to be assigned before InitBindingLanguage, which writes through it
            // without a null check.
            this._viewmodel = viewmodel;
            this.InitBindingLanguage();

            // Set after InitBindingLanguage, so the tooltip properties already hold their text
            // when the bindings first read the view model.
            this.DataContext = viewmodel;

            // Runs last: it needs the "model" resource from the XAML and copies ribbon strings
            // into this control's Resources before linking the elements to them.
            this.Config();
        }

        /// <summary>
        /// 初始化字体
        /// </summary>
        /// <param name="r_Combo">字体类型控件</param>
        private void InitializeFontComboBox(Delta.Windows.Tools.Controls.RibbonComboBox r_Combo)
        {
            // Clearing first means a second call rebuilds the list rather than appending duplicate
            // entries.
            r_Combo.Items.Clear();
            // With a null or empty allFamilys the combo is left with no items.
            if (FontFamilyModel.allFamilys != null && FontFamilyModel.allFamilys.Count > 0)
            {
                // Each entry shows its key as text, drawn in its own font at size 15, and keeps
                // the FontFamily in Tag, which r_Combo_SelectionChanged1 reads back.
                foreach (KeyValuePair<string, FontFamily> pair in FontFamilyModel.allFamilys)
                {
                    Delta.Windows.Tools.Controls.RibbonComboBoxItem item = new Delta.Windows.Tools.Controls.RibbonComboBoxItem();
                    item.FontFamily = pair.Value;
                    item.FontSize = 15.0;
                    item.Tag = pair.Value;
                    item.Content = pair.Key;
                    r_Combo.Items.Add(item);
                }
            }
            // Starts with the first entry selected.
            r_Combo.SelectedIndex = 0;
            // Typed text is handled separately from list selection, by r_Combo_EditTextChanged.
            r_Combo.EditTextChanged += new EventHandler(this.r_Combo_EditTextChanged);
        }

        /// <summary>
        /// 字体类型编辑事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void r_Combo_EditTextChanged(object sender, EventArgs e)
        {
            // With no report attached, typed font names are ignored.
            if (this.Control == null)
            {
                return;
            }

            // The text is read from sender taken as a TextBox; if sender is of another type,
            // _comBox is null and the Text access throws inside the try, where the catch absorbs
            // it.
            System.Windows.Controls.TextBox _comBox = sender as System.Windows.Controls.TextBox;

            try
            {
                FontFamilyCommand cmd = new FontFamilyCommand(this.Control);
                // Only text equal to a key of allFamilys, under the dictionary's own key
                // comparison, is applied; partial input such as the first few letters of a name
                // applies nothing.
                if (FontFamilyModel.allFamilys != null &&
                    FontFamilyModel.allFamilys.Count > 0 &&
                    FontFamilyModel.allFamilys.ContainsKey(_comBox.Text))
                {
                    // The matched FontFamily object, not the typed string, is passed to the
                    // command.
                    FontFamily selectItem = FontFamilyModel.allFamilys[_comBox.Text];
                    cmd.Execute(selectItem);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 下拉字体
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void r_Combo_SelectionChanged1(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // List selection uses the FontFamily stored in Tag, so it only works for items built
            // by InitializeFontComboBox.
            Delta.Windows.Tools.Controls.RibbonComboBox _comboBox = sender as Delta.Windows.Tools.Controls.RibbonComboBox;
            if (_comboBox != null && this.Control != null && _comboBox.SelectedItem != null)
            {
                // Selected items that are not RibbonComboBoxItem end the handler without a
                // command.
                if (!(_comboBox.SelectedItem is Delta.Windows.Tools.Controls.RibbonComboBoxItem _selected))
                {
                    return;
                }

                FontFamilyCommand cmd = new FontFamilyCommand(this.Control);
                // If Tag does not hold a FontFamily, selectItem is null and that null is what the
                // command receives.
                FontFamily selectItem = _selected.Tag as FontFamily;
                cmd.Execute(selectItem);
            }
        }

        /// <summary>
        /// 初始化字号
        /// </summary>
        /// <param name="r_combo">字体大小控件</param>
        private void InitializeFontSizeComboBox(Delta.Windows.Tools.Controls.RibbonComboBox r_combo)
        {
            // Clearing first keeps a repeated call from doubling the size list.
            r_combo.Items.Clear();
            // Fixed list of 15 sizes from 8 to 72; each item's Content is the double itself, which
            // r_combo_SelectionChanged turns back into a number.
            double[] sizes = new double[] { 8.0, 9.0, 10.0, 11.0, 12.0, 14.0, 16.0, 18.0, 20.0, 22.0, 24.0, 28.0, 36.0, 48.0, 72.0 };
            for (int i = 0, iLength = sizes.Length; i < iLength; i++)
            {
                Delta.Windows.Tools.Controls.RibbonComboBoxItem item = new Delta.Windows.Tools.Controls.RibbonComboBoxItem();
                item.Content = sizes[i];
                r_combo.Items.Add(item);
            }
            // The list starts at its first size, 8.
            r_combo.SelectedIndex = 0;
            // Typed sizes go to r_combo_EditTextChanged, separate from list selection.
            r_combo.EditTextChanged += new EventHandler(this.r_combo_EditTextChanged);
        }

        /// <summary>
        /// 初始化字号改变事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void r_combo_EditTextChanged(object sender, EventArgs e)
        {
            // With no report attached, typed sizes are ignored.
            if (this.Control == null)
            {
                return;
            }

            System.Windows.Controls.TextBox _comBox = sender as System.Windows.Controls.TextBox;

            try
            {
                FontSizeCommand cmd = new FontSizeCommand(this.Control);
                // double.Parse uses the current culture; text such as "abc" or an empty box throws
                // FormatException, which the catch below absorbs, so nothing is applied.
                double _size1 = double.Parse(_comBox.Text);
                // Zero and negative values are dropped: "0" or "-3" parse but return before the
                // command runs, while "13" or "10.5" are applied.
                if (_size1 <= 0)
                {
                    return;
                }

                cmd.Execute(_size1);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 字号下拉菜单事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void r_combo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Anything other than the ribbon combo box as sender ends the handler.
            if (!(sender is Delta.Windows.Tools.Controls.RibbonComboBox _comboBox))
            {
                return;
            }

            // No report or no selection means no size change.
            if (this.Control == null || _comboBox.SelectedItem == null)
            {
                return;
            }

            if (!(_comboBox.SelectedItem is Delta.Windows.Tools.Controls.RibbonComboBoxItem _selected))
            {
                return;
            }

            try
            {
                FontSizeCommand cmd = new FontSizeCommand(this.Control);
                // Content is a double, so it round-trips through ToString and Parse under the same
                // culture: 14.0 becomes "14" and parses back to 14.
                double _size = double.Parse(_selected.Content.ToString());
                cmd.Execute(_size);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 获取或设置 报表的一个实例
        /// </summary>
        public DiaViewMainControl Control
        {
            // Plain property with no change notification; the handlers read it at the moment each
            // event fires.
            get
            {
                return this.control;
            }

            set
            {
                this.control = value;
            }
        }

        /// <summary>
        /// 获取背景色
        /// </summary>
        public SolidColorBrush FillColor
        {
            // The gallery's SelectedItem is cast to SolidColorBrush; with nothing selected the
            // cast yields null, and an item of another type throws InvalidCastException.
            get { return (SolidColorBrush)this.TextHighlightColorGallery.SelectedItem; }
        }

        /// <summary>
        /// 获取字体颜色
        /// </summary>
        public SolidColorBrush FontColor
        {
            // Same cast as FillColor, on the font colour gallery; null after SetFontColorNull.
            get { return (SolidColorBrush)this.FontColorGallery.SelectedItem; }
        }

        /// <summary>
        /// 设置背景色为null
        /// </summary>
        public void SetFillColorNull()
        {
            // Clearing the selection makes FillColor return null.
            this.TextHighlightColorGallery.SelectedItem = null;
        }

        /// <summary>
        /// 设置字体颜色为null
        /// </summary>
        public void SetFontColorNull()
        {
            // Clearing the selection makes FontColor return null.
            this.FontColorGallery.SelectedItem = null;
        }

        /// <summary>
        /// 记录bold状态
        /// </summary>
        /// <returns>是否成功</returns>
        public bool CheckBold()
        {
            // IsChecked is a nullable bool; Value needs it to be true or false, and throws
            // InvalidOperationException if the toggle is in its null state.
            return this.Bold.IsChecked.Value;
        }

        /// <summary>
        /// 记录italic状态
        /// </summary>
        /// <returns>是否成功</returns>
        public bool CheckItalic()
        {
            // Same nullable rule as CheckBold, for the Italic toggle.
            return this.Italic.IsChecked.Value;
        }

        /// <summary>
        /// 记录Underline状态
        /// </summary>
        /// <returns>是否成功</returns>
        public bool CheckUnderline()
        {
            // Same nullable rule as CheckBold, for the Underline toggle.
            return this.Underline.IsChecked.Value;
        }

        /// <summary>
        /// Reports the WrapText toggle; same nullable rule as CheckBold.
        /// </summary>
        public bool CheckWrapText()
        {
            return this.WrapText.IsChecked.Value;
        }

        /// <summary>
        /// Disabling the user control also disables all of its child ribbon elements, because WPF
        /// passes IsEnabled down the element tree.
        /// </summary>
        public void SetEnable(bool flag)
        {
            this.IsEnabled = flag;
        }

        /// <summary>
        /// 设置控件的header属性
        /// </summary>
        /// <param name="name">控件的name属性</param>
        /// <param name="header">header属性</param>
        public void SetControlHeader(string name, string header)
        {
            // The name is matched against the Name of four freeze/protect elements; any other name
            // changes nothing.
            if (name == this.FreezePanes.Name)
            {
                this.FreezePanes.Header = header;
            }
            else if (name == this.FreezeTopRow.Name)
            {
                this.FreezeTopRow.Header = header;
            }
            else if (name == this.FreezeFirstColumn.Name)
            {
                this.FreezeFirstColumn.Header = header;
            }
            else if (name == this.ProtectSheet.Name)
            {
                this.ProtectSheet.Header = header;
            }
        }

        /// <summary>
        /// 记录MenuItem的check状态
        /// </summary>
        /// <param name="name">菜单项</param>
        /// <returns>MenuItem的check状态</returns>
        public bool GetMenuItemCheckStatus(string name)
        {
            // Returns false for every name; the argument is not read.
            return false;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Setting DataContext to null locally on each element stops it from inheriting the
            // view model, so bindings on these elements no longer reach it.
            this.OpenMenuItem.DataContext = null;
            this.SaveAsMenuItem.DataContext = null;
            this.SaveMenuItem.DataContext = null;
            this.PrintMenuItem.DataContext = null;

            this.Clipboard.DataContext = null;
            this.CutButton.DataContext = null;
            this.PasteButton.DataContext = null;
            this.UndoButton.DataContext = null;
            this.RedoButton.DataContext = null;
            this.CopyButton.DataContext = null;

            this.Font.DataContext = null;
            this.Bold.DataContext = null;
            this.Underline.DataContext = null;
            this.Italic.DataContext = null;

            this.Borders.DataContext = null;
            this.TopBorder.DataContext = null;
            this.BottomBorder.DataContext = null;
            this.LeftBorder.DataContext = null;
            this.RightBorder.DataContext = null;
            this.NoBorder.DataContext = null;
            this.AllBorders.DataContext = null;
            this.OutsideBorders.DataContext = null;
            this.ThickBottomBorder.DataContext = null;
            this.ThickBoxBorder.DataContext = null;
            this.TopAndBottomBorder.DataContext = null;
            this.TopAndThickBottomBorder.DataContext = null;

            this.TextHighlightColor.DataContext = null;
            this.TextHighlightColorGallery.DataContext = null;

            this.FontColorButton.DataContext = null;
            this.FontColorGallery.DataContext = null;

            this.Alignment.DataContext = null;
            this.TopAlign.DataContext = null;
            this.MiddleAlign.DataContext = null;
            this.BottomAlign.DataContext = null;
            this.AlignTextLeft.DataContext = null;
            this.AlignTextCenter.DataContext = null;
            this.AlignTextRight.DataContext = null;
            this.WrapText.DataContext = null;

            this.MergeCellButton.DataContext = null;
            this.MergeAndCenter.DataContext = null;
            this.UnMergeCell.DataContext = null;

            this.Cell.DataContext = null;
            this.Insert.DataContext = null;
            this.InsertSheet.DataContext = null;
            this.Delete.DataContext = null;
            this.DeleteSheet.DataContext = null;
            this.FormatButton.DataContext = null;
            this.RowHeight.DataContext = null;
            this.ColumnWidth.DataContext = null;

            this.FreezePanes.DataContext = null;
            this.FreezeTopRow.DataContext = null;
            this.FreezeFirstColumn.DataContext = null;
            this.CancelFreeze.DataContext = null;
            this.ProtectSheet.DataContext = null;

            this.Data.DataContext = null;
            this.RealTimeVariable.DataContext = null;
            this.HistoryFormule.DataContext = null;
            this.DataAccess.DataContext = null;
        }

        public void ChangeBorder(string name)
        {
        }

        public void LanguageChanged()
        {
        }

        /// <summary>
        /// 配置菜单的名称提示信息,存储到目标菜单的名称中
        /// </summary>
        public void Config()
        {
            // FindResource throws if the "model" key is not found; the null check only covers a
            // resource that exists but is not a WordModel.
            WordModel model = this.FindResource("model") as WordModel;
            if (model == null)
            {
                return;
            }

            // The model's keys (IOC_BB_Ribbon_<Name>) come from Resource, unless an application
            // dictionary already holds them: this control's own entries would win over it.
            foreach (DictionaryEntry entry in Resource.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true))
            {
                // Only keys with the IOC_BB_Ribbon_ prefix are copied; the value comes from
                // GetString under the current UI culture, not from the invariant set being
                // enumerated.
                string key = entry.Key.ToString();
                if (key.StartsWith("IOC_BB_Ribbon_") && !Application.Current.Resources.Contains(key))
                {
                    this.Resources[key] = Resource.ResourceManager.GetString(key);
                }
            }

            // Each call chooses its SetUserControlLanguage overload by the element's declared
            // type; the overloads use SetResourceReference, so a later change to the resource
            // entry updates the text on screen.
            this.SetUserControlLanguage(this.OpenMenuItem, model.Open);
            this.SetUserControlLanguage(this.SaveMenuItem, model.Save);
            this.SetUserControlLanguage(this.SaveAsMenuItem, model.SaveAs);
            this.SetUserControlLanguage(this.PrintMenuItem, model.Print);

            this.SetUserControlLanguage(this.FontColorButton, model.FontColor);
            this.SetUserControlLanguage(this.Clipboard, model.Clipboard);
            this.SetUserControlLanguage(this.PasteButton, model.Paste);
            this.SetUserControlLanguage(this.CutButton, model.Cut);
            this.SetUserControlLanguage(this.CopyButton, model.Copy);
            this.SetUserControlLanguage(this.UndoButton, model.Undo);
            this.SetUserControlLanguage(this.RedoButton, model.Redo);

            this.SetUserControlLanguage(this.Bold, model.Bold);
            this.SetUserControlLanguage(this.Italic, model.Italic);
            this.SetUserControlLanguage(this.Underline, model.Underline);

            this.SetUserControlLanguage(this.Borders, model.Borders);
            this.SetUserControlLanguage(this.NoBorder, model.NoBorder);
            this.SetUserControlLanguage(this.LeftBorder, model.LeftBorder);
            this.SetUserControlLanguage(this.TopBorder, model.TopBorder);
            this.SetUserControlLanguage(this.BottomBorder, model.BottomBorder);
            this.SetUserControlLanguage(this.RightBorder, model.RightBorder);
            this.SetUserControlLanguage(this.NoBorder, model.NoBorder);
            this.SetUserControlLanguage(this.AllBorders, model.AllBorders);
            this.SetUserControlLanguage(this.OutsideBorders, model.OutsideBorders);
            this.SetUserControlLanguage(this.ThickBoxBorder, model.ThickBoxBorder);
            this.SetUserControlLanguage(this.ThickBottomBorder, model.ThickBottomBorder);
            this.SetUserControlLanguage(this.TopAndBottomBorder, model.TopAndBottomBorder);
            this.SetUserControlLanguage(this.TopAndThickBottomBorder, model.TopAndThickBottomBorder);

            this.SetUserControlLanguage(this.TextHighlightColor, model.TextHighlightColor);
            this.SetUserControlLanguage(this.TextHighlightColorGallery, model.TextHighlightColorGallery);
            this.SetUserControlLanguage(this.FontColorGallery, model.FontColorGallery);

            this.SetUserControlLanguage(this.Alignment, model.Alignment);
            this.SetUserControlLanguage(this.WrapText, model.WrapText);

            this.SetUserControlLanguage(this.DeleteSheet, model.DeleteSheet);
            this.SetUserControlLanguage(this.Delete, model.Delete);

            this.SetUserControlLanguage(this.InsertImage, model.InsertImage);
            this.SetUserControlLanguage(this.InsertSheet, model.InsertSheet);
            this.SetUserControlLanguage(this.Insert, model.Insert);
            this.SetUserControlLanguage(this.Cell, model.Cell);

            this.SetUserControlLanguage(this.UnMergeCell, model.UnMergeCell);
            this.SetUserControlLanguage(this.MergeAndCenter, model.MergeAndCenter);
            this.SetUserControlLanguage(this.MergeCellButton, model.MergeAndCenter);

            this.SetUserControlLanguage(this.AlignTextRight, model.AlignTextRight);
            this.SetUserControlLanguage(this.AlignTextCenter, model.AlignTextCenter);
            this.SetUserControlLanguage(this.AlignTextLeft, model.AlignTextLeft);

            this.SetUserControlLanguage(this.FormatButton, model.Format);
            this.SetUserControlLanguage(this.RowCounts, model.RowCounts);
            this.SetUserControlLanguage(this.ColumnCounts, model.ColumnCounts);
            this.SetUserControlLanguage(this.RowHeight, model.RowHeight);
            this.SetUserControlLanguage(this.ColumnWidth, model.ColumnWidth);

            this.SetUserControlLanguage(this.FreezePanes, model.FreezePanes);
            this.SetUserControlLanguage(this.FreezeFirstColumn, model.FreezeFirstColumn);
            this.SetUserControlLanguage(this.FreezeTopRow, model.FreezeTopRow);
            this.SetUserControlLanguage(this.CancelFreeze, model.CancelFreeze);
            this.SetUserControlLanguage(this.ProtectSheet, model.ProtectSheet);

            this.SetUserControlLanguage(this.Data, model.Data);
            this.SetUserControlLanguage(this.RealTimeVariable, model.RealTimeVariable);
            this.SetUserControlLanguage(this.HistoryFormule, model.HistoryFormule);
            this.SetUserControlLanguage(this.DataAccess, model.DataAccess);

            this.SetUserControlLanguage(this.PageSetting, model.PageSetting);
            this.SetUserControlLanguage(this.PrintSetting, model.PrintSetting);
            this.SetUserControlLanguage(this.PrintRange, model.PrintRange);
            this.SetUserControlLanguage(this.UnPrintRange, model.UnPrintRange);

            this.SetUserControlLanguage(this.PdfSetting, model.PdfSetting);
            this.SetUserControlLanguage(this.PdfRange, model.PdfRange);
            this.SetUserControlLanguage(this.UnPdfRange, model.UnPdfRange);
        }

        public void InitBindingLanguage()
        {
            // Unlike Config, these are one-time string copies into the view model, so a later
            // change of resources is not reflected unless this method runs again. Each alignment
            // tooltip uses the same key for title and description, while the font tooltips use
            // separate keys.
            this._viewmodel.BottomAlignToolTipTitle = this.GetResource("IOC_BB_Bottom_Align");
            this._viewmodel.BottomAlignToolTipDescription = this.GetResource("IOC_BB_Bottom_Align");
            this._viewmodel.MiddleAlignToolTipTitle = this.GetResource("IOC_BB_Middle_Align");
            this._viewmodel.MiddleAlignToolTipDescription = this.GetResource("IOC_BB_Middle_Align");
            this._viewmodel.TopAlignToolTipTitle = this.GetResource("IOC_BB_Top_Align");
            this._viewmodel.TopAlignToolTipDescription = this.GetResource("IOC_BB_Top_Align");

            this._viewmodel.LeftAlignToolTipTitle = this.GetResource("IOC_BB_Align_Text_Left");
            this._viewmodel.LeftAlignToolTipDescription = this.GetResource("IOC_BB_Align_Text_Left");
            this._viewmodel.CenterAlignToolTipTitle = this.GetResource("IOC_BB_Align_Center");
            this._viewmodel.CenterAlignToolTipDescription = this.GetResource("IOC_BB_Align_Center");
            this._viewmodel.RightAlignToolTipTitle = this.GetResource("IOC_BB_Align_Text_Right");
            this._viewmodel.RightAlignToolTipDescription = this.GetResource("IOC_BB_Align_Text_Right");

            this._viewmodel.FontFamilyToolTipTitle = this.GetResource("IOC_BB_Font_Face");
            this._viewmodel.FontFamilyToolTipDescription = this.GetResource("IOC_BB_Font_Face_Change");
            this._viewmodel.FontSizeToolTipTitle = this.GetResource("IOC_BB_Font_Size");
            this._viewmodel.FontSizeToolTipDescription = this.GetResource("IOC_BB_Font_Size_Change");
        }

        /// <summary>
        /// 设置控件各类属性语言
        /// </summary>
        /// <param name="item">菜单项</param>
        /// <param name="data">控件属性</param>
        public void SetUserControlLanguage(RibbonSplitButton item, ControlData data)
        {
            // Without a Resource entry the element keeps whatever text the XAML gave it; each
            // empty key below likewise leaves that property untouched.
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                // data.Resource.Label is a resource key, not display text; RibbonSplitButton
                // inherits LabelProperty from RibbonMenuButton.
                item.SetResourceReference(RibbonMenuButton.LabelProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonMenuButton.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonMenuButton.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        /// <summary>
        /// Same pattern as the split-button overload, for toggle buttons such as Bold, Italic,
        /// Underline and WrapText.
        /// </summary>
        public void SetUserControlLanguage(RibbonToggleButton item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                item.SetResourceReference(RibbonToggleButton.LabelProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonToggleButton.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonToggleButton.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        public void SetUserControlLanguage(Microsoft.Windows.Controls.Ribbon.RibbonComboBox item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }
        }

        /// <summary>
        /// Menu items have no Label, so the Label key is bound to Header instead.
        /// </summary>
        public void SetUserControlLanguage(RibbonMenuItem item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                item.SetResourceReference(RibbonMenuItem.HeaderProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonMenuItem.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonMenuItem.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        /// <summary>
        /// Galleries get only tooltip keys; a Label key in the data is ignored here.
        /// </summary>
        public void SetUserControlLanguage(RibbonGallery item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonGallery.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonGallery.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        /// <summary>
        /// Same Label and tooltip pattern, for radio buttons.
        /// </summary>
        public void SetUserControlLanguage(RibbonRadioButton item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                item.SetResourceReference(RibbonRadioButton.LabelProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonRadioButton.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonRadioButton.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        /// <summary>
        /// Application menu items show Header, so the Label key is bound there, as for
        /// RibbonMenuItem.
        /// </summary>
        public void SetUserControlLanguage(RibbonApplicationMenuItem item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                item.SetResourceReference(RibbonApplicationMenuItem.HeaderProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonApplicationMenuItem.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonApplicationMenuItem.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        /// <summary>
        /// Same Label and tooltip pattern, for plain ribbon buttons.
        /// </summary>
        public void SetUserControlLanguage(RibbonButton item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                item.SetResourceReference(RibbonButton.LabelProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonButton.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonButton.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        /// <summary>
        /// Groups display Header, so the Label key is bound there.
        /// </summary>
        public void SetUserControlLanguage(RibbonGroup item, ControlData data)
        {
            if (data.Resource == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(data.Resource.Label))
            {
                item.SetResourceReference(RibbonGroup.HeaderProperty, data.Resource.Label);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipTitle))
            {
                item.SetResourceReference(RibbonGroup.ToolTipTitleProperty, data.Resource.ToolTipTitle);
            }

            if (!string.IsNullOrEmpty(data.Resource.ToolTipDescription))
            {
                item.SetResourceReference(RibbonGroup.ToolTipDescriptionProperty, data.Resource.ToolTipDescription);
            }
        }

        private void VerticalAlign_Checked(object sender, RoutedEventArgs e)
        {
            // The alignment is picked from the button's Name in lower case: a name containing
            // "top" gives Top, "middle" gives Center, and any other name falls to Bottom, for
            // example "BottomAlign" becomes "VerticalAlignment.Bottom".
            RibbonRadioButton _button = sender as RibbonRadioButton;
            string vAlignment = string.Empty;
            // The checks run in order, so a name containing both "top" and "middle" counts as Top.
            if (_button.Name.ToLower().Contains("top"))
            {
                vAlignment = "Top";
            }
            else if (_button.Name.ToLower().Contains("middle"))
            {
                vAlignment = "Center";
            }
            else
            {
                vAlignment = "Bottom";
            }

            VerticalAlignmentCommand vAlign = new VerticalAlignmentCommand(this.Control);
            // The command receives a text such as "VerticalAlignment.Center", not an enum value.
            vAlign.Execute("VerticalAlignment." + vAlignment);
        }

        private void HorizontalAlign_Checked(object sender, RoutedEventArgs e)
        {
            // Same name test as VerticalAlign_Checked: "left" gives Left, "center" gives Center,
            // and every other name becomes Right, so "AlignTextRight" reaches Right by the
            // fallback.
            RibbonRadioButton _button = sender as RibbonRadioButton;
            string hAlignment = string.Empty;
            if (_button.Name.ToLower().Contains("left"))
            {
                hAlignment = "Left";
            }
            else if (_button.Name.ToLower().Contains("center"))
            {
                hAlignment = "Center";
            }
            else
            {
                hAlignment = "Right";
            }

            HorizontalAlignmentCommand hAlign = new HorizontalAlignmentCommand(this.Control);
            // The command receives a text such as "HorizontalAlignment.Left".
            hAlign.Execute("HorizontalAlignment." + hAlignment);
        }

        /// <summary>
        /// UI文字资源名
        /// </summary>
        /// <param name="keyName">资源key值</param>
        /// <returns>资源key的value</returns>
        internal string GetResource(string keyName)
        {
            // The application dictionary is tried first, so an application can override a string
            // without touching Resource.
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }

            // The fallback reads Resource under the current UI culture and returns null when the
            // key is absent there too.
            return Resource.ResourceManager.GetString(keyName);
        }
    }
}
