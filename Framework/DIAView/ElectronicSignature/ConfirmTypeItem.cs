using System.Collections.Generic;

namespace DIAView.ElectronicSignature
{
    /// <summary>
    /// A confirmation type with the text shown for it.
    /// </summary>
    public class ConfirmTypeItem
    {
        /// <summary>
        /// Every confirmation type, in the order shown.
        /// </summary>
        public static List<ConfirmTypeItem> Items
        {
            get
            {
                return new List<ConfirmTypeItem>
                {
                    new ConfirmTypeItem { ConfirmType = SignConfirmType.None, Description = "None" },
                    new ConfirmTypeItem { ConfirmType = SignConfirmType.Operate, Description = "Operator signs" },
                    new ConfirmTypeItem { ConfirmType = SignConfirmType.OperateAndVerify, Description = "Operator and verifier sign" }
                };
            }
        }

        /// <summary>
        /// The confirmation type.
        /// </summary>
        public SignConfirmType ConfirmType { get; set; }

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
