using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIFaceplate.Animation
{
    /// <summary>
    /// An instance's animation for a custom animation of its template: the template's slot and the
    /// animation that fills it (which takes the same expression).
    /// </summary>
    public class HMICustomInstanceAnimation : HMIExpressionAnimation
    {
        public string Id { get; set; } = System.Guid.NewGuid().ToString("N");

        public CustomAnimation CustomAnimation { get; set; } = new CustomAnimation();

        public HMIExpressionAnimation InstanceAnimation { get; set; }
    }

    /// <summary>
    /// An instance's binding of a custom variable of its template to a project variable (or a
    /// structure variable, by its id).
    /// </summary>
    public class HMICustomVariableAnimation : HMIExpressionAnimation
    {
        public string CustomVariableId { get; set; }

        public CustomVariable Variable { get; set; } = new CustomVariable();

        public string StructVariableId { get; set; }
    }
}
