namespace LantaDex.ReportComponent.Config
{
    /// <summary>
    /// A control that follows the language: Config gives its texts, LanguageChanged refreshes them.
    /// </summary>
    public interface ILanguage
    {
        /// <summary>Called after the language changed.</summary>
        void LanguageChanged();

        /// <summary>Gives the controls their texts.</summary>
        void Config();
    }

    /// <summary>
    /// The texts of a menu control.
    /// </summary>
    public class ControlData
    {
        /// <summary>The resource keys of the texts (null: none).</summary>
        public ControlResource Resource { get; set; }
    }

    /// <summary>
    /// Resource keys of a control's label and tooltip.
    /// </summary>
    public class ControlResource
    {
        public string Label { get; set; }

        public string ToolTipTitle { get; set; }

        public string ToolTipDescription { get; set; }
    }
}
