/*
 * Loads struct type definitions from the server as JSON and resolves struct variables, their types
 * and their elements, so callers can read and write a single struct member by ids. Start must run
 * first to fill StructVarTypeData; before that, type lookups search an empty list. Variables are
 * found by walking the project's variable group tree, and types by searching the loaded list. Both
 * results are cached per id in concurrent dictionaries. Element access resolves the variable, then
 * the type, then the element, indexes the variable by the element's name, and sends writes through
 * the variable applet.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Helpers;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Variable;
using LantaDex.HMI.DataSources.Interface;

namespace LantaDex.HMI.ClientService.StructVariable
{
    public class StructVariableApplet : IServiceApplet, IStructVarService
    {
        readonly ProjectService _projectService = ProjectService.GetInstance();

        /// <summary>
        /// Cache of type lookups keyed by type id. A miss is stored as null too, so later calls for
        /// that id return null without searching again.
        /// </summary>
        private readonly ConcurrentDictionary<string, StructVariableType> _structVarTypes = new ConcurrentDictionary<string, StructVariableType>();
        /// <summary>
        /// Cache of struct variables keyed by the variable's UniqueIdentifier text, filled on first
        /// request. Misses are cached as null in the same way.
        /// </summary>
        private readonly ConcurrentDictionary<string, StructVariable> _structVars = new ConcurrentDictionary<string, StructVariable>();

        public StructVariableTypeData StructVarTypeData { get; private set; } = new StructVariableTypeData()
        {
            StructVariableTypes = new List<StructVariableType>()
        };

        public void Start()
        {
            // Asks the server, through the struct command, for the type definitions as a JSON
            // string. A null, non-string or empty reply keeps the current data.
            var jsonString = _projectService.RPCInvoke(CommandName.StructCmd.ToString(), "GetStructTypeJson") as string;
            if (string.IsNullOrEmpty(jsonString))
            {
                return;
            }

            // Replaces the whole type list. Ids already cached in _structVarTypes keep their
            // earlier result, including a cached null.
            StructVarTypeData =
                JsonHelper.JsonDeserialize<StructVariableTypeData>(jsonString);
        }

        internal StructVariableType GetOrAddStructVarType(string id)
        {
            return _structVarTypes.GetOrAdd(id, k => StructVarTypeData.StructVariableTypes.FirstOrDefault(it => it.Id == id));
        }

        public StructVariable GetOrAddStructVar(string id)
        {
            return _structVars.GetOrAdd(id, k=> GetStructVar(Project.GetInstance().VariableApplet.RootGroup, id));
        }

        /// <summary>
        /// Depth-first search for the first StructVariable whose UniqueIdentifier text equals id.
        /// It descends only into children whose exact runtime type is VariableGroup, so a
        /// StructVariable, or any other derived group, is never searched inside.
        /// </summary>
        private StructVariable GetStructVar(VariableGroup parent, string id)
        {
            var groups = parent.ChildGroups.OfType<VariableGroup>();
            foreach (var g in groups)
            {
                if (g is StructVariable sv)
                {
                    if (sv.UniqueIdentifier.ToString() == id)
                    {
                        return sv;
                    }
                }
                if (g.GetType() == typeof(VariableGroup))
                {
                    var rst = GetStructVar(g, id);
                    if (rst != null)
                    {
                        return rst;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null when the variable, the type or the element id cannot be found, or when the
        /// variable's member under the element name is not a VariableBase. The type comes from
        /// structTypeId as given and is not read from the variable. Example: if element id "e1"
        /// names "Speed" in the type, the result is sv["Speed"].
        /// </summary>
        private VariableBase GetStructVarElement(string structVarId, string structTypeId, string structElementId)
        {
            var sv = GetOrAddStructVar(structVarId);
            if (sv == null)
            {
                return null;
            }
            var svType = GetOrAddStructVarType(structTypeId);
            if (svType == null)
            {
                return null;
            }
            var svElement = svType.Elements.FirstOrDefault(it => it.Id == structElementId);
            if (svElement == null)
            {
                return null;
            }
            return sv[svElement.Name] as VariableBase;
        }

        public string FindStructVarTypeName(string structVarTypeId)
        {
            return GetOrAddStructVarType(structVarTypeId)?.Name;
        }

        /// <summary>
        /// Writes through the variable applet using the element's ObjectPath. Does nothing when any
        /// lookup fails.
        /// </summary>
        public void SetStructVariableValue(object value, string structVarId, string structTypeId, string structElementId)
        {
            var svElement = GetStructVarElement(structVarId, structTypeId, structElementId);
            if (svElement != null)
            {
                Project.GetInstance().VariableApplet.SetVariableValue(svElement.ObjectPath, value);
            }
        }

        /// <summary>
        /// Returns null both when a lookup fails and when the element's value is null, so callers
        /// cannot tell these cases apart.
        /// </summary>
        public object GetStructVariableValue(string structVarId, string structTypeId, string structElementId)
        {
            return GetStructVarElement(structVarId, structTypeId, structElementId)?.Value;
        }

        /// <summary>
        /// Walks the whole group tree on every call, with no caching. It compares AbsolutePath by
        /// exact, case-sensitive string equality.
        /// </summary>
        public bool IsStructVar(string varPath)
        {
            var root = Project.GetInstance().VariableApplet.RootGroup;
            return GetStructVarByPath(root, varPath) != null;
        }

        /// <summary>
        /// Uses the same traversal rule as GetStructVar: only plain VariableGroup children are
        /// entered.
        /// </summary>
        private StructVariable GetStructVarByPath(VariableGroup parent, string path)
        {
            var groups = parent.ChildGroups.OfType<VariableGroup>();
            foreach (var g in groups)
            {
                if (g is StructVariable sv && sv.AbsolutePath == path)
                {
                    return sv;
                }
                if (g.GetType() == typeof(VariableGroup))
                {
                    var rst = GetStructVarByPath(g, path);
                    if (rst != null)
                    {
                        return rst;
                    }
                }
            }
            return null;
        }
        public void Stop()
        {
        }
    }

    public class StructVariableTypeData
    {
        public List<StructVariableType> StructVariableTypes { get; set; }
    }

    public class StructVariableType
    {
        /// <summary>
        /// Defaults to a fresh GUID written as 32 hex digits without hyphens. An Id present in the
        /// JSON replaces it.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString("N");
        public string Name { get; set; }

        /// <summary>
        /// Must be non-null for GetStructVarElement, which enumerates it directly.
        /// </summary>
        public List<StructVariableElement> Elements { get; set; }
    }

    public class StructVariableElement
    {
        public string Id { get; set; } = Guid.NewGuid().ToString("N");
        public string Name { get; set; }
        public VarType VariableType { get; set; }
        public object InitValue { get; set; }
        public bool IsInitValueSaved { get; set; }
        public bool IsVariablePersistent { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double DeadBand { get; set; }
        public int DecimalPlaces { get; set; }
        public string EngineeringUnit { get; set; }
        public string Description { get; set; }
    }
}
