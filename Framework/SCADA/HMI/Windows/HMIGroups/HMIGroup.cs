using LantaDex.HMI.Core.HMI.Core;

namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// A group of elements.
    /// </summary>
    public class HMIGroup : HMIElement, ISupportExtendProperty
    {
        /// <summary>
        /// Creates an empty group.
        /// </summary>
        public HMIGroup()
        {
            Children = new HMIElementCollection(this);
        }
        
        /// <summary>
        /// The elements of the group.
        /// </summary>
        public HMIElementCollection Children { get; }

        /// <summary>
        /// The extended properties of the group.
        /// </summary>
        public HMIExtendPropertyCollection ExtendProperties { get; set; } = new HMIExtendPropertyCollection();

        /// <summary>
        /// The animations of the extended properties.
        /// </summary>
        public LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection ExtendPropertyAnimations { get; set; } = new LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection();
    }
}
