using System;
using System.Collections.Generic;
using System.Linq;

namespace DIAView.Common.Script
{
    /// <summary>
    /// The objects user scripts can reach, by key (case ignored).
    /// </summary>
    public class UserProgramInterface
    {
        private readonly Dictionary<string, ProgramObject> _programObjects =
            new Dictionary<string, ProgramObject>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registers an object under its key; a later registration with the same key replaces it.
        /// </summary>
        public void RegisterProgramerObject(ProgramObject programObject)
        {
            if (programObject == null || string.IsNullOrEmpty(programObject.Key))
            {
                return;
            }

            lock (_programObjects)
            {
                _programObjects[programObject.Key] = programObject;
            }
        }

        /// <summary>
        /// Registers an object under a key, with its kind and its group in the script editor.
        /// </summary>
        public void RegisterProgramerObject(string key, object obj, ScriptType scriptType, string scriptGroup, bool isAllowScript)
        {
            RegisterProgramerObject(new ProgramObject
            {
                Key = key,
                Obj = obj,
                ScriptType = scriptType,
                ScriptGroup = scriptGroup,
                IsAllowScript = isAllowScript,
                IsAllowTipScript = isAllowScript
            });
        }

        /// <summary>
        /// Removes every object.
        /// </summary>
        public void Clear()
        {
            lock (_programObjects)
            {
                _programObjects.Clear();
            }
        }

        /// <summary>
        /// Registers the objects of <paramref name="other"/> here too (replacing those of the same key).
        /// </summary>
        public void Merge(UserProgramInterface other)
        {
            if (other == null || other == this)
            {
                return;
            }

            ProgramObject[] programObjects;
            lock (other._programObjects)
            {
                programObjects = new ProgramObject[other._programObjects.Count];
                other._programObjects.Values.CopyTo(programObjects, 0);
            }

            foreach (var programObject in programObjects)
            {
                RegisterProgramerObject(programObject);
            }
        }

        public bool Contains(string key)
        {
            lock (_programObjects)
            {
                return key != null && _programObjects.ContainsKey(key);
            }
        }

        public void Remove(string key)
        {
            lock (_programObjects)
            {
                if (key != null)
                {
                    _programObjects.Remove(key);
                }
            }
        }
    }
}
