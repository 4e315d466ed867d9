namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// How the values of one style are applied to another.
    /// </summary>
    public enum StyleModifyType
    {
        /// <summary>Values set in the source replace the target's; part styles are merged.</summary>
        Override,
        /// <summary>Only values the target does not hold are taken.</summary>
        ApplyNew,
        /// <summary>The target becomes a copy of the source.</summary>
        Copy,
        /// <summary>Values set in the source are cleared in the target.</summary>
        Remove,
        /// <summary>Values set in the source replace the target's, part styles whole.</summary>
        Changes
    }
}
