/*
 * Flattens a variable view model into a row-shaped record for Excel sheets and XML files, and
 * rebuilds view models from such records. A constructor copies the view model's fields into the
 * public properties through Init. After import, CloneToViewModel or CloneToPreViewModel copies the
 * properties back into a new model. The Excel attributes fix the column order and header text, and
 * the XmlElement orders fix the element sequence.
 */
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    /// <summary>
    /// Both data start offsets are zero, and each property's ExcelCellFormat Order is its
    /// zero-based column, from Name at 0 to Description at 11.
    /// </summary>
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 0, DataStartColumun = 0)]
    public class VariableImportExportAttributes
    {
        /// <summary>
        /// This field is read only by Init, so later changes to the view model do not reach the
        /// already copied properties.
        /// </summary>
        private VariableViewModel _variableViewModel;

        /// <summary>
        /// The XmlElement orders differ from the Excel column orders, so XML element sequence and
        /// spreadsheet column sequence are not the same.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 2)]
        [TemplateMarkerAttributes("Name", false)]
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// Neither Init nor either clone method touches this property, so it holds only what a
        /// caller or serializer assigns directly.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 3)]
        [TemplateMarkerAttributes("VariablePath2", false)]
        [ExcelCellFormat(HeadName = "VariablePath2", Order = 1)]
        public string RelativeGroup { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 4)]
        [TemplateMarkerAttributes("VariableType", false)]
        [ExcelCellFormat(HeadName = "VariableType", Order = 2)]
        public string VariableType { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 5)]
        [TemplateMarkerAttributes("InitValue", false)]
        [ExcelCellFormat(HeadName = "InitValue", Order = 3)]
        public string InitValue { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 6)]
        [TemplateMarkerAttributes("IsInitValueSaved", false)]
        [ExcelCellFormat(HeadName = "IsInitValueSaved", Order = 4)]
        public bool? IsInitValueSaved { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 7)]
        [ExcelCellFormat(HeadName = "MinValue", Order = 5)]
        [TemplateMarkerAttributes("MinValue", false)]
        public double? MinValue { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 8)]
        [TemplateMarkerAttributes("MaxValue", false)]
        [ExcelCellFormat(HeadName = "MaxValue", Order = 6)]
        public double? MaxValue { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 9)]
        [TemplateMarkerAttributes("DeadBand", false)]
        [ExcelCellFormat(HeadName = "DeadBand", Order = 7)]
        public double? DeadBand { get; set; }

        /// <summary>
        /// Order 1 puts DecimalPlaces first among the XML elements, ahead of Name at 2, although it
        /// is the ninth Excel column, at Order 8.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        [ExcelCellFormat(HeadName = "DecimalPlaces", Order = 8)]
        [TemplateMarkerAttributes("DecimalPlaces", 1)]
        public int? DecimalPlaces { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 10)]
        [TemplateMarkerAttributes("EngineeringUnit", false)]
        [ExcelCellFormat(HeadName = "EngineeringUnit", Order = 9)]
        public string EngineeringUnit { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 11)]
        [TemplateMarkerAttributes("ExtendedDomain", false)]
        [ExcelCellFormat(HeadName = "ExtendedDomain", Order = 10)]
        public string ExtendedDomain { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 12)]
        [TemplateMarkerAttributes("Description", false)]
        [ExcelCellFormat(HeadName = "Description", Order = 11)]
        public string Description { get; set; }

        /// <summary>
        /// Takes a snapshot of the given view model's current values when the record is built.
        /// </summary>
        public VariableImportExportAttributes(VariableViewModel viewModel)
        {
            _variableViewModel = viewModel;
            Init();
        }

        /// <summary>
        /// Serializers need a parameterless constructor, and this one takes its starting values
        /// from a new VariableViewModel's defaults.
        /// </summary>
        public VariableImportExportAttributes()
        {
            _variableViewModel = new VariableViewModel();
            Init();
        }
        /// <summary>
        /// Copies every property except RelativeGroup from the stored view model.
        /// </summary>
        private void Init()
        {
            Name = _variableViewModel.Name;
            VariableType = _variableViewModel.VariableType;
            InitValue = _variableViewModel.InitValue;
            IsInitValueSaved = _variableViewModel.IsInitValueSaved;
            MinValue = _variableViewModel.MinValue;
            MaxValue = _variableViewModel.MaxValue;
            DeadBand = _variableViewModel.DeadBand;
            DecimalPlaces = _variableViewModel.DecimalPlaces;
            EngineeringUnit = _variableViewModel.EngineeringUnit;
            ExtendedDomain = _variableViewModel.ExtendedDomain;
            Description = _variableViewModel.Description;
        }

        /// <summary>
        /// Name and VariableType are assigned before IsStruct is read. When IsStruct is true,
        /// InitValue through ExtendedDomain keep a new VariableViewModel's values, and only Name,
        /// VariableType and Description come from this record.
        /// </summary>
        public VariableViewModel CloneToViewModel()
        {
            VariableViewModel model = new VariableViewModel();
            model.Name = Name;
            model.VariableType = VariableType;
            if (!model.IsStruct)
            {
                model.InitValue = InitValue;
                model.IsInitValueSaved = IsInitValueSaved;
                model.MinValue = MinValue;
                model.MaxValue = MaxValue;
                model.DeadBand = DeadBand;
                model.DecimalPlaces = DecimalPlaces;
                model.EngineeringUnit = EngineeringUnit;
                model.ExtendedDomain = ExtendedDomain;
            }
            model.Description = Description;
            return model;
        }

        /// <summary>
        /// Unlike CloneToViewModel, this method applies no IsStruct check and copies every field
        /// except RelativeGroup unconditionally.
        /// </summary>
        public PreVariableViewModel CloneToPreViewModel()
        {
            PreVariableViewModel model = new PreVariableViewModel();
            model.Name = Name;
            model.VariableType = VariableType;
            model.InitValue = InitValue;
            model.IsInitValueSaved = IsInitValueSaved;
            model.MinValue = MinValue;
            model.MaxValue = MaxValue;
            model.DeadBand = DeadBand;
            model.DecimalPlaces = DecimalPlaces;
            model.EngineeringUnit = EngineeringUnit;
            model.ExtendedDomain = ExtendedDomain;
            model.Description = Description;
            return model;
        }
    }
}
