/*
 * Edits the bad-value replacement settings held in a VariableApplet's VariableParam through
 * bindable properties. The constructor copies the param's fields into private backing fields. The
 * three enum properties record the user's choices and set a dirty flag. SaveVariableParam writes
 * those choices back, deriving each replacement value from the option dictionaries, and then asks
 * the applet to persist. Enum code 1 means keep the last value in every category.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using LantaDex.RTDB.Config.Resources;
using Microsoft.VisualBasic;
using SCADA.RTDB.Model.Variable;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.Variable.ViewModel {
    /// <summary>
    /// 坏值替换参数
    /// </summary>
    public class VariableParamSettingViewModel : NotificationObject {

        private static readonly object SynLockObject = new object();
        private static VariableParamSettingViewModel _instance;

        internal static void ClearStaticInstance() {
            _instance = null;
        }

        /// <summary>
        /// Only the three enum setters set this flag; the value setters leave it untouched.
        /// </summary>
        private bool _isChanged = false;
        private int _analogEnum;
        private int _digitEnum;
        private int _textEnum;
        private int _analogValue;
        private bool _digitValue;
        private string _textValue;

        /// <summary>
        /// Change notification is raised only on an actual change, so rebinding the same value does
        /// not mark the model dirty.
        /// </summary>
        public int AnalogEnum {
            get {
                return _analogEnum;
            }
            set {
                if (_analogEnum == value) return;
                _analogEnum = value;
                _isChanged = true;
                RaisePropertyChanged("AnalogEnum");
            }
        }
        public int DigitEnum {
            get { return _digitEnum; }
            set {
                if (_digitEnum == value) return;
                _digitEnum = value;
                _isChanged = true;
                RaisePropertyChanged("DigitEnum");
            }
        }
        public int TextEnum {
            get { return _textEnum; }
            set {
                if (_textEnum == value) return;
                _textEnum = value;
                _isChanged = true;
                RaisePropertyChanged("TextEnum");
            }
        }

        /// <summary>
        /// These setters neither notify nor mark changes. SaveVariableParam recomputes the stored
        /// values from the enum choices, so a value set here never reaches VariableParam.
        /// </summary>
        public int AnalogValue {
            get { return _analogValue; }
            set {
                _analogValue = value;
            }
        }
        public bool DigitValue {
            get { return _digitValue; }
            set {
                _digitValue = value;
            }
        }
        public string TextValue {
            get { return _textValue; }
            set {
                _textValue = value;
            }
        }

        public VariableParam VariableParam {
            get; private set;
        }

        /// <summary>
        /// Each get builds a new dictionary whose keys are the enum codes. SaveVariableParam
        /// converts the display text back into the stored value, e.g. analog code 3 gives -9999.
        /// Digit codes are 1, 4 and 5, and text codes are 1 and 6, so apart from 1 the codes differ
        /// by category.
        /// </summary>
        public Dictionary<int, string> AnalogEnumDic {
            get {
                return new Dictionary<int, string> {
                    {1, Resource.KeepLastValue },
                    {2, "0" },
                    {3, "-9999" },
                };
            }
        }
        public Dictionary<int, string> DigitEnumDic {
            get {
                return new Dictionary<int, string> {
                    {1, Resource.KeepLastValue },
                    {4, "True" },
                    {5, "False" },
                };
            }
        }
        public Dictionary<int, string> TextEnumDic {
            get {
                return new Dictionary<int, string> {
                    {1, Resource.KeepLastValue },
                    {6, "????" },
                };
            }
        }

        private VariableApplet _applet;

        public VariableParamSettingViewModel(VariableApplet applet) {
            _applet = applet;
            VariableParam = _applet.VariableParam;
            Init();
        }


        /// <summary>
        /// Fields are assigned directly so loading does not mark the model changed. With no
        /// VariableParam the applet is given a new one, and its defaults are loaded.
        /// </summary>
        private void Init() {
            // Assigning both keeps the applet and this model sharing one object, so a later save
            // through the applet persists these edits.
            if (VariableParam == null) _applet.VariableParam = VariableParam = new VariableParam();
            _analogEnum = VariableParam.AnalogEnum;
            _digitEnum = VariableParam.DigitEnum;
            _textEnum = VariableParam.TextEnum;
            _analogValue = VariableParam.AnalogValue;
            _digitValue = VariableParam.DigitValue;
            _textValue = VariableParam.TextValue;
        }

        public void SaveVariableParam() {
            if (_isChanged) {
                VariableParam.AnalogEnum = _analogEnum;
                VariableParam.DigitEnum = _digitEnum;
                VariableParam.TextEnum = _textEnum;
                // For code 1, fixed defaults are stored: 0, true and an empty string. Otherwise
                // the dictionary text is converted, e.g. digit code 5 gives false. A code that is
                // not among a dictionary's keys throws KeyNotFoundException here.
                VariableParam.AnalogValue = _analogEnum != 1 ? Convert.ToInt32(AnalogEnumDic[_analogEnum]) : 0;
                VariableParam.DigitValue = _digitEnum != 1 ? Convert.ToBoolean(DigitEnumDic[_digitEnum]) : true;
                VariableParam.TextValue = _textEnum != 1 ? TextEnumDic[_textEnum] : "";
            }

            // The applet saves even when nothing changed. The flag is cleared only after the save
            // returns, so a save that throws leaves the edits marked dirty.
            _applet.SaveParam();
            _isChanged = false;
        }
    }
}
