/*
 * Converts an alarm-window element in both directions between the desktop HMIAdvancedAlarmWindow
 * model and a flat shape for the web side. CreateMapperInstance builds an AutoMapper configuration
 * that copies the scalar settings under renamed members. An after-map step then flattens the
 * source's column and filter settings into lists of entries, each keyed by a string.
 * ConvertToHMIElement reverses this: it creates a new HMIAdvancedAlarmWindow, sets its scalar
 * settings, then walks those lists and routes each entry by its key back to the matching property.
 * The string keys are the only link between the two directions, so a key written on one side must
 * match a case label on the other, character for character.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.AdvancedAlarmWindow;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// The properties below are what the web side reads and writes. The two conversion methods are
    /// the only code here that ties them to the desktop HMIAdvancedAlarmWindow, so a new setting
    /// needs handling in both of them to survive a round trip.
    /// </summary>
    public class WebAlarmWindow : WebHMIElement
    {
        /// <summary>
        /// Takes a plain object and relies on Map&lt;WebAlarmWindow&gt;(object) to pick the map
        /// from the instance's runtime type. HMIAdvancedAlarmWindow is the only source type
        /// configured, so any other type has no map and AutoMapper throws. A new configuration and
        /// mapper are built on each call, and nothing is kept between calls.
        /// </summary>
        public static WebAlarmWindow CreateMapperInstance(object instance)
        {
            // With field mapping switched off, only properties take part, so public fields on
            // either type are never copied. Events and Animations are left out of the forward map.
            // Renamed members get explicit MapFrom rules, for example Background to
            // BackGroundColor and StartTab to DefaultMode. Properties whose names match on both
            // types, such as IsShowHistoryTabItem, are still copied by AutoMapper's name
            // convention. As a result, IsShowHistory and IsShowHistoryTabItem end up holding the
            // same source value.
            MapperConfiguration iBmConfig = new MapperConfiguration(cfg =>
            {
                //ignore any instance fileds by default
                cfg.ShouldMapField = fieldInfo => false;

                //ignore any dynamic events or animations
                cfg.CreateMap<HMIAdvancedAlarmWindow, WebAlarmWindow>()
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => src.Background))
                    .ForMember(d => d.DefaultMode, opt => opt.MapFrom(src => src.StartTab))
                    .ForMember(d => d.IsAutoLoad, opt => opt.MapFrom(src => src.AutoLoadRealTimeAlarm))
                    .ForMember(d => d.IsShowRealTime, opt => opt.MapFrom(src => src.IsShowRelTableItem))
                    .ForMember(d => d.IsShowHistory, opt => opt.MapFrom(src => src.IsShowHistoryTabItem))
                    .ForMember(d => d.IsShowToolBar, opt => opt.MapFrom(src => src.IsShowTollBarFirst))
                    .AfterMap((src, dest) =>
                    {
                        // The comparison is ordinal and case-sensitive. A mapped value of exactly
                        // "Realtime" is rewritten to "RealTime" and gets TabNum 1. Anything else
                        // keeps its text and gets TabNum 0: "History", a value already spelled
                        // "RealTime", or a null. So "RealTime" coming straight from the source
                        // yields TabNum 0.
                        if (dest.DefaultMode == "Realtime")
                        {
                            dest.DefaultMode = "RealTime";
                            dest.TabNum = 1;
                        }
                        else
                        {
                            dest.TabNum = 0;
                        }
                        // Each tab gets its own column list and filter list. The history pair is
                        // filled from ColumnVisiable and HtAlarmFilter, and the real-time pair
                        // from RelColumnVisiable and RelAlarmFilter, so the two tabs keep
                        // independent settings.
                        ColumnList shisColumn = new ColumnList();
                        ColumnList realColumn = new ColumnList();

                        FilterList shisFilter = new FilterList();
                        FilterList realFilter = new FilterList();

                        // The inner lists are created here, so a mapped instance always has
                        // non-null lists, even before any entry is added.
                        shisColumn.columns = new List<ColumnObj>();
                        realColumn.columns = new List<ColumnObj>();

                        shisFilter.columns = new List<FilterOjb>();
                        realFilter.columns = new List<FilterOjb>();

                        // Fourteen entries in a fixed order, each pairing a key with one
                        // visibility flag and one width from the same settings object. Example:
                        // with IsShowAckTime false and AckTime 120, the fourth entry becomes Value
                        // "AckTime", Visible false, Width 120. ColumnVisiable is dereferenced
                        // without a check, so the source must have it set.
                        shisColumn.columns.Add(new ColumnObj() { Value = "AlarmPath", Visible = src.ColumnVisiable.IsShowAlarmName, Width = src.ColumnVisiable.Name });
                        shisColumn.columns.Add(new ColumnObj() { Value = "VariablePath", Visible = src.ColumnVisiable.IsShowVariblePath, Width = src.ColumnVisiable.VariablePath });
                        shisColumn.columns.Add(new ColumnObj() { Value = "TriggerTime", Visible = src.ColumnVisiable.IsShowTriggerTime, Width = src.ColumnVisiable.TriggerTime });
                        shisColumn.columns.Add(new ColumnObj() { Value = "AckTime", Visible = src.ColumnVisiable.IsShowAckTime, Width = src.ColumnVisiable.AckTime });
                        shisColumn.columns.Add(new ColumnObj() { Value = "RecoverTime", Visible = src.ColumnVisiable.IsShowRecoveryTime, Width = src.ColumnVisiable.RecoveryTime });
                        // The key RecordTypeText is paired with the RecoveryType flag and width.
                        // The reverse switch uses the same pairing, so the value comes back to the
                        // same properties.
                        shisColumn.columns.Add(new ColumnObj() { Value = "RecordTypeText", Visible = src.ColumnVisiable.IsShowRecoveryType, Width = src.ColumnVisiable.RecoveryType });
                        shisColumn.columns.Add(new ColumnObj() { Value = "AlarmTypeText", Visible = src.ColumnVisiable.IsShowAlarmType, Width = src.ColumnVisiable.AlarmType });
                        shisColumn.columns.Add(new ColumnObj() { Value = "AlarmLevelText", Visible = src.ColumnVisiable.IsShowAlarmLevel, Width = src.ColumnVisiable.AlarmLevel });
                        shisColumn.columns.Add(new ColumnObj() { Value = "AlarmText", Visible = src.ColumnVisiable.IsShowAlarmText, Width = src.ColumnVisiable.AlarmText });
                        shisColumn.columns.Add(new ColumnObj() { Value = "AlarmValue", Visible = src.ColumnVisiable.IsShowAlarmValue, Width = src.ColumnVisiable.AlarmValue });
                        shisColumn.columns.Add(new ColumnObj() { Value = "LimitValue", Visible = src.ColumnVisiable.IsShowLimitValue, Width = src.ColumnVisiable.LimitValue });
                        shisColumn.columns.Add(new ColumnObj() { Value = "RecoverValue", Visible = src.ColumnVisiable.IsShowRecoveryValue, Width = src.ColumnVisiable.RecoveryValue });
                        shisColumn.columns.Add(new ColumnObj() { Value = "AlarmSource", Visible = src.ColumnVisiable.IsShowAlarmSource, Width = src.ColumnVisiable.AlarmSource });
                        shisColumn.columns.Add(new ColumnObj() { Value = "Description", Visible = src.ColumnVisiable.IsShowAlarmDiscript, Width = src.ColumnVisiable.AlarmDescription });

                        // Same fourteen keys in the same order as the history list, but read from
                        // RelColumnVisiable. RelColumnVisiable must also be set on the source.
                        realColumn.columns.Add(new ColumnObj() { Value = "AlarmPath", Visible = src.RelColumnVisiable.IsShowAlarmName, Width = src.RelColumnVisiable.Name });
                        realColumn.columns.Add(new ColumnObj() { Value = "VariablePath", Visible = src.RelColumnVisiable.IsShowVariblePath, Width = src.RelColumnVisiable.VariablePath });
                        realColumn.columns.Add(new ColumnObj() { Value = "TriggerTime", Visible = src.RelColumnVisiable.IsShowTriggerTime, Width = src.RelColumnVisiable.TriggerTime });
                        realColumn.columns.Add(new ColumnObj() { Value = "AckTime", Visible = src.RelColumnVisiable.IsShowAckTime, Width = src.RelColumnVisiable.AckTime });
                        realColumn.columns.Add(new ColumnObj() { Value = "RecoverTime", Visible = src.RelColumnVisiable.IsShowRecoveryTime, Width = src.RelColumnVisiable.RecoveryTime });
                        realColumn.columns.Add(new ColumnObj() { Value = "RecordTypeText", Visible = src.RelColumnVisiable.IsShowRecoveryType, Width = src.RelColumnVisiable.RecoveryType });
                        realColumn.columns.Add(new ColumnObj() { Value = "AlarmTypeText", Visible = src.RelColumnVisiable.IsShowAlarmType, Width = src.RelColumnVisiable.AlarmType });
                        realColumn.columns.Add(new ColumnObj() { Value = "AlarmLevelText", Visible = src.RelColumnVisiable.IsShowAlarmLevel, Width = src.RelColumnVisiable.AlarmLevel });
                        realColumn.columns.Add(new ColumnObj() { Value = "AlarmText", Visible = src.RelColumnVisiable.IsShowAlarmText, Width = src.RelColumnVisiable.AlarmText });
                        realColumn.columns.Add(new ColumnObj() { Value = "AlarmValue", Visible = src.RelColumnVisiable.IsShowAlarmValue, Width = src.RelColumnVisiable.AlarmValue });
                        realColumn.columns.Add(new ColumnObj() { Value = "LimitValue", Visible = src.RelColumnVisiable.IsShowLimitValue, Width = src.RelColumnVisiable.LimitValue });
                        realColumn.columns.Add(new ColumnObj() { Value = "RecoverValue", Visible = src.RelColumnVisiable.IsShowRecoveryValue, Width = src.RelColumnVisiable.RecoveryValue });
                        realColumn.columns.Add(new ColumnObj() { Value = "AlarmSource", Visible = src.RelColumnVisiable.IsShowAlarmSource, Width = src.RelColumnVisiable.AlarmSource });
                        realColumn.columns.Add(new ColumnObj() { Value = "Description", Visible = src.RelColumnVisiable.IsShowAlarmDiscript, Width = src.RelColumnVisiable.AlarmDescription });

                        // Eighteen filter entries, each carrying a key and one flag: ten AT_ keys,
                        // then five AL_ keys, then three RT_ keys. Number is not assigned here and
                        // keeps its default of 0. HtAlarmFilter is read without a check, so the
                        // source must have it set.
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.DoubleLow, Value = "AT_LLAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Low, Value = "AT_LAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Hight, Value = "AT_HAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.DoubleHigh, Value = "AT_HHAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.SmallDeviation, Value = "AT_SOAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.LargeDeviation, Value = "AT_LOAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.ChangeRate, Value = "AT_CRAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Open, Value = "AT_ONAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Close, Value = "AT_OFFAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.OnOff, Value = "AT_ONOFFAlarm" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Light, Value = "AL_BIT" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Lighter, Value = "AL_LESS" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Common, Value = "AL_Normal" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Heavier, Value = "AL_NG" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Serious, Value = "AL_Badly" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Ack, Value = "RT_Response" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Recovery, Value = "RT_Recover" });
                        shisFilter.columns.Add(new FilterOjb() { Visible = src.HtAlarmFilter.Alarm, Value = "RT_Alarm" });

                        // The same eighteen keys in the same order, read from RelAlarmFilter. The
                        // real-time filters can therefore differ from the history filters key by
                        // key.
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.DoubleLow, Value = "AT_LLAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Low, Value = "AT_LAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Hight, Value = "AT_HAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.DoubleHigh, Value = "AT_HHAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.SmallDeviation, Value = "AT_SOAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.LargeDeviation, Value = "AT_LOAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.ChangeRate, Value = "AT_CRAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Open, Value = "AT_ONAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Close, Value = "AT_OFFAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.OnOff, Value = "AT_ONOFFAlarm" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Light, Value = "AL_BIT" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Lighter, Value = "AL_LESS" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Common, Value = "AL_Normal" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Heavier, Value = "AL_NG" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Serious, Value = "AL_Badly" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Ack, Value = "RT_Response" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Recovery, Value = "RT_Recover" });
                        realFilter.columns.Add(new FilterOjb() { Visible = src.RelAlarmFilter.Alarm, Value = "RT_Alarm" });

                        // These assignments run inside AfterMap, so they overwrite anything the
                        // property mapping earlier put into the same four members.
                        dest.HistoryColumn = shisColumn;
                        dest.RealTimeColumn = realColumn;

                        dest.HistroyFilter = shisFilter;
                        dest.RealTimeFilter = realFilter;
                    });
            });

            IMapper iMapper = iBmConfig.CreateMapper();
            // Returns a new WebAlarmWindow filled by the rules above.
            return iMapper.Map<WebAlarmWindow>(instance);
        }

        /// <summary>
        /// Builds a new desktop element from this object's current values. HistoryColumn,
        /// RealTimeColumn and their column lists are enumerated directly, so all must be non-null
        /// before the call. Either filter list may be null, and its flags then stay at the new
        /// element's defaults. This object itself is only read, never changed.
        /// </summary>
        public HMIAdvancedAlarmWindow ConvertToHMIElement()
        {
            HMIAdvancedAlarmWindow hMIAdvancedAlarm = new HMIAdvancedAlarmWindow();
            // Runs first, so the shared base-class attributes are set before any alarm-specific
            // ones. Animations and Events are handled last, after every property is in place.
            SetHMIElementAttrs(hMIAdvancedAlarm);
            // The helper turns the DefaultMode string back into the start-tab value. TabNum is not
            // read in this direction, so only DefaultMode decides which tab the element opens on.
            hMIAdvancedAlarm.StartTab = CommonDataTransHelper.RetrieveAlarmTabEnum(this.DefaultMode);
            hMIAdvancedAlarm.AutoLoadRealTimeAlarm =  this.IsAutoLoad;
            // IsShowHistory and IsShowRealTime are the values written back. This class's own
            // IsShowHistoryTabItem and IsShowRelTableItem properties are not read here, so
            // changing only those has no effect on the result.
            hMIAdvancedAlarm.IsShowHistoryTabItem = this.IsShowHistory;
            hMIAdvancedAlarm.IsShowRelTableItem = this.IsShowRealTime;
            hMIAdvancedAlarm.IsShowTollBarFirst = this.IsShowToolBar;
            // An empty or null color string skips the assignment and keeps the new element's own
            // background. BackGroundColor has no initializer, so a newly constructed
            // WebAlarmWindow takes this path until a color string is set.
            if (!string.IsNullOrEmpty(this.BackGroundColor))
                hMIAdvancedAlarm.Background = new SolidColorBrush(CommonDataTransHelper.parseColor(this.BackGroundColor));

            // Entries are matched by key, not by position, so list order does not matter. The
            // match is ordinal and case-sensitive. A key with no case label falls through and is
            // ignored, and if a key appears twice the later entry wins. A key that never appears
            // leaves that column's flag and width at the new element's defaults. Example: a list
            // holding only {AckTime, true, 90} changes just IsShowAckTime to true and AckTime to
            // 90.
            foreach (ColumnObj item in this.HistoryColumn.columns)
            {
                switch (item.Value)
                {
                    case "AlarmPath":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmName = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.Name = item.Width;
                        break;
                    case "VariablePath":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowVariblePath = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.VariablePath = item.Width;
                        break;
                    case "TriggerTime":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowTriggerTime = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.TriggerTime = item.Width;
                        break;
                    case "AckTime":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAckTime = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AckTime = item.Width;
                        break;
                    case "RecoverTime":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowRecoveryTime = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.RecoveryTime = item.Width;
                        break;
                    case "RecordTypeText":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowRecoveryType = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.RecoveryType = item.Width;
                        break;
                    case "AlarmTypeText":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmType = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AlarmType = item.Width;
                        break;
                    case "AlarmLevelText":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmLevel = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AlarmLevel = item.Width;
                        break;
                    case "AlarmText":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmText = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AlarmText = item.Width;
                        break;
                    case "AlarmValue":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmValue = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AlarmValue = item.Width;
                        break;
                    case "LimitValue":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowLimitValue = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.LimitValue = item.Width;
                        break;
                    case "RecoverValue":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowRecoveryValue = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.RecoveryValue = item.Width;
                        break;
                    case "AlarmSource":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmSource = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AlarmSource = item.Width;
                        break;
                    case "Description":
                        hMIAdvancedAlarm.ColumnVisiable.IsShowAlarmDiscript = item.Visible;
                        hMIAdvancedAlarm.ColumnVisiable.AlarmDescription = item.Width;
                        break;
                }
            }
            // Same routing as the history loop, but into RelColumnVisiable. The two loops share no
            // state, so a key can be visible in one tab and hidden in the other.
            foreach (ColumnObj item in this.RealTimeColumn.columns)
            {
                switch (item.Value)
                {
                    case "AlarmPath":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmName = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.Name = item.Width;
                        break;
                    case "VariablePath":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowVariblePath = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.VariablePath = item.Width;
                        break;
                    case "TriggerTime":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowTriggerTime = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.TriggerTime = item.Width;
                        break;
                    case "AckTime":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAckTime = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AckTime = item.Width;
                        break;
                    case "RecoverTime":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowRecoveryTime = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.RecoveryTime = item.Width;
                        break;
                    case "RecordTypeText":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowRecoveryType = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.RecoveryType = item.Width;
                        break;
                    case "AlarmTypeText":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmType = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AlarmType = item.Width;
                        break;
                    case "AlarmLevelText":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmLevel = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AlarmLevel = item.Width;
                        break;
                    case "AlarmText":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmText = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AlarmText = item.Width;
                        break;
                    case "AlarmValue":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmValue = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AlarmValue = item.Width;
                        break;
                    case "LimitValue":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowLimitValue = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.LimitValue = item.Width;
                        break;
                    case "RecoverValue":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowRecoveryValue = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.RecoveryValue = item.Width;
                        break;
                    case "AlarmSource":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmSource = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AlarmSource = item.Width;
                        break;
                    case "Description":
                        hMIAdvancedAlarm.RelColumnVisiable.IsShowAlarmDiscript = item.Visible;
                        hMIAdvancedAlarm.RelColumnVisiable.AlarmDescription = item.Width;
                        break;
                }
            }
            // The null check lets a caller omit the history filter entirely. HtAlarmFilter then
            // keeps whatever the new element starts with.
            if (this.HistroyFilter != null)
            {
                // Only Visible is read from each entry. Unknown keys are ignored, a repeated key
                // overwrites the earlier value, and a key that never appears leaves its flag
                // untouched.
                foreach (FilterOjb item in this.HistroyFilter.columns)
                {
                    switch (item.Value)
                    {
                        case "AT_LLAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.DoubleLow = item.Visible;
                            break;
                        case "AT_LAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.Low = item.Visible;
                            break;
                        case "AT_HAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.Hight = item.Visible;
                            break;
                        case "AT_HHAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.DoubleHigh = item.Visible;
                            break;
                        case "AT_SOAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.SmallDeviation = item.Visible;
                            break;
                        case "AT_LOAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.LargeDeviation = item.Visible;
                            break;
                        case "AT_CRAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.ChangeRate = item.Visible;
                            break;
                        case "AT_ONAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.Open = item.Visible;
                            break;
                        case "AT_OFFAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.Close = item.Visible;
                            break;
                        case "AT_ONOFFAlarm":
                            hMIAdvancedAlarm.HtAlarmFilter.OnOff = item.Visible;
                            break;
                        case "AL_BIT":
                            hMIAdvancedAlarm.HtAlarmFilter.Light = item.Visible;
                            break;
                        case "AL_LESS":
                            hMIAdvancedAlarm.HtAlarmFilter.Lighter = item.Visible;
                            break;
                        case "AL_Normal":
                            hMIAdvancedAlarm.HtAlarmFilter.Common = item.Visible;
                            break;
                        case "AL_NG":
                            hMIAdvancedAlarm.HtAlarmFilter.Heavier = item.Visible;
                            break;
                        case "AL_Badly":
                            hMIAdvancedAlarm.HtAlarmFilter.Serious = item.Visible;
                            break;
                        case "RT_Response":
                            hMIAdvancedAlarm.HtAlarmFilter.Ack = item.Visible;
                            break;
                        case "RT_Recover":
                            hMIAdvancedAlarm.HtAlarmFilter.Recovery = item.Visible;
                            break;
                        case "RT_Alarm":
                            hMIAdvancedAlarm.HtAlarmFilter.Alarm = item.Visible;
                            break;
                    }
                }
            }
            // Same handling for the real-time filter, writing into RelAlarmFilter. A null
            // RealTimeFilter leaves every real-time flag at the new element's defaults.
            if (this.RealTimeFilter != null)
            {
                // Matching follows the history filter loop, including ordinal, case-sensitive
                // comparison of the key.
                foreach (FilterOjb item in this.RealTimeFilter.columns)
                {
                    switch (item.Value)
                    {
                        case "AT_LLAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.DoubleLow = item.Visible;
                            break;
                        case "AT_LAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.Low = item.Visible;
                            break;
                        case "AT_HAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.Hight = item.Visible;
                            break;
                        case "AT_HHAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.DoubleHigh = item.Visible;
                            break;
                        case "AT_SOAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.SmallDeviation = item.Visible;
                            break;
                        case "AT_LOAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.LargeDeviation = item.Visible;
                            break;
                        case "AT_CRAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.ChangeRate = item.Visible;
                            break;
                        case "AT_ONAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.Open = item.Visible;
                            break;
                        case "AT_OFFAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.Close = item.Visible;
                            break;
                        case "AT_ONOFFAlarm":
                            hMIAdvancedAlarm.RelAlarmFilter.OnOff = item.Visible;
                            break;
                        case "AL_BIT":
                            hMIAdvancedAlarm.RelAlarmFilter.Light = item.Visible;
                            break;
                        case "AL_LESS":
                            hMIAdvancedAlarm.RelAlarmFilter.Lighter = item.Visible;
                            break;
                        case "AL_Normal":
                            hMIAdvancedAlarm.RelAlarmFilter.Common = item.Visible;
                            break;
                        case "AL_NG":
                            hMIAdvancedAlarm.RelAlarmFilter.Heavier = item.Visible;
                            break;
                        case "AL_Badly":
                            hMIAdvancedAlarm.RelAlarmFilter.Serious = item.Visible;
                            break;
                        case "RT_Response":
                            hMIAdvancedAlarm.RelAlarmFilter.Ack = item.Visible;
                            break;
                        case "RT_Recover":
                            hMIAdvancedAlarm.RelAlarmFilter.Recovery = item.Visible;
                            break;
                        case "RT_Alarm":
                            hMIAdvancedAlarm.RelAlarmFilter.Alarm = item.Visible;
                            break;
                    }
                }
            }
            // Animations and Events are not copied by the forward map; here they are passed to the
            // helpers only after all settings are applied. Animations are handled before Events.
            CommonDataTransHelper.HandelHMIAnimations(hMIAdvancedAlarm, this.Animations);
            CommonDataTransHelper.HandelHMIActions(hMIAdvancedAlarm, this.Events);
            return hMIAdvancedAlarm;
        }

        /// <summary>
        /// Starts as "History", which the forward rule treats as the TabNum 0 case.
        /// CreateMapperInstance overwrites it from StartTab, and ConvertToHMIElement turns it back
        /// into StartTab, so both directions depend on its exact spelling.
        /// </summary>
        [DefaultValue("History")]
        public string DefaultMode { get; set; } = "History";


        /// <summary>
        /// Filled in the forward map from IsShowHistoryTabItem and written back to it by
        /// ConvertToHMIElement.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowHistory { get; set; } = true;
        /// <summary>
        /// Filled in the forward map from IsShowRelTableItem and written back to it by
        /// ConvertToHMIElement.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowRealTime { get; set; } = true;
        /// <summary>
        /// Filled in the forward map from IsShowTollBarFirst and written back to that same member.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowToolBar { get; set; } = true;

        [ScriptVisible("ScriptDes_WebHMIElement_AckAlarm", "ScriptDes_WebHMIElement_AckAlarm1")]
        public void AckAlarm() { }
        [ScriptVisible("ScriptDes_WebHMIElement_AckAllAlarm", "ScriptDes_WebHMIElement_AckAllAlarm1")]
        public void AckAllAlarm() { }
        [ScriptVisible("ScriptDes_WebHMIElement_AckAllRecovery", "ScriptDes_WebHMIElement_AckAllRecovery1")]
        public void AckAllRecovery() { }
        /// <summary>
        /// Opacity, ToolTip and ZIndex have no explicit rule in the forward map, so they are filled
        /// only if the source has a property with the same name and a compatible type.
        /// ConvertToHMIElement does not read them directly.
        /// </summary>
        public double Opacity { get; set; }
        public void DataExport() { }
        public void FindAnimation(string name) { }

        public void GetCurrentAlarmColumnInf(int columnlndex)
        {
        }

        public void GetHistoryAlarmItemDataTable(DateTime beginTime, DateTime endTime)
        {
        }

        public void GetRowNum(string variablePath)
        {
        }

        public void QueryHistoryAlarm(DateTime startTime, DateTime endTime)
        {
        }

        public void Save() { }
        public void SetCurrentSelectRowIndex(int selectlndex)
        {
        }

        public void SetExportValue(bool isReal, bool isExportAll)
        { }
        public void StartRealTimeAlarm()
        { }
        public void StopRealTimeAlarm()
        {
        }
        /// <summary>
        /// Has the same name as the source property, so the forward map copies it by convention and
        /// it equals IsShowHistory afterwards. It is not read when converting back.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowHistoryTabItem { get; set; } = true;
        /// <summary>
        /// Copied by name convention like IsShowHistoryTabItem, so it matches IsShowRealTime after
        /// a forward map. ConvertToHMIElement does not read it.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowRelTableItem { get; set; } = true;
        public string ToolTip { get; set; }
        public int ZIndex { get; set; }
        /// <summary>
        /// Set only by the AfterMap rule: 1 when DefaultMode was "Realtime" (rewritten to
        /// "RealTime"), otherwise 0. Nothing in this class reads it back.
        /// </summary>
        public int TabNum { get; set; }
        /// <summary>
        /// The attribute only describes a default and does not assign one, so the property stays
        /// null until the forward map or a caller sets it.
        /// </summary>
        [DefaultValue("#FFF5F5F5")]
        public string BackGroundColor { get; set; }
        /// <summary>
        /// The forward map copies it from AutoLoadRealTimeAlarm.
        /// </summary>
        [DefaultValue(true)]
        public bool IsAutoLoad { get; set; } = true;
        /// <summary>
        /// The fourteen-entry column list for the history tab. It is replaced as a whole by the
        /// forward map and enumerated without a null check when converting back.
        /// </summary>
        public ColumnList HistoryColumn { get; set; }
        /// <summary>
        /// The fourteen-entry column list for the real-time tab. It has the same lifecycle and the
        /// same non-null requirement as HistoryColumn.
        /// </summary>
        public ColumnList RealTimeColumn { get; set; }
        /// <summary>
        /// The eighteen-entry history filter list. Unlike the column lists, it may be null when
        /// converting back.
        /// </summary>
        public FilterList HistroyFilter { get; set; }
        /// <summary>
        /// The eighteen-entry real-time filter list, which may also be null when converting back.
        /// </summary>
        public FilterList RealTimeFilter { get; set; }

        /// <summary>
        /// Wraps the entry list in an object with a single property named columns. Both conversion
        /// methods access entries through that member name.
        /// </summary>
        public class ColumnList
        {
            public List<ColumnObj> columns { get; set; }
        }
        /// <summary>
        /// Same single-member shape as ColumnList, but holding filter entries.
        /// </summary>
        public class FilterList
        {
            public List<FilterOjb> columns { get; set; }
        }
        /// <summary>
        /// One table column. Value is one of the fourteen keys, Visible is its flag, and Width is
        /// copied unchanged in both directions.
        /// </summary>
        public class ColumnObj
        {
            public string Value { get; set; }
            public bool Visible { get; set; }
            public double Width { get; set; }
        }
        /// <summary>
        /// One filter flag. Value is one of the eighteen keys, and Visible carries the flag in both
        /// directions.
        /// </summary>
        public class FilterOjb
        {
            public string Value { get; set; }
            public bool Visible { get; set; }
            public int Number { get; set; }
        }
    }
}
