using System.Collections.Generic;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;

namespace SCADA.HMI.Windows.HMIFaceplate
{
    /// <summary>
    /// A panel template (a .fpt file of the project): a panel whose instances
    /// (<see cref="HMIFaceplateControl"/>) are placed in windows. It declares the extended
    /// properties, custom animations, custom events and custom variables each instance fills in.
    /// </summary>
    public class HMIFaceplateTemplate : HMIPanel, ISupportExtendProperty
    {
        public HMIExtendPropertyCollection ExtendProperties { get; set; } = new HMIExtendPropertyCollection();

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection ExtendPropertyAnimations { get; set; } = new LantaDex.HMI.Core.HMI.Animation.HMIAnimationCollection();

        /// <summary>
        /// The custom animations the template declares.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<CustomAnimation> CustomAnimations { get; } = new List<CustomAnimation>();

        /// <summary>
        /// The custom events the template declares.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<CustomEvent> CustomEvents { get; } = new List<CustomEvent>();

        /// <summary>
        /// The custom variables the template declares.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<CustomVariable> CustomVariables { get; } = new List<CustomVariable>();

        /// <summary>
        /// The template's own properties, as the property dialog edits them.
        /// </summary>
        public HMIFaceplateTemplate Property
        {
            get { return this; }
        }
    }

    /// <summary>
    /// A named slot of a template that each instance fills.
    /// </summary>
    public abstract class FaceplateSlot
    {
        public string Id { get; set; } = System.Guid.NewGuid().ToString("N");

        [System.ComponentModel.DefaultValue(null)]
        public string Name { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// An animation a template declares; each instance gives its expression.
    /// </summary>
    public class CustomAnimation : FaceplateSlot
    {
    }

    /// <summary>
    /// An event a template declares; each instance gives its action.
    /// </summary>
    public class CustomEvent : FaceplateSlot
    {
    }

    /// <summary>
    /// A variable a template's elements use; each instance binds it to a project variable.
    /// </summary>
    public class CustomVariable : FaceplateSlot
    {
        /// <summary>
        /// The structure type of the variable; empty for a simple variable.
        /// </summary>
        public string StructTypeId { get; set; }
    }
}
