using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptCmd
{
    /// <summary>
    /// WEB组态脚本--颜色
    /// </summary>
    public class ExtendBrush
    {
        /// <summary>
        /// 红
        /// </summary>
        [ScriptVisibleAttribute("Red(#FFFF0000)")]
        public string Red { get; private set; }

        /// <summary>
        /// 绿
        /// </summary>
        [ScriptVisibleAttribute("Green(#FF008000)")]
        public string Green { get; private set; }

        /// <summary>
        /// 爱丽丝蓝
        /// </summary>
        [ScriptVisibleAttribute("AliceBlue(#FFF0F8FF)")]
        public string AliceBlue { get; private set; }

        /// <summary>
        /// 黑
        /// </summary>
        [ScriptVisibleAttribute("Black(#FF000000)")]
        public string Black { get; private set; }

        /// <summary>
        /// 蓝
        /// </summary>
        [ScriptVisibleAttribute("Blue(#FF0000FF)")]
        public string Blue { get; private set; }

        /// <summary>
        /// 棕
        /// </summary>
        [ScriptVisibleAttribute("Brown(#FFA52A2A)")]
        public string Brown { get; private set; }

        /// <summary>
        /// 深蓝
        /// </summary>
        [ScriptVisibleAttribute("DarkBlue(#FF00008B)")]
        public string DarkBlue { get; private set; }

        /// <summary>
        /// 深灰
        /// </summary>
        [ScriptVisibleAttribute("DarkGray(#FFA9A9A9)")]
        public string DarkGray { get; private set; }

        /// <summary>
        /// 深绿
        /// </summary>
        [ScriptVisibleAttribute("DarkGreen(#FF006400)")]
        public string DarkGreen { get; private set; }

        /// <summary>
        /// 深橙
        /// </summary>
        [ScriptVisibleAttribute("DarkOrange(#FFFF8C00)")]
        public string DarkOrange { get; private set; }

        /// <summary>
        /// 深红
        /// </summary>
        [ScriptVisibleAttribute("DarkRed(#FF8B0000)")]
        public string DarkRed { get; private set; }

        /// <summary>
        /// 深紫
        /// </summary>
        [ScriptVisibleAttribute("DarkViolet(#FF9400D3)")]
        public string DarkViolet { get; private set; }

        /// <summary>
        /// 深粉
        /// </summary>
        [ScriptVisibleAttribute("DeepPink(#FFFF1493)")]
        public string DeepPink { get; private set; }

        /// <summary>
        /// 深天蓝
        /// </summary>
        [ScriptVisibleAttribute("DeepSkyBlue(#FF00BFFF)")]
        public string DeepSkyBlue { get; private set; }

        /// <summary>
        /// 深绿
        /// </summary>
        [ScriptVisibleAttribute("ForestGreen(#FF228B22)")]
        public string ForestGreen { get; private set; }

        /// <summary>
        /// 金
        /// </summary>
        [ScriptVisibleAttribute("Gold(#FFFFD700)")]
        public string Gold { get; private set; }

        /// <summary>
        /// 灰色
        /// </summary>
        [ScriptVisibleAttribute("Gray(#FF808080)")]
        public string Gray { get; private set; }

        /// <summary>
        /// 绿黄
        /// </summary>
        [ScriptVisibleAttribute("GreenYellow(#FFADFF2F)")]
        public string GreenYellow { get; private set; }

        /// <summary>
        /// 亮粉红
        /// </summary>
        [ScriptVisibleAttribute("HotPink(#FFFF69B4)")]
        public string HotPink { get; private set; }

        /// <summary>
        /// 亮蓝
        /// </summary>
        [ScriptVisibleAttribute("LightBlue(#FFADD8E6)")]
        public string LightBlue { get; private set; }

        /// <summary>
        /// 亮灰
        /// </summary>
        [ScriptVisibleAttribute("LightGray(#FFD3D3D3)")]
        public string LightGray { get; private set; }

        /// <summary>
        /// 亮绿
        /// </summary>
        [ScriptVisibleAttribute("LightGreen(#FF90EE90)")]
        public string LightGreen { get; private set; }

        /// <summary>
        /// 亮粉
        /// </summary>
        [ScriptVisibleAttribute("LightPink(#FFFFB6C1)")]
        public string LightPink { get; private set; }

        /// <summary>
        /// 亮天蓝
        /// </summary>
        [ScriptVisibleAttribute("LightSkyBlue(#FF87CEFA)")]
        public string LightSkyBlue { get; private set; }

        /// <summary>
        /// 亮黄
        /// </summary>
        [ScriptVisibleAttribute("LightYellow(#FFFFFFE0)")]
        public string LightYellow { get; private set; }

        /// <summary>
        /// 柠檬
        /// </summary>
        [ScriptVisibleAttribute("Lime(#FF00FF00)")]
        public string Lime { get; private set; }

        /// <summary>
        /// 柠檬绿
        /// </summary>
        [ScriptVisibleAttribute("LimeGreen(#FF32CD32)")]
        public string LimeGreen { get; private set; }

        /// <summary>
        /// 中蓝
        /// </summary>
        [ScriptVisibleAttribute("MediumBlue(#FF0000CD)")]
        public string MediumBlue { get; private set; }

        /// <summary>
        /// 橄榄
        /// </summary>
        [ScriptVisibleAttribute("Olive(#FF808000)")]
        public string Olive { get; private set; }

        /// <summary>
        /// 橙
        /// </summary>
        [ScriptVisibleAttribute("Orange(#FFFFA500)")]
        public string Orange { get; private set; }

        /// <summary>
        /// 橙红
        /// </summary>
        [ScriptVisibleAttribute("OrangeRed(#FFFF4500)")]
        public string OrangeRed { get; private set; }

        /// <summary>
        /// 粉
        /// </summary>
        [ScriptVisibleAttribute("Pink(#FFFFC0CB)")]
        public string Pink { get; private set; }

        /// <summary>
        /// 紫
        /// </summary>
        [ScriptVisibleAttribute("Purple(#FF800080)")]
        public string Purple { get; private set; }

        /// <summary>
        /// 海绿
        /// </summary>
        [ScriptVisibleAttribute("SeaGreen(#FF2E8B57)")]
        public string SeaGreen { get; private set; }

        /// <summary>
        /// 天蓝
        /// </summary>
        [ScriptVisibleAttribute("SkyBlue(#FF87CEEB)")]
        public string SkyBlue { get; private set; }

        /// <summary>
        /// 春绿
        /// </summary>
        [ScriptVisibleAttribute("SpringGreen(#FF00FF7F)")]
        public string SpringGreen { get; private set; }

        /// <summary>
        /// 番茄
        /// </summary>
        [ScriptVisibleAttribute("Tomato(#FFFF6347)")]
        public string Tomato { get; private set; }

        /// <summary>
        /// 紫罗兰
        /// </summary>
        [ScriptVisibleAttribute("Violet(#FFEE82EE)")]
        public string Violet { get; private set; }

        /// <summary>
        /// 小麦
        /// </summary>
        [ScriptVisibleAttribute("Wheat(#FFF5DEB3)")]
        public string Wheat { get; private set; }

        /// <summary>
        /// 白
        /// </summary>
        [ScriptVisibleAttribute("White(#FFFFFFFF)")]
        public string White { get; private set; }

        /// <summary>
        /// 黄
        /// </summary>
        [ScriptVisibleAttribute("Yellow(#FFFFFF00)")]
        public string Yellow { get; private set; }

        /// <summary>
        /// 黄绿
        /// </summary>
        [ScriptVisibleAttribute("YellowGreen(#FF9ACD32)")]
        public string YellowGreen { get; private set; }

        /// <summary>
        /// 古董白
        /// </summary>
        [ScriptVisibleAttribute("AntiqueWhite(#FFFAEBD7)")]
        public string AntiqueWhite { get; private set; }

        /// <summary>
        /// 浅绿色
        /// </summary>
        [ScriptVisibleAttribute("Aqua(#FF00FFFF)")]
        public string Aqua { get; private set; }

        /// <summary>
        /// 碧绿
        /// </summary>
        [ScriptVisibleAttribute("Aquamarine(#FF7FFFD4)")]
        public string Aquamarine { get; private set; }

        /// <summary>
        /// 天蓝
        /// </summary>
        [ScriptVisibleAttribute("Azure(#FFF0FFFF)")]
        public string Azure { get; private set; }

        /// <summary>
        /// 米色
        /// </summary>
        [ScriptVisibleAttribute("Beige(#FFF5F5DC)")]
        public string Beige { get; private set; }

        /// <summary>
        /// 浓汤
        /// </summary>
        [ScriptVisibleAttribute("Bisque(#FFFFE4C4)")]
        public string Bisque { get; private set; }

        /// <summary>
        /// 扁桃仁白
        /// </summary>
        [ScriptVisibleAttribute("BlanchedAlmond(#FFFFEBCD)")]
        public string BlanchedAlmond { get; private set; }

        /// <summary>
        /// 紫罗蓝
        /// </summary>
        [ScriptVisibleAttribute("BlueViolet(#FF8A2BE2)")]
        public string BlueViolet { get; private set; }

        /// <summary>
        /// 实木色
        /// </summary>
        [ScriptVisibleAttribute("BurlyWood(#FFDEB887)")]
        public string BurlyWood { get; private set; }

        /// <summary>
        /// 军校蓝
        /// </summary>
        [ScriptVisibleAttribute("CadetBlue(#FF5F9EA0)")]
        public string CadetBlue { get; private set; }

        /// <summary>
        /// 黄绿
        /// </summary>
        [ScriptVisibleAttribute("Chartreuse(#FF7FFF00)")]
        public string Chartreuse { get; private set; }

        /// <summary>
        /// 巧克力
        /// </summary>
        [ScriptVisibleAttribute("Chocolate(#FFD2691E)")]
        public string Chocolate { get; private set; }

        /// <summary>
        /// 珊瑚红
        /// </summary>
        [ScriptVisibleAttribute("Coral(#FFFF7F50)")]
        public string Coral { get; private set; }

        /// <summary>
        /// 矢车菊蓝
        /// </summary>
        [ScriptVisibleAttribute("CornflowerBlue(#FF6495ED)")]
        public string CornflowerBlue { get; private set; }

        /// <summary>
        /// 玉米丝
        /// </summary>
        [ScriptVisibleAttribute("Cornsilk(#FFFFF8DC)")]
        public string Cornsilk { get; private set; }

        /// <summary>
        /// 深红
        /// </summary>
        [ScriptVisibleAttribute("Crimson(#FFDC143C)")]
        public string Crimson { get; private set; }

        /// <summary>
        /// 青色
        /// </summary>
        [ScriptVisibleAttribute("Cyan(#FF00FFFF)")]
        public string Cyan { get; private set; }

        /// <summary>
        /// 深青色
        /// </summary>
        [ScriptVisibleAttribute("DarkCyan(#FF008B8B)")]
        public string DarkCyan { get; private set; }

        /// <summary>
        /// 暗土
        /// </summary>
        [ScriptVisibleAttribute("DarkGoldenrod(#FFB8860B)")]
        public string DarkGoldenrod { get; private set; }

        /// <summary>
        /// 深卡其布
        /// </summary>
        [ScriptVisibleAttribute("DarkKhaki(#FFBDB76B)")]
        public string DarkKhaki { get; private set; }

        /// <summary>
        /// 深洋红色
        /// </summary>
        [ScriptVisibleAttribute("DarkMagenta(#FF8B008B)")]
        public string DarkMagenta { get; private set; }

        /// <summary>
        /// 深橄榄绿
        /// </summary>
        [ScriptVisibleAttribute("DarkOliveGreen(#FF556B2F)")]
        public string DarkOliveGreen { get; private set; }

        /// <summary>
        /// 深紫色
        /// </summary>
        [ScriptVisibleAttribute("DarkOrchid(#FF9932CC)")]
        public string DarkOrchid { get; private set; }

        /// <summary>
        /// 深鲜肉
        /// </summary>
        [ScriptVisibleAttribute("DarkSalmon(#FFE9967A)")]
        public string DarkSalmon { get; private set; }

        /// <summary>
        /// 深海绿
        /// </summary>
        [ScriptVisibleAttribute("DarkSeaGreen(#FF8FBC8F)")]
        public string DarkSeaGreen { get; private set; }

        /// <summary>
        /// 深石板蓝
        /// </summary>
        [ScriptVisibleAttribute("DarkSlateBlue(#FF483D8B)")]
        public string DarkSlateBlue { get; private set; }

        /// <summary>
        /// 深岩灰
        /// </summary>
        [ScriptVisibleAttribute("DarkSlateGray(#FF2F4F4F)")]
        public string DarkSlateGray { get; private set; }

        /// <summary>
        /// 深绿宝石
        /// </summary>
        [ScriptVisibleAttribute("DarkTurquoise(#FF00CED1)")]
        public string DarkTurquoise { get; private set; }

        /// <summary>
        /// 昏灰
        /// </summary>
        [ScriptVisibleAttribute("DimGray(#FF696969)")]
        public string DimGray { get; private set; }

        /// <summary>
        /// 闪蓝色
        /// </summary>
        [ScriptVisibleAttribute("DodgerBlue(#FF1E90FF)")]
        public string DodgerBlue { get; private set; }

        /// <summary>
        /// 耐火砖
        /// </summary>
        [ScriptVisibleAttribute("Firebrick(#FFB22222)")]
        public string Firebrick { get; private set; }

        /// <summary>
        /// 花白
        /// </summary>
        [ScriptVisibleAttribute("FloralWhite(#FFFFFAF0)")]
        public string FloralWhite { get; private set; }

        /// <summary>
        /// 紫红色
        /// </summary>
        [ScriptVisibleAttribute("Fuchsia(#FFFF00FF)")]
        public string Fuchsia { get; private set; }

        /// <summary>
        /// 淡灰色
        /// </summary>
        [ScriptVisibleAttribute("Gainsboro(#FFDCDCDC)")]
        public string Gainsboro { get; private set; }

        /// <summary>
        /// 幽灵白
        /// </summary>
        [ScriptVisibleAttribute("GhostWhite(#FFF8F8FF)")]
        public string GhostWhite { get; private set; }

        /// <summary>
        /// 金菊黄
        /// </summary>
        [ScriptVisibleAttribute("Goldenrod(#FFDAA520)")]
        public string Goldenrod { get; private set; }

        /// <summary>
        /// 蜜瓜
        /// </summary>
        [ScriptVisibleAttribute("Honeydew(#FFF0FFF0)")]
        public string Honeydew { get; private set; }

        /// <summary>
        /// 印第安红
        /// </summary>
        [ScriptVisibleAttribute("IndianRed(#FFCD5C5C)")]
        public string IndianRed { get; private set; }

        /// <summary>
        /// 靛蓝
        /// </summary>
        [ScriptVisibleAttribute("Indigo(#FF4B0082)")]
        public string Indigo { get; private set; }

        /// <summary>
        /// 象牙
        /// </summary>
        [ScriptVisibleAttribute("Ivory(#FFFFFFF0)")]
        public string Ivory { get; private set; }

        /// <summary>
        /// 卡其布
        /// </summary>
        [ScriptVisibleAttribute("Khaki(#FFF0E68C)")]
        public string Khaki { get; private set; }

        /// <summary>
        /// 淡紫色
        /// </summary>
        [ScriptVisibleAttribute("Lavender(#FFE6E6FA)")]
        public string Lavender { get; private set; }

        /// <summary>
        /// 淡紫红
        /// </summary>
        [ScriptVisibleAttribute("LavenderBlush(#FFFFF0F5)")]
        public string LavenderBlush { get; private set; }

        /// <summary>
        /// 草绿
        /// </summary>
        [ScriptVisibleAttribute("LawnGreen(#FF7CFC00)")]
        public string LawnGreen { get; private set; }

        /// <summary>
        /// 柠绸黄
        /// </summary>
        [ScriptVisibleAttribute("LemonChiffon(#FFFFFACD)")]
        public string LemonChiffon { get; private set; }

        /// <summary>
        /// 浅珊瑚
        /// </summary>
        [ScriptVisibleAttribute("LightCoral(#FFF08080)")]
        public string LightCoral { get; private set; }

        /// <summary>
        /// 浅青色
        /// </summary>
        [ScriptVisibleAttribute("LightCyan(#FFE0FFFF)")]
        public string LightCyan { get; private set; }

        /// <summary>
        /// 亮金菊黄
        /// </summary>
        [ScriptVisibleAttribute("LightGoldenrodYellow(#FFFAFAD2)")]
        public string LightGoldenrodYellow { get; private set; }

        /// <summary>
        /// 浅鲜肉
        /// </summary>
        [ScriptVisibleAttribute("LightSalmon(#FFFFA07A)")]
        public string LightSalmon { get; private set; }

        /// <summary>
        /// 浅海绿
        /// </summary>
        [ScriptVisibleAttribute("LightSeaGreen(#FF20B2AA)")]
        public string LightSeaGreen { get; private set; }

        /// <summary>
        /// 浅石板灰
        /// </summary>
        [ScriptVisibleAttribute("LightSlateGray(#FF778899)")]
        public string LightSlateGray { get; private set; }

        /// <summary>
        /// 亮钢蓝
        /// </summary>
        [ScriptVisibleAttribute("LightSteelBlue(#FFB0C4DE)")]
        public string LightSteelBlue { get; private set; }

        /// <summary>
        /// 亚麻布
        /// </summary>
        [ScriptVisibleAttribute("Linen(#FFFAF0E6)")]
        public string Linen { get; private set; }

        /// <summary>
        /// 洋红色
        /// </summary>
        [ScriptVisibleAttribute("Magenta(#FFFF00FF)")]
        public string Magenta { get; private set; }

        /// <summary>
        /// 栗色
        /// </summary>
        [ScriptVisibleAttribute("Maroon(#FF800000)")]
        public string Maroon { get; private set; }

        /// <summary>
        /// 中碧蓝色
        /// </summary>
        [ScriptVisibleAttribute("MediumAquamarine(#FF66CDAA)")]
        public string MediumAquamarine { get; private set; }

        /// <summary>
        /// 中粉紫色
        /// </summary>
        [ScriptVisibleAttribute("MediumOrchid(#FFBA55D3)")]
        public string MediumOrchid { get; private set; }

        /// <summary>
        /// 中紫色
        /// </summary>
        [ScriptVisibleAttribute("MediumPurple(#FF9370DB)")]
        public string MediumPurple { get; private set; }

        /// <summary>
        /// 中海绿
        /// </summary>
        [ScriptVisibleAttribute("MediumSeaGreen(#FF3CB371)")]
        public string MediumSeaGreen { get; private set; }

        /// <summary>
        /// 中暗蓝色
        /// </summary>
        [ScriptVisibleAttribute("MediumSlateBlue(#FF7B68EE)")]
        public string MediumSlateBlue { get; private set; }

        /// <summary>
        /// 中春绿色
        /// </summary>
        [ScriptVisibleAttribute("MediumSpringGreen(#FF00FA9A)")]
        public string MediumSpringGreen { get; private set; }

        /// <summary>
        /// 中绿宝石
        /// </summary>
        [ScriptVisibleAttribute("MediumTurquoise(#FF48D1CC)")]
        public string MediumTurquoise { get; private set; }

        /// <summary>
        /// 中紫罗兰色
        /// </summary>
        [ScriptVisibleAttribute("MediumVioletRed(#FFC71585)")]
        public string MediumVioletRed { get; private set; }

        /// <summary>
        /// 午夜蓝色
        /// </summary>
        [ScriptVisibleAttribute("MidnightBlue(#FF191970)")]
        public string MidnightBlue { get; private set; }

        /// <summary>
        /// 薄荷乳白
        /// </summary>
        [ScriptVisibleAttribute("MintCream(#FFF5FFFA)")]
        public string MintCream { get; private set; }

        /// <summary>
        /// 浅玫瑰
        /// </summary>
        [ScriptVisibleAttribute("MistyRose(#FFFFE4E1)")]
        public string MistyRose { get; private set; }

        /// <summary>
        /// 鹿皮靴
        /// </summary>
        [ScriptVisibleAttribute("Moccasin(#FFFFE4B5)")]
        public string Moccasin { get; private set; }

        /// <summary>
        /// 纳瓦白
        /// </summary>
        [ScriptVisibleAttribute("NavajoWhite(#FFFFDEAD)")]
        public string NavajoWhite { get; private set; }

        /// <summary>
        /// 海军蓝
        /// </summary>
        [ScriptVisibleAttribute("Navy(#FF000080)")]
        public string Navy { get; private set; }

        /// <summary>
        /// 老花色
        /// </summary>
        [ScriptVisibleAttribute("OldLace(#FFFDF5E6)")]
        public string OldLace { get; private set; }

        /// <summary>
        /// 橄榄褐色
        /// </summary>
        [ScriptVisibleAttribute("OliveDrab(#FF6B8E23)")]
        public string OliveDrab { get; private set; }

        /// <summary>
        /// 暗洋兰
        /// </summary>
        [ScriptVisibleAttribute("Orchid(#FFDA70D6)")]
        public string Orchid { get; private set; }

        /// <summary>
        /// 灰菊黄
        /// </summary>
        [ScriptVisibleAttribute("PaleGoldenrod(#FFEEE8AA)")]
        public string PaleGoldenrod { get; private set; }

        /// <summary>
        /// 灰绿
        /// </summary>
        [ScriptVisibleAttribute("PaleGreen(#FF98FB98)")]
        public string PaleGreen { get; private set; }

        /// <summary>
        /// 灰绿宝石
        /// </summary>
        [ScriptVisibleAttribute("PaleTurquoise(#FFAFEEEE)")]
        public string PaleTurquoise { get; private set; }

        /// <summary>
        /// 灰紫红色
        /// </summary>
        [ScriptVisibleAttribute("PaleVioletRed(#FFDB7093)")]
        public string PaleVioletRed { get; private set; }

        /// <summary>
        /// 番木瓜
        /// </summary>
        [ScriptVisibleAttribute("PapayaWhip(#FFFFEFD5)")]
        public string PapayaWhip { get; private set; }

        /// <summary>
        /// 桃肉色
        /// </summary>
        [ScriptVisibleAttribute("PeachPuff(#FFFFDAB9)")]
        public string PeachPuff { get; private set; }

        /// <summary>
        /// 秘鲁
        /// </summary>
        [ScriptVisibleAttribute("Peru(#FFCD853F)")]
        public string Peru { get; private set; }

        /// <summary>
        /// 洋李
        /// </summary>
        [ScriptVisibleAttribute("Plum(#FFDDA0DD)")]
        public string Plum { get; private set; }

        /// <summary>
        /// 粉末蓝
        /// </summary>
        [ScriptVisibleAttribute("PowderBlue(#FFB0E0E6)")]
        public string PowderBlue { get; private set; }

        /// <summary>
        /// 玫瑰棕色
        /// </summary>
        [ScriptVisibleAttribute("RosyBrown(#FFBC8F8F)")]
        public string RosyBrown { get; private set; }

        /// <summary>
        /// 皇家蓝
        /// </summary>
        [ScriptVisibleAttribute("RoyalBlue(#FF4169E1)")]
        public string RoyalBlue { get; private set; }

        /// <summary>
        /// 马鞍棕色
        /// </summary>
        [ScriptVisibleAttribute("SaddleBrown(#FF8B4513)")]
        public string SaddleBrown { get; private set; }

        /// <summary>
        /// 鲜肉
        /// </summary>
        [ScriptVisibleAttribute("Salmon(#FFFA8072)")]
        public string Salmon { get; private set; }

        /// <summary>
        /// 沙褐色
        /// </summary>
        [ScriptVisibleAttribute("SandyBrown(#FFF4A460)")]
        public string SandyBrown { get; private set; }

        /// <summary>
        /// 海贝壳
        /// </summary>
        [ScriptVisibleAttribute("SeaShell(#FFFFF5EE)")]
        public string SeaShell { get; private set; }

        /// <summary>
        /// 黄土赭色
        /// </summary>
        [ScriptVisibleAttribute("Sienna(#FFA0522D)")]
        public string Sienna { get; private set; }

        /// <summary>
        /// 银白色
        /// </summary>
        [ScriptVisibleAttribute("Silver(#FFC0C0C0)")]
        public string Silver { get; private set; }

        /// <summary>
        /// 石蓝色
        /// </summary>
        [ScriptVisibleAttribute("SlateBlue(#FF6A5ACD)")]
        public string SlateBlue { get; private set; }

        /// <summary>
        /// 石板灰
        /// </summary>
        [ScriptVisibleAttribute("SlateGray(#FF708090)")]
        public string SlateGray { get; private set; }

        /// <summary>
        /// 雪
        /// </summary>
        [ScriptVisibleAttribute("Snow(#FFFFFAFA)")]
        public string Snow { get; private set; }

        /// <summary>
        /// 钢蓝色
        /// </summary>
        [ScriptVisibleAttribute("SteelBlue(#FF4682B4)")]
        public string SteelBlue { get; private set; }

        /// <summary>
        /// 茶色
        /// </summary>
        [ScriptVisibleAttribute("Tan(#FFD2B48C)")]
        public string Tan { get; private set; }

        /// <summary>
        /// 水鸭色
        /// </summary>
        [ScriptVisibleAttribute("Teal(#FF008080)")]
        public string Teal { get; private set; }

        /// <summary>
        /// 蓟色
        /// </summary>
        [ScriptVisibleAttribute("Thistle(#FFD8BFD8)")]
        public string Thistle { get; private set; }

        /// <summary>
        /// 透明
        /// </summary>
        [ScriptVisibleAttribute("Transparent(#00FFFFFF)")]
        public string Transparent { get; private set; }

        /// <summary>
        /// 绿宝石
        /// </summary>
        [ScriptVisibleAttribute("Turquoise(#FF40E0D0)")]
        public string Turquoise { get; private set; }

        /// <summary>
        /// 烟白
        /// </summary>
        [ScriptVisibleAttribute("WhiteSmoke(#FFF5F5F5)")]
        public string WhiteSmoke { get; private set; }

        /// <summary>
        /// 线性渐变
        /// </summary>
        [ScriptVisibleAttribute("ScriptDes_WebHMIColors_LinearGradientColor"
            , "ScriptDes_WebHMIColors_LinearGradientColor1")]
        public object LinearGradientColor(string colorContent) { return null; }

        /// <summary>
        /// 线性渐变，带角度
        /// </summary>
        [ScriptVisibleAttribute("ScriptDes_WebHMIColors_LinearGradientColorWithAngle"
            , "ScriptDes_WebHMIColors_LinearGradientColorWithAngle1")]
        public object LinearGradientColorWithAngle(string startColor, string endColor, double angle) { return null; }

        /// <summary>
        /// 径向渐变
        /// </summary>
        [ScriptVisibleAttribute("ScriptDes_WebHMIColors_RadialGradientColor"
            , "ScriptDes_WebHMIColors_RadialGradientColor1")]
        public object RadialGradientColor(string colorContent) { return null; }

        /// <summary>
        /// 径向渐变，带圆心
        /// </summary>
        [ScriptVisibleAttribute("ScriptDes_WebHMIColors_RadialGradientColorWithPoint"
            , "ScriptDes_WebHMIColors_RadialGradientColorWithPoint1")]
        public object RadialGradientColorWithPoint(string startColor, string endColor) { return null; }

        /// <summary>
        /// 纯色
        /// </summary>
        [ScriptVisibleAttribute("ScriptDes_WebHMIColors_SolidColor"
            , "ScriptDes_WebHMIColors_SolidColor1")]
        public object SolidColor(string colorString) { return null; }
    }
}
