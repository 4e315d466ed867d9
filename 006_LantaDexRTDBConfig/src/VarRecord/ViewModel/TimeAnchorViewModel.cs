/*
 * Edits the time anchor of a CycleRuleViewModel. The constructor copies the rule's absolute-time
 * flag, time base key and absolute time into bindable properties, and Save writes the flag and the
 * time back to the rule. The two boolean properties start as opposites but are not linked after
 * construction. Every absolute time passes through ComboboxDic.GetFormaTime with the current
 * TimeBaseKey, both when set and when saved.
 */
using System;
using System.Windows;
using LantaDex.RTDB.DatabaseAccess;
using LantaDex.RTDB.DatabaseUI;
using Delta.Windows.ControlCommon;
using System.Collections.Concurrent;
using LantaDex.RTDB.Config.VarRecord;
using Microsoft.VisualBasic;
using LantaDex.RTDB.HDA;
using System.Xml.Serialization;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    /// <summary>
    /// 时间系统相关代码
    /// </summary>
    public class TimeAnchorViewModel : Delta.Windows.ControlCommon.NotificationObject
    {
        private DateTime _absoluteTime;
        private bool _userSystemTime;
        private bool _userCustomTime;
        /// <summary>
        /// The rule being edited; edits reach it only through Save.
        /// </summary>
        private readonly CycleRuleViewModel _cycleRuleViewModel;

        /// <summary>
        /// 使用系统时间判定
        /// </summary>
        public bool UserSystemTime
        {
            get { return _userSystemTime; }
            set
            {
                _userSystemTime = value;
                RaisePropertyChanged("UserSystemTime");
            }
        }

        public bool UserCustomTime
        {
            get { return _userCustomTime; }
            set
            {

                _userCustomTime = value;
                RaisePropertyChanged("UserCustomTime");
            }
        }

        /// <summary>
        /// 绝对时间
        /// </summary>
        public DateTime AbsoluteTime
        {
            get { return _absoluteTime; }
            set
            {
                // The check uses the unformatted value, so an input that differs only in parts
                // GetFormaTime changes still raises a notification.
                if (_absoluteTime != value)
                {
                    // Formatting uses the current TimeBaseKey, so the key must be set first;
                    // changing the key later does not reformat the stored time.
                    _absoluteTime = ComboboxDic.GetFormaTime(value, TimeBaseKey);
                    RaisePropertyChanged("AbsoluteTime");
                }
            }
        }

        private string _timeBaseKey;
        /// <summary>
        /// 绝对时间对应的工厂日历
        /// </summary>
        public string TimeBaseKey
        {
            get { return _timeBaseKey; }
            set
            {
                // A null key is ignored and the previous key stays.
                if (_timeBaseKey != value && value != null)
                {
                    _timeBaseKey = value;
                    RaisePropertyChanged("TimeBaseKey");
                }
            }
        }

        public TimeAnchorViewModel(CycleRuleViewModel cycleRuleViewModel)
        {
            _cycleRuleViewModel = cycleRuleViewModel;
            UserCustomTime = cycleRuleViewModel.IsEnableAbsoluteTime;
            UserSystemTime = !UserCustomTime;
            // Set before AbsoluteTime so that the first formatting uses this rule's key.
            TimeBaseKey = cycleRuleViewModel.TimeBaseKey;
            AbsoluteTime = ComboboxDic.GetFormaTime(cycleRuleViewModel.AbsoluteTime, TimeBaseKey);
        }

        public void Save()
        {
            _cycleRuleViewModel.IsEnableAbsoluteTime = UserCustomTime;
            // UserSystemTime is not saved; only UserCustomTime decides the rule's flag.
            _cycleRuleViewModel.AbsoluteTime = ComboboxDic.GetFormaTime(AbsoluteTime, TimeBaseKey);
        }
    }
}
