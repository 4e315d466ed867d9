/*
 * Keeps one editable view model per struct variable type. It holds the type's elements as an
 * ordered Children collection, plus a case-insensitive name lookup in ElementViewModels.
 * GetInstance caches instances by type name under a lock, and Close drops an instance again unless
 * it has unsaved changes. The add, insert, batch add, delete and Excel import methods edit both
 * collections, call Flush on Children once and set IsChanged. Save writes Children back into the
 * model's Elements, saves the struct applet and rebuilds every struct variable of this type from
 * an old-name to new-name map. It then registers the type name in VariableTypes on the application
 * dispatcher.
 */
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.Project;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace LantaDex.RTDB.Config.Struct.ViewModel
{
    public class StructTypeViewModel : NotificationObject
    {
        /// <summary>
        /// Cache of shared instances keyed by type name, using the default case-sensitive comparer,
        /// unlike the element dictionaries below; every access in GetInstance is made while holding
        /// SynLockObject.
        /// </summary>
        private static readonly Dictionary<string, StructTypeViewModel> InstanceDictionary =
            new Dictionary<string, StructTypeViewModel>();
        private static readonly object SynLockObject = new object();

        /// <summary>
        /// The model being edited; Init reads its Elements and Save replaces them.
        /// </summary>
        private StructVariableType _structVariableType;
        /// <summary>
        /// Display order of the elements; duplicates by name can exist here, while
        /// ElementViewModels keeps only the first element with each name.
        /// </summary>
        private BufferedObservableCollection<ElementViewModel> _children;
        private Dictionary<string, ElementViewModel> _elementViewModels;        
        private bool _isChanged;
        /// <summary>
        /// Applet that persists struct types; XmlIgnore keeps it out of XmlSerializer output, and
        /// Save fetches it through GetStructApplet when it is still null.
        /// </summary>
        [XmlIgnore]
        public StructVariableTypeApplet _structVariableTypeApplet;
        /// <summary>
        /// Import rows that failed validation, mapping a row name to its messages joined with ";";
        /// refilled on each Excel import.
        /// </summary>
        private Dictionary<string, string> _preErrorElementViewModels;


        public StructVariableType StructVariableType
        {
            get
            {
                return _structVariableType;
            }
            set
            {
                // A null assignment is ignored, so the property keeps its previous model.
                if (value != null)
                {
                    _structVariableType = value;
                    RaisePropertyChanged("StructVariableType");
                }
            }
        }

        public BufferedObservableCollection<ElementViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<ElementViewModel>()); }

        }

        public Dictionary<string, ElementViewModel> ElementViewModels
        {
            get
            {
                // Case-insensitive, so "Temp" and "temp" count as the same element name in
                // IsValidName, IsContainsName and the import merge.
                return _elementViewModels ??
                       (_elementViewModels = new Dictionary<string, ElementViewModel>(System.StringComparer.InvariantCultureIgnoreCase));
            }
        }

        public Dictionary<string, string> PreErrorElementViewModels
        {
            get
            {
                return _preErrorElementViewModels ??
                       (_preErrorElementViewModels = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase));
            }
        }


        /// <summary>
        /// Set by every editing method and cleared by Init and Save; Save does nothing while it is
        /// false, and Close keeps the cached instance while it is true.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        private StructTypeViewModel(StructVariableType structVariableType)
        {
            if (_structVariableTypeApplet != null)
            {
                GetStructApplet();
            }

            StructVariableType = structVariableType;
            Init();
        }

        /// <summary>
        /// Leaves all fields unset; the lazy properties create their collections on first access.
        /// </summary>
        private StructTypeViewModel()
        {
        }

        /// <summary>
        /// With isNewInstance the caller gets an uncached instance. Otherwise the cached instance
        /// is reused only if it wraps the very same StructVariableType object. A different object
        /// with the same name logs a warning and replaces the cache entry.
        /// </summary>
        public static StructTypeViewModel GetInstance(StructVariableType structVariableType, bool isNewInstance = false)
        {
            if (structVariableType == null) return null;
            if (isNewInstance) return new StructTypeViewModel(structVariableType);
            lock (SynLockObject)
            {
                if (InstanceDictionary.ContainsKey(structVariableType.Name))
                {
                    var originalInstance = InstanceDictionary[structVariableType.Name];
                    if (originalInstance.StructVariableType == structVariableType)
                    {
                        return originalInstance;
                    }
                    Logger.Warn(Resources.Resource.VariableModelChanged);
                    InstanceDictionary.Remove(structVariableType.Name);
                }
                var groupViewModel = new StructTypeViewModel(structVariableType);
                InstanceDictionary.Add(structVariableType.Name, groupViewModel);
                return groupViewModel;
            }
        }


        /// <summary>
        /// Rebuilds both collections from the model. An element whose name is already registered
        /// still appears in Children but not in the lookup. The method ends by clearing the change
        /// flag, so a freshly loaded type is not saved.
        /// </summary>
        public void Init()
        {
            Children.Clear();
            ElementViewModels.Clear();



            foreach (var element in StructVariableType.Elements)
            {
                var model = new ElementViewModel(element, this);
                Children.Add(model);
                if (!ElementViewModels.ContainsKey(model.Name))
                {
                    ElementViewModels.Add(model.Name, model);
                }
            }

            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// 在結尾新增一個 ElementViewModel
        /// </summary>
        /// <param name="newElement">外部傳入的 StructVariableElement 物件</param>
        public ElementViewModel AddElement(StructVariableElement newElement)
        {
            // The wrapper is created before the try, so it is returned and IsChanged is set even
            // when adding fails; a failure is only logged with its stack trace.
            var element = new ElementViewModel(newElement, this);
            try
            {
                Children.Add(element);
                if (!ElementViewModels.ContainsKey(element.Name))
                {
                    ElementViewModels.Add(element.Name, element);
                }

                Children.Flush();

            }
            catch (System.Exception er)
            {
                Logger.Warn(Resources.Resource.AddVariableError + er.StackTrace);
            }
            IsChanged = true;
            return element;
        }

        /// <summary>
        /// 在選取的最後一筆項目的位置，插入一個新的 ElementViewModel
        /// </summary>
        public ElementViewModel InsertElement(IList selectedModels)
        {
            int index = 0;
            // A single selected item that is not an element view model appends a copy of the last
            // child instead of inserting.
            if (selectedModels.Count == 1 && !selectedModels.OfType<ElementViewModel>().Any())
            {
                return AddElement(-1);
            }

            if (selectedModels.Count > 0)
            {
                // The anchor is the last element view model in the selection. The copy is inserted
                // at its index, so it goes in front of that item. Example: Children [A, B, C] with
                // B selected gives index 1, and a copy of B with a new unique name lands between A
                // and B.
                index = Children.IndexOf(selectedModels.OfType<ElementViewModel>().Last());

                if (index == -1)
                {
                    return AddElement(-1);
                }
            }
            // With an empty selection the index stays 0, so the first child is copied and inserted
            // at the top; with no children at all a default element is created.
            var newElement = CreateNewElement(index);

            var elementModel = new ElementViewModel(newElement, this);
            if (!ElementViewModels.ContainsKey(elementModel.Name))
            {
                ElementViewModels.Add(elementModel.Name, elementModel);
            }

            Children.Insert(index, elementModel);

            Children.Flush();
            IsChanged = true;

            return elementModel;
        }

        /// <summary>
        /// -1 means "copy the last child": with 3 children, index becomes 2 and Children[2] is
        /// cloned, then the copy is appended. With no children the index stays -1 and the range
        /// check yields a default element.
        /// </summary>
        public ElementViewModel AddElement(int index)
        {
            if (index == -1)
            {
                index = Children.Count - 1;
            }

            var newElement = CreateNewElement(index);

            return AddElement(newElement);
        }

        internal StructVariableElement CreateNewElement(int index)
        {
            //若 index 不在範圍內，則回傳一個新的 StructVariableElement 物件
            if (index < 0 || index >= Children.Count)
            {
                return CreateNewElement();
            }
            return CreateNewElement(Children[index]);
        }
         
        private StructVariableElement CreateNewElement()
        {
            // Default element: analog, range -99999999 to 99999999, initial value "0", with a
            // unique name built from the Element resource text.
            return new StructVariableElement
            {
                Name = GenerateChildVariableDefaultUniqueName(),
                MaxValue = 99999999.00,
                MinValue = -99999999.00,
                InitValue = "0",
                VariableType = VarType.Analog
            };
        }

        /// <summary>
        /// 自動生成元件名稱
        /// </summary>
        internal string GenerateChildVariableDefaultUniqueName(string basename = "")
        {
            // An empty base falls back to the localized Element resource text; the base is then
            // passed through ConverHelper.SpiltName before suffixes are tried.
            if (basename == "") basename = Resources.Resource.Element;
            basename = ConverHelper.SpiltName(basename);
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// Tries the base itself, then the base followed by 1, 2, 3 and so on, returning the first
        /// candidate that is a valid identifier and not yet used. Example: base "Tag" with Tag and
        /// Tag1 taken tries Tag, then Tag1, and returns Tag2.
        /// </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            var name = baseName;
            for (var i = 1; ; i++)
            {
                if (IsValidName(name))
                {
                    return name;
                }

                name = string.Format("{0}{1}", baseName, i);

                // A suffixed name that is not a valid identifier switches the base to the Variable
                // resource text and restarts from the bare base.
                if (!NameValidationHelper.IsValidIdentifierName(name))
                {
                    baseName = Resources.Resource.Variable;
                    name = baseName;
                    i = 1;
                    continue;
                }
            }
        }

        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            // A name is usable only if it is a valid identifier and is not registered in the
            // case-insensitive ElementViewModels.
            return NameValidationHelper.IsValidIdentifierName(name) && !ElementViewModels.ContainsKey(name);
        }

        /// <summary>
        /// 建立一個新的 StructVariableElement 實例，並設定其基本屬性。
        /// </summary>
        internal StructVariableElement CreateNewElement(ElementViewModel elementViewModel, bool isGenerateUniqueName = true)
        {
            // Without a source element, the default analog element is used.
            if (elementViewModel == null)
            {
                return CreateNewElement();
            }

            var newElement = elementViewModel.Clone();

            if (isGenerateUniqueName)
            {
                var name = GenerateChildVariableDefaultUniqueName(elementViewModel.Name);
                newElement.Name = name;
                // If the derived name comes back equal to the source name, the default base name
                // is used instead, so the copy never carries its source's name.
                if (newElement.Name == elementViewModel.Name)
                {
                    newElement.Name = GenerateChildVariableDefaultUniqueName();
                }
            }

            return newElement;
        }

        /// <summary>
        /// Appends count new elements named baseName followed by a number, counting up from
        /// startIndex. The template is the selected element when isSelectedItem is true and one is
        /// given. Otherwise a fresh template is built from the variableType string.
        /// </summary>
        public void BatchAddElements(string baseName, uint startIndex, uint count, ElementViewModel baseElementViewModel, bool isSelectedItem, string variableType, string description)
        {
            if (!isSelectedItem || baseElementViewModel == null)
            {
                StructVariableElement newElement;
                // Digital templates start at "False", text templates get no initial value, and any
                // other string gives the default analog range with "0".
                switch (variableType)
                {
                    case "DigitalVariable":
                        newElement = new StructVariableElement
                        {
                            Name = baseName,
                            VariableType = VarType.Digital,
                            InitValue = "False"
                        };
                        break;
                    case "TextVariable":
                        newElement = new StructVariableElement
                        {
                            Name = baseName,
                            VariableType = VarType.Text,
                        };
                        break;
                    default:
                        newElement = new StructVariableElement
                        {
                            Name = baseName,
                            VariableType = VarType.Analog,
                            MaxValue = 99999999.00,
                            MinValue = -99999999.00,
                            InitValue = "0"
                        };
                        break;
                }
                baseElementViewModel = new ElementViewModel(newElement, this);
            }

            int affectedCount = 0;

            // The loop only ends through the break once count names have been added. Numbers whose
            // name SetName does not accept, or that are already used, are skipped. Example:
            // baseName "T", startIndex 1, count 2, with T2 existing, adds T1 and T3, and stops at
            // T4.
            for (uint i = startIndex; ; i++)
            {
                // Names come from baseName plus i, so the clone is made with isGenerateUniqueName
                // false to skip the automatic naming.
                var element = new ElementViewModel(CreateNewElement(baseElementViewModel, false), this);
                element.Description = description;
                element.SetName(baseName + i);
                // SetName keeps a different name when it does not accept the requested one; this
                // case-sensitive comparison detects that and moves on to the next number.
                if (element.Name != baseName + i)
                {
                    continue;
                }
                if (IsContainsName(element.Name)) continue;
                // The count check comes after the name checks, so with count 0 the loop still
                // searches for one free name before it stops.
                if (affectedCount >= count)
                {
                    break;
                }
                affectedCount++;
                Children.Add(element);

                if (!ElementViewModels.ContainsKey(element.Name))
                {
                    ElementViewModels.Add(element.Name, element);
                }
            }

            Children.Flush();
            IsChanged = true;
            
        }

        /// <summary>
        /// Removes the selected elements from both collections. It returns the element now at the
        /// first removed position, clamped to the last child, so the caller can move the selection
        /// there; returns null when the list ends up empty or nothing was selected.
        /// </summary>
        public ElementViewModel DeleteElement(List<ElementViewModel> selects)
        {
            if (selects.Count <= 0)
            {
                return null;
            }

            int index;
            if (selects.Count == 1)
            {
                // After removing a single item, the next item moves into the same index, which
                // becomes the returned position.
                index = Children.IndexOf(selects[0]);
                Children.RemoveAt(index);
                ElementViewModels.Remove(selects[0].Name);
            }
            else
            {
                // Maps each child's name to its position so each selected element's index is found
                // without a search per item.
                var tempDictionary = new Dictionary<string, int>();
                for (int i = 0; i < Children.Count; i++)
                {
                    tempDictionary.Add(Children[i].Name, i);
                }
                var deleteIndexs = new List<int>();
                foreach (var select in selects)
                {
                    deleteIndexs.Add(tempDictionary[select.Name]);
                    ElementViewModels.Remove(select.Name);
                }

                // Indices are removed from highest to lowest so earlier removals do not shift the
                // positions still to be removed.
                deleteIndexs.Sort();

                for (int i = deleteIndexs.Count - 1; i >= 0; i--)
                {
                    Children.RemoveAt(deleteIndexs[i]);
                }

                // The last removed index minus the number removed, plus one, is where the item
                // after the last removed one ends up. Example: [A, B, C, D, E] removing B and D
                // gives indices [1, 3], list [A, C, E], index 3 - 2 + 1 = 2, which is E.
                index = deleteIndexs[deleteIndexs.Count - 1] - deleteIndexs.Count + 1;
            }
            Children.Flush();
            IsChanged = true;
            if (index >= Children.Count)
            {
                index = Children.Count - 1;
            }

            return index >= 0 ? Children[index] : null;
        }

        public void Save()
        {
            // Unchanged view models skip the whole save, including the applet and struct variable
            // updates.
            if (IsChanged)
            {
                //重新指定Elements
                _structVariableType.Elements.Clear();
                // Elements are rebuilt in Children order as new copies rather than reusing the
                // element view models' own objects.
                foreach (var eachVariable in Children)
                {
                    //複製
                    var newElement = new StructVariableElement();
                    newElement.InitValue = eachVariable.InitValue;
                    // A type string other than the three known ones leaves the new element's
                    // default VarType.
                    switch (eachVariable.VariableType)
                    {
                        case "AnalogVariable":
                            newElement.VariableType = VarType.Analog;
                            break;
                        case "DigitalVariable":
                            newElement.VariableType = VarType.Digital;
                            break;
                        case "TextVariable":
                            newElement.VariableType = VarType.Text;
                            break;
                    }

                    // Keeps the existing element Id so saved references stay stable; an element
                    // without one gets a new GUID in 32-digit "N" form.
                    newElement.Id = eachVariable.Element?.Id ?? System.Guid.NewGuid().ToString("N");
                    newElement.IsInitValueSaved = eachVariable.IsInitValueSaved;
                    newElement.IsVariablePersistent = eachVariable.IsVariablePersistent;
                    // Empty nullable values are stored as 0.
                    newElement.MaxValue = eachVariable.MaxValue != null ? eachVariable.MaxValue.Value : 0d;
                    newElement.MinValue = eachVariable.MinValue != null ? eachVariable.MinValue.Value : 0d;
                    newElement.Name = eachVariable.Name;
                    newElement.DeadBand = eachVariable.DeadBand != null ? eachVariable.DeadBand.Value : 0d;
                    newElement.DecimalPlaces = eachVariable.DecimalPlaces != null ? eachVariable.DecimalPlaces.Value : 0;

                    newElement.Description = eachVariable.Description;
                    newElement.EngineeringUnit = eachVariable.EngineeringUnit;
                    _structVariableType.Elements.Add(newElement);
                }

                if (_structVariableTypeApplet == null)
                {
                    GetStructApplet();
                }
                _structVariableTypeApplet.OnSave();

                var applet = ProjectObjectManager.Project.GetServerApplet("Variable") as SCADA.RTDB.Model.Variable.VariableApplet;
                // Struct variables that use this type are found by the type's Id, and they are
                // updated only when at least one exists.
                var strucVars = applet.RootGroup.FindStrucVars(StructVariableType.Id);
                if (strucVars.Count > 0)
                {
                    // Maps each current element name to the name it had at the previous save, then
                    // makes the old name equal the current one, so the next save reports no rename
                    // for unchanged elements.
                    var tempDictionary = new Dictionary<string, string>();
                    foreach (var kv in ElementViewModels)
                    {
                        tempDictionary.Add(kv.Key, kv.Value.OldName);
                        kv.Value.OldName = kv.Value.Name;
                    }
                    foreach (var v in strucVars)
                    {
                        v.ReCreateElementVariable(tempDictionary);
                        // Each affected variable group view model is reloaded and marked changed
                        // so its editor reflects the recreated element variables.
                        var groupViewModels = VariableGroupViewModel.GetInstance(v, false);
                        groupViewModels.Init();
                        groupViewModels.IsChanged = true;
                    }
                    applet.OnSave();
                }

                // New type names are added to VariableTypes once. A pool thread installs a
                // dispatcher context for the current application and posts the Add to it, so the
                // dictionary is changed on the dispatcher thread.
                if (!LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes.Keys.Contains(_structVariableType.Name))
                    ThreadPool.QueueUserWorkItem(a =>
                    {
                        SynchronizationContext
                            .SetSynchronizationContext(
                            new DispatcherSynchronizationContext(
                            System.Windows.Application.Current.Dispatcher));
                        SynchronizationContext.Current.Post(pl =>
                            LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes
                            .Add(_structVariableType.Name, _structVariableType.Name), null);
                    });

                IsChanged = false;
            }
        }

        /// <summary>
        /// Creates the StructVariableType applet in the current project if it is missing, then
        /// reads it back from ServerApplets.
        /// </summary>
        private void GetStructApplet()
        {
            var spMan = ProjectManager.CreateInstance();
            if (!spMan.CurrentProject.ServerApplets.ContainsKey("StructVariableType")) spMan.CurrentProject.AddApplet("StructVariableType", "", false, false, false);
            _structVariableTypeApplet = spMan.CurrentProject.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
        }

        /// <summary>
        /// Case-insensitive check against registered names; null or empty is never reported as
        /// present.
        /// </summary>
        public bool IsContainsName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            return ElementViewModels.ContainsKey(name);
        }

        /// <summary>
        /// Returns null when the path is empty, the file does not exist or the Excel read yields
        /// nothing. Otherwise it returns the rows that passed validation, with failures recorded in
        /// PreErrorElementViewModels and err. The rows are only converted here; ImportElementList
        /// adds them to this type.
        /// </summary>
        public List<ElementViewModel> ImportPreElementToElementFromExcel(string filePath, System.Text.StringBuilder err)
        {
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
            {
                return null;
            }

            Logger.Trace("### Element Import from Excel Start ###");
            var preViewModels = ImportExportExcelNew.ImportFromExcel<PreElementViewModel>(filePath);
            if (preViewModels == null)
            {
                return null;
            }
            PreErrorElementViewModels.Clear();
            var viewModels = ValidatePreElementViewModels(preViewModels, PreErrorElementViewModels, err);
            Logger.Trace("### Element Import from Excel End ###");

            return viewModels;
        }

        private List<ElementViewModel> ValidatePreElementViewModels(List<PreElementViewModel> preElementViewModels, Dictionary<string, string> dic, System.Text.StringBuilder err)
        {
            // A missing dictionary or builder is replaced by a local one, so validation still runs
            // but its failures are not passed back.
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
            }
            if (err == null)
            {
                err = new System.Text.StringBuilder();
            }
            var viewModels = new List<ElementViewModel>();

            foreach (var viewModel in preElementViewModels)
            {
                string msg = null;
                if (string.Equals(viewModel.VariableType, "AnalogVariable"))
                {
                    try
                    {
                        // Analog initial values are parsed with invariant culture and rounded to
                        // DecimalPlaces, 0 if unset, before the range check. Example: "12.6" with
                        // no decimal places becomes 13, which with MaxValue 12 gives "Name:12.6 >
                        // 12". A value that cannot be parsed or rounded gives "Invalid Value".
                        var val = System.Convert.ToDouble(viewModel.InitValue, System.Globalization.CultureInfo.InvariantCulture);
                        val = System.Math.Round(val, viewModel.DecimalPlaces != null ? viewModel.DecimalPlaces.Value : 0);
                        if (viewModel.MinValue.HasValue && val < viewModel.MinValue.Value)
                            msg = viewModel.Name + ":" + viewModel.InitValue + " < " + viewModel.MinValue.Value + "";
                        // When both range checks fail, the maximum message overwrites the minimum
                        // one.
                        if (viewModel.MaxValue.HasValue && val > viewModel.MaxValue.Value)
                            msg = viewModel.Name + ":" + viewModel.InitValue + " > " + viewModel.MaxValue.Value + "";
                    }
                    catch
                    {
                        msg = "Invalid Value";
                    }
                }
                else if (string.Equals(viewModel.VariableType, "DigitalVariable"))
                {
                    // Digital values must be exactly "True" or "False"; the comparison is
                    // case-sensitive. Text and other types are not checked.
                    if (viewModel.InitValue != "False" && viewModel.InitValue != "True")
                    {
                        msg = "Invalid Value";
                    }
                }

                // A row is rejected if it has a message or no name; rows without a name are
                // dropped without any record.
                if (!string.IsNullOrEmpty(msg) || string.IsNullOrEmpty(viewModel.Name))
                {
                    if (!string.IsNullOrEmpty(viewModel.Name))
                    {
                        var name = viewModel.Name;
                        if (!dic.ContainsKey(name))
                        {
                            dic.Add(name, msg);
                            // Only the first five distinct failing names go into err, one per
                            // line; every failing name still goes into the dictionary, and later
                            // failures of the same name append their message after ";".
                            if (dic.Count < 6)
                            {
                                if (string.IsNullOrEmpty(err.ToString()))
                                {
                                    err.Append(name);
                                }
                                else
                                {
                                    err.Append("\r\n" + name);
                                }
                            }
                        }
                        else
                        {
                            dic[name] += ";" + msg;
                        }
                    }
                }
                else
                {
                    // A valid row is saved into its own Element, and that Element is wrapped in a
                    // view model bound to this type.
                    viewModel.Save();
                    var element = new ElementViewModel(viewModel.Element, this);
                    viewModels.Add(element);
                }
            }

            return viewModels;
        }
        /// <summary>
        /// 直接覆蓋同名的 ElementViewModel
        /// </summary>
        public void ImportElementList(List<ElementViewModel> list, bool isSave = false)
        {
            try
            {
                // Case-insensitive like ElementViewModels, so an imported "temp" replaces an
                // existing "Temp" at its position.
                var dic = new Dictionary<string, int>(System.StringComparer.InvariantCultureIgnoreCase);
                for (var i = 0; i < Children.Count; i++)
                {
                    var vm = Children[i];
                    if (!dic.ContainsKey(vm.Name)) dic.Add(vm.Name, i);
                }

                foreach (var e in list)
                {
                    if (string.IsNullOrEmpty(e.Name))
                    {
                        continue;
                    }
                    e.StructTypeViewModel = this;
                    // Text elements with no initial value get an empty string.
                    if (e.VariableType == "TextVariable" && e.InitValue == null)
                    {
                        e.InitValue = "";
                    }
                    if (!ElementViewModels.ContainsKey(e.Name))
                    {
                        ElementViewModels.Add(e.Name, e);
                        Children.Add(e);
                        dic.Add(e.Name, Children.Count - 1);

                    }
                    else
                    {
                        var i = dic[e.Name];
                        ElementViewModels[e.Name] = e;
                        Children[i] = e;
                    }
                }

                Children.Flush();
                // When changes were already pending, isSave is ignored and the merge only marks
                // the view model changed.
                if (isSave && !IsChanged)
                {
                    IsChanged = true;
                    Save();
                }
                else
                {
                    IsChanged = true;
                }
            }
            catch (System.Exception er)
            {
                // Failures are only logged by message; elements merged before the failure stay in
                // place.
                Logger.Warn(er.Message);
            }
            finally
            {
                // The import event fires whether or not the merge succeeded.
                FireOnImportFromExcelEvent();
            }
        }

        internal System.EventHandler OnImportFromExcelEvent;

        private void FireOnImportFromExcelEvent()
        {
            // Copying the delegate to a local makes the null check and the call use the same
            // handler list.
            var handler = OnImportFromExcelEvent;
            if (handler != null)
            {
                handler(this, new System.EventArgs());
            }
        }

        public void ExportToExcel(string filePath)
        {
            // Exports Children in display order, passing the type name along with them.
            ImportExportExcelNew.ExportToExcel(filePath, Children, _structVariableType.Name);
        }

        /// <summary>
        /// Releases the cache entry for this type name so a later GetInstance builds a fresh view
        /// model. The entry is kept while the cached instance still has unsaved changes.
        /// </summary>
        public void Close()
        {
            if (StructVariableType != null && InstanceDictionary.ContainsKey(StructVariableType.Name))
            {
                if (InstanceDictionary[StructVariableType.Name].IsChanged)
                {
                    return;
                }
                InstanceDictionary.Remove(StructVariableType.Name);
            }
        }
    }
}
