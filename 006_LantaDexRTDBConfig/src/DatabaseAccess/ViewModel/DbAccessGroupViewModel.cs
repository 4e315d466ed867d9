/*
 * Keeps a DbGroup's list of DbItems as a collection of DbAccessViewModel children and a dictionary
 * of the same items keyed by name. One lazily created static instance is shared, and it is
 * replaced whenever a different DbGroup is requested. Add, insert and delete each change Children
 * and the dictionary together, flush the buffered collection and set IsChanged. Save rebuilds the
 * group's item list from Children only when IsChanged is set. New items either clone a
 * neighbouring child or take defaults, and their names are made unique against the dictionary
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.Resources;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.Database;

namespace LantaDex.RTDB.Config.DatabaseAccess.ViewModel
{
    public class DbAccessGroupViewModel : NotificationObject, IDisposable
    {
        #region Static Variable
        /// <summary>
        /// Guards the first creation of the shared instance.
        /// </summary>
        private static readonly object SynLockObject = new object();
        /// <summary>
        /// Shared instance bound to one DbGroup.
        /// </summary>
        private static DbAccessGroupViewModel _instance;
        #endregion

        #region Public Properties
        private BufferedObservableCollection<DbAccessViewModel> _children;

        public BufferedObservableCollection<DbAccessViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<DbAccessViewModel>()); }
        }

        public readonly DbGroup DbGroup;

        /// <summary>
        /// Must hold the same items as Children, keyed by Name. Init uses Add, so a group holding
        /// two items with the same name throws ArgumentException.
        /// </summary>
        private Dictionary<string,DbAccessViewModel>  _dbAccessViewModels;

        public Dictionary<string,DbAccessViewModel>  DbAccessViewModels
        {
            get { return _dbAccessViewModels ?? (_dbAccessViewModels = new Dictionary<string, DbAccessViewModel>()); }
        }

        /// <summary>
        /// Save does nothing unless this is true. Every add, insert and delete sets it, and Init
        /// and Save reset it.
        /// </summary>
        private bool _isChanged;

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        #endregion

        #region Life Cycles

        private DbAccessGroupViewModel(DbGroup dbGroup)
        {
            DbGroup = dbGroup;
            Init();
        }

        private void Init()
        {
            DbAccessViewModels.Clear();
            Children.Clear();
            if (DbGroup != null)
            {
                foreach (var dbitem in DbGroup.ChildDbItems)
                {
                    var accessViewModel = new DbAccessViewModel(dbitem, this);
                    Children.Add(accessViewModel);
                    DbAccessViewModels.Add(accessViewModel.Name, accessViewModel);
                }
            }
            // IsChanged is reset last, so a freshly loaded group is not written back by Save.
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// A null group returns null. With isNewInstance set, a separate view model is returned and
        /// the shared one is left untouched.
        /// </summary>
        public static DbAccessGroupViewModel GetInstance(DbGroup dbGroup, bool isNewInstance = false)
        {
            if (dbGroup == null)
                return null;

            if (isNewInstance)
                return new DbAccessGroupViewModel(dbGroup);

            if (_instance == null)
            {
                lock (SynLockObject)
                {
                    // Second check inside the lock, so two threads racing on the first call create
                    // only one instance.
                    if (_instance == null)
                        return _instance = new DbAccessGroupViewModel(dbGroup);
                }
            }

            // The comparison is by reference, so even an equal DbGroup held in a different object
            // replaces the shared instance and its unsaved edits.
            if (_instance != null && !ReferenceEquals(_instance.DbGroup, dbGroup))
            {
                Logger.Warn("DatabaseAccess model changed.");
                _instance = new DbAccessGroupViewModel(dbGroup);
            }

            return _instance;
        }

        public void Save()
        {
            if (IsChanged)
            {
                // The list is rebuilt in Children order, so reordering and deletions carry over.
                // Each child saves first, so its DbItem holds the edits before it is added.
                DbGroup.ChildDbItems.Clear();
                for (int i = 0; i < Children.Count; i++)
                {
                    Children[i].Save();
                    DbGroup.ChildDbItems.Add(Children[i].DbItem);
                }
                DbGroup.DbAppletContext.DbApplet.OnSave();
                IsChanged = false;
            }
        }

        public void Close()
        {
            Dispose();
        }

        public static void ClearStaticInstance()
        {
            _instance = null;
        }

        /// <summary>
        /// Only the static reference is cleared, even when this object is not the shared instance.
        /// </summary>
        public void Dispose()
        {
            _instance = null;
        }

        #endregion

        #region Do Command Methods

        /// <summary>
        /// Insert Database Access
        /// </summary>
        /// <returns></returns>
        public DbAccessViewModel AddDbAccessViewModel()
        {
            // Count - 1 clones the last child. With no children the index is -1, and
            // CreatNewDbItem falls back to defaults.
            var dbAccess = CreatNewDbItem(Children.Count - 1);
            var dbAccessViewModel = new DbAccessViewModel(dbAccess, this);
            Children.Add(dbAccessViewModel);

            // The generated name is checked against these keys, so normally this is an Add; the
            // else branch overwrites an existing entry.
            if (!DbAccessViewModels.ContainsKey(dbAccessViewModel.Name))
            {
                DbAccessViewModels.Add(dbAccessViewModel.Name, dbAccessViewModel);
            }
            else
            {
                DbAccessViewModels[dbAccessViewModel.Name] = dbAccessViewModel;
            }

            Children.Flush();

            IsChanged = true;

            return dbAccessViewModel;
        }

        /// <summary>
        /// Insert Database Access
        /// </summary>
        /// <returns></returns>
        public DbAccessViewModel InsertDbAccessViewModel(System.Collections.IList selectedModels)
        {
            int index = 0;

            // A single selection that holds no DbAccessViewModel falls back to appending at the
            // end.
            if (selectedModels.Count == 1 && !selectedModels.OfType<DbAccessViewModel>().Any())
            {
                return AddDbAccessViewModel();
            }

            if (selectedModels.Count > 0)
            {
                // Last throws when the selection holds several entries and none is a
                // DbAccessViewModel. Selecting the child at 2 clones Children[2] and inserts the
                // copy at 2, which pushes the original to 3. Index 0 is moved to 1.
                index = Children.IndexOf(selectedModels.OfType<DbAccessViewModel>().Last());
                index = (index == 0) ? 1 : index;
            }

            var dbAccess = CreatNewDbItem(index);
            var dbAccessViewModel = new DbAccessViewModel(dbAccess, this);
            Children.Insert(index, dbAccessViewModel);

            if (!DbAccessViewModels.ContainsKey(dbAccessViewModel.Name))
            {
                DbAccessViewModels.Add(dbAccessViewModel.Name, dbAccessViewModel);
            }
            else
            {
                DbAccessViewModels[dbAccessViewModel.Name] = dbAccessViewModel;
            }

            Children.Flush();

            IsChanged = true;

            return dbAccessViewModel;
        }

        /// <summary>
        /// Creat New DbItem
        /// </summary>
        /// <returns></returns>
        internal DbItem CreatNewDbItem(int index)
        {
            // Any index outside Children yields a default item instead of a clone.
            if (index < 0 || !(index < Children.Count))
            {
                return CreateDbItem();
            }
            return CreatDbItem(Children[index]);
        }

        private DbItem CreateDbItem()
        {
            return new DbItem
            {
                Name = GenerateChildItemDefaultUniqueName(String.Empty),
                IsPaging = true,
                MaxPagingCount = 50
            };
        }

        internal DbItem CreatDbItem(DbAccessViewModel dbAccessViewModel, bool isGenerateUniqueName = true)
        {
            if (dbAccessViewModel == null)
            {
                return CreateDbItem();
            }
            // The copy carries the source's settings, and only its name changes below.
            var dbItem = dbAccessViewModel.Clone();
            if (isGenerateUniqueName)
            {
                var tag = GenerateChildItemDefaultUniqueName(dbAccessViewModel.Name);
                dbItem.Name = tag;
                // When the generated name equals the source's own name, which only happens if that
                // name is not a key, the default base name is used instead.
                if (dbItem.Name == dbAccessViewModel.Name)
                {
                    dbItem.Name = GenerateChildItemDefaultUniqueName(String.Empty);
                }
            }
            return dbItem;
        }

        /// <summary>
        /// Delete Database Access
        /// </summary>
        public DbAccessViewModel DeleteDbAccessViewModel(System.Collections.IList selectedModels)
        {
            // Holds the position of the last removed child, so a neighbour can be returned for
            // reselection.
            int index = -1;
            // Each pass handles selectedModels[0]. Entries that are not view models, or are not in
            // Children, are dropped from the selection and skipped.
            while (selectedModels.Count > 0)
            {
                var dbAccessViewModel = selectedModels[0] as DbAccessViewModel;
                if (null == dbAccessViewModel)
                {
                    selectedModels.RemoveAt(0);
                    continue;
                }
                index = Children.IndexOf(dbAccessViewModel);
                if (index < 0)
                {
                    selectedModels.RemoveAt(0);
                    continue;
                }

                int count = selectedModels.Count;
                DbAccessViewModels.Remove(dbAccessViewModel.Name);
                Children.RemoveAt(index);

                // Removing the child may already shrink a bound selection; only when it did not is
                // the entry removed here, so no item is skipped.
                if (count == selectedModels.Count)
                {
                    selectedModels.RemoveAt(0);
                }
            }

            Children.Flush();

            IsChanged = true;
            // Deleting the last of 3 children, at index 2, leaves 2 children, so index becomes 1.
            // An empty list or a pass that removed nothing returns null.
            if (index >= Children.Count)
            {
                index = Children.Count - 1;
            }

            return index >= 0 ? Children[index] : null;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Init Name
        /// </summary>
        /// <param name="basename"></param>
        /// <returns></returns>
        private string GenerateChildItemDefaultUniqueName(string basename = "")
        {
            // An empty base takes the resource's default name.
            if (basename=="")
            {
                basename = Resource.DatabaseAccess;
            }
            basename = ConverHelper.SpiltName(basename, "");
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// Tries the base name itself, then the base followed by 1, 2 and so on. With "X" and "X1"
        /// taken the result is "X2". Keys are compared case-sensitively.
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            var tag = baseName;
            var index = 1;
            string name;
            while (true)
            {
                if (!DbAccessViewModels.ContainsKey(tag))
                {
                    name= tag;
                    break;
                }

                tag = string.Format("{0}{1}", baseName, index);
                index++;
            }

            return name;
        }
        #endregion
    }
}
