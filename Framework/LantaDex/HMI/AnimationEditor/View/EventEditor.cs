using System.Collections;
using LantaDex.HMI.AnimationEditor.Events;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.AnimationEditor.View
{
    /// <summary>
    /// The actions (events) of the selected element; removing one tells the designer (DeleteAction).
    /// </summary>
    public class EventEditor : ElementListEditor
    {
        protected override IEnumerable Items(object element)
        {
            var hmiElement = element as HMIElement;
            return hmiElement == null ? null : hmiElement.Actions;
        }

        protected override void Remove(object element, object item)
        {
            var action = (HMIAction)item;
            ((HMIElement)element).Actions.Remove(action);
            GlobalVariables.ActionEvents.OnDeleteAction(element,
                new ActionEventArgs { OriginModelOldValue = action, ActionName = action.GetType().Name });
        }
    }
}
