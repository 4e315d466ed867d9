/*
 * Backs the language settings. A static constructor builds a filtered, ordered list of all .NET
 * cultures. Each instance reads the default, run and development cultures and the stored language
 * order from ResourceManagerment. SelectedCultureInfos starts with the default culture, followed
 * by the stored languages known to ResCultureInfo.CultureInfos. NonSelectedCultureInfos holds the
 * rest of AllCultureInfos, and AddCulture, InsertCulture and DelCulture move cultures between the
 * two lists. Save sends the selected names and the three chosen cultures back to
 * ResourceManagerment, refreshes all resource views and then saves.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;


namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public class ResourceConfigViewModel : NotificationObject
    {
        private readonly ResourceManagerment _resourceManagerment;
        private ObservableCollection<CultureInfo> _nonSelectedCultureInfos;
        private bool _canDelete;
        private CultureInfo _devCulture;
        private CultureInfo _runCulture;
        private CultureInfo _defaultCulture;
        private ObservableCollection<CultureInfo> _selectedCultureInfos;
        private string _runCultureEn;
        private string _devCultureEn;
        /// <summary>
        /// Shared by all instances and by the resource view models' Excel import, which matches
        /// column headers against EnglishName.
        /// </summary>
        public static List<CultureInfo> AllCultureInfos { get; set; }

        static ResourceConfigViewModel()
        {
            AllCultureInfos = CultureInfo.GetCultures(CultureTypes.AllCultures).ToList();
            // Sorted ordinally by EnglishName before the removals below.
            AllCultureInfos.Sort((info, cultureInfo) => string.CompareOrdinal(info.EnglishName, cultureInfo.EnglishName));
            // Exactly one culture with an empty Name is removed. It is the entry at index 150 if
            // that entry's Name is empty, otherwise the first such entry found.
            if (string.IsNullOrEmpty(AllCultureInfos[150].Name))
            {
                AllCultureInfos.RemoveAt(150);
            }
            else
            {
                var cul = AllCultureInfos.FirstOrDefault(info => string.IsNullOrEmpty(info.Name));
                AllCultureInfos.Remove(cul);
            }
            // Drops every culture whose EnglishName contains a parenthesis, unless it starts with
            // "Chinese". The next line then removes every "Chinese" entry except zh-CN, en and
            // zh-CHT.
            AllCultureInfos.RemoveAll(info => info.EnglishName.Contains("(") && !info.EnglishName.StartsWith("Chinese"));
            AllCultureInfos.RemoveAll(info => info.EnglishName.StartsWith("Chinese") && info.Name != "zh-CN" && info.Name != "en" && info.Name != "zh-CHT");
            SortCultureList();
        }

        private static void SortCultureList()
        {
            // Collects zh-CN, en and zh-CHT in their current sorted order, removes them and
            // reinserts them at index 0. They then lead the list in the same relative order, while
            // the rest stays sorted by EnglishName.
            var remove = new List<CultureInfo>();
            foreach (var info in AllCultureInfos)
            {
                if (info.Name == "zh-CN" || info.Name == "en" ||
                    info.Name == "zh-CHT")
                {
                    remove.Add(info);
                }
            }
            foreach (var cultureInfo in remove)
            {
                if (AllCultureInfos.Contains(cultureInfo))
                {
                    AllCultureInfos.Remove(cultureInfo);
                }
            }
            AllCultureInfos.InsertRange(0, remove);
        }

        public ResourceConfigViewModel(ResourceManagerment resourceManagerment)
        {
            _resourceManagerment = resourceManagerment;
            // The default culture is written to the field directly, which bypasses the
            // CanChangeDefaultLanguage check in the setter. RunCulture and DevCulture go through
            // their setters, so their EnglishName strings are filled too.
            _defaultCulture = new CultureInfo(_resourceManagerment.GetDefaultCulture());
            RunCulture = new CultureInfo(_resourceManagerment.GetRunCulture());
            DevCulture = new CultureInfo(_resourceManagerment.GetDevCulture());
            SelectedCultureInfos = new ObservableCollection<CultureInfo>();
            // The default culture is always first. Stored names equal to it, or missing from
            // ResCultureInfo.CultureInfos, are skipped, so it appears only once.
            SelectedCultureInfos.Add(DefaultCulture);
            var names = _resourceManagerment.GetLanguageSort();
            foreach (var name in names)
            {
                if (!string.Equals(name, DefaultCulture.Name) && ResCultureInfo.CultureInfos.ContainsKey(name))
                {
                    SelectedCultureInfos.Add(new CultureInfo(name));
                }
             
            }
            // Except uses CultureInfo equality, so the newly constructed instances still remove
            // their matching cultures from the available list.
            NonSelectedCultureInfos = AllCultureInfos.Except(SelectedCultureInfos).ToObservableCollection();
            CanDelete = false;
        }

        #region 属性
        public CultureInfo DefaultCulture
        {
            get
            {
                return _defaultCulture;
            }

            set
            {
                // Assigning an equal culture does nothing. Any other value goes through the check
                // in SetDefaultCulture.
                if (!Equals(_defaultCulture, value))
                {
                    SetDefaultCulture(value);
                }  
            }
        }

        /// <summary> 默认语言combox
        /// 
        /// </summary>
        public List<CultureInfo> DefaultCultureList
        {
            // A new list is built on every get from the values of
            // ResCultureInfo.SysResourceSupportCultureInfos.
            get { return ResCultureInfo.SysResourceSupportCultureInfos.Values.ToList(); }
        }

        private void SetDefaultCulture( CultureInfo value)
        {
            // If ResourceManagerment allows the change, the culture is moved to position 0 of
            // SelectedCultureInfos, then the field is set and the change is raised. If it refuses,
            // the field stays unchanged and one of two messages is shown. Which message depends on
            // whether the culture is among the values of ResCultureInfo.CultureInfos.
            if (_resourceManagerment.CanChangeDefaultLanguage(value.Name))
            {
                InsertCulture(value);
                _defaultCulture = value;
                RaisePropertyChanged("DefaultCulture");
            }
            else
            {
                if (ResCultureInfo.CultureInfos.ContainsValue(value))
                {
                    MessageBox.Show(Resource.SetDefaultLanguageFailure);
                }
                else
                {
                    MessageBox.Show(Resource.SetDefaultLanguageFailure1);
                }
                
            }
           
        }

        /// <summary> 运行语言
        /// 
        /// </summary>
        public CultureInfo RunCulture
        {
            get { return _runCulture; }
            set
            {
                _runCulture = value;
                // Also sets RunCultureEn, which raises its own change notification. A null value
                // throws here.
                RunCultureEn = _runCulture.EnglishName;
                RaisePropertyChanged("RunCulture");
            }
        }

        public string RunCultureEn
        {
            get { return _runCultureEn; }
            set
            {
                _runCultureEn = value;
                RaisePropertyChanged("RunCultureEn");
            }
        }

        /// <summary> 开发语言
        /// 
        /// </summary>
        public CultureInfo DevCulture
        {
            get { return _devCulture; }
            set
            {
                _devCulture = value;
                // Also sets DevCultureEn, which raises its own change notification. A null value
                // throws here.
                DevCultureEn = _devCulture.EnglishName;
                RaisePropertyChanged("DevCulture");
            }

        }

        public string DevCultureEn
        {
            get { return _devCultureEn; }
            set
            {
                _devCultureEn = value;
                RaisePropertyChanged("DevCultureEn");
            }
        }

        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                _canDelete = value;
                RaisePropertyChanged("CanDelete");
            }
        }

        public ObservableCollection<CultureInfo> NonSelectedCultureInfos
        {
            // The getter lazily creates an empty collection, so callers never get null. The setter
            // replaces the instance and raises the change.
            get { return _nonSelectedCultureInfos ?? (_nonSelectedCultureInfos = new ObservableCollection<CultureInfo>()); }

            set
            {
                _nonSelectedCultureInfos = value;
                RaisePropertyChanged("NonSelectedCultureInfos");
            }
        }

        public ObservableCollection<CultureInfo> SelectedCultureInfos
        {
            get
            {
                return _selectedCultureInfos ?? (_selectedCultureInfos = new ObservableCollection<CultureInfo>());
            }
            set
            {
                _selectedCultureInfos = value;
                RaisePropertyChanged("SelectedCultureInfos");
            }
        }
        #endregion

        public void AddCulture(CultureInfo cultureInfo)
        {
            // Moves a culture from the available list to the end of the selected list.
            NonSelectedCultureInfos.Remove(cultureInfo);
            SelectedCultureInfos.Add(cultureInfo);
        }

        /// <summary> 插入 默认添加到
        /// 
        /// </summary>
        public void InsertCulture(CultureInfo cultureInfo, int index = 0)
        {
            // In both branches the culture ends up exactly once at index in SelectedCultureInfos.
            // If it was already selected it is moved; otherwise it is taken out of
            // NonSelectedCultureInfos. For example, selected [en, fr] with InsertCulture(fr) gives
            // [fr, en].
            if (SelectedCultureInfos.Contains(cultureInfo))
            {
                SelectedCultureInfos.Remove(cultureInfo);
                SelectedCultureInfos.Insert(index, cultureInfo);
            }
            else
            {
                NonSelectedCultureInfos.Remove(cultureInfo);
                SelectedCultureInfos.Insert(index, cultureInfo);
            }
        }

        public void DelCulture(CultureInfo cultureInfo)
        {
            // The removed culture goes to the top of the available list, not back to its sorted
            // place.
            SelectedCultureInfos.Remove(cultureInfo);
            NonSelectedCultureInfos.Insert(0, cultureInfo);
        }

        public void Save(Dispatcher dispatcher)
        {
            // The culture names are sent in the order shown in SelectedCultureInfos. Then the
            // default, dev and run cultures are set with the dispatcher, all views are refreshed,
            // and only after that is everything saved.
            _resourceManagerment.UpdataCultures(SelectedCultureInfos.Select(o => o.Name).ToList());
            _resourceManagerment.SetCultures(DefaultCulture.Name, DevCulture.Name, RunCulture.Name, dispatcher);
            _resourceManagerment.RefreshAllResourceView();
            _resourceManagerment.Save();
        }
    }
}
