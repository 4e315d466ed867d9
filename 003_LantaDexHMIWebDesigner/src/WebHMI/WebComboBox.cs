/*
 * Holds the web-side settings of a combo box and converts them in both directions with the desktop
 * HMIComboBox control. CreateMapperInstance builds an AutoMapper configuration that copies
 * same-named properties from an HMIComboBox. For members whose shapes differ, such as background,
 * items, transform origin, animations and actions, it routes the values through
 * CommonDataTransHelper. ConvertToHMIElement goes the other way. It creates a new HMIComboBox,
 * applies base element and transform attributes, then colors, text, items, selection and font
 * settings, and finally animations and events.
 */
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using SCADA.HMI.Windows.HMIControls;
using DIAView.Common.Script;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Builds on TransformElement, whose SetHMIElementAttrs and SetTransformElementAttrs helpers
    /// and Animations, Events and transform-origin members are used by both conversion directions.
    /// </summary>
    public class WebComboBox : TransformElement
    {
        /// <summary>
        /// 背景色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Media.Brush>))]
        public Media.Brush Background
        {
            // Media.Brush here resolves to the designer's own WebHMI.Media type, not the WPF
            // brush. CustomBGConverter governs its JSON form, and HandelHMIBackground turns it
            // back into the control's background.
            get;
            set;
        }

        /// <summary>
        /// 控件文本
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Text")]
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_BorderColor")]
        [DefaultValue("#FFB4B4B4")]
        public string BorderBrush
        {
            // Held as a color string such as #FFB4B4B4 and parsed with parseColor in
            // ConvertToHMIElement. A null or empty value leaves the new control's own border brush
            // in place.
            get;
            set;
        }

        /// <summary>
        /// 选择项索引
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_SelectedIndex")]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 选择项的值
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_SelectedValue")]
        [DefaultValue("")]
        public string SelectedValue
        {
            get;
            set;
        }

        /// <summary>
        /// 字体颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        [DefaultValue("#FF000000")]
        public string Foreground
        {
            get;
            set;
        }

        /// <summary>
        /// 字体
        /// </summary>
        public string FontFamily
        {
            get;
            set;
        }

        /// <summary>
        /// 是否允许编辑
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled
        {
            get;
            set;
        } = true;

        /// <summary>
        /// 是否只读
        /// </summary>
        public bool IsReadonly
        {
            get;
            set;
        }



        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_AddItem", "ScriptDes_WebHMIElement_AddItem1" })]
        public void AddItem(string item)
        {
            ;
        }

        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_AddItems", "ScriptDes_WebHMIElement_AddItems1" })]
        public void AddItems(string items)
        {
            ;
        }

        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_ClearItems", "ScriptDes_WebHMIElement_ClearItems1" })]
        public void ClearItems()
        {
            ;
        }

        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_RemoveAtItem", "ScriptDes_WebHMIElement_RemoveAtItem1" })]
        public void RemoveAtItem(int index)
        {
            ;
        }

        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_RemoveItem", "ScriptDes_WebHMIElement_RemoveItem1" })]
        public void RemoveItem(string item)
        {
            ;
        }

        /// <summary>
        /// Item texts shown by the combo box. The mapper leaves this null rather than empty, and
        /// ConvertToHMIElement copies it into the control's item array only when it is non-null.
        /// </summary>
        public List<string> Items
        {
            get;
            set;
        }

        /// <summary>
        /// 字号
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        [DefaultValue(12)]
        public int FontSize
        {
            get;
            set;
        } = 12;

        /// <summary>
        /// 字体样式
        /// </summary>
        public string FontWeight
        {
            // ConvertToHMIElement recognizes only bold and lighter. Any other text, including
            // normal, gives a normal weight.
            get;
            set;
        } = "normal";

        /// <summary>
        /// 字形
        /// </summary>
        public string FontStyle
        {
            // Only the exact lowercase text italic produces an italic font. Every other value is
            // treated as normal.
            get;
            set;
        } = "normal";

        public static WebComboBox CreateMapperInstance(object instance)
        {
            // A fresh configuration is built on each call. Its only map runs from HMIComboBox to
            // WebComboBox, so the instance passed in must be an HMIComboBox for Map to find a
            // matching map.
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
                // Public fields are excluded from mapping, so only properties are matched by name.
                cfg.ShouldMapField = field => false;
                cfg.CreateMap<HMIComboBox, WebComboBox>()
                .ForMember(p => p.Events, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(p => p.Animations, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(d=>d.Animations, opt =>
                {
                    // The control's animation definitions are turned into the web element's form
                    // by GenerateWebAnimations.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations));
                })
                .ForMember(d => d.Events, opt =>
                {
                    // Web events are built from the control's Actions, together with the name of
                    // the control's parent element.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name));
                })
                .ForMember(d => d.TransformOriginX, opt =>
                {
                    // The desktop control keeps its origin as one point, while the web element
                    // stores X and Y as separate values.
                    opt.MapFrom(src => src.TransformOrigin.X);
                })
                .ForMember(d => d.TransformOriginY, opt =>
                {
                    opt.MapFrom(src => src.TransformOrigin.Y);
                })
                .ForMember(d => d.Background, opt =>
                {
                    // The background may be an image or a brush. The image flag, the image, its
                    // fill location as text and the brush are all handed to GenerateWebBrush to
                    // produce one web brush.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsBackgroundImage, src.BackgroundImage, src.FillLocation.ToString(), src.Background));
                })
                .ForMember(d => d.Items, opt =>
                {
                    // The control's ItemCollection is converted by GenerateSelectItem into the
                    // list of strings stored in Items.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateSelectItem(src.ItemCollection));
                })
                .AfterMap((src, dest) => { 
                    // This runs after all members are mapped and replaces empty lists with null.
                    // For example, a combo box with no entries ends with Items set to null, which
                    // ConvertToHMIElement then skips.
                    dest.Items = dest.Items.Count==0 ? null: dest.Items;
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events; 
                });
            });
            return config.CreateMapper().Map<WebComboBox>(instance);
        }

        /// <summary>
        /// Builds a new HMIComboBox from this element in a fixed order: base and transform
        /// attributes first, plain properties next, and animations and events last.
        /// </summary>
        public HMIComboBox ConvertToHMIElement()
        {
            HMIComboBox hmiComboBox = new HMIComboBox();
            SetHMIElementAttrs(hmiComboBox);
            SetTransformElementAttrs(hmiComboBox);

            // CtrlsElement.HMIComboBox tells the helper which kind of control it is filling.
            CommonDataTransHelper.HandelHMIBackground(hmiComboBox, Background, CtrlsElement.HMIComboBox);

            // Empty color strings are skipped, so the new control keeps its default foreground.
            if (!string.IsNullOrEmpty(Foreground))
            {
                hmiComboBox.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(Foreground));
            }

            if (!string.IsNullOrEmpty(BorderBrush))
            {
                hmiComboBox.BorderBrush = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BorderBrush));
            }

            hmiComboBox.Text = Text;
            hmiComboBox.IsReadonly = IsReadonly;
            if(Items != null)
            {
                hmiComboBox.Items = Items?.ToArray();
            }
            // IsEditable is set to true for every converted control, independent of IsEnabled and
            // IsReadonly.
            hmiComboBox.IsEditable = true;
            hmiComboBox.SelectedValue = SelectedValue;
            hmiComboBox.SelectedIndex = SelectedIndex;

            hmiComboBox.FontSize = FontSize;
            hmiComboBox.FontStyle = this.FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            switch (this.FontWeight)
            {
                case "bold":
                    hmiComboBox.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    hmiComboBox.FontWeight = System.Windows.FontWeights.Light;
                    break;
                case "normal":
                default:
                    hmiComboBox.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            if (FontFamily != null)
            {
                // Example: the value 'Segoe UI', Arial is cut before the first comma to 'Segoe
                // UI', and the quotes are then removed to give Segoe UI.
                string fontFamilyName = this.FontFamily;
                //系统中FontFamiliy属性可能存在多个，截取第一个
                if (FontFamily.Contains(","))
                    fontFamilyName =
                      fontFamilyName = this.FontFamily.Substring(0, FontFamily.IndexOf(','))
                      .Replace(',', '\0');
                //系统中FontFamiliy属性可能存在单引号
                fontFamilyName = fontFamilyName.Replace("'", "");
                // The System.Drawing.FontFamily constructor throws when no installed font has this
                // name, so it works as an installed-font check. On success, its Name becomes the
                // WPF font family.
                try
                {
                    var virtualFontFamily = new System.Drawing.FontFamily(fontFamilyName);
                    hmiComboBox.FontFamily = new System.Windows.Media.FontFamily(virtualFontFamily.Name);
                }
                catch (Exception e)
                {
                    // When the font is missing, the control's FontFamily is left unset, so it
                    // keeps its default, and only a debug message is written.
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }

            #region 赋值动画和事件
            // Animations and events are applied after every plain property has been set.
            CommonDataTransHelper.HandelHMIAnimations(hmiComboBox, Animations);
            CommonDataTransHelper.HandelHMIActions(hmiComboBox, Events);
            #endregion


            return hmiComboBox;
        }
    }
}
