using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Delta.Windows.ControlCommon
{
    /// <summary>
    /// A view model that checks its properties against their validation attributes and tells the bound views of
    /// the errors (INotifyDataErrorInfo).
    /// </summary>
    [Serializable]
    public abstract class NotificationObjectWithErrorInfo : NotificationObject, INotifyDataErrorInfo
    {
        [NonSerialized]
        private Dictionary<string, List<string>> _errors;

        private Dictionary<string, List<string>> Errors
        {
            get { return _errors ?? (_errors = new Dictionary<string, List<string>>()); }
        }

        [field: NonSerialized]
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// True while a property holds an invalid value.
        /// </summary>
        public bool HasErrors
        {
            get { return Errors.Values.Any(e => e.Count > 0); }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            List<string> errors;
            return string.IsNullOrEmpty(propertyName) ? Errors.Values.SelectMany(e => e).ToList()
                : Errors.TryGetValue(propertyName, out errors) ? errors : new List<string>();
        }

        /// <summary>
        /// Checks every property; with raise, the views are told the errors. True when all are valid.
        /// </summary>
        public bool Validate(bool raise)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(this, new ValidationContext(this), results, true);
            var names = Errors.Keys.ToList();
            Errors.Clear();
            foreach (var result in results)
            {
                foreach (var name in result.MemberNames.DefaultIfEmpty(string.Empty))
                {
                    AddError(name, result.ErrorMessage);
                }
            }
            if (raise)
            {
                foreach (var name in names.Union(Errors.Keys))
                {
                    OnErrorsChanged(name);
                }
            }
            return results.Count == 0;
        }

        /// <summary>
        /// Checks the value of one property (shown to the user as displayName); with raise, the views are told.
        /// True when it is valid.
        /// </summary>
        public bool ValidateProperty(string propertyName, string displayName, object value, bool raise = true)
        {
            var results = new List<ValidationResult>();
            var context = new ValidationContext(this) { MemberName = propertyName, DisplayName = displayName ?? propertyName };
            bool valid = Validator.TryValidateProperty(value, context, results);
            Errors.Remove(propertyName);
            foreach (var result in results)
            {
                AddError(propertyName, result.ErrorMessage);
            }
            if (raise)
            {
                OnErrorsChanged(propertyName);
            }
            return valid;
        }

        /// <summary>
        /// Forgets the errors of a property.
        /// </summary>
        protected void ClearErrors(string propertyName)
        {
            if (Errors.Remove(propertyName))
            {
                OnErrorsChanged(propertyName);
            }
        }

        private void AddError(string propertyName, string message)
        {
            List<string> errors;
            if (!Errors.TryGetValue(propertyName, out errors))
            {
                errors = new List<string>();
                Errors[propertyName] = errors;
            }
            errors.Add(message);
        }

        protected void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            RaisePropertyChanged("HasErrors");
        }
    }
}
