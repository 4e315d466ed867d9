/*
 * Converts image elements in both directions between the desktop HMI model and a web form.
 * CreateMapperInstance uses AutoMapper to copy a desktop still or animated image into a WebImage.
 * Along the way it prefixes the image path, turns animations and actions into web lists through
 * CommonDataTransHelper, and splits the transform origin into X and Y. ConvertToHMIElement goes
 * back the other way. It builds an HMIImage, or hands off to ConvertToGifImage when the path names
 * a GIF, and fills inherited attributes before attaching animations and events.
 */
using AutoMapper;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIShapes;
using SCADA.HMI.Windows.HMIControls;
using LantaDex.HMI.Core.HMI.Core;
using System.Windows;
using LantaDex.HMI.WebDesigner.Helpers;
using System.ComponentModel;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using DIAView.Common.Script;
using System.Drawing;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebImage : TransformElement
    {

        /// <summary>
        /// Holds the web-side path. The mapper adds the "/Image/" prefix, but conversion back
        /// copies the value unchanged.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_ImagePath")]
        public string SwitchingPath { get; set; }
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Only the exact string "HMIImage" selects the still-image map; any other value maps the
        /// instance as an HMIGifImage.
        /// </summary>
        public static WebImage CreateMapperInstance(object instance, string type)
        {
            if (type == "HMIImage")
            {
                var config = new MapperConfiguration(cfg => {
                    // Turning off field mapping limits the copy to properties.
                    cfg.ShouldMapField = field => false;
                    cfg.CreateMap<HMIImage, WebImage>()
                        .ForMember(p => p.Events, opt => opt.Ignore())
                        .ForMember(p => p.Animations, opt => opt.Ignore())
                        .ForMember(d => d.Animations, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                        .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                        .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                        .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                        .ForMember(d => d.SwitchingPath, opt => opt.MapFrom(src => "/Image/"+src.ImagePath))
                        .AfterMap((src, dest) =>
                        {
                            // Empty animation and event lists are replaced with null, so readers
                            // of the result must accept null as well as a filled list.
                            dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                            dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                        });
                });
                var mapper = config.CreateMapper();
                return mapper.Map<WebImage>(instance);
            }
            else
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.ShouldMapField = field => false;
                    cfg.CreateMap<HMIGifImage, WebImage>()
                        .ForMember(p => p.Events, opt => opt.Ignore())
                        .ForMember(p => p.Animations, opt => opt.Ignore())
                        .ForMember(d => d.Animations, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                        .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                        .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                        .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                        .ForMember(d => d.SwitchingPath, opt => opt.MapFrom(src => "/Image/" + src.ImagePath))
                        .AfterMap((src, dest) =>
                        {
                            dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                            dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                        });
                });
                var mapper = config.CreateMapper();
                return mapper.Map<WebImage>(instance);
            }
            
        }

        public HMIElement ConvertToHMIElement()
        {
            HMIImage image = new HMIImage();
            SetHMIElementAttrs(image);
            SetTransformElementAttrs(image);
            // Only null falls back to the default image; an empty string is copied as is.
            if (SwitchingPath == null)
            {
                image.ImagePath = "DefaultImage.jpg";
            }
            else
            {
                // The match is a case-insensitive substring test, so "a.GIF" goes to the GIF path.
                // The HMIImage built so far is then discarded.
                if (SwitchingPath.ToLower().Contains(".gif"))
                    return ConvertToGifImage();
                image.ImagePath = SwitchingPath;
            }
            // Animations and actions are attached last, after the base attributes have been set on
            // the element.
            CommonDataTransHelper.HandelHMIAnimations(image, this.Animations);
            CommonDataTransHelper.HandelHMIActions(image, this.Events);
            return image;
        }

        public HMIElement ConvertToGifImage()
        {
            HMIGifImage gif = new HMIGifImage();
            SetHMIElementAttrs(gif);
            SetTransformElementAttrs(gif);
            // There is no default here, so a null path stays null when this method is called
            // directly.
            gif.ImagePath = SwitchingPath;
            CommonDataTransHelper.HandelHMIAnimations(gif, this.Animations);
            CommonDataTransHelper.HandelHMIActions(gif, this.Events);
            return gif;
        }

    }
}
