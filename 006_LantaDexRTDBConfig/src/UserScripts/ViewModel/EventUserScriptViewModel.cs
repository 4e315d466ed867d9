/*
 * Wraps one event-triggered user script model in an editable, bindable view model for the
 * configuration UI. Init copies the name, trigger mode, enable flag, interval, script text,
 * description and expression out of the UserScript. Property setters validate and normalize edits,
 * raise change notifications and mark the owning group as changed, and Save or Clone copy the
 * state back into a UserScript. Script text is normalized on each assignment toward a handler
 * named "<Name>_DataChangedOrTimeout", and a rename rewrites that handler and re-keys the script
 * in the group's dictionary. Search and Replace expose the expression and script text to
 * cross-reference search and write replacements back through the same setters.
 */
#region using directives

using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.UserScript;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using DiaView.CodeEditWindow.CodeEditCommon;

#endregion using directives

namespace LantaDex.RTDB.Config.UserScripts.ViewModel
{
    /// <summary>
    /// Members tagged XmlIgnore are left out of XML serialization, so TriggerMode takes part in it
    /// but DisplayTriggerMode does not.
    /// </summary>
    [Serializable]
    public class EventUserScriptViewModel : NotificationObject, ISearchReference, ISingleReplaceRef
    {
       /// <summary>
       /// Backing model: Init reads from it and Save writes to it.
       /// </summary>
       private UserScript _userScript;
       /// <summary>
       /// Owning group. It may be null, and then change tracking, the decryption check and
       /// duplicate-name checks against siblings are skipped.
       /// </summary>
       private EventUserScriptGroupViewModel _eventUserScriptGroupViewModel;
       private string _name;
       private string _expression;
       /// <summary>
       /// Null for the Change, ChangeToTrue and ChangeToFalse modes, which have no interval.
       /// </summary>
       private int? _interval;
       private string _scriptContent;
       private string _description;
       private bool _isEnable;
       /// <summary>
       /// Init only ever sets Change, ChangeToTrue, ChangeToFalse, KeepTheTrue or KeepTheFalse
       /// here, but the TriggerMode setter accepts any string.
       /// </summary>
       private string _triggerMode;

       [System.Xml.Serialization.XmlIgnore]
       internal UserScript UserScript
       {
           set
           {
               // Null is ignored. A non-null model replaces the current one, and Init overwrites
               // the name and, for an EventScript, every other field from it without marking the
               // group changed.
               if (value != null)
               {
                  
                   _userScript = value;
                   Init();
                   RaisePropertyChanged("UserScript");
               }
           }
           get { return _userScript; }
       }

       [System.Xml.Serialization.XmlIgnore]
       internal EventUserScriptGroupViewModel EventUserScriptGroupViewModel
       {
           set
           {
               _eventUserScriptGroupViewModel = value;
           }
           get { return _eventUserScriptGroupViewModel; }
       }

       public string Name
       {
           set
           {
               // Goes through SetName with isAdd false, so an accepted rename also re-keys this
               // script in the group.
               SetName(value,false);
           }
           get { return _name; }
       }

       public string Expression
       {
           set
           {
               if (_expression != value)
               {
                   _expression = value;
                   IsChanged();
                   RaisePropertyChanged("Expression");
               }
           }
           get { return _expression; }
       }

       public string TriggerMode
       {
           get { return _triggerMode; }
           set
           {
               if (_triggerMode != value)
               {
                   // Interval is updated before _triggerMode changes. Switching to an edge mode
                   // clears it (null passes the below-50 check because a lifted comparison with
                   // null is false), switching to a Keep mode resets it to 1000, and any other
                   // string leaves it alone.
                   if (value == "Change" || value == "ChangeToTrue" || value == "ChangeToFalse")
                       Interval = null;
                   if (value == "KeepTheTrue" || value == "KeepTheFalse" )
                   {
                       Interval = 1000;
                   }                   
                   _triggerMode = value;
                   IsChanged();
                   RaisePropertyChanged("TriggerMode");
               }
           }
       }

       [System.Xml.Serialization.XmlIgnore]
       public string DisplayTriggerMode
       {
           // Maps the stored key to display text through the TriggerModeType table of the
           // TriggerMode class in this namespace.
           get { return global::LantaDex.RTDB.Config.UserScripts.ViewModel.TriggerMode.TriggerModeType[TriggerMode]; }
           set
           {
               // Reverse lookup from display text to key. First throws if no entry has that text,
               // and null or empty input is ignored.
               if (!string.IsNullOrEmpty(value))
               TriggerMode = global::LantaDex.RTDB.Config.UserScripts.ViewModel.TriggerMode.TriggerModeType.Where(item => item.Value == value).Select(item => item.Key).First();
           }
       }

       public bool IsEnable
       {
           set
           {
               if (_isEnable != value)
               {
                   _isEnable = value;
                   IsChanged();
                   RaisePropertyChanged("IsEnable");
               }
           }
           get { return _isEnable; }
       }

       public int? Interval
       {
           get 
           {
               // Edge modes report no interval whatever _interval holds, so Save writes null for
               // them.
               if (TriggerMode == "Change" || TriggerMode == "ChangeToTrue" || TriggerMode == "ChangeToFalse")
                    return null;
               return _interval;
           }
           set
           {
               if (value != _interval)
               {
                    // Values below 50 are dropped without notification, so 30 leaves the old
                    // interval in place. Null is accepted because null < 50 is false.
                    if (value < 50)
                       return;
                   _interval = value;
                   IsChanged();
                   RaisePropertyChanged("Interval");
               }
           }
       }

       public string ScriptContent
        {
            get 
            {
                // Returns only the text before the first '\n'. For example, "Sub
                // Pump_DataChangedOrTimeout()\nx = 1\nEnd Sub\n" yields "Sub
                // Pump_DataChangedOrTimeout()". ScriptContentTotled gives the full text.
                if (string.IsNullOrEmpty(_scriptContent))
                    return _scriptContent;

                var values=   _scriptContent.Split(new char[] { '\n' });

                return values.FirstOrDefault();
            }
            set
            {
               
                if (_scriptContent != value)
                {
                    // Stores the text as normalized by UpdataContent, not the raw value, and marks
                    // the group changed.
                    _scriptContent = UpdataContent(value);
                    IsChanged();
                    RaisePropertyChanged("ScriptContent");
                }
            }
        }

        /// <summary>
        /// Normalizes script text toward a handler for this script. Text the group can decrypt is
        /// kept as is, so ciphertext is never wrapped.
        /// </summary>
        private string UpdataContent(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;            
       
            if (_eventUserScriptGroupViewModel!=null&&_eventUserScriptGroupViewModel.CanDecrypt(value))
                return value;

            // Comment lines are stripped only for the checks below. The returned text keeps the
            // caller's original lines.
            var content = FilterContent(value);

            // If no line starts with "Sub " or "Function ", the original text is wrapped. For
            // example, Name "Pump" and "x = 1" give "Sub Pump_DataChangedOrTimeout()\nx = 1\nEnd
            // Sub\n".
            if (! CheckHasFuncStart(content.Split(new char[] { '\n' })))
            {
                return string.Format("Sub {0}_DataChangedOrTimeout(){1}{2}{1}End Sub{1}", Name, "\n", value);
            }
            else if (Regex.Matches(content, "_DataChangedOrTimeout", RegexOptions.IgnoreCase).Count == 1)
            {
                // Exactly one case-insensitive mention of the suffix outside comments leads to the
                // header rename. With zero or several mentions the text is returned unchanged.
                return CheckValidFuncStart(value);
            }
            return value;            
        }

        /// <summary>
        /// Finds the first uncommented line that mentions the handler suffix but is not already the expected
        /// header. Every occurrence of that exact line text is replaced with "Sub
        /// &lt;Name&gt;_DataChangedOrTimeout()".
        /// </summary>
        private string CheckValidFuncStart(string value)
        {
            var scriptCotent = value.Split(new char[] { '\n' });
            var subName = string.Format("Sub {0}_DataChangedOrTimeout()",Name);
            var sub = "";
            // Lines starting with ' or "Rem " after leading whitespace are skipped, and the suffix
            // test ignores case. A line whose trimmed text already equals the expected header, in
            // any case, is passed over.
            foreach (var sentense in scriptCotent.Where(sentense => !sentense.TrimStart().StartsWith("'") && !sentense.TrimStart().StartsWith("Rem ", StringComparison.InvariantCultureIgnoreCase)).Where(sentense => sentense.ToLower().Contains("_datachangedortimeout")).Where(sentense => string.Compare(sentense.Trim(), subName, StringComparison.InvariantCultureIgnoreCase)!=0 ))
            {
                sub = sentense;
                break;
            }

            // Replace substitutes the whole untrimmed line, so leading indentation and any
            // trailing '\r' on that line go away with the old header.
            var scriptContentTotled = string.IsNullOrEmpty(sub) ? value : value.Replace(sub, subName);

            return scriptContentTotled;
        }

        /// <summary>
        /// Prefixes are matched case-sensitively after trimming leading whitespace, so "sub x()"
        /// does not count as a procedure start.
        /// </summary>
        private bool CheckHasFuncStart(IEnumerable<string> contents)
        {
            return contents.Any(sentense => sentense.TrimStart().StartsWith("Sub ") || sentense.TrimStart().StartsWith("Function "));
        }

        /// <summary>
        /// Removes comment lines but keeps empty lines; "Rem" needs a following space to count.
        /// Text is split on '\n' only, so a trailing '\r' stays part of each line and the lines are
        /// joined back with '\n'.
        /// </summary>
        private string FilterContent(string value)
        {
            var newContent = new List<string>();
            var contents = value.Split(new char[] { '\n' });

            foreach (var sentense in contents)
            {
                if (string.IsNullOrEmpty(sentense))
                {
                    newContent.Add(sentense);
                    continue;
                }

                if (sentense.TrimStart().StartsWith("'") || sentense.TrimStart().StartsWith("Rem ", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                else
                {
                    newContent.Add(sentense);
                }
            }

            return string.Join("\n", newContent);
        }

        /// <summary>
        /// Full stored script text with every line, whereas ScriptContent shows only the first.
        /// </summary>
        public string ScriptContentTotled
        {
            get
            {
                return _scriptContent;
            }
        }

        public string Description
        {
            set
            {
                if (_description != value)
                {
                    _description = value;
                    IsChanged();
                    RaisePropertyChanged("Description");
                }
            }
            get { return _description; }
        }

        /// <summary>
        /// A name is accepted only if it differs, is a valid and unused identifier and is not a
        /// keyword. The script is rewritten after _name changes, so the ScriptContent setter
        /// normalizes with the new name. With isAdd true the group's dictionary is not re-keyed.
        /// </summary>
        internal void SetName(string value,bool isAdd=false)
        {
            if (_name != value && IsValidName(value) && !NameValidationHelper.CheckIsKeyword(value))
            {
                var oldName = _name;
                _name = value;               
                if (!string.IsNullOrEmpty(ScriptContentTotled))
                {                    
                    // OutTool.RenameComponentName gets the old and new names, the
                    // DataChangedOrTimeout suffix and the full text, and its result passes through
                    // the ScriptContent setter.
                    this.ScriptContent = OutTool.RenameComponentName(oldName, _name, "DataChangedOrTimeout", ScriptContentTotled);
                }
                if (this.EventUserScriptGroupViewModel != null&&!isAdd)
                {
                    // Moves the group's entry from the old key to the new one. IsValidName has
                    // already rejected a name that is present as a key there.
                    this.EventUserScriptGroupViewModel.EventUserScriptViewModels.Remove(oldName);
                    this.EventUserScriptGroupViewModel.EventUserScriptViewModels.Add(_name, this);
                }
                IsChanged();
            }
           // Raised even when the name was rejected, so bound views re-read the unchanged name.
           RaisePropertyChanged("Name");
        }

       /// <summary>
       /// Fields are set directly, so construction neither raises notifications nor marks the group
       /// changed.
       /// </summary>
       public EventUserScriptViewModel(UserScript userScript, EventUserScriptGroupViewModel eventUserScriptGroupViewModel)
        {           
           _userScript = userScript;
           _eventUserScriptGroupViewModel = eventUserScriptGroupViewModel;
           Init();
        }

        /// <summary>
        /// With no model, Init leaves the name empty and every other field at its default.
        /// </summary>
        public EventUserScriptViewModel()
        {
            Init();
        }

        /// <summary>
        /// Copies state from _userScript. For a model that is not an EventScript only the name is
        /// read. Integer trigger modes other than the first four map to KeepTheFalse.
        /// </summary>
        private void Init()
        {
            _name = _userScript == null ? "" : _userScript.Name;
            if (_userScript is EventScript)
            {
                switch (_userScript.IntTriggerMode)
                {
                    case (int)TriggerModeType.Change:
                        _triggerMode = "Change";
                        break;
                    case (int)TriggerModeType.ChangeToTrue:
                        _triggerMode = "ChangeToTrue";
                        break;
                    case (int)TriggerModeType.ChangeToFalse:
                        _triggerMode = "ChangeToFalse";
                        break;
                    case (int)TriggerModeType.KeepTheTrue:
                        _triggerMode = "KeepTheTrue";
                        break;
                    default:
                        _triggerMode = "KeepTheFalse";
                        break;
                }
                _isEnable = _userScript.IsEnable;
                if (_userScript.IntTriggerMode == (int)TriggerModeType.Change ||
                    _userScript.IntTriggerMode == (int)TriggerModeType.ChangeToTrue ||
                    _userScript.IntTriggerMode == (int)TriggerModeType.ChangeToFalse)
                    _interval = null;
                else
                {
                    // Keep modes take the model's interval as stored, without the 50 minimum that
                    // the Interval setter applies.
                    _interval = _userScript == null ? 50 : _userScript.Interval;
                }
                _scriptContent = _userScript == null ? "" : _userScript.ScriptContent;
                // A null description becomes an empty string.
                _description = _userScript == null || _userScript.Description == null ? "" : _userScript.Description;
                if (_userScript is EventScript)
                    _expression = (_userScript as EventScript).Expression;
            }
        }

        /// <summary>
        /// Writes this view model's state into the given model, and null is ignored. _scriptContent
        /// is copied, so the full text is saved rather than just the first line. Trigger mode keys
        /// map back to integers, and any unknown key is written as KeepTheFalse.
        /// </summary>
        private void CloneToUserScript(UserScript userScript)
        {
            if (userScript == null)
                return;
            userScript.Name = Name;
            // Reads through the Interval getter, so edge modes write null even if _interval still
            // holds a value.
            if(Interval.HasValue)
                userScript.Interval = Interval.Value;
            else
                userScript.Interval = null;
            userScript.ScriptContent = _scriptContent;
            userScript.Description = Description;
            userScript.IsEnable = IsEnable;
            if (userScript is EventScript)
            {
                (userScript as EventScript).Expression = Expression;
                switch (TriggerMode)
                {
                    case "Change":
                        userScript.IntTriggerMode = (int) SCADA.RTDB.Model.UserScript.TriggerModeType.Change;
                        break;
                    case "ChangeToTrue":
                        userScript.IntTriggerMode = (int)SCADA.RTDB.Model.UserScript.TriggerModeType.ChangeToTrue;
                        break;
                    case "ChangeToFalse":
                        userScript.IntTriggerMode = (int)SCADA.RTDB.Model.UserScript.TriggerModeType.ChangeToFalse;
                        break;
                    case "KeepTheTrue":
                        userScript.IntTriggerMode = (int)SCADA.RTDB.Model.UserScript.TriggerModeType.KeepTheTrue;
                        break;
                    default:
                        userScript.IntTriggerMode = (int)SCADA.RTDB.Model.UserScript.TriggerModeType.KeepTheFalse;
                        break;
                }
            }
        }

        /// <summary>
        /// Marks the owning group as modified. Without a group, edits are not tracked.
        /// </summary>
        private void IsChanged()
        {
            if(_eventUserScriptGroupViewModel!=null)
                _eventUserScriptGroupViewModel.IsChanged = true;
        }

        /// <summary>
        /// Decrypt runs first, so encryption is applied to whatever the repeated decryption leaves.
        /// The ciphertext goes through the ScriptContent setter, which leaves it unwrapped only
        /// when the group reports it can decrypt it.
        /// </summary>
        public void Encrypt()
        {
            Decrypt();
            ScriptContent = new Encrypt().EncryptString(ScriptContentTotled, UserScript.EncryptKey, UserScript.EncryptCIV);
        }

        /// <summary>
        /// Decrypts repeatedly through the ScriptContent setter, so each successful result also
        /// passes through UpdataContent. The loop ends only when a call throws, and the exception
        /// is swallowed, so the content keeps the last result that succeeded.
        /// </summary>
        public void Decrypt()
        {
            try
            {
                while (true)
                {
                    ScriptContent = new Encrypt().DecryptString(ScriptContentTotled, UserScript.EncryptKey, UserScript.EncryptCIV);
                }
            }
            catch (Exception)
            {

            }
           
        }
        

        /// <summary>
        /// Empty names are rejected, and without a group only identifier syntax is checked. In a
        /// top-level group the name must also not match a timer script of the same group. In every
        /// group it must not match an event script or a child group name.
        /// </summary>
        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            if (_eventUserScriptGroupViewModel == null)
            {
                return NameValidationHelper.IsValidIdentifierName(name);
            }
            if (_eventUserScriptGroupViewModel.UserScriptGroup.ParentGroup == null)
            {
                return NameValidationHelper.IsValidIdentifierName(name) && !_eventUserScriptGroupViewModel.EventUserScriptViewModels.ContainsKey(name) && !TimerUserScriptGroupViewModel.GetInstance(this.EventUserScriptGroupViewModel.UserScriptGroup,false).TimerUserScriptViewModels.ContainsKey(name) &&
                       _eventUserScriptGroupViewModel.UserScriptGroup.ChildUserScriptGroups[name] == null;
            }
            return NameValidationHelper.IsValidIdentifierName(name) && !_eventUserScriptGroupViewModel.EventUserScriptViewModels.ContainsKey(name) && _eventUserScriptGroupViewModel.UserScriptGroup.ChildUserScriptGroups[name] == null;
        }
        
        /// <summary>
        /// Writes the edits back into the model this view model was built from.
        /// </summary>
        public void Save()
        {
            CloneToUserScript(_userScript);
        }

        /// <summary>
        /// Builds a fresh EventScript named after this script and fills it, leaving the backing
        /// model untouched.
        /// </summary>
        public UserScript Clone()
        {
            UserScript userScript = new EventScript(Name);
            CloneToUserScript(userScript);
            return userScript;
        }

        /// <summary>
        /// Builds a cross-reference tree whose root is named after the script. It gets an
        /// Expression child and a Script child holding the full stored text, each only when not
        /// blank, and null is returned when neither exists.
        /// </summary>
        public CrossRefModel Search()
        {
            CrossRefModel referModelTop = new CrossRefModel(this.Name);
            referModelTop.ModelInfo = new ModelInfo
            {
                IsObj = true,
                ParentAbsolutePath = "Script",
                TypeInfo = new TypeInfo("EventScriptItem")
            };

            if (!string.IsNullOrWhiteSpace(this.Expression))
            {
                CrossRefModel referModel = new CrossRefModel("Expression");
                referModel.ModelInfo = new ModelInfo()
                {
                    Text = this.Expression,
                    TypeInfo = new TypeInfo(Resource.Expression1, "Expression", CrossRefType.Script)
                };
                referModelTop.Children.Add(referModel);
            }
            if (!string.IsNullOrWhiteSpace(this._scriptContent))
            {
                CrossRefModel referModel = new CrossRefModel("Script");
                referModel.ModelInfo = new ModelInfo()
                {
                    Text = this._scriptContent,
                    TypeInfo = new TypeInfo(Resource.ScriptContent, "Script", CrossRefType.EnbededScript)
                };
                referModelTop.Children.Add(referModel);
            }
            return referModelTop.Children.Count == 0 ? null : referModelTop;
        }

        /// <summary>
        /// Writes text from children named Expression and Script back through the setters, so
        /// script text is normalized again and the group is marked changed. Other children are
        /// ignored, and the result is always true.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            foreach (var child in node.Children)
            {
                if (child.Name == "Expression")
                {
                    this.Expression = child.ModelInfo.Text;
                }
                if (child.Name == "Script")
                {
                    this.ScriptContent = child.ModelInfo.Text;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as the single-argument overload; replaceInfo is not read.
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            foreach (var child in node.Children)
            {
                if (child.Name == "Expression")
                {
                    this.Expression = child.ModelInfo.Text;
                }
                if (child.Name == "Script")
                {
                    this.ScriptContent = child.ModelInfo.Text;
                }
            }
            return true;
        }

        /// <summary>
        /// Searches the same expression and script text as Search.
        /// </summary>
        public CrossRefModel SearchVariable()
        {
            return this.Search();
        }
    }
}
