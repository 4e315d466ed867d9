using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Delta.Windows.ControlCommon;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Common;
using LantaDex.HMI.Designer.Model;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.HMI.Windows.HMIWindows.WindowFunction;

namespace LantaDex.HMI.Designer.ViewModel
{
    /// <summary>
    /// The state of a designer: the panel it edits, whether it changed, and the undo and redo steps of
    /// the edits the editors report.
    /// </summary>
    public class HMIDesignerViewModel : NotificationObject
    {
        private readonly Stack<KeyValuePair<Action, Action>> _undo = new Stack<KeyValuePair<Action, Action>>();
        private readonly Stack<KeyValuePair<Action, Action>> _redo = new Stack<KeyValuePair<Action, Action>>();
        private bool _isChanged;

        public HMIDesignerViewModel(HMIPanel panel)
        {
            DesignedPanel = panel;
        }

        /// <summary>
        /// The window or faceplate being edited.
        /// </summary>
        public HMIPanel DesignedPanel { get; private set; }

        /// <summary>
        /// The name of the page.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether the panel changed since it was loaded or saved.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Undoing while an undo step runs (edits it raises are not recorded again).
        /// </summary>
        public State ChangedState { get; set; }

        /// <summary>
        /// Whether the mouse drags a selection over another canvas (the gallery).
        /// </summary>
        public bool IsMouseInOtherCanvas { get; set; }

        /// <summary>
        /// Raised before an undo or redo sets a value.
        /// </summary>
        public event EventHandler BeforeUndoOrRedoPropertyChange;

        /// <summary>
        /// Raised after elements were pasted.
        /// </summary>
        public event EventHandler<PasteEventArgs> Pasted;

        /// <summary>
        /// Whether there is a step to undo.
        /// </summary>
        public bool CanUndo
        {
            get { return _undo.Count > 0; }
        }

        /// <summary>
        /// Whether there is a step to redo.
        /// </summary>
        public bool CanRedo
        {
            get { return _redo.Count > 0; }
        }

        /// <summary>
        /// Records an edit as a step: undo puts back the old state, redo the new one.
        /// </summary>
        public void Record(Action undo, Action redo)
        {
            _undo.Push(new KeyValuePair<Action, Action>(undo, redo));
            _redo.Clear();
            IsChanged = true;
        }

        /// <summary>
        /// Undoes the last step.
        /// </summary>
        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            var step = _undo.Pop();
            BeforeUndoOrRedoPropertyChange?.Invoke(this, EventArgs.Empty);
            ChangedState = State.Undoing;
            step.Key();
            _redo.Push(step);
            IsChanged = true;
        }

        /// <summary>
        /// Redoes the last undone step.
        /// </summary>
        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            var step = _redo.Pop();
            BeforeUndoOrRedoPropertyChange?.Invoke(this, EventArgs.Empty);
            ChangedState = State.Redoing;
            step.Value();
            _undo.Push(step);
            IsChanged = true;
        }

        /// <summary>
        /// Whether the clipboard holds designer elements.
        /// </summary>
        public bool CanPaste()
        {
            return Copy.HMICopyPasteHelper.GetClipboardData() != null;
        }

        /// <summary>
        /// Tells that elements were pasted.
        /// </summary>
        public void OnPasted(List<HMIElement> elements)
        {
            Pasted?.Invoke(this, new PasteEventArgs(elements));
        }

        /// <summary>
        /// Records a property edit made in the property grid: the property of that name goes back to
        /// the old value on undo. An element or property that is missing records nothing.
        /// </summary>
        public void HMIElementPropertyChanged(HMIElement element, object oldValue, object newValue, string name, Type type)
        {
            var property = element == null || name == null ? null : element.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                IsChanged = true;
                return;
            }
            Record(() => property.SetValue(element, oldValue), () => property.SetValue(element, newValue));
        }

        /// <summary>
        /// Records a property edit of several selected elements: each goes back to its old value on undo.
        /// </summary>
        public void HMIElementListPropertyChanged(List<object> elements, List<object> oldValues, List<object> newValues, string name, Type type)
        {
            if (elements == null || oldValues == null || newValues == null || name == null)
            {
                return;
            }
            var items = new List<KeyValuePair<object, PropertyInfo>>();
            foreach (var element in elements)
            {
                var property = element == null ? null : element.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                items.Add(new KeyValuePair<object, PropertyInfo>(element, property != null && property.CanWrite ? property : null));
            }
            Action<List<object>> apply = values =>
            {
                for (int i = 0; i < items.Count && i < values.Count; i++)
                {
                    if (items[i].Value != null)
                    {
                        items[i].Value.SetValue(items[i].Key, values[i]);
                    }
                }
            };
            Record(() => apply(oldValues), () => apply(newValues));
        }

        /// <summary>
        /// Records an added animation.
        /// </summary>
        public void HMIElementAnimationAdd(HMIElement element, HMIAnimation newValue, string animationName)
        {
            if (element != null)
            {
                Record(() => Swap(element.Animations, newValue, null), () => Swap(element.Animations, null, newValue));
            }
        }

        /// <summary>
        /// Records a removed animation.
        /// </summary>
        public void HMIElementAnimationDelete(HMIElement element, HMIAnimation oldValue, string animationName)
        {
            if (element != null)
            {
                Record(() => Swap(element.Animations, null, oldValue), () => Swap(element.Animations, oldValue, null));
            }
        }

        /// <summary>
        /// Records an extended property added to a group.
        /// </summary>
        public void HMIExtendPropertyAdd(object element, ExtendProperty property)
        {
            var group = element as HMIGroup;
            if (group != null)
            {
                Record(() => Swap(group.ExtendProperties, property, null), () => Swap(group.ExtendProperties, null, property));
            }
        }

        /// <summary>
        /// Records an extended property removed from a group.
        /// </summary>
        public void HMIExtendPropertyDelete(object element, ExtendProperty property)
        {
            var group = element as HMIGroup;
            if (group != null)
            {
                Record(() => Swap(group.ExtendProperties, null, property), () => Swap(group.ExtendProperties, property, null));
            }
        }

        /// <summary>
        /// Records an edit of a group's extended property: its name and each changed setting go back on undo.
        /// </summary>
        public void HMIExtendPropertyChange(HMIElement element, ExtendPropertyEventArgs args)
        {
            var group = element as HMIGroup;
            var property = group == null || args == null ? null
                : group.ExtendProperties.FirstOrDefault(p => p.Name == args.NewName);
            if (property == null)
            {
                return;
            }
            Action<bool> apply = useOld =>
            {
                property.Name = useOld ? args.OldName : args.NewName;
                foreach (var pair in args.ArgsDic)
                {
                    var member = typeof(ExtendProperty).GetProperty(pair.Key);
                    if (member != null && member.CanWrite)
                    {
                        member.SetValue(property, useOld ? pair.Value.OldValue : pair.Value.NewValue);
                    }
                }
            };
            Record(() => apply(true), () => apply(false));
        }

        /// <summary>
        /// Records an animation edit: undo puts the old animation back in place of the new one.
        /// </summary>
        public void HMIElementAnimationChanged(HMIElement element, HMIAnimation oldValue, HMIAnimation newValue, string animationName)
        {
            if (element == null)
            {
                return;
            }
            Record(() => Swap(element.Animations, newValue, oldValue), () => Swap(element.Animations, oldValue, newValue));
        }

        /// <summary>
        /// Records an added action.
        /// </summary>
        public void HMIElementActionEventAdd(HMIElement element, HMIAction newValue, string actionName)
        {
            if (element == null)
            {
                return;
            }
            Record(() => Swap(element.Actions, newValue, null), () => Swap(element.Actions, null, newValue));
        }

        /// <summary>
        /// Records a changed action.
        /// </summary>
        public void HMIElementActionEventChanged(HMIElement element, HMIAction newValue, HMIAction oldValue, string actionName)
        {
            if (element == null)
            {
                return;
            }
            Record(() => Swap(element.Actions, newValue, oldValue), () => Swap(element.Actions, oldValue, newValue));
        }

        /// <summary>
        /// Records a deleted action.
        /// </summary>
        public void HMIElementActionEventDelete(HMIElement element, HMIAction oldValue, string actionName)
        {
            if (element == null)
            {
                return;
            }
            Record(() => Swap(element.Actions, null, oldValue), () => Swap(element.Actions, oldValue, null));
        }

        /// <summary>
        /// Records a change of the panel's event scripts.
        /// </summary>
        public void HMIWindowScriptChange(HMIElement element, HMIWindowScriptCollection newValue, HMIWindowScriptCollection oldValue)
        {
            var panel = element as HMIPanel;
            if (panel != null)
            {
                Record(() => panel.ChildScript = oldValue, () => panel.ChildScript = newValue);
            }
        }

        /// <summary>
        /// Records a change of the panel's shortcut scripts.
        /// </summary>
        public void HMIWindowShortcutScriptChange(HMIElement element, HMIWindowShortcutScriptCollection newValue, HMIWindowShortcutScriptCollection oldValue)
        {
            var panel = element as HMIPanel;
            if (panel != null)
            {
                Record(() => panel.ChildShortcutScript = oldValue, () => panel.ChildShortcutScript = newValue);
            }
        }

        /// <summary>
        /// Records a change of the panel's functions.
        /// </summary>
        public void HMIWindowFunctionChange(HMIElement element, HMIWindowFunctionCollection newValue, HMIWindowFunctionCollection oldValue)
        {
            var panel = element as HMIPanel;
            if (panel != null)
            {
                Record(() => panel.WindowFunctions = oldValue, () => panel.WindowFunctions = newValue);
            }
        }

        /// <summary>
        /// Records an element added to the panel.
        /// </summary>
        public void HMIElementAdded(HMIElement element)
        {
            Record(() => DesignedPanel.Children.Remove(element), () => DesignedPanel.Children.Add(element));
        }

        /// <summary>
        /// Records an element removed from the panel.
        /// </summary>
        public void HMIElementRemoved(HMIElement element, int index)
        {
            Record(() => DesignedPanel.Children.Insert(Math.Min(index, DesignedPanel.Children.Count), element),
                () => DesignedPanel.Children.Remove(element));
        }

        /// <summary>
        /// Puts newItem where oldItem is (adds it when oldItem is null; removes oldItem when newItem is null).
        /// </summary>
        private static void Swap<T>(IList<T> list, T oldItem, T newItem) where T : class
        {
            int index = oldItem == null ? -1 : list.IndexOf(oldItem);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            if (newItem != null && !list.Contains(newItem))
            {
                list.Insert(index >= 0 ? index : list.Count, newItem);
            }
        }
    }
}
