using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace LantaDex.HMI.ShapeLib.Model
{
    /// <summary>
    /// A category of the shape library: a folder of symbol files.
    /// </summary>
    public class CategoryItem
    {
        /// <summary>
        /// The label shown for the category (the folder name).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The folder of the category.
        /// </summary>
        public string Path { get; set; }
    }

    /// <summary>
    /// The categories of a library.
    /// </summary>
    public class CategoryItemCollection : ObservableCollection<CategoryItem>
    {
    }

    /// <summary>
    /// The shape library of desktop or of web windows: one folder per category under ShapeLib\Desktop or
    /// ShapeLib\Web beside the program, each symbol a group kept as .xaml.
    /// </summary>
    public class Library
    {
        /// <summary>
        /// Loads the library's categories from its folder (creating the folder when missing).
        /// </summary>
        public Library(bool isWebHmi)
        {
            IsWebHmi = isWebHmi;
            RootPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShapeLib", isWebHmi ? "Web" : "Desktop");
            CategoryItems = new CategoryItemCollection();
            Directory.CreateDirectory(RootPath);
            foreach (var dir in Directory.GetDirectories(RootPath).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                CategoryItems.Add(new CategoryItem { Name = System.IO.Path.GetFileName(dir), Path = dir });
            }
        }

        /// <summary>
        /// Whether this is the web windows' library.
        /// </summary>
        public bool IsWebHmi { get; private set; }

        /// <summary>
        /// The folder that holds the category folders.
        /// </summary>
        public string RootPath { get; private set; }

        /// <summary>
        /// The extension of the symbol files.
        /// </summary>
        public string SymbolExtension
        {
            get { return ".xaml"; }
        }

        /// <summary>
        /// The categories.
        /// </summary>
        public CategoryItemCollection CategoryItems { get; private set; }

        /// <summary>
        /// The categories (the same list as CategoryItems).
        /// </summary>
        public CategoryItemCollection Categories
        {
            get { return CategoryItems; }
        }

        /// <summary>
        /// The category of that name, made (with its folder) when missing.
        /// </summary>
        public CategoryItem GetOrAddCategory(string name)
        {
            var item = CategoryItems.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (item == null)
            {
                item = new CategoryItem { Name = name, Path = System.IO.Path.Combine(RootPath, name) };
                Directory.CreateDirectory(item.Path);
                CategoryItems.Add(item);
            }
            return item;
        }
    }
}
