namespace ScriptEngine
{
    /// <summary>
    /// The version of the script engine, as written in project files.
    /// </summary>
    public static class ScriptEngineVersion
    {
        public const string CurrentScriptEngineVersion = "1#0#0";

        /// <summary>
        /// 0 when the project's script engine version is this one, 1 when older, -1 when newer.
        /// </summary>
        public static int CheckScriptEngineVersion(string version)
        {
            return SCADA.RTDB.Framework.ScadaVersion.Compare(version, CurrentScriptEngineVersion);
        }
    }
}
