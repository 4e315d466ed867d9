using System.Collections;
using System.Collections.ObjectModel;
using LantaDex.HMI.Core.HMI.Core;
using SCADA.HMI.Windows.HMIFaceplate;

namespace LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate
{
    /// <summary>
    /// An element of a panel template that a configuration row stands for.
    /// </summary>
    public interface IFaceplateElement
    {
        HMIElement Element { get; }
    }

    /// <summary>
    /// One list of a template's slots (extended properties, custom animations, events or
    /// variables), edited in place: the list is the template's own.
    /// </summary>
    public abstract class ConfigFaceplateListViewModel
    {
        protected ConfigFaceplateListViewModel(HMIFaceplateTemplate faceplate)
        {
            Faceplate = faceplate;
        }

        /// <summary>
        /// The template.
        /// </summary>
        public HMIFaceplateTemplate Faceplate { get; private set; }

        /// <summary>
        /// The title of the list.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// The slots.
        /// </summary>
        public abstract IList Items { get; }

        /// <summary>
        /// Adds a slot of a name no other slot of the list has.
        /// </summary>
        public abstract void Add();
    }

    /// <summary>
    /// The extended properties of a template.
    /// </summary>
    public class ConfigExtendPropertyViewModel : ConfigFaceplateListViewModel
    {
        public ConfigExtendPropertyViewModel(HMIFaceplateTemplate faceplate) : base(faceplate)
        {
        }

        public override string Title { get { return "Properties"; } }

        public override IList Items { get { return Faceplate.ExtendProperties; } }

        public override void Add()
        {
            Faceplate.ExtendProperties.Add(new SCADA.HMI.Windows.HMIGroups.ExtendProperty { Name = FaceplateNames.Unique("Property", Items) });
        }
    }

    /// <summary>
    /// The custom animations of a template.
    /// </summary>
    public class ConfigCustomAnimationViewModel : ConfigFaceplateListViewModel
    {
        public ConfigCustomAnimationViewModel(HMIFaceplateTemplate faceplate) : base(faceplate)
        {
        }

        public override string Title { get { return "Animations"; } }

        public override IList Items { get { return Faceplate.CustomAnimations; } }

        public override void Add()
        {
            Faceplate.CustomAnimations.Add(new CustomAnimation { Name = FaceplateNames.Unique("Animation", Items) });
        }
    }

    /// <summary>
    /// The custom events of a template.
    /// </summary>
    public class ConfigCustomEventViewModel : ConfigFaceplateListViewModel
    {
        public ConfigCustomEventViewModel(HMIFaceplateTemplate faceplate) : base(faceplate)
        {
        }

        public override string Title { get { return "Events"; } }

        public override IList Items { get { return Faceplate.CustomEvents; } }

        public override void Add()
        {
            Faceplate.CustomEvents.Add(new CustomEvent { Name = FaceplateNames.Unique("Event", Items) });
        }
    }

    /// <summary>
    /// The custom variables of a template.
    /// </summary>
    public class ConfigCustomVarViewModel : ConfigFaceplateListViewModel
    {
        public ConfigCustomVarViewModel(HMIFaceplateTemplate faceplate) : base(faceplate)
        {
        }

        public override string Title { get { return "Variables"; } }

        public override IList Items { get { return Faceplate.CustomVariables; } }

        public override void Add()
        {
            Faceplate.CustomVariables.Add(new CustomVariable { Name = FaceplateNames.Unique("Var", Items) });
        }
    }

    /// <summary>
    /// The four lists of a template's configuration.
    /// </summary>
    public class ConfigFaceplateViewModel
    {
        public ConfigFaceplateViewModel(ConfigExtendPropertyViewModel extendProperty, ConfigCustomAnimationViewModel customAnimation,
            ConfigCustomEventViewModel customEvent, ConfigCustomVarViewModel customVar)
        {
            Lists = new ObservableCollection<ConfigFaceplateListViewModel> { extendProperty, customAnimation, customEvent, customVar };
        }

        public ObservableCollection<ConfigFaceplateListViewModel> Lists { get; private set; }
    }

    internal static class FaceplateNames
    {
        /// <summary>
        /// The prefix followed by the lowest number no item of the list is named.
        /// </summary>
        internal static string Unique(string prefix, IList items)
        {
            var names = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (object item in items)
            {
                var property = item.GetType().GetProperty("Name");
                names.Add(property == null ? null : property.GetValue(item) as string ?? string.Empty);
            }
            int i = 1;
            while (names.Contains(prefix + i))
            {
                i++;
            }
            return prefix + i;
        }
    }
}
