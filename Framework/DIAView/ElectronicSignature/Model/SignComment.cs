using System.Collections.Generic;

namespace DIAView.ElectronicSignature.Model
{
    /// <summary>
    /// Who a signing comment is offered to.
    /// </summary>
    public enum SignCommentType
    {
        Operator,
        Verifier,
        Other,
        用户自定义
    }

    /// <summary>
    /// A comment a signer can pick when signing an operation of a kind.
    /// </summary>
    public class SignComment
    {
        /// <summary>
        /// The text of the comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Who the comment is offered to.
        /// </summary>
        public SignCommentType Type { get; set; }

        /// <summary>
        /// The kind of operation the comment is offered for.
        /// </summary>
        public SignOperateType OperateType { get; set; }

        /// <summary>
        /// Where the comment stands in the list offered (1 first).
        /// </summary>
        public int Order { get; set; } = 1;
    }

    /// <summary>
    /// The signing comments of a project.
    /// </summary>
    public class SignCommentData
    {
        /// <summary>
        /// The comments, in the order they are edited.
        /// </summary>
        public List<SignComment> Comments { get; set; } = new List<SignComment>();
    }

    /// <summary>
    /// A comment type with the text shown for it.
    /// </summary>
    public class CommentTypeItem
    {
        /// <summary>
        /// Every comment type, in the order shown.
        /// </summary>
        public static List<CommentTypeItem> Items
        {
            get
            {
                return new List<CommentTypeItem>
                {
                    new CommentTypeItem { Type = SignCommentType.Operator, Description = "Operator" },
                    new CommentTypeItem { Type = SignCommentType.Verifier, Description = "Verifier" },
                    new CommentTypeItem { Type = SignCommentType.Other, Description = "Other" },
                    new CommentTypeItem { Type = SignCommentType.用户自定义, Description = "User defined" }
                };
            }
        }

        /// <summary>
        /// The type.
        /// </summary>
        public SignCommentType Type { get; set; }

        /// <summary>
        /// The text shown for it.
        /// </summary>
        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// An operation type with the text shown for it.
    /// </summary>
    public class OperateTypeItem
    {
        /// <summary>
        /// Every operation type, in the order shown.
        /// </summary>
        public static List<OperateTypeItem> Items
        {
            get
            {
                return new List<OperateTypeItem>
                {
                    new OperateTypeItem { OperateType = SignOperateType.未指定, Description = "Unspecified" },
                    new OperateTypeItem { OperateType = SignOperateType.UserEdit, Description = "Edit user" },
                    new OperateTypeItem { OperateType = SignOperateType.OperateVar, Description = "Operate variable" },
                    new OperateTypeItem { OperateType = SignOperateType.ReceipWrite, Description = "Write recipe" },
                    new OperateTypeItem { OperateType = SignOperateType.ReceipSave, Description = "Save recipe" },
                    new OperateTypeItem { OperateType = SignOperateType.WindowOpen, Description = "Open window" },
                    new OperateTypeItem { OperateType = SignOperateType.AckAlarm, Description = "Acknowledge alarm" },
                    new OperateTypeItem { OperateType = SignOperateType.SystemExit, Description = "Exit system" },
                    new OperateTypeItem { OperateType = SignOperateType.Audit, Description = "Audit" },
                    new OperateTypeItem { OperateType = SignOperateType.RecipeFlow, Description = "Recipe flow" },
                    new OperateTypeItem { OperateType = SignOperateType.自定义, Description = "Custom" }
                };
            }
        }

        /// <summary>
        /// The operation type.
        /// </summary>
        public SignOperateType OperateType { get; set; }

        /// <summary>
        /// The text shown for it.
        /// </summary>
        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
