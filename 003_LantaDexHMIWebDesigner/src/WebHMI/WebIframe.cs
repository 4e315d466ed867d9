/*
 * Converts between the desktop web-browser element and a web-side iframe description holding a
 * URL. CreateMapperInstance copies properties with AutoMapper and leaves Events and Animations
 * unmapped. ConvertToHMIElement builds a new browser element with its toolbar and status bar
 * hidden, then applies this object's animations and events.
 */
using System.Windows;

using LantaDex.HMI.WebBrowser;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.Helpers;

using System.ComponentModel;
using AutoMapper;
using System.Reflection;


namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebIframe : WebHMIElement
    {
        /// <summary>
        /// DefaultValue only marks "about:blank" as the default; the property itself starts null.
        /// </summary>
        [DefaultValue("about:blank")]
        public string Url { get; set; }

        public static WebIframe CreateMapperInstance(object instance)
        {
            var _config = new MapperConfiguration(cfg =>
            {
                cfg.ShouldMapField = (FieldInfo field) => false;
                cfg.CreateMap<HMIWebBrowser, WebIframe>()
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .AfterMap((src, dest) =>
                    {

                    }
                    );
            });
            IMapper imapper = _config.CreateMapper();
            return imapper.Map<WebIframe>(instance);

        }
        public HMIWebBrowser ConvertToHMIElement()
        {
            HMIWebBrowser iframe = new HMIWebBrowser();
            //加载公用属性
            this.SetHMIElementAttrs(iframe);

            // The URL is copied as is, including null.
            iframe.Url = this.Url;
            iframe.IsShowToolBar = false;
            iframe.IsShowStatusBar = false;

            //解析动作
            CommonDataTransHelper.HandelHMIAnimations(iframe, this.Animations);

            //解析事件
            CommonDataTransHelper.HandelHMIActions(iframe, this.Events);


            return iframe;
        }
    }
}
