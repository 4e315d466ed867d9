using System.Windows;
using System.Windows.Controls;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The document area of the docking manager: a tab per document window.
    /// </summary>
    public class DocumentContainer : TabControl
    {
        /// <summary>
        /// Whether a document may be closed from its tab.
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty = DependencyProperty.RegisterAttached(
            "CanClose", typeof(bool), typeof(DocumentContainer), new PropertyMetadata(true));

        /// <summary>
        /// The document window whose tab is in front.
        /// </summary>
        public static readonly DependencyProperty ActiveDocumentProperty = DependencyProperty.Register(
            "ActiveDocument", typeof(FrameworkElement), typeof(DocumentContainer),
            new PropertyMetadata(null, (d, e) => ((DocumentContainer)d).ActiveDocumentChanged?.Invoke(d, e)));

        /// <summary>
        /// Raised when another document comes to the front (old and new window in the arguments).
        /// </summary>
        public event PropertyChangedCallback ActiveDocumentChanged;

        /// <summary>
        /// Whether new documents are added after the others (else before them).
        /// </summary>
        public bool AddTabDocumentAtLast { get; set; }

        /// <summary>
        /// The document window whose tab is in front.
        /// </summary>
        public FrameworkElement ActiveDocument
        {
            get { return (FrameworkElement)GetValue(ActiveDocumentProperty); }
            set { SetValue(ActiveDocumentProperty, value); }
        }

        /// <summary>
        /// Sets whether the document may be closed from its tab.
        /// </summary>
        public static void SetCanClose(DependencyObject element, bool value)
        {
            element.SetValue(CanCloseProperty, value);
        }

        /// <summary>
        /// Whether the document may be closed from its tab.
        /// </summary>
        public static bool GetCanClose(DependencyObject element)
        {
            return (bool)element.GetValue(CanCloseProperty);
        }

        /// <summary>
        /// Adds a tab, after or before the others as AddTabDocumentAtLast says.
        /// </summary>
        internal void AddTab(TabItemExt tab)
        {
            if (AddTabDocumentAtLast)
            {
                Items.Add(tab);
            }
            else
            {
                Items.Insert(0, tab);
            }
        }

        /// <summary>
        /// Keeps ActiveDocument on the window of the selected tab.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ActiveDocument = (SelectedItem as TabItemExt)?.Element;
        }
    }
}
