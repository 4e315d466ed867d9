using System;

namespace LantaDex.HMI.ClientService.GlobalFunction
{
    /// <summary>
    /// A global script function: its name and its script text.
    /// </summary>
    [Serializable]
    public class ScriptFunction
    {
        public string Name { get; set; }

        public string Content { get; set; }
    }
}
