// Stand-in for System.Windows.Interactivity (Behavior, Behavior<T>, BehaviorCollection, Interaction):
// only the members the suite calls, written from its callers.
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// A piece of behaviour attached to one object.
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        /// <summary>
        /// The object the behaviour is attached to, or null.
        /// </summary>
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Attaches to the object and calls OnAttached.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another object.");
            }
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        /// <summary>
        /// Calls OnDetaching and lets go of the object.
        /// </summary>
        public void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            OnDetaching();
            AssociatedObject = null;
        }

        /// <summary>
        /// Called after the behaviour is attached.
        /// </summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>
        /// Called before the behaviour is detached.
        /// </summary>
        protected virtual void OnDetaching()
        {
        }
    }

    /// <summary>
    /// A behaviour attached to an object of type T.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        /// <summary>
        /// The object the behaviour is attached to, or null.
        /// </summary>
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>
    /// The behaviours of one object: adding attaches, removing detaches.
    /// </summary>
    public sealed class BehaviorCollection : Collection<Behavior>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }

        protected override void SetItem(int index, Behavior item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            item.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (Behavior item in this)
            {
                item.Detach();
            }
            base.ClearItems();
        }
    }

    /// <summary>
    /// Holds the behaviours of each object.
    /// </summary>
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        /// <summary>
        /// The behaviours of the object, created on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
