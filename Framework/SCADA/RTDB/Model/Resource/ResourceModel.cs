using System.Collections.Generic;
using System.Linq;
using System;
using DIAView.Common.Helpers.ResourceHelpers;
using DIAView.Common.Interface;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Resource
{
    /// <summary>
    /// One multi-language resource in one culture: a string, or the file name of an image or a sound. The
    /// same resource in other cultures has the same Guid.
    /// </summary>
    public class ResourceItem
    {
        public ResourceItem()
        {
        }

        public ResourceItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public ResourceItem(ResourceType type, string guid, string name, string value) : this(name, value)
        {
            ResType = type;
            Guid = guid;
        }

        public string Guid { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public ResourceType ResType { get; set; } = ResourceType.String;

        /// <summary>
        /// The culture the value is in, e.g. "en".
        /// </summary>
        public string CurrentCulture { get; set; }
    }

    /// <summary>
    /// The resources of a group in one culture.
    /// </summary>
    public class ResourceItemCollection : List<ResourceItem>
    {
        public ResourceItemCollection()
        {
        }

        public ResourceItemCollection(ResourceGroup group)
        {
            Group = group;
        }

        /// <summary>
        /// The group the resources belong to.
        /// </summary>
        [JsonIgnore]
        public ResourceGroup Group { get; internal set; }
    }

    /// <summary>
    /// A set of multi-language resources, by culture name.
    /// </summary>
    public class ResourceGroup
    {
        public ResourceGroup()
        {
        }

        public ResourceGroup(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// The resources of each culture, by culture name.
        /// </summary>
        public Dictionary<string, ResourceItemCollection> ResourceItmes { get; set; } = new Dictionary<string, ResourceItemCollection>();

        /// <summary>
        /// The path of the group in cross references.
        /// </summary>
        [JsonIgnore]
        public string ObjectPath
        {
            get { return Name; }
        }

        [JsonIgnore]
        public ResourceAppletContext ResourceAppletContext { get; internal set; }

        /// <summary>
        /// The resources of that type (every type for ALL), by culture name.
        /// </summary>
        public Dictionary<string, List<ResourceItem>> GetResourceItemsByType(ResourceType type)
        {
            return ResourceItmes.ToDictionary(pair => pair.Key,
                pair => pair.Value.Where(item => type == ResourceType.ALL || item.ResType == type).ToList());
        }

        /// <summary>
        /// Replaces the resources of that type, in each culture given, by the items given, and saves them.
        /// </summary>
        public void Save(ResourceType type, Dictionary<string, ResourceItemCollection> items)
        {
            foreach (var pair in items)
            {
                ResourceItemCollection collection;
                if (!ResourceItmes.TryGetValue(pair.Key, out collection))
                {
                    collection = new ResourceItemCollection(this);
                    ResourceItmes.Add(pair.Key, collection);
                }
                collection.RemoveAll(item => type == ResourceType.ALL || item.ResType == type);
                foreach (var item in pair.Value)
                {
                    item.ResType = type == ResourceType.ALL ? item.ResType : type;
                    item.CurrentCulture = pair.Key;
                    collection.Add(item);
                }
            }
            ResourceAppletContext?.ResourceApplet.OnSave();
        }

        /// <summary>
        /// Adds a culture with no resources (nothing when it is there).
        /// </summary>
        public void AddCulture(string culture)
        {
            if (!ResourceItmes.ContainsKey(culture))
            {
                ResourceItmes.Add(culture, new ResourceItemCollection(this));
            }
        }

        /// <summary>
        /// Removes a culture and its resources.
        /// </summary>
        public void RemoveCulture(string culture)
        {
            ResourceItmes.Remove(culture);
        }
    }

    /// <summary>
    /// The multi-language resources of a project (its own and its edited system texts) and its languages; it
    /// answers the designer's questions about them.
    /// </summary>
    public class ResourceApplet : ServerApplet, IResourceCommand, IResourceDevCommand
    {
        public ResourceApplet()
        {
            Context = new ResourceAppletContext(this);
        }

        /// <summary>
        /// The project's own resources.
        /// </summary>
        public ResourceGroup RootGroup { get; set; } = new ResourceGroup("Resource");

        /// <summary>
        /// The system texts as the project edited them.
        /// </summary>
        public ResourceGroup SystemGroup { get; set; } = new ResourceGroup("SystemResource");

        /// <summary>
        /// The culture whose values stand when another culture has none.
        /// </summary>
        public string DefaultCulture { get; set; } = "en";

        /// <summary>
        /// The culture the designer shows.
        /// </summary>
        public string DevCulture { get; set; } = "en";

        /// <summary>
        /// The culture the runtime starts in.
        /// </summary>
        public string RunCulture { get; set; } = "en";

        /// <summary>
        /// The project's cultures, in the order shown.
        /// </summary>
        public List<string> Cultures { get; set; } = new List<string> { "en" };

        [JsonIgnore]
        public ResourceAppletContext Context { get; }

        /// <summary>
        /// Raised when system texts change.
        /// </summary>
        public event EventHandler<SysResChangedData> OnNotifySysResourceChanged;

        /// <summary>
        /// Tells the designer that the system texts of those guids changed (all when null).
        /// </summary>
        public void NotifySysResourceChanged(List<string> guids)
        {
            OnNotifySysResourceChanged?.Invoke(this, new SysResChangedData(guids));
        }

        /// <summary>
        /// The culture the designer shows.
        /// </summary>
        public string GetDevCulture()
        {
            return DevCulture;
        }

        /// <summary>
        /// The value in that culture of the resource a resource expression names (in the default culture when
        /// it has none there); any other text as it is.
        /// </summary>
        public string GetResourceValue(string culture, string text)
        {
            var guid = AnalyzeResourceHelper.GetResourceGuid(text);
            if (guid == null)
            {
                return text;
            }
            foreach (var name in new[] { culture, DefaultCulture })
            {
                foreach (var group in new[] { RootGroup, SystemGroup })
                {
                    ResourceItemCollection collection;
                    if (name != null && group.ResourceItmes.TryGetValue(name, out collection))
                    {
                        var item = collection.Find(i => i.Guid == guid);
                        if (item != null && !string.IsNullOrEmpty(item.Value))
                        {
                            return item.Value;
                        }
                    }
                }
            }
            return text.GetDefaultContent();
        }

        protected internal override void OnLoaded()
        {
            foreach (var group in new[] { RootGroup, SystemGroup })
            {
                group.ResourceAppletContext = Context;
                foreach (var collection in group.ResourceItmes.Values)
                {
                    collection.Group = group;
                }
            }
        }
    }

    public class ResourceAppletContext
    {
        public ResourceAppletContext(ResourceApplet applet)
        {
            ResourceApplet = applet;
        }

        public ResourceApplet ResourceApplet { get; }
    }
}
