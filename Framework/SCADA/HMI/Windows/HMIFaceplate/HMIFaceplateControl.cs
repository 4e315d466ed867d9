using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.HMIGroups;

namespace SCADA.HMI.Windows.HMIFaceplate
{
    /// <summary>
    /// An instance of a panel template placed in a window: which template (id and name), and what
    /// it fills in the template's slots (extended properties, custom animations and variables,
    /// custom events). It shows its template's elements, drawn again when the template changes.
    /// </summary>
    public class HMIFaceplateControl : HMIElement, ISupportExtendProperty
    {
        public HMIFaceplateControl()
        {
            Loaded += (sender, e) =>
            {
                HMIFaceplateManager.Instance.UpdateTemplate -= OnUpdateTemplate;
                HMIFaceplateManager.Instance.UpdateTemplate += OnUpdateTemplate;
                Draw();
            };
            Unloaded += (sender, e) => HMIFaceplateManager.Instance.UpdateTemplate -= OnUpdateTemplate;
        }

        [System.ComponentModel.DefaultValue(null)]
        public string FaceplateId { get; set; }

        [System.ComponentModel.DefaultValue(null)]
        public string FaceplateName { get; set; }

        public HMIExtendPropertyCollection ExtendProperties { get; set; } = new HMIExtendPropertyCollection();

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIAnimationCollection ExtendPropertyAnimations { get; set; } = new HMIAnimationCollection();

        /// <summary>
        /// <see cref="Animation.HMICustomInstanceAnimation"/>s.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIAnimationCollection CustomAnimations { get; set; } = new HMIAnimationCollection();

        /// <summary>
        /// <see cref="Animation.HMICustomVariableAnimation"/>s.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIAnimationCollection CustomVariableAnimations { get; set; } = new HMIAnimationCollection();

        /// <summary>
        /// <see cref="CustomInstanceEvent"/>s.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIActionCollection ExtendEvents { get; set; } = new HMIActionCollection();

        /// <summary>
        /// Points the instance at another template (a copy of its own).
        /// </summary>
        public void ReplaceFaceplateId(string id)
        {
            FaceplateId = id;
        }

        private void OnUpdateTemplate(object sender, UpdateTemplateEventArgs e)
        {
            if (e.FaceplateId == FaceplateId)
            {
                Draw();
            }
        }

        /// <summary>
        /// Shows the template's elements stretched to the instance's size; without a template, its
        /// bounds (dashed) and the template's name. The whole size can be picked.
        /// </summary>
        private void Draw()
        {
            var template = HMIFaceplateManager.Instance.GetTemplate(FaceplateId);
            var area = new Grid { Background = Brushes.Transparent };
            if (template != null)
            {
                template.IsHitTestVisible = false;
                area.Children.Add(new Viewbox { Stretch = Stretch.Fill, Child = template });
            }
            else
            {
                area.Children.Add(new Rectangle { Stroke = Brushes.Gray, StrokeDashArray = new DoubleCollection { 4, 2 } });
                area.Children.Add(new TextBlock { Text = FaceplateName, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center });
            }
            ShowDrawing(area);
        }
    }

    /// <summary>
    /// An instance's action for a custom event of its template.
    /// </summary>
    public class CustomInstanceEvent : HMIExpressionAction
    {
        public string Id { get; set; } = System.Guid.NewGuid().ToString("N");

        /// <summary>
        /// The template's event.
        /// </summary>
        public CustomEvent CustomEvent { get; set; } = new CustomEvent();

        /// <summary>
        /// The action run when the event is raised.
        /// </summary>
        public HMIExpressionAction InstanceAction { get; set; }
    }
}
