/*
 * View model for one row of an electronic-signature comment table: it wraps a SignComment and
 * writes every edit of comment text, comment type, operate type and order straight into that
 * model. It also exposes the enums as strings and descriptions, with column attributes for the
 * Excel template. Each setter validates and raises PropertyChanged, and the row forwards that to
 * the parent's IsChange. BindParent must therefore run before a bound row is edited. UniqueComment
 * uses the parent's Rows to reject a second row with the same comment, type and operate type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using DIAView.ElectronicSignature;
using DIAView.ElectronicSignature.Model;
using LantaDex.RTDB.Config.Resources;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.ElectronicSign.ViewModel
{
    public class SignCommentRow : NotificationObjectWithErrorInfo
    {
        /// <summary>
        /// Operate types a row may select: every OperateTypeItem.Items entry except 未指定 and 自定义.
        /// The OperateType setter falls back to the first entry in this list.
        /// </summary>
        public static readonly List<OperateTypeItem> OperateTypeItems =
            new List<OperateTypeItem>(OperateTypeItem.Items.Where(it =>
                it.OperateType != SignOperateType.未指定 &&
                it.OperateType != SignOperateType.自定义));

        internal SignCommentViewModel _parent;

        public SignCommentRow(SignCommentViewModel parent, SignComment comment)
        {
            Model = comment;
            // Both lookups use First, so a comment whose Type or OperateType has no entry in the
            // lists makes the constructor throw InvalidOperationException.
            _type = SignCommentViewModel.CommentTypes.First(it => it.Type == comment.Type);
            _opType = OperateTypeItems.First(it => it.OperateType == comment.OperateType);
            BindParent(parent);
        }

        /// <summary>
        /// With this constructor there is no parent, and neither selection is set until Type and
        /// OperateType are assigned.
        /// </summary>
        public SignCommentRow()
        {
            Model = new SignComment {Type = SignCommentType.用户自定义};
        }

        public void BindParent(SignCommentViewModel parent)
        {
            _parent = parent;
            // Removing the handler before adding it keeps repeated BindParent calls from
            // subscribing it twice.
            PropertyChanged -= SignCommentRow_PropertyChanged;
            PropertyChanged += SignCommentRow_PropertyChanged;
        }
        private void SignCommentRow_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every raised property change, including the selections and Order, marks the parent
            // as changed.
            _parent.IsChange();
        }


        public SignComment Model { get; }

        [Required]
        [UniqueComment]
        [MaxLength(256)]
        [Display(ResourceType = typeof(Resource), Name = "Sign_CommentText")]
        [TemplateMarkerAttributes("Comment")]
        [ExcelCellFormat(HeadName = "Sign_CommentText", Order = 0)]
        [ExcelHeaderStyle(ColumnWidth = 50)]
        public string Comment
        {
            get { return Model.Comment; }
            set
            {
                if (Model.Comment != value)
                {
                    Model.Comment = value;
                    // Validation runs after Model is updated, so the new value is what gets
                    // validated and stored even when it fails.
                    ValidateProperty("Comment", Resource.Sign_CommentText, value);
                    RaisePropertyChanged("Comment");
                }
            }
        }

        private CommentTypeItem _type;

        public CommentTypeItem SelectedType
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    Model.Type = _type.Type;
                    RaisePropertyChanged("SelectedType");
                    // Uniqueness depends on the type, so changing it rechecks the Comment text of
                    // this row.
                    ValidateProperty("Comment", Resource.Sign_CommentText, Comment);
                }
            }
        }

        [TemplateMarkerAttributes("CommentType")]
        [ExcelCellFormat(HeadName = "CommentType", Order = 1)]
        [ExcelHeaderStyle(IsHidden = true, ColumnWidth = 20)]
        public string Type
        {
            get { return Model.Type.ToString(); }
            set
            {
                SignCommentType t;
                // Text that does not parse as a SignCommentType falls back to 用户自定义 instead of
                // failing the import.
                if (!SignCommentType.TryParse(value, out t))
                {
                    t = SignCommentType.用户自定义;
                }
                SelectedType = SignCommentViewModel.CommentTypes.First(it => it.Type == t);
            }
        }

        [TemplateMarkerAttributes("Description")]
        [ExcelCellFormat(HeadName = "Sign_CommentType", Order = 2)]
        [ExcelHeaderStyle(ColumnWidth = 20)]
        public string Description
        {
            // This value is derived from SelectedType only. The setter discards what is written so
            // that the column can be assigned harmlessly.
            get { return SelectedType.Description; }
            set
            {
                
            }
        }

        private OperateTypeItem _opType;

        public OperateTypeItem SelectedOperateType
        {
            get { return _opType; }
            set
            {
                if (_opType != value)
                {
                    _opType = value;
                    Model.OperateType = _opType.OperateType;
                    RaisePropertyChanged("SelectedOperateType");
                    // The operate type is part of the uniqueness key, so Comment is revalidated
                    // here as well.
                    ValidateProperty("Comment", Resource.Sign_CommentText, Comment);
                }
            }
        }


        [TemplateMarkerAttributes("OperateType")]
        [ExcelCellFormat(HeadName = "OperateType", Order = 3)]
        [ExcelHeaderStyle(IsHidden = true, ColumnWidth = 20)]
        public string OperateType
        {
            get { return Model.OperateType.ToString(); }
            set
            {
                SignOperateType t;
                if (SignOperateType.TryParse(value, out t))
                {
                    // Parsed values are looked up in OperateTypeItems with First, so 未指定 or 自定义 is
                    // not found there and First throws.
                    SelectedOperateType = OperateTypeItems.First(it => it.OperateType == t);
                }
                else
                {
                    // Unparseable text selects the first allowed operate type.
                    SelectedOperateType = OperateTypeItems.First();
                }
            }
        }

        [TemplateMarkerAttributes("OperateTypeDescription")]
        [ExcelCellFormat(HeadName = "Sign_OpType", Order = 4)]
        [ExcelHeaderStyle(ColumnWidth = 20)]
        public string OperateTypeDescription
        {
            get { return SelectedOperateType.Description; }
            set
            {
                
            }
        }

        [Range(1, ushort.MaxValue)]
        [TemplateMarkerAttributes("Order")]
        [ExcelCellFormat(HeadName = "Sign_Order", Order = 5)]
        [ExcelHeaderStyle(ColumnWidth = 5)]
        public int Order
        {
            get
            {
                return Model.Order;
            }
            set
            {
                if (Model.Order != value)
                {
                    // Out-of-range input is stored as 1. For example, 70000 leaves Model.Order at
                    // 1, while Range still validates the raw 70000 and reports it.
                    if (value <= 0 || value > ushort.MaxValue)
                        Model.Order = 1;
                    else 
                        Model.Order = value;
                    ValidateProperty("Order", Resource.Sign_Order, value);
                    RaisePropertyChanged("Order");
                }
            }
        }
    }

    public class UniqueComment : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // This check passes when the row has no parent or the text is blank. Blank text is
            // left to Required.
            var vm = validationContext?.ObjectInstance as SignCommentRow;
            if (vm!=null && (value is string && !string.IsNullOrWhiteSpace((string) value)))
            {
                // Rows are compared by comment text and by the string forms of Type and
                // OperateType. The row itself is excluded by reference.
                var exist = vm._parent?.Rows.FirstOrDefault(
                    it => it.Comment == vm.Comment && it.Type == vm.Type && it.OperateType == vm.OperateType && it != vm);
                if (exist != null)
                {
                    return new ValidationResult(Resource.Sign_UniqueComment);
                }
            }
            return ValidationResult.Success;
        }
    }
}
