using System;

namespace LantaDex.HMI.ClientService.GlobalFunction
{
    /// <summary>
    /// A module of global script functions, registered for scripts under its name.
    /// </summary>
    [Serializable]
    public class ScriptModule
    {
        private FunctionCollection _functions;

        public string Name { get; set; }

        public FunctionCollection Functions
        {
            get { return _functions ?? (_functions = new FunctionCollection(this)); }
            set { _functions = value; }
        }
    }
}
