namespace DIAView.Common.DataMember
{
    /// <summary>
    /// When a variable record stores a value.
    /// </summary>
    public enum StorageMode
    {
        /// <summary>On change.</summary>
        Change,

        /// <summary>Periodically, by a cycle rule.</summary>
        CyclicTime,

        /// <summary>By linear compression.</summary>
        Linear,

        /// <summary>The variable's original value.</summary>
        OriginalVariableValue,

        /// <summary>When the report rule changes.</summary>
        ReportByRuleModification,

        /// <summary>For statistical process control.</summary>
        SPC
    }
}
