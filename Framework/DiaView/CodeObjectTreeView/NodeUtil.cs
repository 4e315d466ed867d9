using System.Collections.Generic;
using System.Linq;
using DiaView.CodeEditCommon;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistoryVariable;
using SCADA.RTDB.Model.Operation;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;

namespace DiaView.CodeObjectTreeView
{
    /// <summary>
    /// Makes code-tree nodes from the objects of the project.
    /// </summary>
    public static class NodeUtil
    {
        /// <summary>
        /// Makes the node of an object; a group that has child groups gets a blank placeholder child until it
        /// is expanded. prefix is the path of the parent ("" for a top object, whose path is its name).
        /// </summary>
        public static CodeObjectNode CreateNode(string name, object nodeObject, string prefix, bool isStruct)
        {
            string fullContent = string.IsNullOrEmpty(prefix) ? name : prefix + "." + name;
            var node = new CodeObjectNode(name, nodeObject, fullContent, isStruct);
            if (GetChildObjects(nodeObject, isStruct).Any())
            {
                node.AddChild(new CodeObjectNode(string.Empty, null, string.Empty, isStruct));
            }
            return node;
        }

        /// <summary>
        /// Adds the node of a new variable group below parentNode (a struct variable only in the struct tree).
        /// </summary>
        public static CodeObjectNode AddGroupNode(VariableGroup variableGroup, string prefix, CodeObjectNode parentNode)
        {
            if (variableGroup is StructVariable && !parentNode.IsStruct)
            {
                return null;
            }
            var node = CreateNode(variableGroup.Name, variableGroup, string.IsNullOrEmpty(prefix) ? parentNode.FullContent : prefix, parentNode.IsStruct);
            parentNode.AddChild(node);
            return node;
        }

        /// <summary>
        /// Makes a new struct-tree node for the group, with its children made, so that the caller can take
        /// its struct-variable nodes.
        /// </summary>
        public static CodeObjectNode RefreshStructNodes(VariableGroup variableGroup, string prefix, CodeObjectNode parentNode)
        {
            var node = new CodeObjectNode(parentNode.Name, variableGroup, string.IsNullOrEmpty(prefix) ? parentNode.FullContent : prefix, true);
            AddChildren(node);
            return node;
        }

        /// <summary>
        /// Makes the children of a node from its object.
        /// </summary>
        public static void AddChildren(CodeObjectNode node)
        {
            foreach (var child in GetChildObjects(node.NodeObject, node.IsStruct))
            {
                node.AddChild(CreateNode(child.Key, child.Value, node.FullContent, node.IsStruct));
            }
        }

        private static IEnumerable<KeyValuePair<string, object>> GetChildObjects(object nodeObject, bool isStruct)
        {
            if (nodeObject is StructVariable)
            {
                yield break;
            }
            var variableGroup = nodeObject as VariableGroup;
            if (variableGroup != null)
            {
                // The struct tree shows struct variables first, then the groups that hold any.
                if (isStruct)
                {
                    foreach (var group in variableGroup.ChildGroups.OfType<StructVariable>())
                    {
                        yield return new KeyValuePair<string, object>(group.Name, group);
                    }
                }
                foreach (var group in variableGroup.ChildGroups.Where(g => !(g is StructVariable)))
                {
                    yield return new KeyValuePair<string, object>(group.Name, group);
                }
                yield break;
            }
            var alarmGroup = nodeObject as AlarmGroup;
            if (alarmGroup != null)
            {
                foreach (var group in alarmGroup.ChildGroups)
                {
                    yield return new KeyValuePair<string, object>(group.Name, group);
                }
                yield break;
            }
            var recordGroup = nodeObject as VariableRecordGroup;
            if (recordGroup != null)
            {
                foreach (var group in recordGroup.ChildGroups)
                {
                    yield return new KeyValuePair<string, object>(group.Name, group);
                }
                yield break;
            }
            var operationGroup = nodeObject as OperationGroup;
            if (operationGroup != null)
            {
                foreach (var group in operationGroup.ChildOperationGroups)
                {
                    yield return new KeyValuePair<string, object>(group.Name, group);
                }
                yield break;
            }
            var storageGroups = nodeObject as HistStorageGroups;
            if (storageGroups != null)
            {
                foreach (var group in storageGroups.ChildHistRecordGroupCollection)
                {
                    yield return new KeyValuePair<string, object>(group.Name, group);
                }
            }
        }
    }
}
