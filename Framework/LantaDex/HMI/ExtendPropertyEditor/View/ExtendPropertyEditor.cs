using System;
using System.Collections;
using LantaDex.HMI.AnimationEditor.View;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel;
using SCADA.HMI.Windows.HMIGroups;

namespace LantaDex.HMI.ExtendPropertyEditor.View
{
    /// <summary>
    /// The extended properties of the selected group; removing one tells the designer
    /// (ExtendPropertyDelete) and raises PropertyChanged with the group as sender.
    /// </summary>
    public class ExtendPropertyEditor : ElementListEditor
    {
        public ExtendPropertyEditor()
        {
            DisplayMember = "Name";
        }

        /// <summary>
        /// Raised after an edit, with the edited group as sender.
        /// </summary>
        public event EventHandler PropertyChanged;

        protected override IEnumerable Items(object element)
        {
            var group = element as HMIGroup;
            return group == null ? null : group.ExtendProperties;
        }

        protected override void Remove(object element, object item)
        {
            var property = (ExtendProperty)item;
            ((HMIGroup)element).ExtendProperties.Remove(property);
            ExtendPropertyEditorViewModel.OnExtendPropertyDelete(element, property);
            PropertyChanged?.Invoke(element, EventArgs.Empty);
        }
    }
}
