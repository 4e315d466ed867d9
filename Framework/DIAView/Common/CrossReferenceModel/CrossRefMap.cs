using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.CrossReferenceModel.ScriptHelper;

namespace DIAView.Common.CrossReferenceModel
{
    /// <summary>
    /// A part of the project that gives its reference tree and takes back the texts changed in it.
    /// </summary>
    public abstract class ProjectNodeMap
    {
        public abstract CrossRefModel Search();

        public abstract bool Replace(IList<CrossRefModel> nodes);

        public abstract bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo);

        public virtual CrossRefModel SearchVariable()
        {
            return Search();
        }
    }

    /// <summary>
    /// The project's reference tree as a whole: a head node per registered part.
    /// </summary>
    public class ProjectMap
    {
        public string ProjectName { get; set; } = "Project";

        /// <summary>
        /// Gives each changed tree (a head made by <see cref="CrossRefMap.Search"/>) back to its part.
        /// </summary>
        public bool Replace(IList<CrossRefModel> roots, ReplaceInfoModel replaceInfo)
        {
            bool result = true;
            foreach (var root in roots.Where(r => r != null))
            {
                var head = CrossRefMap.GetHead(root);
                if (head?.NodeMap != null)
                {
                    result &= replaceInfo == null ? head.NodeMap.Replace(new List<CrossRefModel> { head })
                        : head.NodeMap.Replace(new List<CrossRefModel> { head }, replaceInfo);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Searches and replaces references over the registered parts of the project.
    /// </summary>
    public static class CrossRefMap
    {
        private static readonly List<KeyValuePair<string, ProjectNodeMap>> NodeMaps = new List<KeyValuePair<string, ProjectNodeMap>>();
        private static readonly ProjectMap Project = new ProjectMap();

        /// <summary>
        /// Registers a part under a name (a part registered again replaces the former one).
        /// </summary>
        public static void RegisterNodeMap(string name, ProjectNodeMap nodeMap)
        {
            NodeMaps.RemoveAll(m => m.Key == name);
            NodeMaps.Add(new KeyValuePair<string, ProjectNodeMap>(name, nodeMap));
        }

        /// <summary>
        /// The project the parts search.
        /// </summary>
        public static ProjectMap CurrentProjectMap()
        {
            return Project;
        }

        /// <summary>
        /// Takes the name of another project (the parts read the open project).
        /// </summary>
        public static void SwitchProject(string projectName = null)
        {
            var project = SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject;
            Project.ProjectName = projectName ?? (project == null ? "Project" : project.Name);
        }

        /// <summary>
        /// The reference trees of every part under one root.
        /// </summary>
        public static CrossRefModel Search()
        {
            return Collect(m => m.Search());
        }

        /// <summary>
        /// The variable trees of every part under one root.
        /// </summary>
        public static CrossRefModel SearchVariable()
        {
            return Collect(m => m.SearchVariable());
        }

        /// <summary>
        /// The variable tree of the history storage groups.
        /// </summary>
        public static CrossRefModel SearchHistStorge()
        {
            var root = new CrossRefModel(string.Empty);
            foreach (var pair in NodeMaps.Where(m => m.Key.IndexOf("Hist", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                AddHead(root, pair.Value, pair.Value.SearchVariable());
            }
            return root;
        }

        private static CrossRefModel Collect(Func<ProjectNodeMap, CrossRefModel> search)
        {
            var root = new CrossRefModel(string.Empty) { ModelInfo = new ModelInfo { TypeInfo = new TypeInfo(Project.ProjectName), IsObj = true } };
            foreach (var pair in NodeMaps)
            {
                AddHead(root, pair.Value, search(pair.Value));
            }
            return root;
        }

        private static void AddHead(CrossRefModel root, ProjectNodeMap map, CrossRefModel head)
        {
            if (head != null)
            {
                head.NodeMap = map;
                root.Children.Add(head);
            }
        }

        internal static CrossRefModel GetHead(CrossRefModel node)
        {
            while (node != null && node.NodeMap == null)
            {
                node = node.Parent;
            }
            return node;
        }

        /// <summary>
        /// Writes newName in place of each reference, then gives each changed tree back to its part.
        /// </summary>
        public static bool Replace(IList<CrossRefInfo> infos, string newName)
        {
            return Replace(infos, newName, (ReplaceInfoModel)null);
        }

        /// <summary>
        /// As <see cref="Replace(IList{CrossRefInfo}, string)"/>; the parts count in replaceInfo what they refuse.
        /// </summary>
        public static bool Replace(IList<CrossRefInfo> infos, string newName, ReplaceInfoModel replaceInfo)
        {
            var heads = new List<CrossRefModel>();
            foreach (var terminal in infos.Where(i => i?.Terminal != null).GroupBy(i => i.Terminal))
            {
                string text = terminal.Key.ModelInfo.Text ?? string.Empty;
                // From the last reference back, so the earlier positions stay right.
                foreach (var info in terminal.OrderByDescending(i => i.ScriptInfo?.Index ?? 0))
                {
                    text = ReplaceOne(text, info.ScriptInfo, newName);
                }
                terminal.Key.ModelInfo.Text = text;
                var head = GetHead(terminal.Key);
                if (head != null && !heads.Contains(head))
                {
                    heads.Add(head);
                }
            }
            return Project.Replace(heads, replaceInfo);
        }

        /// <summary>
        /// Replaces, for each pair, the references given with the new name.
        /// </summary>
        public static bool Replace(IList<Tuple<IList<CrossRefInfo>, string>> pairs)
        {
            bool result = true;
            foreach (var pair in pairs)
            {
                result &= Replace(pair.Item1, pair.Item2);
            }
            return result;
        }

        /// <summary>
        /// Replaces the references given with the new name, giving the changed trees to that part only.
        /// </summary>
        public static bool Replace(IList<CrossRefInfo> infos, string newName, ProjectNodeMap nodeMap)
        {
            foreach (var info in infos.Where(i => i?.Terminal != null).OrderByDescending(i => i.ScriptInfo?.Index ?? 0))
            {
                info.Terminal.ModelInfo.Text = ReplaceOne(info.Terminal.ModelInfo.Text ?? string.Empty, info.ScriptInfo, newName);
            }
            var heads = infos.Where(i => i?.Terminal != null).Select(i => GetHead(i.Terminal) ?? Top(i.Terminal)).Distinct().ToList();
            return nodeMap.Replace(heads);
        }

        private static CrossRefModel Top(CrossRefModel node)
        {
            while (node.Parent != null)
            {
                node = node.Parent;
            }
            return node;
        }

        internal static string ReplaceOne(string text, ScriptInfo info, string newName)
        {
            if (info == null || info.Length <= 0 || info.Index < 0 || info.Index + info.Length > text.Length
                || !string.Equals(text.Substring(info.Index, info.Length), info.Value, StringComparison.OrdinalIgnoreCase))
            {
                return info != null && string.Equals(text.Trim(), info.Value, StringComparison.OrdinalIgnoreCase) ? newName : text;
            }
            return text.Substring(0, info.Index) + newName + text.Substring(info.Index + info.Length);
        }
    }

    /// <summary>
    /// The shared state of a search (type names by project, data a replace hands its parts).
    /// </summary>
    public static class CrossRefMapDic
    {
        /// <summary>
        /// The kind of each head node, by name (a name not yet seen is given a kind of that name).
        /// </summary>
        public static TypeInfosDictionary TypeInfosDic { get; } = new TypeInfosDictionary();

        public static CrossRefContext Context { get; } = new CrossRefContext();

        /// <summary>
        /// Kinds by name; reading a name not yet seen adds a kind of that name.
        /// </summary>
        public class TypeInfosDictionary : Dictionary<string, TypeInfo>
        {
            /// <summary>
            /// The kind of that name, added when there is none.
            /// </summary>
            public new TypeInfo this[string key]
            {
                get
                {
                    TypeInfo info;
                    if (!TryGetValue(key, out info))
                    {
                        info = new TypeInfo(key);
                        base[key] = info;
                    }
                    return info;
                }
                set { base[key] = value; }
            }
        }
    }

    /// <summary>
    /// Data a replace hands the parts it calls.
    /// </summary>
    public class CrossRefContext
    {
        public Dictionary<string, object> RecordData { get; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// The reference trees of the parts, kept until a part says its tree changed.
    /// </summary>
    public class CrossRefCacheHelper
    {
        private static readonly CrossRefCacheHelper Instance = new CrossRefCacheHelper();
        private readonly Dictionary<string, CrossRefModel> _cache = new Dictionary<string, CrossRefModel>(StringComparer.OrdinalIgnoreCase);

        public static CrossRefCacheHelper GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The tree kept for that key, built when there is none.
        /// </summary>
        public CrossRefModel GetCrossRefIndex(string category, string key, Func<CrossRefModel> build)
        {
            CrossRefModel model;
            lock (_cache)
            {
                if (_cache.TryGetValue(category + "|" + key, out model))
                {
                    return model;
                }
            }
            return UpdateCrossIndex(category, key, build);
        }

        /// <summary>
        /// The tree kept for that key; built again when isEditing (its owner changed since) or when there is none.
        /// </summary>
        public CrossRefModel GetCrossRefIndex(string category, string key, Func<CrossRefModel> build, bool isEditing)
        {
            return isEditing ? UpdateCrossIndex(category, key, build) : GetCrossRefIndex(category, key, build);
        }

        /// <summary>
        /// Builds the tree of that key again and keeps it.
        /// </summary>
        public CrossRefModel UpdateCrossIndex(string category, string key, Func<CrossRefModel> build)
        {
            var model = build();
            lock (_cache)
            {
                _cache[category + "|" + key] = model;
            }
            return model;
        }

        /// <summary>
        /// Forgets every tree (another project was opened).
        /// </summary>
        public void Clear()
        {
            lock (_cache)
            {
                _cache.Clear();
            }
        }
    }
}
