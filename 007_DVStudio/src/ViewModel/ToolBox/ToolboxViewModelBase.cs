/*
 * Holds the toolbox's item collections in static properties, one per category, so every view model
 * deriving from this class shares them. A derived class fills them, and GetItem then finds an item
 * by its name. Two more static flags hold the visibility of the mobile and quick groups.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using LantaDex.HMI.MainControl;
using DVStudio.Resources;

namespace DVStudio.ViewModel.ToolBox
{
    public class ToolboxViewModelBase : ViewModelBase

    {
        public static ObservableCollection<GroupViewItemEx> BasicGraphicItems { get; set; }
        public static ObservableCollection<GroupViewItemEx> WindowGraphicItems { get; set; }
        public static ObservableCollection<GroupViewItemEx> ExtendGraphicItems { get; set; }
        public static ObservableCollection<GroupViewItemEx> MobileGraphicItems { get; set; }
        public static ObservableCollection<GroupViewItemEx> QuickGraphicItems { get; set; }

        /// <summary>
        /// Reads and writes the backing field below, so the mobile group starts Collapsed until
        /// something sets it.
        /// </summary>
        public static Visibility MobileGraphicVisibiltiy
        {
            get => _mobileGraphicVisibiltiy;
            set => _mobileGraphicVisibiltiy = value;
        }

        private static Visibility _mobileGraphicVisibiltiy = Visibility.Collapsed;
        public static Visibility QuickGraphicVisibiltiy { get; set; } = Visibility.Visible;

        /// <summary>
        /// Chooses the collection from the name's prefix and returns the item whose Name equals the
        /// whole name exactly (ordinal, case-sensitive). For example, "ExtendPieChart" searches
        /// ExtendGraphicItems. An unknown prefix yields null, and so does a name missing from the
        /// chosen collection. Quick items are never searched. The chosen collection must already be
        /// assigned.
        /// </summary>
        public GroupViewItemEx GetItem(string name)
        {
            if (name.StartsWith("Basic"))
            {
                return BasicGraphicItems.FirstOrDefault(item =>
                    string.Equals(item.Name, name));
            }

            if (name.StartsWith("Window"))
            {
                return WindowGraphicItems.FirstOrDefault(item =>
                    string.Equals(item.Name, name));
            }

            if (name.StartsWith("Extend"))
            {
                return ExtendGraphicItems.FirstOrDefault(item =>
                    string.Equals(item.Name, name));
            }

            if (name.StartsWith("Mobile"))
            {
                return MobileGraphicItems.FirstOrDefault(item =>
                    string.Equals(item.Name, name));
            }

            return null;
        }
    }

    /// <summary>
    /// Pairs one item's caption with its icon URI; the web toolbox uses it as the value type of its
    /// item tables.
    /// </summary>
    public class ToolBoxItem{
        public string ItemName { get; set; }
        public string IconPath { get; set; }
    }
}
