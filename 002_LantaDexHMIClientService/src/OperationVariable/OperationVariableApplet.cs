using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.Core.HMI.Client;

namespace LantaDex.HMI.ClientService.OperationVariable
{
    /// <summary>
    /// Class OperationVariableApplet.
    /// </summary>
    public class OperationVariableApplet : IServiceApplet
    {
        /// <summary>
        /// The _var to op var map
        /// </summary>
        private ConcurrentDictionary<string, Core.HMI.Client.OperationVariable> _varToOpVarMap;

        /// <summary>
        /// 操作变量组集合
        /// </summary>
        private ConcurrentDictionary<string, OperationVariableGroup> _operationVariableGroupMaps;

        /// <summary>
        /// 操作变量集合
        /// </summary>
        private ConcurrentDictionary<string, Core.HMI.Client.OperationVariable> _operationVariableMaps;

        /// <summary>
        /// Gets the root group.
        /// </summary>
        /// <value>The root group.</value>
        public OperationVariableGroup RootGroup { get; private set; }

        /// <summary>
        /// Gets the operation variable group maps.
        /// </summary>
        /// <value>The operation variable group maps.</value>
        public ConcurrentDictionary<string, OperationVariableGroup> OperationVariableGroupMaps
        {
            // Before Start and after Stop the field is null, so each read returns a new empty
            // dictionary. Anything added to that dictionary is not kept.
            get { return this._operationVariableGroupMaps ?? new ConcurrentDictionary<string, OperationVariableGroup>(); }
        }

        /// <summary>
        /// Gets the operation variable maps.
        /// </summary>
        /// <value>The operation variable maps.</value>
        public ConcurrentDictionary<string, Core.HMI.Client.OperationVariable> OperationVariableMaps
        {
            // This uses the same fallback as the group map. Stop leaves this field set, so the
            // variables remain readable after Stop.
            get { return this._operationVariableMaps ?? new ConcurrentDictionary<string, Core.HMI.Client.OperationVariable>(); }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Variable paths are matched ignoring case here. The other two maps use the default
            // case-sensitive comparer.
            this._varToOpVarMap = new ConcurrentDictionary<string, Core.HMI.Client.OperationVariable>(StringComparer.OrdinalIgnoreCase);

            // All maps are rebuilt on each Start, so a restart begins from an empty state.
            this._operationVariableGroupMaps = new ConcurrentDictionary<string, OperationVariableGroup>();

            this._operationVariableMaps = new ConcurrentDictionary<string, Core.HMI.Client.OperationVariable>();

            // "Operation" is the path prefix requested from the project service. CreatParentGroup
            // stops climbing when it reaches it.
            this.RootGroup = new OperationVariableGroup
            {
                Name = "Operation",
                ObjectPath = "Operation"
            };
            // This must run after the maps are created, because it fills them.
            this.InitOperationVariable();
        }

        /// <summary>
        /// 初始化操作变量
        /// </summary>
        private void InitOperationVariable()
        {
            // This asks for every object whose path starts with "Operation" followed by dotted
            // name parts. A null result leaves all maps empty.
            var ress = ProjectService.GetInstance().GetObjects(new List<string> { @"Operation[\.\w]*" }, null);

            if (ress == null)
            {
                return;
            }

            // Variables are loaded before groups because AddChildren reads _operationVariableMaps.
            // With the order swapped, every group would be built with no variables.
            ProjectServiceReference.TransferItem caseOpVariable = ress.ToList().Find(w => w.TypeName == "OperationVariable");

            if (caseOpVariable != null)
            {
                foreach (var obj in caseOpVariable.ObjectInfos)
                {
                   // Each entry is one variable as JSON. Entries that deserialize to null are
                   // skipped.
                   var operationVariables = DataConvert.DeserializeJsonToObject<Core.HMI.Client.OperationVariable>(obj);

                    if (operationVariables != null)
                    {
                        // TryAdd keeps the first variable when two share an ObjectPath.
                        this._operationVariableMaps.TryAdd(operationVariables.ObjectPath, operationVariables);

                        // A variable with no VariablePath can still be attached to a group, but
                        // IsOperateVar never finds it. If two variables bind the same path,
                        // ignoring case, only the first is found.
                        if (!string.IsNullOrWhiteSpace(operationVariables.VariablePath))
                        {
                            this._varToOpVarMap.TryAdd(operationVariables.VariablePath, operationVariables);
                        }
                    }
                }
            }

            // Groups arrive in one TransferItem typed "OperationGroup". Without that item no
            // groups are built.
            ProjectServiceReference.TransferItem caseOpGroup = ress.ToList().Find(w => w.TypeName == "OperationGroup");
            if (caseOpGroup != null)
            {
                foreach (var obj in caseOpGroup.ObjectInfos)
                {
                    var operationVariableGroups = DataConvert.DeserializeJsonToObject<OperationVariableGroup>(obj);

                    if (operationVariableGroups != null)
                    {
                        this.CreatParentGroup(operationVariableGroups);
                    }
                }
            }
        }

        /// <summary>
        /// Creats the parent operation variable group.
        /// </summary>
        /// <param name="group">The group.</param>
        private void CreatParentGroup(OperationVariableGroup group)
        {
            // The root is never stored in the map. This check ends the upward recursion.
            if (group.ObjectPath == "Operation")
            {
                return;
            }

            // Variables are attached before the group is linked to a parent, so each group in the
            // chain carries its own direct variables.
            group = this.AddChildren(group);

            // The parent path is the text before the last dot, e.g. "Operation.Line1.Pumps" gives
            // "Operation.Line1". With no dot, LastIndexOf returns -1 and Substring throws, so
            // group paths must contain a dot.
            var parentPathstring = group.ObjectPath.Substring(0, group.ObjectPath.LastIndexOf(".", StringComparison.Ordinal));
            if (parentPathstring != "Operation")
            {
                // The parent is a new object, not one taken from the project or the map. It holds
                // only this one child group plus whatever variables AddChildren finds for its
                // path.
                var parentGroup = new OperationVariableGroup
                {
                    ObjectPath = parentPathstring,
                    Name = parentPathstring.Substring(parentPathstring.LastIndexOf(".", StringComparison.Ordinal) + 1),
                };

                parentGroup.OperationVariableGroupCollection.Add(group);
                // Each call climbs one level. For "Operation.A.B.C", three calls run before
                // "Operation.A" is stored as a direct child of the root.
                this.CreatParentGroup(parentGroup);
            }
            else
            {
                // Only direct children of "Operation" are stored, keyed by path. Every project
                // group builds its own chain, so when two groups share a top-level ancestor, the
                // later chain is merged into the stored entry.
                OperationVariableGroup existingGroup;
                if (this._operationVariableGroupMaps.TryGetValue(group.ObjectPath, out existingGroup))
                {
                    this.MergeGroup(existingGroup, group);
                }
                else
                {
                    this._operationVariableGroupMaps.TryAdd(group.ObjectPath, group);
                }
            }
        }

        /// <summary>
        /// Merges the variables and child groups of source into target.
        /// </summary>
        /// <param name="target">The stored group.</param>
        /// <param name="source">The group to merge.</param>
        private void MergeGroup(OperationVariableGroup target, OperationVariableGroup source)
        {
            foreach (var variable in source.OperationVariableCollection)
            {
                if (!target.OperationVariableCollection.ContainsName(variable.Name))
                {
                    target.OperationVariableCollection.Add(variable);
                }
            }

            foreach (var child in source.OperationVariableGroupCollection)
            {
                var existingChild = target.OperationVariableGroupCollection[child.Name];
                if (existingChild == null)
                {
                    target.OperationVariableGroupCollection.Add(child);
                }
                else
                {
                    this.MergeGroup(existingChild, child);
                }
            }
        }

        /// <summary>
        /// Adds the children.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>OperationVariableGroup.</returns>
        private OperationVariableGroup AddChildren(OperationVariableGroup group)
        {
            // Every group scans all variables, so building costs about groups × variables × depth.
            // Every variable key must contain a dot, or Substring throws.
            foreach (var key in this._operationVariableMaps.Keys)
            {
                // This comparison is case-sensitive, unlike the name lookups inside the
                // collections.
                if (key.Substring(0,key.LastIndexOf(".", StringComparison.Ordinal))==group.ObjectPath)
                {
                    // Add throws if the variable's Name is empty or already present in this group
                    // (ignoring case). Such an exception ends the whole load.
                    group.OperationVariableCollection.Add(this._operationVariableMaps[key]);
                }
            }

            return group;
        }

        /// <summary>
        /// Determines whether [is operate variable] [the specified variable path].
        /// </summary>
        /// <param name="varPath">The variable path.</param>
        /// <param name="opVar">The op variable.</param>
        /// <returns>bool.</returns>
        public bool IsOperateVar(string varPath, out Core.HMI.Client.OperationVariable opVar)
        {

            // Start must have run first, because the map is null before it. Stop does not clear
            // this map, so lookups keep answering after Stop. On a miss, opVar is null.
            if (this._varToOpVarMap.TryGetValue(varPath, out opVar))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 停止操作变量服务
        /// </summary>
        public void Stop()
        {
            // Only the group map is released. The variable maps and RootGroup keep their contents.
            if (this._operationVariableGroupMaps != null)
            {
                this._operationVariableGroupMaps = null;
            }


        }
    }

    /// <summary>
    /// 操作变量组
    /// </summary>
    public class OperationVariableGroup
    {
        /// <summary>
        /// 操作变量集合
        /// </summary>
        private OperationVariableCollection _operationVariableCollection;

        /// <summary>
        /// 操作变量组集合
        /// </summary>
        private OperationVariableGroupCollection operationVariableGroupCollection;

        /// <summary>
        /// Gets or 设置名称
        /// </summary>
        /// <value>The 名称.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or 设置路径
        /// </summary>
        /// <value>The 路径.</value>
        public string ObjectPath { get; set; }

        /// <summary>
        /// 操作变量集合
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [DIAView.Common.Script.ScriptVisible((DIAView.Common.Script.ScriptVisibleLevel)2)]
        public OperationVariableCollection OperationVariableCollection
        {
            get
            {
                // The collection is created on first read with this group as its parent. Assigning
                // null makes the next read create a fresh empty collection.
                if (this._operationVariableCollection == null)
                {
                    this._operationVariableCollection = new OperationVariableCollection(this);
                }
                return this._operationVariableCollection;
            }
            set
            {
                this._operationVariableCollection = value;
            }
        }

        /// <summary>
        /// 操作变量组集合
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [DIAView.Common.Script.ScriptVisible((DIAView.Common.Script.ScriptVisibleLevel)2)]
        public OperationVariableGroupCollection OperationVariableGroupCollection
        {
            get
            {
                // This is created lazily like the variable collection, and a null assignment is
                // likewise replaced on the next read.
                if (this.operationVariableGroupCollection == null)
                {
                    this.operationVariableGroupCollection = new OperationVariableGroupCollection(this);
                }
                return this.operationVariableGroupCollection;
            }
            set
            {
                this.operationVariableGroupCollection = value;
            }
        }
    }

    /// <summary>
    /// 操作变量集合
    /// </summary>
    [Serializable]
    public class OperationVariableCollection : System.Collections.IList
    {
        /// <summary>
        /// The _collection dictionary
        /// </summary>
        private readonly Dictionary<string, Core.HMI.Client.OperationVariable> _collectionDictionary;

        /// <summary>
        /// The _collection list
        /// </summary>
        private readonly List<Core.HMI.Client.OperationVariable> _collectionList;

        /// <summary>
        /// The _parent
        /// </summary>
        [NonSerialized]
        private readonly OperationVariableGroup _parent;


        /// <summary>
        /// Initializes a new instance of the <see cref="OperationVariableCollection"/> class.
        /// </summary>
        public OperationVariableCollection() : this(null)
        {
        }
  
        /// <summary>
        /// Initializes a new instance of the <see cref="OperationVariableCollection"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public OperationVariableCollection(OperationVariableGroup parent)
        {
            // The list keeps insertion order and serves index access and enumeration. The
            // dictionary gives name lookup ignoring case. Add, Insert, Remove and Clear update
            // both.
            this._parent = parent;
            this._collectionList = new List<Core.HMI.Client.OperationVariable>();
            this._collectionDictionary = new Dictionary<string, Core.HMI.Client.OperationVariable>(StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Gets the <see cref="DiaView.HMI.Core.HMI.Client.OperationVariable"/> with the specified key.
        /// </summary>
        /// <value>The <see cref="DiaView.HMI.Core.HMI.Client.OperationVariable"/>.</value>
        public Core.HMI.Client.OperationVariable this[string key]
        {
            get
            {
                // A missing name returns null. A null key makes TryGetValue throw
                // ArgumentNullException.
                Core.HMI.Client.OperationVariable operationVariable;
                this._collectionDictionary.TryGetValue(key, out operationVariable);

                // An entry whose Name has since been set to null reads as missing, although it is
                // still stored.
                if (operationVariable != null && operationVariable.Name == null)
                {
                    return null;
                }

                return operationVariable;
            }
        }

        #region IList<OperationVariable> 成员
        /// <summary>
        /// 返回循环访问集合的枚举数。
        /// </summary>
        /// <returns>可用于循环访问集合的 System.Collections.Generic.IEnumerator&lt; <see cref="Core.HMI.Client.OperationVariable"/>&gt;。</returns>
        public IEnumerator<Core.HMI.Client.OperationVariable> GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }

        /// <summary>
        /// 从特定的 System.Array 索引处开始，将 System.Collections.Generic.List&lt;T&gt;的元素复制到一个一维数组中。
        /// </summary>
        /// <param name="array">从 System.Collections.Generic.ICollection&lt;T&gt; 复制的元素的目标位置。该 System.Array 必须具有从零开始的索引。</param>
        /// <param name="index">array 中从零开始的索引，从此索引处开始复制。</param>
        /// <exception cref="System.ArgumentNullException">array 为 null。</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">index 小于零。</exception>
        /// <exception cref="System.ArgumentException">源数组中的元素数目大于从 index 到目标 array 末尾之间的可用空间。</exception>
        /// <exception cref="System.InvalidCastException">无法自动将源数组中的类型 T 转换为目标数组的类型。</exception>
        public void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)this._collectionList).CopyTo(array, index);
        }

        /// <summary>
        /// 获取 System.Collections.ICollection 的元素数。
        /// </summary>
        /// <returns>
        /// System.Collections.ICollection 中包含的元素数。
        /// </returns>
        public int Count
        {
            get { return this._collectionList.Count; }
        }

        /// <summary>
        /// 获取可用于同步对 System.Collections.ICollection 的访问的对象。
        /// </summary>
        /// <returns>
        /// 可用于同步对 System.Collections.ICollection 的访问的对象。
        /// </returns>
        public object SyncRoot { get; private set; }

        /// <summary>
        /// 获取一个值，该值指示是否同步对 System.Collections.ICollection 的访问(线程安全)。
        /// </summary>
        /// <returns>
        /// 如果对 System.Collections.ICollection 的访问是同步的(线程安全)，则为 true；否则为 false。
        /// </returns>
        public bool IsSynchronized { get; private set; }

        /// <summary>
        /// 将某项添加到 System.Collections.IList 中。
        /// </summary>
        /// <param name="value">要添加到 System.Collections.IList 的 System.Object。</param>
        /// <returns>
        /// 新元素的插入位置。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>    
        public int Add(object value)
        {
            return this.AddHelper(this.Cast(value));
        }

        /// <summary>
        /// 确定某元素是否在 System.Collections.IList 中。
        /// </summary>
        /// <param name="value">要在 System.Collections.IList 中定位的 System.Object。</param>
        /// <returns>
        /// 如果在 System.Collections.IList 中找到 value，则为 true；否则为 false。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        public bool Contains(object value)
        {
            // Null or a non-OperationVariable throws from Cast instead of returning false.
            // Matching uses the list's equality, not the name.
            return this._collectionList.Contains(this.Cast(value));
        }

        /// <summary>
        /// 确定某个名称是否存在于此集合中
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ContainsName(string name)
        {
            // Names are compared ignoring case.
            return this._collectionDictionary.ContainsKey(name);
        }
        
        /// <summary>
        /// 从 System.Collections.IList 中移除所有项。
        /// </summary>
        public void Clear()
        {
            this._collectionList.Clear();
            this._collectionDictionary.Clear();
        }

        /// <summary>
        /// 确定 System.Collections.IList 中特定项的索引。
        /// </summary>
        /// <param name="value">要在 System.Collections.IList 中定位的 System.Object。</param>
        /// <returns>
        /// 如果在列表中找到，则为 value 的索引；否则为 -1。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        public int IndexOf(object value)
        {
            return this._collectionList.IndexOf(this.Cast(value));
        }

        /// <summary>
        /// 将某个项插入到 System.Collections.IList 中的指定索引处。
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入 value。</param>
        /// <param name="value">要插入到 System.Collections.IList 中的 System.Object。</param>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>    
        public void Insert(int index, object value)
        {
            // This overload silently ignores null, whereas the typed Insert throws
            // ArgumentNullException.
            if (value == null)
            {
                return;
            }

            var operationVariable = this.Cast(value);
            this.Insert(index, operationVariable);
        }

        /// <summary>
        /// 从 System.Collections.IList 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="value">要从 System.Collections.IList 中移除的 System.Object。</param>
        public void Remove(object value)
        {
            // Null or a value of the wrong type throws from Cast.
            this.Remove(this.Cast(value));
        }


        /// <summary>
        /// 移除指定索引处的元素
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // An index at or past the end is ignored. A negative index throws from the list
            // indexer.
            if (index >= this._collectionList.Count)
            {
                return;
            }
            this.Remove(this._collectionList[index]);
        }

        /// <summary>
        /// 获取或设置指定索引处的元素。
        /// </summary>
        /// <value></value>
        /// <returns>
        /// 指定索引处的元素。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        object System.Collections.IList.this[int index]
        {
            get { return this._collectionList[index]; }
            set
            {
                this[index] = this.Cast(value);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.IList 是否为只读。
        /// </summary>
        /// <returns>
        /// 如果 System.Collections.IList 为只读，则为 true；否则为 false。
        /// </returns>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// 值指示 System.Collections.IList 是否具有固定大小
        /// </summary>
        /// <returns>true 如果 System.Collections.IList 有固定大小，否则为false</returns>
        public bool IsFixedSize { get; private set; }

        #endregion

        #region IList<OperationVariable> 成员
        /// <summary>
        /// 从 System.Collections.Generic.ICollection&lt;T&gt; 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="item">要从 System.Collections.Generic.ICollection&lt;T&gt; 中移除的对象。</param>
        public void Remove(Core.HMI.Client.OperationVariable item)
        {
            // The list removal happens first. The name entry is then removed by the item's current
            // Name, and a null Name throws ArgumentNullException.
            this._collectionList.Remove(item);
            this._collectionDictionary.Remove(item.Name);
        }

        /// <summary>
        ///添加一个对象到 System.Collections.Generic.ICollection&lt;T&gt; 中。
        /// </summary>
        /// <param name="item">要添加到 System.Collections.Generic.ICollection&lt;T&gt; 中的对象。</param>
        public void Add(Core.HMI.Client.OperationVariable item)
        {
            this.AddHelper(item);
        }

        /// <summary>
        /// 确定 System.Collections.Generic.ICollection&lt;T&gt; 是否包含特定值。
        /// </summary>
        /// <param name="item">要在 System.Collections.Generic.ICollection&lt;T&gt; 中定位的项目</param>
        /// <returns>
        /// 如果在 System.Collections.Generic.ICollection&lt;T&gt; 中找到 item，则为 true；否则为 false。 
        /// </returns>
        public bool Contains(Core.HMI.Client.OperationVariable item)
        {
            return this._collectionList.Contains(item);
        }

        /// <summary>
        /// 从特定的 System.Array 索引处开始，将 System.Collections.Generic.ICollection&lt;T&gt;的元素复制到一个一维数组中。
        /// </summary>
        /// <param name="array">从 System.Collections.Generic.ICollection&lt;T&gt; 复制的元素的目标位置。该 System.Array 必须具有从零开始的索引。</param>
        /// <param name="arrayIndex">array 中从零开始的索引，从此索引处开始复制。</param>
        /// <exception cref="System.ArgumentNullException">array 为 null。</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">arrayIndex 小于零。</exception>
        /// <exception cref="System.ArgumentException">源数组中的元素数目大于从 arrayIndex 到目标 array 末尾之间的可用空间。 </exception>
        /// <exception cref="System.InvalidCastException">无法自动将源数组中的类型 T 转换为目标数组的类型。</exception>
        public void CopyTo(Core.HMI.Client.OperationVariable[] array, int arrayIndex)
        {
            this._collectionList.CopyTo(array, arrayIndex);
        }

        #endregion

        #region IList<OperationVariable> 成员
        /// <summary>
        ///确定某特定项在 System.Collections.Generic.IList&lt;T&gt; 中的索引。
        /// </summary>
        /// <param name="item">要在 System.Collections.Generic.IList&lt;T&gt; 中定位的对象</param>
        /// <returns>
        /// 如果在列表中找到，则为 item 的索引；否则为 -1。
        /// </returns>
        public int IndexOf(Core.HMI.Client.OperationVariable item)
        {
            return this._collectionList.IndexOf(item);
        }

        /// <summary>
        /// 将项插入 System.Collections.Generic.IList&lt;T&gt; 的指定索引处
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入 item。</param>
        /// <param name="item">要插入到 System.Collections.Generic.IList&lt;T&gt; 中的对象。</param>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>
        public void Insert(int index, Core.HMI.Client.OperationVariable item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // This check runs before anything changes, so a rejected item leaves both containers
            // as they were.
            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // The list insert comes first, so an out-of-range index throws before the name is
            // recorded.
            this._collectionList.Insert(index, item);
            this.AddItemToDictionary(item);
        }

        /// <summary>
        /// 获取或设置指定索引处的元素
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Core.HMI.Client.OperationVariable this[int index]
        {
            get { return this._collectionList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                var old = this._collectionList[index];
                Core.HMI.Client.OperationVariable existing;
                if (string.IsNullOrEmpty(value.Name) ||
                    (this._collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                this._collectionDictionary.Remove(old.Name);
                this._collectionList[index] = value;
                this.AddItemToDictionary(value);
            }
        }

        #endregion
        #region Private helpers
        /// <summary>
        /// Casts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">OperationVariable</exception>
        private Core.HMI.Client.OperationVariable Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var operationVariable = value as Core.HMI.Client.OperationVariable;
            // The same object is returned. Any other type throws ArgumentException rather than
            // returning null.
            if (!(value is Core.HMI.Client.OperationVariable))
            {
                throw new ArgumentException("OperationVariable");
            }

            return operationVariable;
        }

        /// <summary>
        /// 添加操作变量
        /// </summary>
        /// <param name="item">要添加的操作变量</param>
        /// <returns>新元素的插入位置。</returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>
        private int AddHelper(Core.HMI.Client.OperationVariable item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // The returned index is the count before adding, which is the new item's position;
            // with 3 items it returns 3.
            int index = this._collectionList.Count;
            this._collectionList.Add(item);
            this.AddItemToDictionary(item);
           
            return index;
        }

        /// <summary>
        /// 将操作变量元素添加到集合中
        /// </summary>
        /// <param name="item"></param>
        private void AddItemToDictionary(Core.HMI.Client.OperationVariable item)
        {
            this._collectionDictionary.Add(item.Name, item);
        }
        #endregion

        #region Methods
        /// <summary>
        /// 对集合中的元素排序
        /// </summary>
        /// <param name="comparison"></param>
        public void Sort(Comparison<Core.HMI.Client.OperationVariable> comparison)
        {
            // This reorders the list only; name lookups are unaffected.
            this._collectionList.Sort(comparison);
        }

        /// <summary>
        /// 根据匹配规则搜索指定对象
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public Core.HMI.Client.OperationVariable Find(Predicate<Core.HMI.Client.OperationVariable> match)
        {
            return this._collectionList.Find(match);
        }

        /// <summary>
        /// 对数组中的每个元素都执行一次指定的方法
        /// </summary>
        /// <param name="action"></param>
        public void ForEach(Action<Core.HMI.Client.OperationVariable> action)
        {
            this._collectionList.ForEach(action);
        }

        /// <summary>
        /// 返回一个循环访问集合的枚举数
        /// </summary>
        /// <returns>可用于循环访问集合的 System.Collections.IEnumerator。</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }

        /// <summary>
        /// 获得操作变量集合中键的集合
        /// </summary>
        /// <returns>键的集合</returns>
        public string[] Keys()
        {
            // The dictionary is assigned in the constructor and never null, so this always returns
            // a copied array. Its order need not match the list's.
            return this._collectionDictionary == null ? null : this._collectionDictionary.Keys.ToArray();
        }
        #endregion
    }

    /// <summary>
    /// 操作变量组集合
    /// </summary>
    public class OperationVariableGroupCollection : System.Collections.IList
    {
        /// <summary>
        /// The _collection dictionary
        /// </summary>
        private readonly Dictionary<string, OperationVariableGroup> _collectionDictionary;

        /// <summary>
        /// The _collection list
        /// </summary>
        private readonly List<OperationVariableGroup> _collectionList;

        /// <summary>
        /// The _parent
        /// </summary>
        [NonSerialized]
        private readonly OperationVariableGroup _parent;


        /// <summary>
        /// Initializes a new instance of the <see cref="OperationVariableGroupCollection"/> class.
        /// </summary>
        public OperationVariableGroupCollection()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationVariableGroupCollection"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public OperationVariableGroupCollection(OperationVariableGroup parent)
        {
            this._parent = parent;
            this._collectionList = new List<OperationVariableGroup>();
            // This mirrors OperationVariableCollection: an ordered list plus a case-insensitive
            // name dictionary, both updated by Add, Insert, Remove and Clear.
            this._collectionDictionary = new Dictionary<string, OperationVariableGroup>(StringComparer.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// Gets the <see cref="DiaView.HMI.ClientService.OperationVariable.OperationVariableGroup"/> with the specified key.
        /// </summary>
        /// <value>The <see cref="DiaView.HMI.ClientService.OperationVariable.OperationVariableGroup"/>.</value>
        public OperationVariableGroup this[string key]
        {
            get
            {
                OperationVariableGroup operationVariable;
                this._collectionDictionary.TryGetValue(key, out operationVariable);

                // A missing name, or a stored group whose Name is now null, returns null. A null
                // key throws ArgumentNullException.
                if (operationVariable != null && operationVariable.Name == null)
                {
                    return null;
                }

                return operationVariable;
            }
        }

        #region IList<OperationVariableGroup> 成员
        /// <summary>
        /// 返回循环访问集合的枚举数。
        /// </summary>
        /// <returns>可用于循环访问集合的 System.Collections.Generic.IEnumerator&lt; <see cref="OperationVariableGroup"/>&gt;。</returns>
        public IEnumerator<OperationVariableGroup> GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }

        /// <summary>
        /// 从特定的 System.Array 索引处开始，将 System.Collections.Generic.List&lt;T&gt;的元素复制到一个一维数组中。
        /// </summary>
        /// <param name="array">从 System.Collections.Generic.ICollection&lt;T&gt; 复制的元素的目标位置。该 System.Array 必须具有从零开始的索引。</param>
        /// <param name="index">array 中从零开始的索引，从此索引处开始复制。</param>
        /// <exception cref="System.ArgumentNullException">array 为 null。</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">index 小于零。</exception>
        /// <exception cref="System.ArgumentException">源数组中的元素数目大于从 index 到目标 array 末尾之间的可用空间。</exception>
        /// <exception cref="System.InvalidCastException">无法自动将源数组中的类型 T 转换为目标数组的类型。</exception>
        public void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)this._collectionList).CopyTo(array, index);
        }

        /// <summary>
        /// 获取 System.Collections.ICollection 的元素数。
        /// </summary>
        /// <returns>
        /// System.Collections.ICollection 中包含的元素数。
        /// </returns>
        public int Count
        {
            get { return this._collectionList.Count; }
        }

        /// <summary>
        /// 获取可用于同步对 System.Collections.ICollection 的访问的对象。
        /// </summary>
        /// <returns>
        /// 可用于同步对 System.Collections.ICollection 的访问的对象。
        /// </returns>
        public object SyncRoot { get; private set; }

        /// <summary>
        /// 获取一个值，该值指示是否同步对 System.Collections.ICollection 的访问(线程安全)。
        /// </summary>
        /// <returns>
        /// 如果对 System.Collections.ICollection 的访问是同步的(线程安全)，则为 true；否则为 false。
        /// </returns>
        public bool IsSynchronized { get; private set; }

        /// <summary>
        /// 将某项添加到 System.Collections.IList 中。
        /// </summary>
        /// <param name="value">要添加到 System.Collections.IList 的 System.Object。</param>
        /// <returns>
        /// 新元素的插入位置。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>    
        public int Add(object value)
        {
            return this.AddHelper(this.Cast(value));
        }

        /// <summary>
        /// 确定某元素是否在 System.Collections.IList 中。
        /// </summary>
        /// <param name="value">要在 System.Collections.IList 中定位的 System.Object。</param>
        /// <returns>
        /// 如果在 System.Collections.IList 中找到 value，则为 true；否则为 false。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        public bool Contains(object value)
        {
            return this._collectionList.Contains(this.Cast(value));
        }

        /// <summary>
        /// 确定某个名称是否存在于此集合中
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ContainsName(string name)
        {
            return this._collectionDictionary.ContainsKey(name);
        }

        /// <summary>
        /// 从 System.Collections.IList 中移除所有项。
        /// </summary>
        public void Clear()
        {
            this._collectionList.Clear();
            this._collectionDictionary.Clear();
        }

        /// <summary>
        /// 确定 System.Collections.IList 中特定项的索引。
        /// </summary>
        /// <param name="value">要在 System.Collections.IList 中定位的 System.Object。</param>
        /// <returns>
        /// 如果在列表中找到，则为 value 的索引；否则为 -1。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        public int IndexOf(object value)
        {
            return this._collectionList.IndexOf(this.Cast(value));
        }

        /// <summary>
        /// 将某个项插入到 System.Collections.IList 中的指定索引处。
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入 value。</param>
        /// <param name="value">要插入到 System.Collections.IList 中的 System.Object。</param>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>    
        public void Insert(int index, object value)
        {
            // Null is ignored here but rejected by the typed Insert.
            if (value == null)
            {
                return;
            }

            var operationVariable = this.Cast(value);
            this.Insert(index, operationVariable);
        }

        /// <summary>
        /// 从 System.Collections.IList 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="value">要从 System.Collections.IList 中移除的 System.Object。</param>
        public void Remove(object value)
        {
            this.Remove(this.Cast(value));
        }


        /// <summary>
        /// 移除指定索引处的元素
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // An index at or past the end is ignored. A negative index throws from the list
            // indexer.
            if (index >= this._collectionList.Count)
            {
                return;
            }
            this.Remove(this._collectionList[index]);
        }

        /// <summary>
        /// 获取或设置指定索引处的元素。
        /// </summary>
        /// <value></value>
        /// <returns>
        /// 指定索引处的元素。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        object System.Collections.IList.this[int index]
        {
            get { return this._collectionList[index]; }
            set
            {
                this[index] = this.Cast(value);
            }
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.IList 是否为只读。
        /// </summary>
        /// <returns>
        /// 如果 System.Collections.IList 为只读，则为 true；否则为 false。
        /// </returns>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// 值指示 System.Collections.IList 是否具有固定大小
        /// </summary>
        /// <returns>true 如果 System.Collections.IList 有固定大小，否则为false</returns>
        public bool IsFixedSize { get; private set; }

        #endregion

        #region IList<OperationVariableGroup> 成员
        /// <summary>
        /// 从 System.Collections.Generic.ICollection&lt;T&gt; 中移除特定对象的第一个匹配项。
        /// </summary>
        /// <param name="item">要从 System.Collections.Generic.ICollection&lt;T&gt; 中移除的对象。</param>
        public void Remove(OperationVariableGroup item)
        {
            this._collectionList.Remove(item);
            // The name entry is removed by the group's current Name, after the list removal.
            this._collectionDictionary.Remove(item.Name);
        }

        /// <summary>
        ///添加一个对象到 System.Collections.Generic.ICollection&lt;T&gt; 中。
        /// </summary>
        /// <param name="item">要添加到 System.Collections.Generic.ICollection&lt;T&gt; 中的对象。</param>
        public void Add(OperationVariableGroup item)
        {
            this.AddHelper(item);
        }

        /// <summary>
        /// 确定 System.Collections.Generic.ICollection&lt;T&gt; 是否包含特定值。
        /// </summary>
        /// <param name="item">要在 System.Collections.Generic.ICollection&lt;T&gt; 中定位的项目</param>
        /// <returns>
        /// 如果在 System.Collections.Generic.ICollection&lt;T&gt; 中找到 item，则为 true；否则为 false。 
        /// </returns>
        public bool Contains(OperationVariableGroup item)
        {
            return this._collectionList.Contains(item);
        }

        /// <summary>
        /// 从特定的 System.Array 索引处开始，将 System.Collections.Generic.ICollection&lt;T&gt;的元素复制到一个一维数组中。
        /// </summary>
        /// <param name="array">从 System.Collections.Generic.ICollection&lt;T&gt; 复制的元素的目标位置。该 System.Array 必须具有从零开始的索引。</param>
        /// <param name="arrayIndex">array 中从零开始的索引，从此索引处开始复制。</param>
        /// <exception cref="System.ArgumentNullException">array 为 null。</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">arrayIndex 小于零。</exception>
        /// <exception cref="System.ArgumentException">源数组中的元素数目大于从 arrayIndex 到目标 array 末尾之间的可用空间。 </exception>
        /// <exception cref="System.InvalidCastException">无法自动将源数组中的类型 T 转换为目标数组的类型。</exception>
        public void CopyTo(OperationVariableGroup[] array, int arrayIndex)
        {
            this._collectionList.CopyTo(array, arrayIndex);
        }

        #endregion

        #region IList<OperationVariableGroup> 成员
        /// <summary>
        ///确定某特定项在 System.Collections.Generic.IList&lt;T&gt; 中的索引。
        /// </summary>
        /// <param name="item">要在 System.Collections.Generic.IList&lt;T&gt; 中定位的对象</param>
        /// <returns>
        /// 如果在列表中找到，则为 item 的索引；否则为 -1。
        /// </returns>
        public int IndexOf(OperationVariableGroup item)
        {
            return this._collectionList.IndexOf(item);
        }

        /// <summary>
        /// 将项插入 System.Collections.Generic.IList&lt;T&gt; 的指定索引处
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入 item。</param>
        /// <param name="item">要插入到 System.Collections.Generic.IList&lt;T&gt; 中的对象。</param>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>
        public void Insert(int index, OperationVariableGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Group names must be non-empty and unique ignoring case within this collection. The
            // check precedes any change.
            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            this._collectionList.Insert(index, item);
            this.AddItemToDictionary(item);
        }

        /// <summary>
        /// 获取或设置指定索引处的元素
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public OperationVariableGroup this[int index]
        {
            get { return this._collectionList[index]; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                var old = this._collectionList[index];
                OperationVariableGroup existing;
                if (string.IsNullOrEmpty(value.Name) ||
                    (this._collectionDictionary.TryGetValue(value.Name, out existing) && !ReferenceEquals(existing, old)))
                {
                    throw new Exception("name is null or name already exists");
                }
                this._collectionDictionary.Remove(old.Name);
                this._collectionList[index] = value;
                this.AddItemToDictionary(value);
            }
        }

        #endregion
        #region Private helpers
        /// <summary>
        /// Casts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>OperationVariableGroup.</returns>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">OperationVariable</exception>
        private OperationVariableGroup Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var operationVariable = value as OperationVariableGroup;
            // Null and non-group values both throw, so IList callers cannot store anything else.
            if (!(value is OperationVariableGroup))
            {
                throw new ArgumentException("OperationVariable");
            }

            return operationVariable;
        }

        /// <summary>
        /// 添加操作变量组
        /// </summary>
        /// <param name="item">要添加的操作变量组</param>
        /// <returns>新元素的插入位置。</returns>
        /// <exception cref="System.ArgumentNullException">item为null</exception>
        /// <exception cref="System.Exception">item名称为null或者要添加项已经存在</exception>
        private int AddHelper(OperationVariableGroup item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (string.IsNullOrEmpty(item.Name) || this._collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }

            // The returned index is the new group's position, i.e. the count before adding.
            int index = this._collectionList.Count;
            this._collectionList.Add(item);
            this.AddItemToDictionary(item);

            return index;
        }

        /// <summary>
        /// 将操作变量组元素添加到集合中
        /// </summary>
        /// <param name="item"></param>
        private void AddItemToDictionary(OperationVariableGroup item)
        {
            this._collectionDictionary.Add(item.Name, item);
        }
        #endregion

        #region Methods
        /// <summary>
        /// 对集合中的元素排序
        /// </summary>
        /// <param name="comparison"></param>
        public void Sort(Comparison<OperationVariableGroup> comparison)
        {
            this._collectionList.Sort(comparison);
        }

        /// <summary>
        /// 根据匹配规则搜索指定对象
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        public OperationVariableGroup Find(Predicate<OperationVariableGroup> match)
        {
            return this._collectionList.Find(match);
        }

        /// <summary>
        /// 对数组中的每个元素都执行一次指定的方法
        /// </summary>
        /// <param name="action"></param>
        public void ForEach(Action<OperationVariableGroup> action)
        {
            this._collectionList.ForEach(action);
        }

        /// <summary>
        /// 返回一个循环访问集合的枚举数
        /// </summary>
        /// <returns>可用于循环访问集合的 System.Collections.IEnumerator。</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._collectionList.GetEnumerator();
        }

        /// <summary>
        /// 获得操作变量集合中键的集合
        /// </summary>
        /// <returns>键的集合</returns>
        public string[] Keys()
        {
            // This returns a copied snapshot of the names; later changes to the collection do not
            // affect it.
            return this._collectionDictionary == null ? null : this._collectionDictionary.Keys.ToArray();
        }
        #endregion
    }
}
