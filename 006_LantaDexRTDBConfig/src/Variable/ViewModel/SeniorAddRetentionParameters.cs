/*
 * Keeps one shared store of variable, history, IO reception and alarm settings, so that the values
 * entered in a variable editor outlive the view models that showed them. Callers get the store
 * through GetSeniorAddRetentionParameters and then use the Save and Load pairs.
 * SaveVariableViewModel and LoadVariableViewModel copy the same ten settings in opposite
 * directions. SaveHistoryVariableViewModel keeps four history settings in a new object, and
 * LoadHistoryVariableViewModel copies them back only after a save has happened.
 * ClearStaticInstance and Close both drop the shared store, so the next get starts again from
 * default state.
 */
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.Config.Resources;
using DIAView.Common.DataMember;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    public class SeniorAddRetentionParameters
    {
        /// <summary>
        /// 來保存變數的writeview中接收IO的數據，来初始化和保存 v1.3
        /// </summary>
        private VariableViewModel _variableViewModel;

        /// <summary>
        /// Null until the first GetSeniorAddRetentionParameters call, and null again after
        /// ClearStaticInstance or Close.
        /// </summary>
        private static SeniorAddRetentionParameters _seniorAddRetentionParameters;

        /// <summary>
        /// Used only to guard the creation of the shared instance.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// true：此次打開ReceptionIoWin是由Parameters进入；false：此次打開ReceptionIoWin是由新创立变数进入
        /// </summary>
        public bool RetentionParameters { get; set; }

        //moved from EditorViewModel to Parameters v1.3.20
        #region 从EditorViewModel转移到Parameters v1.3.20
        public VariableViewModel VariableViewModel
        {
            get
            {
                // Created empty on first read, so Load and Save always have a held model to work
                // with; assigning null makes the next read create a fresh one.
                return _variableViewModel ?? (_variableViewModel = new VariableViewModel());
            }
            set
            {
                _variableViewModel = value;
            }
        }

        /// <summary>
        /// Null until SaveHistoryVariableViewModel runs; LoadHistoryVariableViewModel relies on
        /// that to tell whether anything was saved.
        /// </summary>
        public LantaDex.RTDB.Config.HistoryVariable.ViewModel.HistoryVariableViewModel HistoryVariableViewModel { get; set; }
        public List<ReceptionIOInfo> ReceptionIoInfos { get; set; }
        //Add v1.3.20 AlarmViewModel in Parameters
        public List<AlarmViewModel> AlarmViewModels { get; set; }
        #endregion
        /// <summary>
        /// Private so that GetSeniorAddRetentionParameters is the only way to create an instance.
        /// </summary>
        private SeniorAddRetentionParameters()
        {
            //初始化为false
            RetentionParameters = false;
        }

        /// <summary>
        /// 单例模式，在EditorViewModel中得到该类
        /// </summary>
        /// <returns></returns>
        public static SeniorAddRetentionParameters GetSeniorAddRetentionParameters()
        {
            // The outer check skips the lock once the instance exists, and the inner check stops a
            // second creation when two callers pass the outer check together.
            if (_seniorAddRetentionParameters == null)
            {
                lock (_lock)
                {
                    if (_seniorAddRetentionParameters == null)
                    {
                        _seniorAddRetentionParameters = new SeniorAddRetentionParameters();
                    }
                }
            }
            return _seniorAddRetentionParameters;
        }

        /// <summary>
        /// Writes the held settings into the given model, which must not be null; before any save
        /// these come from a newly built VariableViewModel.
        /// </summary>
        public void LoadVariableViewModel(VariableViewModel variableViewModel)
        {
            variableViewModel.VariableType = this.VariableViewModel.VariableType;
            variableViewModel.InitValue = this.VariableViewModel.InitValue;
            variableViewModel.MaxValue = this.VariableViewModel.MaxValue;
            variableViewModel.MinValue = this.VariableViewModel.MinValue;
            variableViewModel.DeadBand = this.VariableViewModel.DeadBand;
            variableViewModel.IsInitValueSaved = this.VariableViewModel.IsInitValueSaved;
            variableViewModel.DecimalPlaces = this.VariableViewModel.DecimalPlaces;
            variableViewModel.EngineeringUnit = this.VariableViewModel.EngineeringUnit;
            variableViewModel.Description = this.VariableViewModel.Description;
            variableViewModel.ExtendedDomain = this.VariableViewModel.ExtendedDomain;
        }

        /// <summary>
        /// The reverse of LoadVariableViewModel over the same ten properties; a property added to
        /// one method needs adding to the other, or it will not round-trip.
        /// </summary>
        public void SaveVariableViewModel(VariableViewModel variableViewModel)
        {
            this.VariableViewModel.VariableType = variableViewModel.VariableType;
            this.VariableViewModel.InitValue = variableViewModel.InitValue;
            this.VariableViewModel.MaxValue = variableViewModel.MaxValue;
            this.VariableViewModel.MinValue = variableViewModel.MinValue;
            this.VariableViewModel.DeadBand = variableViewModel.DeadBand;
            this.VariableViewModel.IsInitValueSaved = variableViewModel.IsInitValueSaved;
            this.VariableViewModel.DecimalPlaces = variableViewModel.DecimalPlaces;
            //为了切换回来保存在高级设定中添加的参数设定
            this.VariableViewModel.EngineeringUnit = variableViewModel.EngineeringUnit;
            this.VariableViewModel.Description = variableViewModel.Description;
            this.VariableViewModel.ExtendedDomain = variableViewModel.ExtendedDomain;
        }

        /// <summary>
        /// Before the first save this does nothing, so the target keeps its own values.
        /// </summary>
        public void LoadHistoryVariableViewModel(HistoryVariableViewModel historyVariableViewModel)
        {
            if (this.HistoryVariableViewModel != null)
            {
                historyVariableViewModel.DeadBand = this.HistoryVariableViewModel.DeadBand;
                historyVariableViewModel.Description = this.HistoryVariableViewModel.Description;
                historyVariableViewModel.DisplayRecordItem = this.HistoryVariableViewModel.DisplayRecordItem;
                historyVariableViewModel.IntervalTime = this.HistoryVariableViewModel.IntervalTime;
            }
        }

        public void SaveHistoryVariableViewModel(HistoryVariableViewModel historyVariableViewModel)
        {
            // Builds a new object instead of keeping the argument, so the held object is never the
            // caller's instance.
            this.HistoryVariableViewModel = new HistoryVariableViewModel()
            {
                DeadBand = historyVariableViewModel.DeadBand,
                Description = historyVariableViewModel.Description,
                DisplayRecordItem = historyVariableViewModel.DisplayRecordItem,
                IntervalTime = historyVariableViewModel.IntervalTime,
            };
        }

        /// <summary>
        /// Callers that still hold the old instance keep using it, but the next get returns a new
        /// one with RetentionParameters false and no history saved.
        /// </summary>
        public static void ClearStaticInstance()
        {
            _seniorAddRetentionParameters = null;
        }

        /// <summary>
        /// Does the same as ClearStaticInstance, through an instance.
        /// </summary>
        public void Close()
        {
            //Close後再次Load，需要清除靜態實例 2019.2.19
            _seniorAddRetentionParameters = null;
        }

    }
}
