namespace DIAView.Common.Script
{
    /// <summary>
    /// The kind of object registered with <see cref="UserProgramInterface"/>.
    /// </summary>
    public enum ScriptType
    {
        Object,
        Property,
        ReadOnly,
        Variable,
        Method,
        Function,
        Command,
        Cmd,
        Executable,
        Global,
        DbAccess,
        RecordServcie
    }
}
