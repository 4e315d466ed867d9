using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.Common;
using SCADA.HMI.Windows.HMIWindows.WindowFunction;

namespace SCADA.HMI.Windows.HMIWindows
{
    /// <summary>
    /// A page that holds elements and scripts: the base of windows and faceplate templates.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Children")]
    public class HMIPanel : HMIElement
    {
        /// <summary>
        /// Creates an empty panel, which shows its elements at their places.
        /// </summary>
        public HMIPanel()
        {
            Children = new HMIElementCollection(this);
            ShowDrawing(HMIDrawing.ElementsCanvas(this, Children));
        }

        /// <summary>
        /// The panel's id, kept when the panel is renamed or copied over.
        /// </summary>
        public string Id { get; set; } = System.Guid.NewGuid().ToString();

        /// <summary>
        /// The elements of the panel.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIElementCollection Children { get; }

        /// <summary>
        /// The panel's name, as the property grid edits it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIName NameValue
        {
            get { return new HMIName(Name); }
            set { Name = value == null ? null : value.Name; }
        }

        /// <summary>
        /// The scripts of the panel.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIWindowScriptCollection ChildScript { get; set; } = new HMIWindowScriptCollection();

        /// <summary>
        /// The scripts run by shortcut keys.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIWindowShortcutScriptCollection ChildShortcutScript { get; set; } = new HMIWindowShortcutScriptCollection();

        /// <summary>
        /// The functions the panel's scripts can call.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIWindowFunctionCollection WindowFunctions { get; set; } = new HMIWindowFunctionCollection();
    }
}
