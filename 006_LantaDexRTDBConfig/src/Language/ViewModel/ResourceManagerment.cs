using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ResourceHelpers;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    /// <summary>
    /// The open project's multi-language resources: its languages, and one view model per kind of resource
    /// (and for the system texts), made when first asked for.
    /// </summary>
    public class ResourceManagerment
    {
        private static ResourceManagerment _instance;
        private readonly ResourceApplet _applet;

        private ResourceManagerment(ResourceApplet applet)
        {
            _applet = applet;
            ResCultureInfo.SetCultures(GetLanguageSort());
        }

        /// <summary>
        /// The manager of the open project (a new one when another project was opened).
        /// </summary>
        public static ResourceManagerment GetInstance()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            var applet = project?.ServerApplets["Resource"] as ResourceApplet ?? project?.AddApplet("Resource", "", false, false, false) as ResourceApplet;
            if (_instance == null || _instance._applet != applet)
            {
                _instance = new ResourceManagerment(applet ?? new ResourceApplet());
            }
            return _instance;
        }

        /// <summary>
        /// The project's own resources.
        /// </summary>
        public ResourceGroup ResourceGroup
        {
            get { return _applet.RootGroup; }
        }

        /// <summary>
        /// The open view models of the project's resources, by kind.
        /// </summary>
        public Dictionary<ResourceType, ResourceViewModelBase> ResourceViewModels { get; } = new Dictionary<ResourceType, ResourceViewModelBase>();

        /// <summary>
        /// The open view models of the system texts, by kind.
        /// </summary>
        public Dictionary<ResourceType, ResourceViewModelBase> SysResourceViewModels { get; } = new Dictionary<ResourceType, ResourceViewModelBase>();

        /// <summary>
        /// The view model of the project's resources of that kind (string, image or sound).
        /// </summary>
        public ResourceViewModelBase GetResourceViewModelByType(ResourceType type)
        {
            ResourceViewModelBase viewModel;
            if (!ResourceViewModels.TryGetValue(type, out viewModel))
            {
                switch (type)
                {
                    case ResourceType.Image:
                        viewModel = new ResImageViewModel(this, ResourceGroup);
                        break;
                    case ResourceType.Sound:
                        viewModel = new ResSoundViewModel(this, ResourceGroup);
                        break;
                    default:
                        viewModel = new ResStringViewModel(this, ResourceGroup);
                        break;
                }
                ResourceViewModels[type] = viewModel;
            }
            return viewModel;
        }

        /// <summary>
        /// The view model of the system texts.
        /// </summary>
        public ResourceViewModelBase GetSysResourceViewModel(ResourceType type)
        {
            ResourceViewModelBase viewModel;
            if (!SysResourceViewModels.TryGetValue(type, out viewModel))
            {
                viewModel = new SysResViewModel(this, _applet.SystemGroup);
                SysResourceViewModels[type] = viewModel;
            }
            return viewModel;
        }

        #region Cultures

        public string GetDefaultCulture()
        {
            return _applet.DefaultCulture;
        }

        public string GetDevCulture()
        {
            return _applet.DevCulture;
        }

        public string GetRunCulture()
        {
            return _applet.RunCulture;
        }

        /// <summary>
        /// The project's cultures, in the order shown.
        /// </summary>
        public List<string> GetLanguageSort()
        {
            return _applet.Cultures.ToList();
        }

        /// <summary>
        /// A culture can become the default when it is one of the project's and every resource has a value in it.
        /// </summary>
        public bool CanChangeDefaultLanguage(string cultureName)
        {
            if (!ResCultureInfo.CultureInfos.ContainsKey(cultureName))
            {
                return false;
            }
            foreach (var type in new[] { ResourceType.String, ResourceType.Image, ResourceType.Sound })
            {
                if (!GetResourceViewModelByType(type).CanChangeDefaultLanguage(cultureName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes the project's cultures those given, in that order; the open view models gain and lose columns.
        /// </summary>
        public void UpdataCultures(List<string> cultures)
        {
            var removed = _applet.Cultures.Except(cultures).ToList();
            var added = cultures.Except(_applet.Cultures).ToList();
            _applet.Cultures = cultures.ToList();
            ResCultureInfo.SetCultures(cultures);
            foreach (var viewModel in ResourceViewModels.Values.Concat(SysResourceViewModels.Values))
            {
                foreach (var culture in removed)
                {
                    viewModel.RemoveCulture(culture);
                }
                foreach (var culture in added)
                {
                    viewModel.AddCulture(culture);
                }
                for (int i = 0; i < cultures.Count; i++)
                {
                    viewModel.UpdataColumnIndex(cultures[i], i + 1);
                }
            }
        }

        /// <summary>
        /// Sets the default, designer and runtime cultures; when the default or designer culture changes, the
        /// references to the resources are written again in it.
        /// </summary>
        public void SetCultures(string defaultCulture, string devCulture, string runCulture, Dispatcher dispatcher)
        {
            bool changed = _applet.DefaultCulture != defaultCulture || _applet.DevCulture != devCulture;
            _applet.DefaultCulture = defaultCulture;
            _applet.DevCulture = devCulture;
            _applet.RunCulture = runCulture;
            if (!changed)
            {
                return;
            }
            foreach (var viewModel in ResourceViewModels.Values.Concat(SysResourceViewModels.Values).ToList())
            {
                viewModel.ChangeDefaultCulture(defaultCulture);
                Action replace = () => viewModel.ReplaceResourceRef(true);
                if (dispatcher != null)
                {
                    dispatcher.Invoke(replace);
                }
                else
                {
                    replace();
                }
            }
        }

        #endregion

        #region Names and values

        /// <summary>
        /// Whether the name can be given to a new resource: a valid name no resource has.
        /// </summary>
        public bool IsValidName(string name)
        {
            return NameValidationHelper.IsValidIdentifierName(name) && !GetAllNames().Contains(name);
        }

        /// <summary>
        /// The name, or the name followed by the first number that no resource has.
        /// </summary>
        public string GenerateUniqueName(string name)
        {
            var names = GetAllNames();
            return NameValidationHelper.GenerateUniqueName(name, n => !names.Contains(n), int.MaxValue, false);
        }

        private HashSet<string> GetAllNames()
        {
            var names = new HashSet<string>(ResourceGroup.ResourceItmes.Values.SelectMany(c => c).Select(i => i.Name), StringComparer.OrdinalIgnoreCase);
            foreach (var viewModel in ResourceViewModels.Values)
            {
                names.UnionWith(viewModel.RowNameIndex.Keys);
            }
            return names;
        }

        /// <summary>
        /// The guids of the project's resources of that kind (all kinds for ALL).
        /// </summary>
        public List<string> GetGuidList(ResourceType type)
        {
            var types = type == ResourceType.ALL ? new[] { ResourceType.String, ResourceType.Image, ResourceType.Sound } : new[] { type };
            return types.SelectMany(t => GetResourceViewModelByType(t).GetGuidList()).ToList();
        }

        /// <summary>
        /// The name of the project's resource of that guid; null when there is none.
        /// </summary>
        public string GetResNameByGuid(string guid)
        {
            return ResourceViewModelsOfAllTypes().Select(vm => vm.GetResNameByGuid(guid)).FirstOrDefault(name => name != null);
        }

        /// <summary>
        /// The resource expression of the resource of that guid with its value in the designer's culture.
        /// </summary>
        public bool GetResValueById(string guid, out string value)
        {
            value = string.Empty;
            string text = string.Empty;
            if (!GetResValueById(guid, ref text, GetDevCulture()))
            {
                return false;
            }
            value = AnalyzeResourceHelper.GenerateResourceFormat(text, guid);
            return true;
        }

        /// <summary>
        /// The value of the resource of that guid in the culture (the default culture when empty or when the
        /// resource has no value in it).
        /// </summary>
        public bool GetResValueById(string guid, ref string value, string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                culture = GetDefaultCulture();
            }
            foreach (var viewModel in ResourceViewModelsOfAllTypes())
            {
                if (viewModel.GetResNameByGuid(guid) != null)
                {
                    return viewModel.GetValueById(guid, ref value, culture);
                }
            }
            return false;
        }

        private IEnumerable<ResourceViewModelBase> ResourceViewModelsOfAllTypes()
        {
            foreach (var type in new[] { ResourceType.String, ResourceType.Image, ResourceType.Sound })
            {
                yield return GetResourceViewModelByType(type);
            }
        }

        #endregion

        /// <summary>
        /// Tells the designer that the system texts of those guids changed (all when null).
        /// </summary>
        public void FireOnNotifySysResourceChanged(List<string> guids)
        {
            _applet.NotifySysResourceChanged(guids == null ? null : guids.ToList());
        }

        /// <summary>
        /// Makes the open views show their view models again.
        /// </summary>
        public void RefreshAllResourceView()
        {
            foreach (var viewModel in ResourceViewModels.Values.Concat(SysResourceViewModels.Values))
            {
                viewModel.NotifyRefreshView();
            }
        }

        /// <summary>
        /// Saves the open view models and the languages.
        /// </summary>
        public void Save()
        {
            foreach (var viewModel in ResourceViewModels.Values.Concat(SysResourceViewModels.Values).ToList())
            {
                viewModel.Save();
            }
            _applet.OnSave();
        }
    }
}
