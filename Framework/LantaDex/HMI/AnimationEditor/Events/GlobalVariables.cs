using System;
using LantaDex.HMI.Core.HMI.Action;
using LantaDex.HMI.Core.HMI.Animation;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.HMI.Windows.HMIWindows.WindowFunction;

namespace LantaDex.HMI.AnimationEditor.Events
{
    /// <summary>
    /// An animation added, changed or removed in the animation editor.
    /// </summary>
    public class AnimationEventArgs : EventArgs
    {
        public HMIAnimation OriginModelOldValue { get; set; }

        public HMIAnimation OriginModelNewValue { get; set; }

        /// <summary>
        /// The animation's kind (its type name).
        /// </summary>
        public string AnimationName { get; set; }
    }

    /// <summary>
    /// An action added, changed or removed in the event editor.
    /// </summary>
    public class ActionEventArgs : EventArgs
    {
        public HMIAction OriginModelOldValue { get; set; }

        public HMIAction OriginModelNewValue { get; set; }

        /// <summary>
        /// The action's kind (its type name).
        /// </summary>
        public string ActionName { get; set; }
    }

    /// <summary>
    /// The event scripts of a window before and after an edit.
    /// </summary>
    public class WindowScriptEventArgs : EventArgs
    {
        public HMIWindowScriptCollection OldChildScript { get; set; }

        public HMIWindowScriptCollection NewChildScript { get; set; }
    }

    /// <summary>
    /// The shortcut scripts of a window before and after an edit.
    /// </summary>
    public class WindowShortcutScriptEventArgs : EventArgs
    {
        public HMIWindowShortcutScriptCollection OldChildScript { get; set; }

        public HMIWindowShortcutScriptCollection NewChildScript { get; set; }
    }

    /// <summary>
    /// The functions of a window before and after an edit.
    /// </summary>
    public class WindowFunctionEventArgs : EventArgs
    {
        public HMIWindowFunctionCollection OldWindowFunctions { get; set; }

        public HMIWindowFunctionCollection NewWindowFunctions { get; set; }
    }

    /// <summary>
    /// The events through which the animation and event editors tell the designer their edits.
    /// </summary>
    public static class GlobalVariables
    {
        /// <summary>
        /// The animation editor's edits.
        /// </summary>
        public static class AnimationEvents
        {
            public static event Action<object, AnimationEventArgs> AddAnimation;

            public static event Action<object, AnimationEventArgs> AnimationValueChanged;

            public static event Action<object, AnimationEventArgs> DeleteAnimation;

            /// <summary>
            /// Raised with the element an action created an animation on.
            /// </summary>
            public static event Action<object> CreateAnimationByAction;

            public static void OnAddAnimation(object element, AnimationEventArgs args)
            {
                AddAnimation?.Invoke(element, args);
            }

            public static void OnAnimationValueChanged(object element, AnimationEventArgs args)
            {
                AnimationValueChanged?.Invoke(element, args);
            }

            public static void OnDeleteAnimation(object element, AnimationEventArgs args)
            {
                DeleteAnimation?.Invoke(element, args);
            }

            public static void OnCreateAnimationByAction(object element)
            {
                CreateAnimationByAction?.Invoke(element);
            }
        }

        /// <summary>
        /// The event editor's edits.
        /// </summary>
        public static class ActionEvents
        {
            public static event Action<object, ActionEventArgs> AddAction;

            public static event Action<object, ActionEventArgs> ActionValueChanged;

            public static event Action<object, ActionEventArgs> DeleteAction;

            public static event Action<object, WindowScriptEventArgs> WindowScriptChanged;

            public static event Action<object, WindowShortcutScriptEventArgs> WindowShortcutScriptChanged;

            public static event Action<object, WindowFunctionEventArgs> WindowFunctionChanged;

            public static void OnAddAction(object element, ActionEventArgs args)
            {
                AddAction?.Invoke(element, args);
            }

            public static void OnActionValueChanged(object element, ActionEventArgs args)
            {
                ActionValueChanged?.Invoke(element, args);
            }

            public static void OnDeleteAction(object element, ActionEventArgs args)
            {
                DeleteAction?.Invoke(element, args);
            }

            public static void OnWindowScriptChanged(object element, WindowScriptEventArgs args)
            {
                WindowScriptChanged?.Invoke(element, args);
            }

            public static void OnWindowShortcutScriptChanged(object element, WindowShortcutScriptEventArgs args)
            {
                WindowShortcutScriptChanged?.Invoke(element, args);
            }

            public static void OnWindowFunctionChanged(object element, WindowFunctionEventArgs args)
            {
                WindowFunctionChanged?.Invoke(element, args);
            }
        }
    }
}
