using System.Collections.Generic;

namespace DIAView.Common.Script
{
    /// <summary>
    /// An object user scripts reach by its key, as registered with <see cref="UserProgramInterface"/>.
    /// </summary>
    public class ProgramObject
    {
        /// <summary>
        /// The name scripts use for the object.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The object itself.
        /// </summary>
        public object Obj { get; set; }

        public ScriptType ScriptType { get; set; }

        /// <summary>
        /// The group the object is listed under in the script editor.
        /// </summary>
        public string ScriptGroup { get; set; }

        /// <summary>
        /// Scripts may use the object.
        /// </summary>
        public bool IsAllowScript { get; set; }

        /// <summary>
        /// The script editor offers the object as a tip.
        /// </summary>
        public bool IsAllowTipScript { get; set; }

        /// <summary>
        /// Global script functions of the object, by name, with their content.
        /// </summary>
        public Dictionary<string, string> GlobalScripts { get; set; }
    }
}
