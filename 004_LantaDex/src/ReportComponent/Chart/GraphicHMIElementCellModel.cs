/*
 * Declares a graphic cell model bound to a renderer for WPF FrameworkElement content. Both
 * renderer overrides, element creation and content initialisation, pass straight to the base
 * class, so all visible behaviour comes from GraphicCellRendererBase.
 */
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.GridControl;
using System.Windows;


namespace LantaDex.ReportComponent.Chart
{
    public class GraphicHMIElementCellModel : GraphicCellModel<GraphicHMIElementCellRender>
    {
        public GraphicHMIElementCellModel()
        {
        }
    }

    public class GraphicHMIElementCellRender : GraphicCellRendererBase<FrameworkElement>
    {

        public GraphicHMIElementCellRender()
        { }

        protected override FrameworkElement CreateUIElement(GraphicStyleInfo cellInfo)
        {
            return base.CreateUIElement(cellInfo);
        }

        /// <summary>
        /// 初始化图形元素。
        /// </summary>
        protected override void OnInitializeContent(FrameworkElement element, GraphicStyleInfo style)
        {
            base.OnInitializeContent(element, style);
        }
    }
}
