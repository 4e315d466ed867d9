using System.Windows;
using System.Windows.Input;

namespace SCADA.HMI.AdvancedUIControls.HMIRecipeBrowser.Commands
{
    /// <summary>
    /// Runs a command when an event of a control fires: a subclass attaches to the control's event in
    /// OnTargetAttached and calls ExecuteCommand.
    /// </summary>
    public abstract class CommandBehaviorBase<T> where T : DependencyObject
    {
        /// <summary>
        /// The control the behavior is attached to.
        /// </summary>
        public T TargetObject { get; private set; }

        /// <summary>
        /// The command run by the event.
        /// </summary>
        public ICommand Command { get; set; }

        /// <summary>
        /// The parameter passed to the command.
        /// </summary>
        public object CommandParameter { get; set; }

        /// <summary>
        /// Attaches the behavior to the control.
        /// </summary>
        public void Attach(T target)
        {
            TargetObject = target;
            OnTargetAttached();
        }

        /// <summary>
        /// Called once attached: a subclass subscribes to the control's event here.
        /// </summary>
        protected virtual void OnTargetAttached()
        {
        }

        /// <summary>
        /// Runs the command with its parameter when it can run.
        /// </summary>
        protected virtual void ExecuteCommand()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }

    /// <summary>
    /// The attached properties (Command, CommandParameter) that bind a command to an event of a control
    /// through the behavior TBehavior.
    /// </summary>
    public abstract class ControlCommandBase<TBehavior, TControl>
        where TBehavior : CommandBehaviorBase<TControl>, new()
        where TControl : DependencyObject
    {
        /// <summary>
        /// The command run by the control's event.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ControlCommandBase<TBehavior, TControl>),
                new PropertyMetadata(null, (d, e) => GetOrAttachBehavior(d).Command = (ICommand)e.NewValue));

        /// <summary>
        /// The parameter passed to the command.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(ControlCommandBase<TBehavior, TControl>),
                new PropertyMetadata(null, (d, e) => GetOrAttachBehavior(d).CommandParameter = e.NewValue));

        private static readonly DependencyProperty BehaviorProperty =
            DependencyProperty.RegisterAttached("Behavior", typeof(TBehavior), typeof(ControlCommandBase<TBehavior, TControl>),
                new PropertyMetadata(null));

        public static ICommand GetCommand(DependencyObject d)
        {
            return (ICommand)d.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject d, ICommand value)
        {
            d.SetValue(CommandProperty, value);
        }

        public static object GetCommandParameter(DependencyObject d)
        {
            return d.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject d, object value)
        {
            d.SetValue(CommandParameterProperty, value);
        }

        private static TBehavior GetOrAttachBehavior(DependencyObject d)
        {
            var behavior = (TBehavior)d.GetValue(BehaviorProperty);
            if (behavior == null)
            {
                behavior = new TBehavior();
                behavior.Attach((TControl)d);
                d.SetValue(BehaviorProperty, behavior);
            }
            return behavior;
        }
    }
}
