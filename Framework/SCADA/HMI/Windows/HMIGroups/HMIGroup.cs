using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.Common;

namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// A group of elements.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Children")]
    public class HMIGroup : HMIElement, ISupportExtendProperty
    {
        /// <summary>
        /// Creates an empty group, which shows its elements at their places.
        /// </summary>
        public HMIGroup()
        {
            Children = new HMIElementCollection(this);
            ShowDrawing(HMIDrawing.ElementsCanvas(this, Children));
        }
        
        /// <summary>
        /// The elements of the group.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMIElementCollection Children { get; }

        /// <summary>
        /// The extended properties of the group.
        /// </summary>
        public HMIExtendPropertyCollection ExtendProperties { get; set; } = new HMIExtendPropertyCollection();

        /// <summary>
        /// The animations of the extended properties.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection ExtendPropertyAnimations { get; set; } = new LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection();
    }
}
