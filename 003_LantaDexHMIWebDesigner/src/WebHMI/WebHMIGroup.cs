/*
 * Converts a desktop HMIGroup into the web designer's WebHMIGroup and back again.
 * CreateMapperInstance builds an AutoMapper configuration that copies the group's properties and
 * turns its animations and actions into web form through CommonDataTransHelper. It hands the
 * children to ExtractGroupChildren and the extend properties to ExtractExtendProperties. Each
 * child goes to its own web type's CreateMapperInstance and gets a KEY, and ConvertToHMIElement
 * later switches on that KEY to rebuild the matching HMI element. Nested groups recurse in both
 * directions, so a tree of groups round-trips only while every KEY suffix matches a case label in
 * ConvertToHMIElement.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Collection;
using LantaDex.HMI.WebDesigner.WebHMI.Extend;
using Newtonsoft.Json;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIGroups;
using System;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Web-side group: a transform element that owns its child elements and extend properties and
    /// can be built from, or turned back into, an HMIGroup.
    /// </summary>
    public class WebHMIGroup : TransformElement
    {
        public double Opacity { get; set; }

        /// <summary>
        /// 扩展属性集合
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_ExtendProperty")]
        public WebHMIExtendPropertyCollection ExtendProperties { get; set; }


        /// <summary>
        /// 图元集合
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Public)]
        public WebHMIElementCollection Children { get; set; }

        /// <summary>
        /// Looks a child up by key through Children; what a missing key does depends on
        /// WebHMIElementCollection.
        /// </summary>
        public WebHMIElement this[string key]
        {
            get
            {
                return Children[key];
            }
        }

        /// <summary>
        /// Converts a HMIGroup to a WebHMIGroup
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static WebHMIGroup CreateMapperInstance(object instance)
        {
            // A new configuration and mapper are built on every call, including once for each
            // nested group that ExtractGroupChildren reaches.
            var mapConfig = new MapperConfiguration(cfg =>
            {
                // Fields are never mapped, so only properties, plus the members configured below,
                // are copied from the source.
                cfg.ShouldMapField = f => false;

                cfg.CreateMap<HMIGroup, WebHMIGroup>()
                .ForMember(p => p.Events, opt => opt.Ignore())
                .ForMember(p => p.Animations, opt => opt.Ignore())
                .ForMember(d => d.Animations, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                .ForMember(d => d.Children, opt => opt.MapFrom(src => ExtractGroupChildren(src.Children)))
                .ForMember(d => d.ExtendProperties, opt => opt.MapFrom(src => ExtractExtendProperties(src.ExtendProperties)))
                .AfterMap((src, dest) =>
                {
                    // Empty animation and event collections are replaced by null, so a group
                    // without them carries no empty list; ConvertToHMIElement later passes that
                    // null on to CommonDataTransHelper.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });

            var mapper = mapConfig.CreateMapper();
            // instance is typed as object, and AutoMapper picks the map from its runtime type, so
            // only an HMIGroup has a configured map here.
            return mapper.Map<WebHMIGroup>(instance);
        }

        private static WebHMIElementCollection ExtractGroupChildren(LantaDex.HMI.Core.HMI.Core.HMIElementCollection elements)
        {
            var webElements = new WebHMIElementCollection();
            foreach (var e in elements)
            {
                // Dispatch uses only the short runtime type name. A subclass with another name, or
                // any type not listed below, falls into default and is left out of the result
                // without an error.
                var type = e.GetType().Name;

                switch (type)
                {
                    case "HMILine":
                        var childLine = WebLine.CreateMapperInstance(e);
                        // The suffix appended to preKEY must give the same key that
                        // ConvertToHMIElement tests, here "LantaDex.WebHMI.Line". If the two drift
                        // apart, the child is dropped on the way back.
                        childLine.KEY = childLine.preKEY + "Line";
                        webElements.Add(childLine);
                        break;
                    case "HMIRectangle":
                        var childRect = WebRect.CreateMapperInstance(e);
                        childRect.KEY = childRect.preKEY + "Rect";
                        webElements.Add(childRect);
                        break;
                    case "HMIRoundRectangle":
                        var childRoundRectangle = WebRoundRectangle.CreateMapperInstance(e);
                        childRoundRectangle.KEY = childRoundRectangle.preKEY + "RoundRectangle";
                        webElements.Add(childRoundRectangle);
                        break;
                    case "HMIEllipse":
                        var childEllipse = WebEllipse.CreateMapperInstance(e);
                        childEllipse.KEY = childEllipse.preKEY + "Ellipse";
                        webElements.Add(childEllipse);
                        break;
                    case "HMIPolyLine":
                        var childPolyLine = WebPolyLine.CreateMapperInstance(e);
                        childPolyLine.KEY = childPolyLine.preKEY + "PolyLine";
                        webElements.Add(childPolyLine);
                        break;
                    case "HMIPolygon":
                        var childPolygon = WebPolygon.CreateMapperInstance(e);
                        childPolygon.KEY = childPolygon.preKEY + "Polygon";
                        webElements.Add(childPolygon);
                        break;
                    case "HMIBezierCurve":
                        var childBezierCurve = WebBezierCurve.CreateMapperInstance(e);
                        childBezierCurve.KEY = childBezierCurve.preKEY + "BezierCurve";
                        webElements.Add(childBezierCurve);
                        break;
                    case "HMIClosedCurve":
                        var childClosedCurve = WebClosedCurve.CreateMapperInstance(e);
                        childClosedCurve.KEY = childClosedCurve.preKEY + "ClosedCurve";
                        webElements.Add(childClosedCurve);
                        break;
                    case "HMIArc":
                        var childArc = WebArc.CreateMapperInstance(e);
                        childArc.KEY = childArc.preKEY + "Arc";
                        webElements.Add(childArc);
                        break;
                    case "HMIPie":
                        var childPie = WebPie.CreateMapperInstance(e);
                        childPie.KEY = childPie.preKEY + "Pie";
                        webElements.Add(childPie);
                        break;
                    case "HMIArch":
                        var childArch = WebArch.CreateMapperInstance(e);
                        childArch.KEY = childArch.preKEY + "Arch";
                        webElements.Add(childArch);
                        break;
                    case "HMIPipe":
                        var childPipe = WebPipe.CreateMapperInstance(e);
                        childPipe.KEY = childPipe.preKEY + "Pipe";
                        webElements.Add(childPipe);
                        break;
                    case "HMIText":
                        var childText = WebText.CreateMapperInstance(e);
                        childText.KEY = childText.preKEY + "Text";
                        webElements.Add(childText);
                        break;
                    case "HMIGroup":
                        // A nested group recurses through CreateMapperInstance, which extracts its
                        // own children in turn, so the depth of the tree is followed to the end.
                        var childGroup = CreateMapperInstance(e);
                        // The suffix is "HMIGroup", not "Group", to match
                        // "LantaDex.WebHMI.HMIGroup" on the way back.
                        childGroup.KEY = childGroup.preKEY + "HMIGroup";
                        webElements.Add(childGroup);
                        break;
                    default:
                        break;
                }
            }
            // Children keep their source order, because each one is appended as it is met.
            return webElements;
        }

        private static WebHMIExtendPropertyCollection ExtractExtendProperties(HMIExtendPropertyCollection collections)
        {
            var webDesignerExtendEventCollection = new WebHMIExtendPropertyCollection();
            // Every item is cast to the SCADA ExtendProperty type by the foreach, so an item of
            // another type would throw during the loop.
            foreach (SCADA.HMI.Windows.HMIGroups.ExtendProperty extendEvent in collections)
            {
                // ScriptType is derived from Script: a null Script, or one starting with "D:",
                // counts as Direct, and anything else counts as Script. For example, "D:5" gives
                // Direct and "Tag1+1" gives Script. Type is stored as the enum's name, which
                // RetrieveEPType reads back.
                webDesignerExtendEventCollection.Add(new Extend.ExtendProperty()
                {
                    Description = extendEvent.Description,
                    Name = extendEvent.Name,
                    Script = extendEvent.Script,
                    Type = extendEvent.Type.ToString(),
                    Value = extendEvent.Value,
                    ScriptType = (extendEvent.Script == null) ? "Direct" : extendEvent.Script.StartsWith("D:") ? "Direct" : "Script"
                }); ;
            }
            return webDesignerExtendEventCollection;
        }

        /// <summary>
        /// Rebuilds an HMIGroup from this web group in four steps: the shared attributes, then the
        /// children, then the extend properties, and last the animations and actions.
        /// </summary>
        public HMIGroup ConvertToHMIElement()
        {
            var portableElement = new HMIGroup();

            // The shared element attributes are copied before any children are added.
            SetHMIElementAttrs(portableElement);

            foreach (var child in this.Children)
            {
                // KEY alone decides the concrete type, and the cast below is a hard cast. A child
                // whose KEY names one type but whose object is another throws
                // InvalidCastException. A KEY with no case here is skipped, and that child is
                // missing from the result.
                switch (child.KEY)
                {
                    case "LantaDex.WebHMI.Line":
                        var line = (WebLine)child;
                        var cLine = line.ConvertToHMIElement();
                        portableElement.Children.Add(cLine);
                        break;
                    case "LantaDex.WebHMI.Rect":
                        var rect = (WebRect)child;
                        var cRect = rect.ConvertToHMIElement();
                        portableElement.Children.Add(cRect);
                        break;
                    case "LantaDex.WebHMI.RoundRectangle":
                        var roundRectangle = (WebRoundRectangle)child;
                        var cRoundRectangle = roundRectangle.ConvertToHMIElement();
                        portableElement.Children.Add(cRoundRectangle);
                        break;
                    case "LantaDex.WebHMI.Ellipse":
                        var ellipse = (WebEllipse)child;
                        var cEllipse = ellipse.ConvertToHMIElement();
                        portableElement.Children.Add(cEllipse);
                        break;
                    case "LantaDex.WebHMI.PolyLine":
                        var polyLine = (WebPolyLine)child;
                        var cPolyLine = polyLine.ConvertToHMIElement();
                        portableElement.Children.Add(cPolyLine);
                        break;
                    case "LantaDex.WebHMI.Polygon":
                        var polygon = (WebPolygon)child;
                        var cPolygon = polygon.ConvertToHMIElement();
                        portableElement.Children.Add(cPolygon);
                        break;
                    case "LantaDex.WebHMI.BezierCurve":
                        var bezierCurve = (WebBezierCurve)child;
                        var cBezierCurve = bezierCurve.ConvertToHMIElement();
                        portableElement.Children.Add(cBezierCurve);
                        break;
                    case "LantaDex.WebHMI.ClosedCurve":
                        var closedCurve = (WebClosedCurve)child;
                        var cClosedCurve = closedCurve.ConvertToHMIElement();
                        portableElement.Children.Add(cClosedCurve);
                        break;
                    case "LantaDex.WebHMI.Arc":
                        var arc = (WebArc)child;
                        var cArc = arc.ConvertToHMIElement();
                        portableElement.Children.Add(cArc);
                        break;
                    case "LantaDex.WebHMI.Pie":
                        var pie = (WebPie)child;
                        var cPie = pie.ConvertToHMIElement();
                        portableElement.Children.Add(cPie);
                        break;
                    case "LantaDex.WebHMI.Arch":
                        var arch = (WebArch)child;
                        var carch = arch.ConvertToHMIElement();
                        portableElement.Children.Add(carch);
                        break;
                    case "LantaDex.WebHMI.Pipe":
                        var pipe = (WebPipe)child;
                        var cPipe = pipe.ConvertToHMIElement();
                        portableElement.Children.Add(cPipe);
                        break;
                    case "LantaDex.WebHMI.Text":
                        var text = (WebText)child;
                        var cText = text.ConvertToHMIElement();
                        portableElement.Children.Add(cText);
                        break;
                    // Nested web groups recurse, so their own children and extend properties are
                    // rebuilt at each level.
                    case "LantaDex.WebHMI.HMIGroup":
                        var group = (WebHMIGroup)child;
                        var cGroup = group.ConvertToHMIElement();
                        portableElement.Children.Add(cGroup);
                        break;
                    default:
                        break;
                }
            }

            // Extend properties are skipped when the collection is null, and then the new group
            // keeps none.
            if (ExtendProperties != null)
            {
                foreach (var ex in ExtendProperties)
                {
                    var extendEvent = new SCADA.HMI.Windows.HMIGroups.ExtendProperty();
                    extendEvent.Description = ex.Description;
                    extendEvent.Name = ex.Name;
                    // ScriptType is not carried back; only Script is, and ExtractExtendProperties
                    // derives ScriptType from it again on the next conversion.
                    extendEvent.Script = ex.Script;
                    // The type name string is turned back into the enum, and unrecognised names
                    // become String.
                    extendEvent.Type = RetrieveEPType(ex.Type);
                    extendEvent.Value = ex.Value;
                    portableElement.ExtendProperties.Add(extendEvent);
                }
            }
            // Animations and Events may be null here when the group came from CreateMapperInstance
            // with none, because AfterMap replaced the empty lists.
            CommonDataTransHelper.HandelHMIAnimations(portableElement, Animations);
            CommonDataTransHelper.HandelHMIActions(portableElement, Events);

            return portableElement;
        }

        /// <summary>
        /// Inverse of the Type.ToString() done in ExtractExtendProperties. Matching is exact and
        /// case-sensitive, so any other text, including "bool" or null, falls back to String, the
        /// same result as "String" itself.
        /// </summary>
        private PropertyType RetrieveEPType(string value)
        {
            switch (value)
            {
                case "Bool":
                    return PropertyType.Bool;
                case "Brush":
                    return PropertyType.Brush;
                case "Double":
                    return PropertyType.Double;
                case "Font":
                    return PropertyType.Font;
                case "None":
                    return PropertyType.None;
                case "Pen":
                    return PropertyType.Pen;
                case "String":
                    return PropertyType.String;
                default:
                    return PropertyType.String;
            }
        }
    }
}
