/*
 * Data holder with no logic: Value is typed object and can hold anything, while the other five
 * members are strings.
 */
using System;

namespace LantaDex.HMI.WebDesigner.WebHMI.Extend
{
    public class ExtendProperty
    {
        public object Value { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string ScriptType { get; set; }
        public string Script { get; set; }
        public string Description { get; set; }
    }
}
