using System;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event;
using SCADA.HMI.Windows.HMIGroups;

namespace LantaDex.HMI.ExtendPropertyEditor.ViewModel
{
    /// <summary>
    /// The edits of the extended property editor, told to the designer that records them.
    /// </summary>
    public static class ExtendPropertyEditorViewModel
    {
        /// <summary>
        /// Raised with the element and the property added to it.
        /// </summary>
        public static event Action<object, ExtendProperty> ExtendPropertyAdd;

        /// <summary>
        /// Raised with the element and the property removed from it.
        /// </summary>
        public static event Action<object, ExtendProperty> ExtendPropertyDelete;

        /// <summary>
        /// Raised with the element and the edit of one of its properties.
        /// </summary>
        public static event Action<object, ExtendPropertyEventArgs> ExtendPropertyValueChanged;

        public static void OnExtendPropertyAdd(object element, ExtendProperty property)
        {
            ExtendPropertyAdd?.Invoke(element, property);
        }

        public static void OnExtendPropertyDelete(object element, ExtendProperty property)
        {
            ExtendPropertyDelete?.Invoke(element, property);
        }

        public static void OnExtendPropertyValueChanged(object element, ExtendPropertyEventArgs args)
        {
            ExtendPropertyValueChanged?.Invoke(element, args);
        }
    }
}
