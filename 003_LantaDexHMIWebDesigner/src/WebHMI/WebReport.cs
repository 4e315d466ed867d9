/*
 * Converts a report element between the runtime HMIReport and a web model, in both directions.
 * CreateMapperInstance copies the template path and bar visibility, and turns animations and
 * actions into web form through CommonDataTransHelper. ConvertToHMIElement goes the other way: it
 * creates a new HMIReport, sets the base attributes, then sets the report settings, animations and
 * actions. The class also declares a set of report operations marked with ScriptVisible for
 * scripts.
 */
using System.Data;
using System.Windows.Controls;
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Report;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using SCADA.RTDB.Framework;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebReport : WebHMIElement
    {
        public double Opacity { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_CellBindingToVariable")]
        public void CellBindingToVariable(int sheetIndex, int rowIndex, int columnIndex, string variablePath)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_ClearCellContentForSheet")]
        public void ClearCellContentForSheet(int sheetIndex)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_ExportDataToXlsByDialog")]
        public void ExportDataToXlsByDialog()
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_GetCellValue")]
        public object GetCellValue(int rowIndex, int columnIndex)
        {
            return null;
        }

        [ScriptVisible("ScriptDes_WebHMIElement_GetCurrentRowValue")]
        public object GetCurrentRowValue(int columnIndex)
        {
            return null;
        }

        [ScriptVisible("ScriptDes_WebHMIElement_GetDataColumnStaticsValue")]
        public object GetDataColumnStaticsValue(DataTable dt, string columnName, string functionName)
        {
            return null;
        }

        [ScriptVisible("ScriptDes_WebHMIElement_SetActiveWorkSheet")]
        public void SetActiveWorkSheet(int sheetIndex)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_SetCellValue")]
        public void SetCellValue(object value, int rowIndex, int columnIndex)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_SetCellBackgroundColor")]
        public void SetCellBackgroundColor(int rowIndex, int columnIndex, Brush backgroundColor)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_SetCellFontColor")]
        public void SetCellFontColor(int rowIndex, int columnIndex, Brush foreColor)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_SetRealTimeClearOld")]
        public void SetRealTimeClearOld(int isClearOld)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_SetRealTimeVariableChange")]
        public void SetRealTimeVariableChange(string valuePath, int totalRowCount)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_ShowDataTableForReport")]
        public void ShowDataTableForReport(int fromRowIndex, int fromColumnIndex, DataTable dt)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_StartUpdateDataFromRT")]
        public void StartUpdateDataFromRT(int model)
        {
        }

        [ScriptVisible("ScriptDes_WebHMIElement_StopRealTimeVariableChange")]
        public void StopRealTimeVariableChange()
        {
        }

        [ScriptVisible("Script_HMISsC_SetStartTime", "Script_HMISsC_SetStartTime1")]
        public void SetWorkSheetStartTime(int worksheetIndex, object startTime)
        {
        }

        [ScriptVisible("Script_HMISsC_SetEndTime", "Script_HMISsC_SetEndTime1")]
        public void SetWorkSheetEndTime(int worksheetIndex, object endTime)
        {
        }

        [ScriptVisible("Script_HMISsC_SetVarRecordRulerName")]
        public void SetVarRecordRulerName(int worksheetIndex, string ruleName)
        {
        }

        [ScriptVisible("Script_HMISsC_TriggerTimeOrder")]
        public void TriggerTimeOrder(int order)
        {
        }

        [ScriptVisible("Script_HMISsC_QueryHistoryData", "Script_HMISsC_QueryHistoryData1")]
        public void QueryHistoryData()
        {
        }

        [ScriptVisible("Script_HMISsC_QueryDataFromExtern", "Script_HMISsC_QueryDataFromExtern1")]
        public void QueryDataFromExtern(int sheetIndex, DataTable dt)
        {
        }

        [ScriptVisible("Script_HMISsC_Print", "Script_HMISsC_Print1")]
        public void Print()
        {
        }

        /// <summary>
        /// NavigationBar pairs with IsStartNavigation and ToolBar with ToolBarVisibility, in both
        /// directions. TemplatePath is copied as it is.
        /// </summary>
        public bool NavigationBar { get; set; }
        public bool ToolBar { get; set; }
        public string TemplatePath { get; set; }

        /// <summary>
        /// A fresh configuration is built on each call. The instance must be an HMIReport, the only
        /// map configured. Actions are converted together with the name of the source's Parent,
        /// which GenerateWebActions receives as its second argument.
        /// </summary>
        public static WebReport CreateMapperInstance(object instance)
        {
            var config = new MapperConfiguration(cfg =>
            {
                // Fields are never mapped, only properties. Empty Events and Animations become
                // null.
                cfg.ShouldMapField = (fi) => false;
                cfg.CreateMap<HMIReport, WebReport>()
                   .ForMember(d => d.Animations, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                   .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                   .ForMember(d => d.ToolBar, opt => opt.MapFrom(src => src.ToolBarVisibility))
                   .ForMember(d => d.NavigationBar, opt => opt.MapFrom(src => src.IsStartNavigation))
                   .ForMember(d => d.TemplatePath, opt => opt.MapFrom(src => src.TemplatePath))
                   .AfterMap((src, dest) =>
                   {
                       // Count is read directly, so both mapped collections must be non-null at
                       // this point. A result with no entries is stored as null, so an element
                       // with no animations or actions carries null in the web model rather than
                       // an empty list.
                       dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                       dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                   });
            });
            var mapper = config.CreateMapper();
            return mapper.Map<WebReport>(instance);
        }

        /// <summary>
        /// SetHMIElementAttrs runs first so the shared element attributes are in place before the
        /// report settings are set. Animations and Events are applied last, from whatever this
        /// model holds, and may be null after CreateMapperInstance.
        /// </summary>
        public HMIReport ConvertToHMIElement()
        {
            HMIReport ele = new HMIReport();
            SetHMIElementAttrs(ele);
            ele.IsStartNavigation = NavigationBar;
            ele.ToolBarVisibility = ToolBar;
            ele.TemplatePath = TemplatePath;
            CommonDataTransHelper.HandelHMIAnimations(ele, Animations);
            CommonDataTransHelper.HandelHMIActions(ele, Events);
            return ele;
        }
    }
}
