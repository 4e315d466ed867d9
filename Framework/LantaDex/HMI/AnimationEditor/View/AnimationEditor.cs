using System.Collections;
using LantaDex.HMI.AnimationEditor.Events;
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.AnimationEditor.View
{
    /// <summary>
    /// The animations of the selected element; removing one tells the designer (DeleteAnimation).
    /// </summary>
    public class AnimationEditor : ElementListEditor
    {
        protected override IEnumerable Items(object element)
        {
            var hmiElement = element as HMIElement;
            return hmiElement == null ? null : hmiElement.Animations;
        }

        protected override void Remove(object element, object item)
        {
            var animation = (HMIAnimation)item;
            ((HMIElement)element).Animations.Remove(animation);
            GlobalVariables.AnimationEvents.OnDeleteAnimation(element,
                new AnimationEventArgs { OriginModelOldValue = animation, AnimationName = animation.GetType().Name });
        }
    }
}
