/*
 * Keeps an editable list of RTSP video source rows over an RtspVideoSourceCollection. The rows
 * live in Children, which the view shows, and in a name dictionary that ignores case and is used
 * to build unique default names. A static instance caches the view model for one collection, and
 * GetInstance replaces it when asked about a different collection. Add, insert and delete change
 * Children and the dictionary, flush the buffered collection and set IsChanged. Save then rewrites
 * the collection from the rows in order and saves the applet, but only when IsChanged is set.
 */
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using SCADA.RTDB.Model.RtspVideo;
using SCADA.RTDB.Framework;
using System.Collections;
using System.Collections.Specialized;

namespace LantaDex.RTDB.Config.RtspVideo.ViewModel
{
    public class RtspVideoSourceViewMode : NotificationObject
    {
        /// <summary>
        /// Lock for the check-and-create in GetInstance and the check in ContainedInstance.
        /// </summary>
        private static readonly object SynLockObject = new object();
        private BufferedObservableCollection<RtspVideoSourceItemViewMode> _children;
        /// <summary>
        /// Holds the first row registered under each name; a later row with the same name, ignoring
        /// case, is not added.
        /// </summary>
        Dictionary<string, RtspVideoSourceItemViewMode> rtspVideoSourceItemeViewModels;
        private bool _isChanged;
        private static RtspVideoSourceViewMode _instance;
        /// <summary>
        /// The collection being edited; GetInstance compares it with != to decide whether the
        /// cached instance can be reused.
        /// </summary>
        private RtspVideoSourceCollection rtspVideoSource;
        public RtspVideoSourceCollection RtspVideoSource
        {
            get { return rtspVideoSource; }
            set { rtspVideoSource = value; }
        }

        /// <summary>
        /// Removes the handler before dropping the cached instance, so the old instance no longer
        /// reacts to changes in Children.
        /// </summary>
        internal static void ClearStaticInstance()
        {
            if (_instance != null)
            {
                _instance.Children.CollectionChanged -= _instance.Children_CollectionChanged;
                _instance = null;
            }
        }

        public BufferedObservableCollection<RtspVideoSourceItemViewMode> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new BufferedObservableCollection<RtspVideoSourceItemViewMode>();
                }

                return _children;
            }
        }
        /// <summary>
        /// Created on first use with InvariantCultureIgnoreCase, so "Cam" and "cam" count as the
        /// same name when unique names are generated.
        /// </summary>
        public Dictionary<string, RtspVideoSourceItemViewMode> RtspVideoSourceItemViewModels
        {
            get
            {
                if (rtspVideoSourceItemeViewModels == null)
                {
                    rtspVideoSourceItemeViewModels = new Dictionary<string, RtspVideoSourceItemViewMode>(StringComparer.InvariantCultureIgnoreCase);
                }
                return rtspVideoSourceItemeViewModels;
            }
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Init runs before the handler is attached and ends by setting IsChanged to false, so a
        /// freshly loaded list counts as saved.
        /// </summary>
        public RtspVideoSourceViewMode(RtspVideoSourceCollection source)
        {
            rtspVideoSource = source;
            Init();
            Children.CollectionChanged += Children_CollectionChanged;
        }

        /// <summary>
        /// Runs for every change to Children, removals included, and each one sets IsChanged. A new
        /// row without a name gets a unique default name and is registered unless the name is
        /// already taken.
        /// </summary>
        void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems.OfType<RtspVideoSourceItemViewMode>())
                {
                    if (string.IsNullOrEmpty(item.Name))
                    {
                        item.Name = GenerateChildRtspVideoSourceItemeDefaultUniqueName("");
                    }

                    if (!RtspVideoSourceItemViewModels.ContainsKey(item.Name))
                    {
                        RtspVideoSourceItemViewModels.Add(item.Name, item);
                    }
                }
            }

            IsChanged = true;
        }

        /// <summary>
        /// With isNewInstance true a separate view model is returned and _instance is left alone.
        /// Otherwise the cached instance is reused only when it wraps the given collection, and a
        /// new one replaces it when it does not.
        /// </summary>
        public static RtspVideoSourceViewMode GetInstance(RtspVideoSourceCollection rtspVideoSourceCollection, bool isNewInstance = false)
        {
            if (rtspVideoSourceCollection == null) return null;
            if (isNewInstance)
                return new RtspVideoSourceViewMode(rtspVideoSourceCollection);
            lock (SynLockObject)
            {
                if (_instance == null || _instance.rtspVideoSource != rtspVideoSourceCollection)
                {
                    return _instance = new RtspVideoSourceViewMode(rtspVideoSourceCollection);
                }
                return _instance;
            }

        }

        /// <summary>
        /// Replaces the cached instance directly, without the lock; the previous instance keeps its
        /// handler on Children.
        /// </summary>
        public static void UpdateInstance(RtspVideoSourceViewMode viewMode)
        {
            _instance = viewMode;
        }

        internal static bool ContainedInstance(RtspVideoSourceCollection rtspVideoSourceCollection)
        {
            if (rtspVideoSourceCollection == null) return false;
            lock (SynLockObject)
            {
                if (_instance != null && _instance.rtspVideoSource == rtspVideoSourceCollection)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the handler and, when a collection is set, clears the static cache, so the next
        /// GetInstance call builds a new view model.
        /// </summary>
        public void Close()
        {
            Children.CollectionChanged -= Children_CollectionChanged;
            if (rtspVideoSource != null)
                _instance = null;
        }

        /// <summary>
        /// The row is registered under its generated name before this assignment, so the dictionary
        /// keeps the generated name as its key.
        /// </summary>
        public RtspVideoSourceItemViewMode AddRtspVideoSourceItem(string name)
        {
            RtspVideoSourceItemViewMode viewModel = AddRtspVideoSourceItem();
            viewModel.Name = name;
            return viewModel;
        }
        public RtspVideoSourceItemViewMode AddRtspVideoSourceItem()
        {
            // Count - 1 is the last row, so the new row is cloned from it with a new name and UID;
            // for example, with 3 rows it copies index 2. With no rows the value is -1, which
            // gives a fresh default row.
            RtspVideoSourceItem item = CreatNewRtspVideoSourceItem(Children.Count - 1);
            RtspVideoSourceItemViewMode viewModel = new RtspVideoSourceItemViewMode(item, this);

            Children.Add(viewModel);
            // Skips registration when the name is already in the dictionary, because
            // Dictionary.Add would throw on a duplicate key.
            if (!RtspVideoSourceItemViewModels.ContainsKey(viewModel.Name))
            {
                RtspVideoSourceItemViewModels.Add(viewModel.Name, viewModel);
            }
            Children.Flush();

            IsChanged = true;
            return viewModel;
        }

        /// <summary>
        /// Inserts a row cloned from the last selected row, at that row's position, which pushes
        /// the row down. A single selection that is not a source row appends instead. With nothing
        /// selected, the row is inserted at index 0, cloned from the row there if there is one.
        /// </summary>
        public RtspVideoSourceItemViewMode InsertRtspVideoSourceItem(IList selectedModels)
        {
            int index = 0;
            // A single selected item that is not a source row adds the new row at the end.
            if (selectedModels.Count == 1 && !selectedModels.OfType<RtspVideoSourceItemViewMode>().Any())
            {
                return AddRtspVideoSourceItem();
            }

            if (selectedModels.Count > 0)
            {
                // Last refers to the order of the selection list, not to the position of rows;
                // rows selected at positions 4 and then 1 give index 1.
                index = Children.IndexOf(selectedModels.OfType<RtspVideoSourceItemViewMode>().Last());
            }
            // An empty list uses -1, so the new row is a fresh default one inserted at index 0.
            RtspVideoSourceItem item = CreatNewRtspVideoSourceItem(Children.Count == 0 ? -1 : index);
            RtspVideoSourceItemViewMode viewModel = new RtspVideoSourceItemViewMode(item, this);

            Children.Insert(index, viewModel);
            if (!RtspVideoSourceItemViewModels.ContainsKey(viewModel.Name))
            {
                RtspVideoSourceItemViewModels.Add(viewModel.Name, viewModel);
            }

            Children.Flush();
            IsChanged = true;
            return viewModel;
        }

        internal RtspVideoSourceItem CreatNewRtspVideoSourceItem(int index)
        {
            // -1 means there is no template row to clone from.
            return CreatNewRtspVideoSourceItem(index == -1 ? null : Children[index]);
        }


        /// <summary>
        /// Clones the template when one is given. With isGenerateUniqueName the clone gets a name
        /// derived from the template's name and a new UID; without it, the clone keeps both.
        /// </summary>
        internal RtspVideoSourceItem CreatNewRtspVideoSourceItem(RtspVideoSourceItemViewMode rtspVideoSourceItem, bool isGenerateUniqueName = true)
        {
            RtspVideoSourceItem item;
            if (rtspVideoSourceItem == null)
            {
                item = new RtspVideoSourceItem()
                {
                    Name = GenerateChildRtspVideoSourceItemeDefaultUniqueName(""),
                    UID = Guid.NewGuid().ToString()
                };
                return item;
            }
            else
            {
                item = rtspVideoSourceItem.Clone();
                if (isGenerateUniqueName)
                {
                    string newName = GenerateChildRtspVideoSourceItemeDefaultUniqueName(item.Name);
                    item.Name = newName;
                    // If the derived name comes back equal to the template's name, the default
                    // base name is used instead.
                    if (item.Name == rtspVideoSourceItem.Name)
                    {
                        item.Name = GenerateChildRtspVideoSourceItemeDefaultUniqueName("");
                    }
                    item.UID = Guid.NewGuid().ToString();
                }

                return item;
            }
        }


        /// <summary>
        /// Empties the selectedModels list passed in while it works, and returns the row that takes
        /// the place of the last deleted one.
        /// </summary>
        public RtspVideoSourceItemViewMode DeleteRtspVideoSourceItemViewModel(System.Collections.IList selectedModels)
        {
            int index = -1;
            var names = new List<string>();
            while (selectedModels.Count > 0)
            {
                RtspVideoSourceItemViewMode viewModel = selectedModels[0] as RtspVideoSourceItemViewMode;
                if (viewModel != null)
                {
                    index = Children.IndexOf(viewModel);
                    if (index >= 0)
                    {
                        int count = selectedModels.Count;
                        RtspVideoSourceItemViewModels.Remove(viewModel.Name);
                        Children.RemoveAt(index);
                        names.Add(viewModel.Name);

                        // If removing the row already shrank selectedModels, the first entry is
                        // not removed again, because that would skip the next selected row.
                        if (count == selectedModels.Count)
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        selectedModels.RemoveAt(0);
                    }
                }
                else
                {
                    selectedModels.RemoveAt(0);
                }

                Children.Flush();
            }

            IsChanged = true;
            // The returned row sits at the index of the last handled row, kept within the list.
            // For example, deleting the last of 5 rows, at index 4, leaves 4 rows, so index 3 is
            // returned. If no row remains, or the last entry was not found, the result is null.
            if (index >= Children.Count)
            {
                index = Children.Count - 1;
            }

            return index >= 0 ? Children[index] : null;
        }

        public void Save()
        {
            // Does nothing unless a change has been recorded since Init or the last Save.
            if (IsChanged)
            {
                // The collection is rebuilt from scratch in the order of Children, after each row
                // has saved its own edits into its item.
                rtspVideoSource.Clear();

                var rtspVideoSourceItems = Children.ToList();

                foreach (var rtspVideoSourceItem in rtspVideoSourceItems)
                {
                    rtspVideoSourceItem.Save();
                    rtspVideoSource.Add(rtspVideoSourceItem.RtspVideoSourceItem);
                }
                var applet = GetRtspVideoApplet();
                applet.RtspVideoConfiguration.RtspVideoSource = rtspVideoSource;
                applet.OnSave();
                IsChanged = false;
            }
        }

        private RtspVideoApplet GetRtspVideoApplet()
        {
            Project project = ProjectManager.CreateInstance().CurrentProject;
            // Gives null when no project is open.
            if (project == null) return null;
            RtspVideoApplet applet = (RtspVideoApplet)project.ProjectContext.GetServerApplet(typeof(RtspVideoApplet));

            return applet;
        }

        /// <summary>
        /// Rebuilds the rows from the collection; for each name, ignoring case, the first item is
        /// the one registered in the dictionary. The buffer is then cleared and IsChanged reset, so
        /// the load itself is not a pending change.
        /// </summary>
        public void Init()
        {
            Children.Clear();
            RtspVideoSourceItemViewModels.Clear();
            foreach (RtspVideoSourceItem item in rtspVideoSource)
            {
                RtspVideoSourceItemViewMode viewModel = new RtspVideoSourceItemViewMode(item, this);
                Children.Add(viewModel);
                if (!RtspVideoSourceItemViewModels.ContainsKey(item.Name))
                {
                    RtspVideoSourceItemViewModels.Add(item.Name, viewModel);
                }
            }

            Children.ClearBuffer();
            IsChanged = false;
        }



        string GenerateChildRtspVideoSourceItemeDefaultUniqueName(string basename = "")
        {
            // An empty base is replaced by the default name from resources, and the result is
            // passed through ConverHelper.SpiltName before numbering.
            if (basename == "") basename = Resources.Resource.RtspVideoSourceName;
            basename = ConverHelper.SpiltName(basename, "");
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// Tries the base name first, then the base with 1, 2 and so on appended. For example, with
        /// "Camera" and "Camera1" already taken, the result is "Camera2".
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            string name = baseName;
            var index = 1;
            while (true)
            {
                if (!RtspVideoSourceItemViewModels.ContainsKey(name))
                {
                    return name;
                }

                name = String.Format("{0}{1}", baseName, index);
                index++;
            }
        }
    }
}
