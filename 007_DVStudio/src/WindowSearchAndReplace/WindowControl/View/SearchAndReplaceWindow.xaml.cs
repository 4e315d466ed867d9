/*
 * Keeps the search-and-replace window's position, size and search settings in static fields, so
 * they carry over from one window instance to the next. The closing handler copies the current
 * bounds and the ReplaceViewModel's model values into those fields and clears the first-open flag.
 * The next constructor reads them back after InitializeComponent, which must run first so that
 * localReplace and its DataContext exist. On the first open, the window is placed against the main
 * window's right edge instead.
 */
namespace DVStudio.WindowSearchAndReplace.WindowControl.View
{
	using DVStudio.WindowSearchAndReplace.WindowControl.ViewModel;
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// SearchAndReplaceWindow.xaml 的交互逻辑
	/// </summary>
	public partial class SearchAndReplaceWindow : Window
	{
		/// <summary>
		/// Stays true until a window has closed once, so until then the saved fields hold only
		/// their initial values.
		/// </summary>
		private static bool bFirst = true;
		private static double Left_Location { get; set; } = -1;
		private static double Top_Location { get; set; } = -1;
		public static string SearchText { get; set; }
		private static string ReplaceText { get; set; }
		private static int SearchRange { get; set; }
		private static SearchType SType { get; set; }
		private static bool IsMatchFullWord { get; set; }
		private static bool IsCaseSensitive { get; set; }
		private static double Width_Location { get; set; }
		private static double Height_Location { get; set; }

		public SearchAndReplaceWindow()
		{
			this.InitializeComponent();
			if (!bFirst)
			{
				this.Left = Left_Location;
				this.Top = Top_Location;
				this.Width = Width_Location;
				this.Height = Height_Location;
				// A saved range of -1 or less leaves the model's own range in place.
				if (SearchRange > -1)
				{
					(this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.SearchRange = SearchRange;
				}

				(this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.Type = SType;
				(this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.IsMatchFullWord = IsMatchFullWord;
				(this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.IsCaseSensitive = IsCaseSensitive;
				// Null or empty saved text leaves the model's default content unchanged.
				if (!String.IsNullOrEmpty(SearchText))
				{
					(this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.SearchContent = SearchText;
				}
				if (!String.IsNullOrEmpty(ReplaceText))
				{
					(this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.ReplaceContent = ReplaceText;
				}
			}
			else
			{
				//默认靠右
				this.Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.Width - this.Width;
				// For example, a main window at Left 100 with Width 1200 and this window at Width
				// 400 gives Left 900, so the right edges line up.
				this.Top = Application.Current.MainWindow.Top + 50;
			}
		}

		private void SearchAndReplaceWindow_OnClosing(object sender, CancelEventArgs e)
		{
			// The state is saved on every close, so the most recently closed window's state is the
			// one restored.
			bFirst = false;
			Left_Location = this.Left;
			Top_Location = this.Top;
			Width_Location = this.Width;
			Height_Location = this.Height;
			SearchText = (this.localReplace.DataContext as ReplaceViewModel)?.ReplaceModel.SearchContent;
			ReplaceText = (this.localReplace.DataContext as ReplaceViewModel)?.ReplaceModel.ReplaceContent;
			SearchRange = (this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.SearchRange;
			SType = (this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.Type;
			IsMatchFullWord = (this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.IsMatchFullWord;
			IsCaseSensitive = (this.localReplace.DataContext as ReplaceViewModel).ReplaceModel.IsCaseSensitive;
			// Returns focus to the main window when one exists.
			if (Application.Current.MainWindow != null) Application.Current.MainWindow.Activate();
		}

		private void Window_Drop(object sender, DragEventArgs e)
		{
			Left_Location = Application.Current.MainWindow.Left;
		}
	}

	public class TextHighLight
	{
		public TextHighLight()
		{
		}

		public string Content { get; set; }
		public bool IsHighLight { get; set; }
	}
}
