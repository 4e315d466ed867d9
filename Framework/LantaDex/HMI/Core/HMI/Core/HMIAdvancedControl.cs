using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SCADA.HMI.Windows.HMIControls;

namespace LantaDex.HMI.Core.HMI.Core
{
    /// <summary>
    /// Base of the advanced controls (charts, gauges, alarm window, report, browser). A control
    /// that wraps another shows it once loaded; the runtime starts, pauses and stops it with its
    /// window.
    /// </summary>
    public class HMIAdvancedControl : HMIControl, INotifyPropertyChanged
    {
        /// <summary>
        /// A property of the control changed (for the designer's property grid and bindings).
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public HMIAdvancedControl()
        {
            Loaded += (sender, e) =>
            {
                if (Content == null && InternalElement != null)
                {
                    Content = InternalElement;
                }
            };
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the property of the name.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The control this one wraps, or null.
        /// </summary>
        protected virtual Control AdvancedControl
        {
            get { return null; }
        }

        /// <summary>
        /// The element shown inside this control (the wrapped control by default).
        /// </summary>
        public virtual FrameworkElement InternalElement
        {
            get { return AdvancedControl; }
        }

        /// <summary>
        /// The wrapped control shown as the Content is not saved with the element.
        /// </summary>
        public override bool ShouldSerializeContent()
        {
            return Content != InternalElement && base.ShouldSerializeContent();
        }

        /// <summary>
        /// What the control draws is drawn by the runtime, which is not here: a control that wraps
        /// none shows its bounds (dashed, on its background), so it can be seen and picked; one that
        /// wraps a control shows that control as its Content.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return InternalElement != null ? null : new Rectangle { Stroke = Brushes.Gray, StrokeDashArray = new DoubleCollection { 4, 2 }, Fill = Background ?? Brushes.Transparent };
        }

        /// <summary>
        /// The window holding the control opened.
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// The window holding the control closes.
        /// </summary>
        public virtual void Stop()
        {
        }

        /// <summary>
        /// The window's logic is paused (the window is hidden).
        /// </summary>
        public virtual void LogicPause()
        {
        }

        /// <summary>
        /// The window's logic resumes.
        /// </summary>
        public virtual void LogicRecover()
        {
        }

        /// <summary>
        /// The runtime's language changed.
        /// </summary>
        public virtual void LanguageChanged()
        {
        }
    }
}
