using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Delta.Windows.ControlCommon
{
    /// <summary>
    /// Base of the view models: raises <see cref="PropertyChanged"/> for a property named by a string or a lambda.
    /// </summary>
    [Serializable]
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the property of that name.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the property the lambda names.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var member = propertyExpression.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not name a property.", "propertyExpression");
            }
            RaisePropertyChanged(member.Member.Name);
        }
    }
}
