/*
 * Rewrites an HMI XAML document held as an XmlDocument, in place. It stamps named HMI elements
 * with a dotted NamePath built from their ancestors' names and folds SecurityAreas child elements
 * into a comma-separated SecurityAreasString attribute. It also strips a given attribute from a
 * whole subtree and turns a window's Actions element into a ChildScript element of HMIWindowScript
 * entries. The private helpers read and set attributes only on XmlElement nodes.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using LantaDex.HMI.Core.Common;

namespace DVStudio.Utils
{
    public class UpdateXamlHelper
    {
        /// <summary>
        /// Element names that ReplaceNametoNamePath descends into; a child whose element name is
        /// not listed, e.g. HMIWindow.Actions, is skipped together with everything inside it. The
        /// match is an exact, case-sensitive compare.
        /// </summary>
        private static Collection<string> HMINodeNames =
      new Collection<string> { "HMIText", "HMILine", "HMIRectangle", "HMIArc", "HMIArch", "HMIBezierCurve", "HMIClosedCurve",
        "HMIEllipse", "HMIImage", "HMIPie", "HMIPipe", "HMIPolygon", "HMIPolyLine", "HMIRoundRectangle", "HMIButton", "HMICalendar",
        "HMICheckBox", "HMIComboBox", "HMICurvedRuler", "HMIDatePicker", "HMIDateTimePicker", "HMIDigital", "HMIGifImage", "HMILabel",
        "HMIMedia", "HMIPasswordBox", "HMITextBlock", "HMITextBox", "HMIGroup",
        "HMIRtLineChart", "HMIHtLineChart", "HMIRtXyChart", "HMIHtColumnChart", "HMIExtensionChart",
        "HMIRtPieChart", "HMIRtColumnChart", "HMIRtPieChart3D",
        "HMICircleGauge", "HMILineGauge", "HMIReport", "HMIRecordBox",
        "HMIAdvancedAlarmWindow","HMIAdvancedRecipeBrowser","HMIWebBrowser"
      };

        /// <summary>
        /// 替换Name属性为命名空间即NamePath属性
        /// </summary>
        /// <param name="pnode"></param>
        /// <param name="parentpath"></param>
        /// <returns></returns>
        public static bool ReplaceNametoNamePath(XmlNode pnode, string parentpath)
        {
            // GetAttribute yields an empty string for a missing attribute and null for a
            // non-element, and both end the walk here with true, so no NamePath is set on this
            // node or below it.
            var name = GetAttribute(pnode, "Name");
            if (string.IsNullOrEmpty(name))
            {
                return true;
            }
            // Example: parentpath "Window1" and Name "Group1" give "Window1.Group1"; a null or
            // empty parentpath gives just "Group1".
            var currentpath = string.IsNullOrEmpty(parentpath) ? name : parentpath + "." + name;
            if (!UpdateXamlHelper.AddAttribute(pnode, "NamePath", currentpath))
            {
                return false;
            }
            if (pnode.HasChildNodes)
            {
                foreach (var childnode in pnode.ChildNodes)
                {
                    var cnode = childnode as XmlNode;
                    if (cnode != null)
                    {
                        // The first child that fails makes the whole call return false, leaving
                        // the siblings after it unvisited while earlier changes stay in place.
                        if (!HMINodeNames.Contains(cnode.Name))
                        {
                            continue;
                        }
                        if (!UpdateXamlHelper.ReplaceNametoNamePath(cnode, currentpath))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        ///  替换SecurityAreas属性
        /// </summary>
        public static void ReplaceSecurityAreas(XmlNode pnode)
        {
            try
            {
                var ele = pnode as XmlElement;
                if (ele != null)
                {
                    // The element's own areas only: a nested group keeps its own
                    var areaNodes = ele[ele.Name + ".SecurityAreas"];
                    if (areaNodes != null)
                    {
                        if (areaNodes.HasChildNodes)
                        {
                            // Example: area children named "A", "" and "B" produce "A,B"; unnamed
                            // entries are skipped, and if none is named no attribute is written.
                            var names = string.Empty;
                            foreach (var child in areaNodes.ChildNodes)
                            {
                                var ch = child as XmlNode;
                                if (ch != null)
                                {
                                    var name = GetAttribute(ch, "Name");
                                    if (!string.IsNullOrEmpty(name))
                                    {
                                        if (string.IsNullOrEmpty(names))
                                        {
                                            names = name;
                                        }
                                        else
                                        {
                                            names = names + "," + name;
                                        }
                                    }

                                }
                            }
                            if (!string.IsNullOrEmpty(names))
                            {
                                UpdateXamlHelper.AddAttribute(ele, "SecurityAreasString", names);
                            }
                        }
                        // The SecurityAreas element is removed whether or not it held named
                        // entries, and before the loop below, so the recursion never visits it.
                        pnode.RemoveChild(areaNodes);
                    }
                }
                if (pnode.HasChildNodes)
                {
                    foreach (var childnode in pnode.ChildNodes)
                    {
                        var cnode = childnode as XmlNode;
                        if (cnode != null)
                        {
                            // Each recursive call has its own try, so an exception in one child's
                            // subtree is logged there and the remaining siblings are still
                            // processed.
                            ReplaceSecurityAreas(cnode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
            }

        }
        /// <summary>
        /// 删除Node的某属性
        /// </summary>
        /// <param name="pnode"></param>
        /// <param name="name"></param>
        public static void RemoveAttributeNode(XmlNode pnode, string name)
        {
            try
            {
                var ele = pnode as XmlElement;
                if (ele != null)
                {
                    // Elements without the attribute are left alone, and non-element nodes such as
                    // text are only walked.
                    var attributenode = ele.GetAttributeNode(name);
                    if (attributenode != null)
                    {
                        ele.RemoveAttributeNode(attributenode);
                    }
                }
                if (pnode.HasChildNodes)
                {
                    foreach (var childnode in pnode.ChildNodes)
                    {
                        var cnode = childnode as XmlNode;
                        if (cnode != null)
                        {
                            RemoveAttributeNode(cnode, name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
            }

        }

        public static void ReplaceWindowAction(XmlNode pnode)
        {
            var doc = pnode.OwnerDocument;
            // Only an HMIWindow node that belongs to a document is handled; any other node returns
            // unchanged, and this method catches no exceptions.
            if (doc != null && pnode.Name == "HMIWindow")
            {
                // The Actions element sits in the WPF presentation namespace, which XPath can only
                // match through a prefix, so that namespace is bound to "ns" here.
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("ns", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                // The leading // searches from the document root, not just below pnode, and
                // returns the first match; ReplaceChild below needs that match to be a direct
                // child of pnode.
                var actionnode = pnode.SelectSingleNode("//ns:HMIWindow.Actions", ns);
                // An Actions element with no children stays in the document unchanged.
                if (actionnode != null && actionnode.HasChildNodes)
                {
                    var scriptnodes = doc.CreateNode(XmlNodeType.Element, "HMIWindow.ChildScript",
                                                     "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                    foreach (var childnode in actionnode.ChildNodes)
                    {
                        // Only element children are converted; comments and whitespace go away
                        // with the old Actions element.
                        var ele = childnode as XmlElement;
                        if (ele != null)
                        {
                            var snode = doc.CreateNode(XmlNodeType.Element, "HMIWindowScript",
                                                       "http://schemas.microsoft.com/winfx/2006/xaml/presentation") as XmlElement;
                            if (snode != null)
                            {
                                var sname = ele.GetAttribute("EventName");
                                snode.SetAttribute("Name", sname);
                                snode.SetAttribute("ScriptContent", ele.GetAttribute("Script"));
                                // Only a TimerTicked script gets the extra InteverTime attribute,
                                // set to "1000".
                                if (sname == "TimerTicked")
                                {
                                    snode.SetAttribute("InteverTime", "1000");
                                }
                                snode.SetAttribute("IsEnabled", "true");
                                scriptnodes.AppendChild(snode);
                            }
                        }

                    }
                    // The ChildScript element takes the Actions element's position among pnode's
                    // children.
                    pnode.ReplaceChild(scriptnodes, actionnode);
                }
            }
        }
        #region Private Function

        /// <summary>
        /// Returns true once the attribute is set, overwriting any existing value; a non-element
        /// node is logged as a warning and gives false, as does any exception.
        /// </summary>
        private static bool AddAttribute(XmlNode pnode, string pname, string value)
        {
            try
            {
                var ele = pnode as XmlElement;
                if (ele != null)
                {
                    ele.SetAttribute(pname, value);
                    return true;
                }
                CoreLogger.Warn(pnode.Name + " is not XmlElement");
                return false;

            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns an empty string when the element lacks the attribute, and null for a non-element
        /// node or on an exception, so callers test with IsNullOrEmpty.
        /// </summary>
        private static string GetAttribute(XmlNode pnode, string pname)
        {
            try
            {
                var ele = pnode as XmlElement;
                if (ele != null)
                {
                    return ele.GetAttribute(pname);
                }
                return null;
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                return null;
            }

        }
        #endregion
    }
}
