/*
 * Wraps one AlarmPropertyFormat record for editing in the alarm property list. The constructor
 * copies the record's fields into view-model properties. The three editable properties raise
 * PropertyChanged and mark the owning CustomerViewModel as changed. Edits stay in this object
 * until Save copies them back to the record. Name and PropertyName are copied in but never written
 * back.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.AlarmHandle;


namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    /// <summary>
    /// 报警属性管理--每项属性绑定
    /// </summary>
    public class AlarmPropertyFormatViewModel : NotificationObject
    {
        /// <summary>
        /// Source record passed to the constructor; only Save writes to it, and Save reads through
        /// it without a null check.
        /// </summary>
        private AlarmPropertyFormat _alarmPropertyFormat;
        /// <summary>
        /// Owner that is told about edits through IsChanged; when it is null, edits are still
        /// stored here but nobody is notified.
        /// </summary>
        private CustomerViewModel _customerViewModel;
        internal AlarmPropertyFormat AlarmPropertyFormat { get { return _alarmPropertyFormat; } }

        public AlarmPropertyFormatViewModel(AlarmPropertyFormat alarmPropertyFormat,CustomerViewModel customer)
        {
            _alarmPropertyFormat = alarmPropertyFormat;
            _customerViewModel = customer;
            // With a null record every property keeps its default (false or null).
            if (alarmPropertyFormat != null)
            {
                // These assignments go through the setters, so a value that differs from the
                // default raises PropertyChanged and calls the owner's IsChanged during
                // construction. For example, IsVisiable true or any non-null NickName does this.
                this.IsVisiable = alarmPropertyFormat.IsVisiable;
                this.Name = alarmPropertyFormat.Name;
                this.NickName = alarmPropertyFormat.NickName;
                this.PropertyName = alarmPropertyFormat.PropertyName;
                this.IsSpeech = alarmPropertyFormat.IsSpeech;
            }
        }

        private bool _isVisiable;
        public bool IsVisiable
        {
            get
            {
                return _isVisiable;
            }
            set
            {
                // The equality guard keeps a repeated assignment of the same value from notifying
                // or marking the owner as changed.
                if (_isVisiable != value)
                {
                    _isVisiable = value; 
                    RaisePropertyChanged("IsVisiable");
                    IsChanged();
                }
            }
        }

        /// <summary>
        /// 报警属性管理中的属性列名（中文名称），不可修改。
        /// </summary>
        public string Name { get; set; }

        private string _nickName;
        /// <summary>
        /// 报警属性管理中的属性列名的别名，可修改，且前台实时生成框、报警及历史报警查询中显示的格式为：Name(NickName)
        /// </summary>
        public string NickName
        {
            get
            { 
                return _nickName;
            }
            set
            {
                // String comparison here is ordinal, and null to null counts as unchanged.
                if (_nickName != value)
                {
                    _nickName = value;
                    RaisePropertyChanged("NickName");
                    IsChanged();
                }
            }
        }

        /// <summary>
        /// 传入的属性列在报警属性结构体中对应的属性名，不可修改。
        /// </summary>
        public string PropertyName { get; set; }

        private bool _isSpeech;
        /// <summary>
        /// 是否播报
        /// </summary>
        public bool IsSpeech
        {
            get
            {
                return _isSpeech;
            }
            set
            {
                if (_isSpeech != value)
                {
                    _isSpeech = value; 
                    RaisePropertyChanged("IsSpeech");
                    IsChanged();
                }
            }
        }

        /// <summary>
        /// 根据属性值保存数据源
        /// </summary>
        public void Save()
        {
            // Only the editable fields go back to the record; Name and PropertyName are one-way
            // copies.
            _alarmPropertyFormat.IsVisiable = this.IsVisiable;
            _alarmPropertyFormat.NickName = this.NickName;
            _alarmPropertyFormat.IsSpeech = this.IsSpeech;
        }

        /// <summary>
        /// Forwards the change to the owner so the owner's changed state follows edits made here.
        /// </summary>
        internal void IsChanged()
        {
            if(_customerViewModel!=null)
            {
                _customerViewModel.IsChanged(); 
            }
        }
    } 
}
