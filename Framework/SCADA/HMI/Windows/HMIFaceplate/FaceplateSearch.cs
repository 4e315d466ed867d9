using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SCADA.HMI.Windows.HMIFaceplate
{
    /// <summary>
    /// Helps the searches read panel instances from a window's XAML: the namespace prefix of the
    /// elements and the names of the template slots an instance fills (read once per template in a
    /// search).
    /// </summary>
    public static class FaceplateSearch
    {
        /// <summary>
        /// The XAML namespace of the elements.
        /// </summary>
        public const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private const string TemplateCacheKey = "FaceplateSearch.Templates";

        /// <summary>
        /// Binds "wpf" to the elements' namespace, for XPath over a window's XAML.
        /// </summary>
        public static XmlNamespaceManager GetNamespaceManager(XmlNameTable nameTable)
        {
            var manager = new XmlNamespaceManager(nameTable);
            manager.AddNamespace("wpf", XamlNamespace);
            return manager;
        }

        /// <summary>
        /// The name of the custom animation an HMICustomInstanceAnimation element fills.
        /// </summary>
        public static string GetOrAddCustomAnimationFromSearchContext(XmlElement element)
        {
            return GetSlotName(element, "CustomAnimation", t => t.CustomAnimations.Cast<FaceplateSlot>());
        }

        /// <summary>
        /// The name of the custom variable an HMICustomVariableAnimation element binds.
        /// </summary>
        public static string GetOrAddCustomVarFromSearchContext(XmlElement element)
        {
            return GetSlotName(element, "Variable", t => t.CustomVariables.Cast<FaceplateSlot>(), "CustomVariableId");
        }

        /// <summary>
        /// The name of the custom event a CustomInstanceEvent element fills.
        /// </summary>
        public static string GetOrAddCustomEventFromSearchContext(XmlElement element)
        {
            return GetSlotName(element, "CustomEvent", t => t.CustomEvents.Cast<FaceplateSlot>());
        }

        /// <summary>
        /// The slot's name as written in the element (its Name attribute or property element);
        /// failing that, the name the template gives the slot's id.
        /// </summary>
        private static string GetSlotName(XmlElement element, string slotProperty, System.Func<HMIFaceplateTemplate, IEnumerable<FaceplateSlot>> slots, string idAttribute = null)
        {
            XmlElement slot = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == element.LocalName + "." + slotProperty);
            XmlElement slotValue = slot == null ? null : slot.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (slotValue != null && !string.IsNullOrEmpty(slotValue.GetAttribute("Name")))
            {
                return slotValue.GetAttribute("Name");
            }
            string id = idAttribute != null ? element.GetAttribute(idAttribute) : slotValue?.GetAttribute("Id");
            var template = GetTemplate(FindFaceplateId(element));
            var found = template == null ? null : slots(template).FirstOrDefault(s => s.Id == id);
            return found != null ? found.Name : id;
        }

        private static string FindFaceplateId(XmlNode node)
        {
            for (; node != null; node = node.ParentNode)
            {
                var element = node as XmlElement;
                if (element != null && element.LocalName == "HMIFaceplateControl")
                {
                    return element.GetAttribute("FaceplateId");
                }
            }
            return null;
        }

        private static HMIFaceplateTemplate GetTemplate(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            var context = DIAView.Common.Helpers.OperateContext.Context;
            Dictionary<string, HMIFaceplateTemplate> cache = null;
            if (context != null)
            {
                object value;
                if (context.Items.TryGetValue(TemplateCacheKey, out value))
                {
                    cache = (Dictionary<string, HMIFaceplateTemplate>)value;
                }
                else
                {
                    cache = new Dictionary<string, HMIFaceplateTemplate>();
                    context.Items[TemplateCacheKey] = cache;
                }
                HMIFaceplateTemplate cached;
                if (cache.TryGetValue(id, out cached))
                {
                    return cached;
                }
            }
            var template = HMIFaceplateManager.Instance.GetTemplate(id);
            if (cache != null)
            {
                cache[id] = template;
            }
            return template;
        }
    }
}
