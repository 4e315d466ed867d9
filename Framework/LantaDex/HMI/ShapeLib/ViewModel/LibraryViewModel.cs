using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Markup;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.HMI.ShapeLib.Model;
using LantaDex.HMI.ShapeLib.View;
using SCADA.HMI.Windows.HMIGroups;

namespace LantaDex.HMI.ShapeLib.ViewModel
{
    /// <summary>
    /// A category of the library and its entries (the first is the pointer, which picks no symbol).
    /// </summary>
    public class CategoryViewModel : NotificationObject
    {
        private ShapeViewItem _selectedSymbol;

        public CategoryViewModel(CategoryItem item, string extension, bool isWebHmi)
        {
            Item = item;
            IsWebHmi = isWebHmi;
            AllSymbols = new ObservableCollection<ShapeViewItem> { new ShapeViewItem { Name = "Pointer", Text = "Pointer" } };
            foreach (var file in Directory.GetFiles(item.Path, "*" + extension).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                AddSymbol(file);
            }
        }

        /// <summary>
        /// The category.
        /// </summary>
        public CategoryItem Item { get; private set; }

        /// <summary>
        /// The category's label.
        /// </summary>
        public string Name
        {
            get { return Item.Name; }
        }

        /// <summary>
        /// Whether the category is of the web library.
        /// </summary>
        public bool IsWebHmi { get; private set; }

        /// <summary>
        /// The entries, the pointer first.
        /// </summary>
        public ObservableCollection<ShapeViewItem> AllSymbols { get; private set; }

        /// <summary>
        /// The picked entry; picking one hands its symbol to the designers (the pointer hands none).
        /// </summary>
        public ShapeViewItem SelectedSymbol
        {
            get { return _selectedSymbol; }
            set
            {
                if (_selectedSymbol == value)
                {
                    return;
                }
                _selectedSymbol = value;
                RaisePropertyChanged("SelectedSymbol");
                string content = value == null ? null : value.SymbolContent;
                if (IsWebHmi)
                {
                    GalleryInfoHelper.OnGalleryJsonInfoChanged(content);
                }
                else
                {
                    GalleryInfoHelper.OnGalleryXamlInfoChanged(content);
                }
            }
        }

        /// <summary>
        /// Adds the entry of a symbol file.
        /// </summary>
        public ShapeViewItem AddSymbol(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            var item = new ShapeViewItem { Name = "Symbol", Text = name, SymbolPath = file };
            AllSymbols.Add(item);
            return item;
        }
    }

    /// <summary>
    /// The library shown in the shape library panel.
    /// </summary>
    public class LibraryViewModel : NotificationObject
    {
        public LibraryViewModel(Library model)
        {
            Model = model;
            Categories = new ObservableCollection<CategoryViewModel>(
                model.CategoryItems.Select(c => new CategoryViewModel(c, model.SymbolExtension, model.IsWebHmi)));
        }

        /// <summary>
        /// The library.
        /// </summary>
        public Library Model { get; private set; }

        /// <summary>
        /// The categories.
        /// </summary>
        public ObservableCollection<CategoryViewModel> Categories { get; private set; }

        /// <summary>
        /// Saves a group as a symbol of the category (made when missing) and shows it. A null group
        /// adds nothing.
        /// </summary>
        public void AddSymbolToCategory(HMIGroup group, string categoryName)
        {
            if (group == null || string.IsNullOrEmpty(categoryName))
            {
                return;
            }
            bool isNew = !Model.CategoryItems.Any(c => string.Equals(c.Name, categoryName, StringComparison.OrdinalIgnoreCase));
            var item = Model.GetOrAddCategory(categoryName);
            var category = Categories.FirstOrDefault(c => c.Item == item);
            if (category == null)
            {
                category = new CategoryViewModel(item, Model.SymbolExtension, Model.IsWebHmi);
                Categories.Add(category);
            }
            string baseName = string.IsNullOrEmpty(group.Name) ? "Symbol" : group.Name;
            string file = Path.Combine(item.Path, baseName + ".xaml");
            for (int i = 1; File.Exists(file); i++)
            {
                file = Path.Combine(item.Path, baseName + i + ".xaml");
            }
            File.WriteAllText(file, XamlWriter.Save(group));
            category.AddSymbol(file);
            if (isNew)
            {
                GalleryInfoHelper.OnGalleryGroupChanged();
            }
        }
    }
}
