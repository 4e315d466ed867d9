/*
 * Holds an editable copy of a user group's PasswordRule: lockout attempts, lock duration, password
 * history, validity days and strength settings. The constructor loads the values through Init. The
 * property setters validate and set a changed flag. Save copies the values back to the model
 * through CloneToPasswordRule only when that flag is set. SaveOk forwards the flag to the owning
 * UserGroupViewModel and must run before Save clears it. EnabledSignUpdate forces values that are
 * valid for signing and turns the strength rules on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.User;
using SCADA.RTDB.Model.Enums;

namespace LantaDex.RTDB.Config.UserAuthority.ViewModel
{
    /// <summary>
    /// 密码规则视图模型
    /// </summary>
     [Serializable]
    public class PasswordRuleViewModel : NotificationObjectWithErrorInfo
    {
        /// <summary>
        /// 强度选项列表
        /// </summary>
        private List<StrengthOption> _strengthOption;

        private int _inputErrPwdCnt;
        /// <summary>
        /// 输入错误密码次数
        /// </summary>
        [CustomValidation(typeof(PasswordRuleViewModel), "ValidateInputErrPwdCnt")]
		public int InputErrPwdCnt
        {
            get => _inputErrPwdCnt;
			set
            {
                // An invalid value is still stored and shown. UserLockIsEnabled is derived from
                // this count, so it is notified too, and the changed flag is set only when
                // validation passes.
                _inputErrPwdCnt = value;
                RaisePropertyChanged("InputErrPwdCnt");
                RaisePropertyChanged("UserLockIsEnabled");
                if (Validate(true))
                {
                    _isChanged = true;
                }
            }
        }

        /// <summary>
        /// 验证 输入密码输入错误次数
        /// </summary>
        /// <param name="inputErrPwdCnt"></param>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        public static ValidationResult ValidateInputErrPwdCnt(int inputErrPwdCnt, ValidationContext validationContext)
        {
            // The allowed range depends on the owning group: with signing enabled it is 1–10,
            // otherwise 0–10, where 0 turns lockout off. For example, 0 with signing enabled
            // returns the lblError1 message. Without a PasswordRuleViewModel instance in the
            // context the result is always an error.
            PasswordRuleViewModel value = validationContext?.ObjectInstance as PasswordRuleViewModel;
            if (value != null)
            {
                if (value._userGroupViewModel.IsEnabledSign)
                {
                    if (inputErrPwdCnt > 0 && inputErrPwdCnt <= 10)
                    {
                        return ValidationResult.Success;
                    }
                    return  new ValidationResult(Resource.InputPasswordErrCnt_lblError1);
                }
                else
                {
                    if (inputErrPwdCnt >= 0 && inputErrPwdCnt <= 10)
                    {
                        return ValidationResult.Success;
                    }
                    return  new ValidationResult(Resource.InputPasswordErrCnt_lblError);
                }
            }
            return new ValidationResult(Resource.InputPasswordErrCnt_lblError);
        }

        private int _historyTimes;
		/// <summary>
		/// 密码历史次数
		/// </summary>
		[Range(1, 9)]
		public int HistoryTimes
        {
            get => _historyTimes;
			set
            {
                // Validated against the [Range(1, 9)] attribute with the resource message; only a
                // valid value sets the changed flag.
                _historyTimes = value;
                RaisePropertyChanged("HistoryTimes");
                if (ValidateProperty("HistoryTimes", Resource.PasswordNotUseLastThree2, HistoryTimes, true))
                {
                    _isChanged = true;
                }
            }
        }

        private double _lockUserTime;
        /// <summary>
        /// 账户保留时长
        /// </summary>
        [Range(1, 1440)]
        public double LockUserTime
        {
            get => _lockUserTime;
			set
            {
                // Checked against the [Range(1, 1440)] attribute; an out-of-range value is kept
                // but does not set the changed flag.
                _lockUserTime = value;
                RaisePropertyChanged("LockUserTime");
                if (ValidateProperty("LockUserTime", Resource.UserLockDt_lbl1, LockUserTime, true))
                {
                    _isChanged = true;
                }
            }
        }

        private bool _isSettingPwdStrength;
        /// <summary>
        /// 密码强度设置标志
        /// </summary>
        public bool IsSettingPwdStrength
        {
            get => _isSettingPwdStrength;
			set
            {
                // Assigning the same value is ignored. Any real change sets the changed flag
                // without validation, and SettingPasswordStrength is notified because it mirrors
                // this flag.
                if (_isSettingPwdStrength == value) return;
                _isSettingPwdStrength = value;
                _isChanged = true;
                RaisePropertyChanged("IsSettingPwdStrength");
                RaisePropertyChanged("SettingPasswordStrength");
            }
        }

        private string _strengthRegex;
        /// <summary>
        /// 密码规则限制
        /// </summary>
        public string StrengthRegex
        {
            get => _strengthRegex;
			set
            {
                // Like IsSettingPwdStrength, only a different value sets the changed flag; the
                // text is not validated.
                if (_strengthRegex == value) return;
                _strengthRegex = value;
                _isChanged = true;
                RaisePropertyChanged("StrengthRegex");
            }
        }

        /// <summary>
        /// 获取强度选项列表
        /// </summary>
        [XmlIgnore]
		public List<StrengthOption> StrengthOptionList
        {
            // While unset, each read returns a new empty list, so items added to that list without
            // assigning it are not kept.
            get => _strengthOption ?? new List<StrengthOption>();
			set => _strengthOption = value;
        }

        /// <summary>
        /// 用户锁定是否可用标志
        /// </summary>
        [XmlIgnore]
        public bool UserLockIsEnabled => InputErrPwdCnt > 0;

        /// <summary>
        /// 密码强弱是否可用标志
        /// </summary>
        [XmlIgnore]
		public bool SettingPasswordStrength => IsSettingPwdStrength;

        /// <summary>
        /// 密码是否强度字典
        /// </summary>
        [XmlIgnore]
		public Dictionary<bool, string> PasswordStrengthDic => new Dictionary<bool, string>()
        {
            {true,"True"},
            {false,"False"}
        };

        /// <summary>
        /// Set by the property setters and cleared after Init and after Save; Save and SaveOk both
        /// depend on it.
        /// </summary>
        private bool _isChanged;
		/// <summary>
		/// 密码规则是否改变
		/// </summary>
		[XmlIgnore]
		public bool IsChanged
        {
            get => _isChanged;
			set => _isChanged = value;
        }

		private int _passwordValidDays;
		/// <summary>
		/// 密码有效天数
		/// </summary>
		[Range(7, 365)]
		public int PasswordValidDays
        {
            get => _passwordValidDays;
			set
            {
                // Validated against the [Range(7, 365)] attribute; only a valid value sets the
                // changed flag.
                _passwordValidDays = value;
                RaisePropertyChanged("PasswordValidDays");
                if (ValidateProperty("PasswordValidDays", Resource.PasswordValidDays1, PasswordValidDays, true))
                {
                    _isChanged = true;
                }
            }
        }


        /// <summary>
        /// 密码规则
        /// </summary>
        private PasswordRule _passWordRule;
	    private UserGroupViewModel _userGroupViewModel;
	    private bool _isDisabledSign;

		/// <inheritdoc />
		public PasswordRuleViewModel(UserGroupViewModel userGroupViewModel)
        {
            // The group view model must be stored before Init runs, because the InputErrPwdCnt
            // validator reads its IsEnabledSign. Init goes through the setters, which set the
            // changed flag, so the flag is reset afterwards to mark the loaded state as unchanged.
            _passWordRule = userGroupViewModel.UserGroup.PasswordRule;
            _userGroupViewModel = userGroupViewModel;
            Init();
            _isChanged = false;
        }

        /// <summary>
        /// 初始化 
        /// </summary>
        private void Init()
        {
            // Without a rule every value keeps its default.
            if (_passWordRule == null) return;
            InputErrPwdCnt = _passWordRule.InputErrPwdCnt;
            LockUserTime = _passWordRule.LockUserTime;
            // These two are assigned to their fields directly, so loading them neither notifies
            // nor marks a change.
            _isSettingPwdStrength = _passWordRule.IsSettingPwdStrength;
            _strengthRegex = _passWordRule.StrengthRegex;
            PasswordValidDays = _passWordRule.PasswordValidDays;
            HistoryTimes = _passWordRule.HistoryTimes;
            _isDisabledSign = !_userGroupViewModel.IsEnabledSign;
        }


        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Copies to the model only when something changed, then clears the flag. SaveOk
            // therefore has to be called first to see the change.
            if (!IsChanged) return;
            CloneToPasswordRule();
            _isChanged = false;
        }

        public void SaveOk()
        {
            if (IsChanged)
            {
                // Propagates this object's unsaved state to the owning group; it never clears the
                // group's flag.
                _userGroupViewModel.IsChanged = true;
            }
        }
        /// <summary>
        /// 克隆数据到  密码规则
        /// </summary>
        private void CloneToPasswordRule()
        {
            // Writes all six editable values back to the model's PasswordRule.
            _passWordRule.InputErrPwdCnt = InputErrPwdCnt;
            _passWordRule.IsSettingPwdStrength = IsSettingPwdStrength;
            _passWordRule.LockUserTime = LockUserTime;
            _passWordRule.PasswordValidDays = PasswordValidDays;
            _passWordRule.StrengthRegex = StrengthRegex;
            _passWordRule.HistoryTimes = HistoryTimes;
        }

        /// <summary>
        /// 启用签名后更新
        /// </summary>
        internal void EnabledSignUpdate()
        {
            // Out-of-range values are replaced with defaults that satisfy the signing ranges: 400
            // days becomes 60, 0 attempts becomes 5 (0 is not allowed once signing is on), and a
            // lock time of 0 becomes 10. Values already in range are kept.
            if (PasswordValidDays < 7 || PasswordValidDays > 365)
            {
                PasswordValidDays = 60;
            }
            if (InputErrPwdCnt <= 0 ||InputErrPwdCnt > 10)
            {
                InputErrPwdCnt = 5;
            }
            if (LockUserTime < 1 || LockUserTime > 1440)
            {
                LockUserTime = 10;
            }
            // Strength checking is always switched on here, and the rule text is replaced with the
            // fixed comma-separated option list.
            IsSettingPwdStrength = true;


            StrengthRegex = "Number,Specific,UperAndLower,LimitLength";
            // The group is marked changed even if none of the values above differed.
            _userGroupViewModel.IsChanged = true;
        }

        // 是否可用 
		[XmlIgnore]
		public bool IsDisabledSign { get => _isDisabledSign;
			// Set from the inverse of the group's IsEnabledSign in Init. Assigning it notifies the
			// view but never sets the changed flag.
			set
			{
				_isDisabledSign = value;
				RaisePropertyChanged("IsDisabledSign");
			}
		}
	}
}
