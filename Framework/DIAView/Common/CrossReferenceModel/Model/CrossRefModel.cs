using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel.ScriptHelper;

namespace DIAView.Common.CrossReferenceModel.Model
{
    /// <summary>
    /// What a node of a reference tree holds.
    /// </summary>
    [Flags]
    public enum CrossRefType : long
    {
        None = 0,
        Folder = 1L << 0,
        Other = 1L << 1,
        TerminalNode = 1L << 2,
        ParentHeader = 1L << 3,
        Variable = 1L << 4,
        VARIABLE = 1L << 5,
        VariablePath = 1L << 6,
        IOVariable = 1L << 7,
        JSVariable = 1L << 8,
        DisplayVariableName = 1L << 9,
        VariableMonitor = 1L << 10,
        WriteOnly = 1L << 11,
        Property = 1L << 12,
        ExtendProperties = 1L << 13,
        ATTRIB = 1L << 14,
        Value = 1L << 15,
        Text = 1L << 16,
        TextResource = 1L << 17,
        Display = 1L << 18,
        MultiLanguageProperty = 1L << 19,
        ExpressionMultiLanguageProperty = 1L << 20,
        LANGUAGE = 1L << 21,
        Expression = 1L << 22,
        EXPRESSION = 1L << 23,
        Formula = 1L << 24,
        Script = 1L << 25,
        ScriptText = 1L << 26,
        EnbededScript = 1L << 27,
        WindowScript = 1L << 28,
        Event = 1L << 29,
        Report = 1L << 30,
        SecurityArea = 1L << 31,
        ControlSecurity = 1L << 32,
        ControlName = 1L << 33,
        Control = 1L << 34,
        HMIControl = 1L << 35,
        Animation = 1L << 36,
        ResourceWindowBackgroundImageType = 1L << 37,
        ComDataGuidance = 1L << 38
    }

    /// <summary>
    /// The kind of a node: the name shown for it, its type name and what its text is.
    /// </summary>
    public class TypeInfo
    {
        public TypeInfo()
        {
        }

        public TypeInfo(string displayType)
        {
            DisplayType = displayType;
        }

        public TypeInfo(string displayName, string displayType, CrossRefType? crossRefType = null)
        {
            DisplayName = displayName;
            DisplayType = displayType;
            CrossRefType = crossRefType;
        }

        public string DisplayName { get; set; }

        public string DisplayType { get; set; }

        /// <summary>
        /// What the node's text is (bits of <see cref="Model.CrossRefType"/>); null when it's not told.
        /// </summary>
        public CrossRefType? CrossRefType { get; set; }
    }

    /// <summary>
    /// The content of a node: its kind, its text (a variable path, an expression, a script...), whether it
    /// stands for an object, and the path of the object's parent.
    /// </summary>
    public class ModelInfo
    {
        public TypeInfo TypeInfo { get; set; } = new TypeInfo();

        public string Text { get; set; }

        public bool IsObj { get; set; }

        public string ParentAbsolutePath { get; set; }
    }

    /// <summary>
    /// The children of a node: an added child gets the node as its parent.
    /// </summary>
    public class CrossRefModelCollection : List<CrossRefModel>
    {
        private readonly CrossRefModel _owner;

        public CrossRefModelCollection(CrossRefModel owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The child of that name; null when there is none.
        /// </summary>
        public CrossRefModel this[string name]
        {
            get { return Find(c => c != null && c.Name == name); }
        }

        public new void Add(CrossRefModel item)
        {
            if (item != null)
            {
                item.Parent = _owner;
            }
            base.Add(item);
        }

        public new void AddRange(IEnumerable<CrossRefModel> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public new void Insert(int index, CrossRefModel item)
        {
            if (item != null)
            {
                item.Parent = _owner;
            }
            base.Insert(index, item);
        }
    }

    /// <summary>
    /// A node of a reference tree: the project's objects down to their texts that may name variables.
    /// </summary>
    public class CrossRefModel
    {
        public CrossRefModel()
        {
            Children = new CrossRefModelCollection(this);
        }

        public CrossRefModel(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public ModelInfo ModelInfo { get; set; } = new ModelInfo();

        public CrossRefModelCollection Children { get; }

        public CrossRefModel Parent { get; set; }

        /// <summary>
        /// A mark the searches leave on a node (free for callers).
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// The provider whose tree this node heads (set on the heads of <see cref="CrossRefMap.Search"/>).
        /// </summary>
        public ProjectNodeMap NodeMap { get; set; }

        /// <summary>
        /// The names from the top node down to this one, joined by dots.
        /// </summary>
        public string AbsolutePath
        {
            get { return Parent == null || string.IsNullOrEmpty(Parent.Name) ? Name : Parent.AbsolutePath + "." + Name; }
        }

        /// <summary>
        /// The leaves below this node (the node itself when it has no children) that hold a text.
        /// </summary>
        public List<CrossRefModel> GetTerminals()
        {
            var result = new List<CrossRefModel>();
            CollectTerminals(this, result);
            return result;
        }

        private static void CollectTerminals(CrossRefModel node, List<CrossRefModel> result)
        {
            if (node == null)
            {
                return;
            }
            if (node.Children.Count == 0)
            {
                if (node.ModelInfo != null && !node.ModelInfo.IsObj)
                {
                    result.Add(node);
                }
                return;
            }
            foreach (var child in node.Children)
            {
                CollectTerminals(child, result);
            }
        }

        /// <summary>
        /// The variables this terminal's text names, by path: each with where it stands in the text. Null when
        /// the text names none.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> SearchAllVariables()
        {
            string text = ModelInfo?.Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            var result = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var info in VariableTextInfo.Find(text, IsWholeTextVariable(ModelInfo.TypeInfo?.CrossRefType)))
            {
                Common.Helper.AddKeyValue(result, info.Value, new CrossRefInfo(info, this));
            }
            return result.Count == 0 ? null : result;
        }

        /// <summary>
        /// The security areas this terminal names (its text, comma separated, when it is a security area
        /// setting), by name. Null when it names none.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> SearchSecurityArea()
        {
            var type = ModelInfo?.TypeInfo?.CrossRefType ?? Model.CrossRefType.None;
            string text = ModelInfo?.Text;
            if ((type & Model.CrossRefType.SecurityArea) == 0 || string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            var result = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
            int index = 0;
            foreach (var part in text.Split(','))
            {
                var name = part.Trim();
                if (name.Length > 0)
                {
                    var info = new ScriptInfo { Value = name, Index = text.IndexOf(name, index, StringComparison.Ordinal), Length = name.Length, LineNum = 1, CurrentLine = text, TotalRows = 1 };
                    info.ColumnNum = info.Index + 1;
                    Common.Helper.AddKeyValue(result, name, new CrossRefInfo(info, this));
                }
                index += part.Length + 1;
            }
            return result.Count == 0 ? null : result;
        }

        /// <summary>
        /// The history storage items ("HistRecord.Group.Item") this terminal's text names, by path. Null when it
        /// names none.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> SearchAllHistStorgeVariables()
        {
            var all = SearchAllVariables();
            if (all == null)
            {
                return null;
            }
            var result = new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var pair in all.Where(p => p.Key.StartsWith("HistRecord.", StringComparison.OrdinalIgnoreCase)))
            {
                result.Add(pair.Key, pair.Value);
            }
            return result.Count == 0 ? null : result;
        }

        /// <summary>
        /// The text of this terminal when it is a script or an expression; null otherwise.
        /// </summary>
        public string GetScriptOrExpression()
        {
            var type = ModelInfo?.TypeInfo?.CrossRefType ?? Model.CrossRefType.None;
            const CrossRefType scriptKinds = CrossRefType.Expression | CrossRefType.EXPRESSION | CrossRefType.ExpressionMultiLanguageProperty
                | CrossRefType.Script | CrossRefType.ScriptText | CrossRefType.EnbededScript | CrossRefType.WindowScript;
            return (type & scriptKinds) != 0 ? ModelInfo.Text : null;
        }

        /// <summary>
        /// The multi-language resource this terminal's text names (a resource expression), by its guid. Null
        /// when the text is not one.
        /// </summary>
        public Dictionary<string, List<CrossRefInfo>> SearchResource()
        {
            string text = ModelInfo?.Text;
            string guid = DIAView.Common.Helpers.ResourceHelpers.AnalyzeResourceHelper.GetResourceGuid(text);
            if (guid == null)
            {
                return null;
            }
            var info = new ScriptInfo { Value = text, Index = 0, Length = text.Length, LineNum = 1, ColumnNum = 1, CurrentLine = text, TotalRows = 1 };
            return new Dictionary<string, List<CrossRefInfo>>(StringComparer.InvariantCultureIgnoreCase)
            {
                { guid, new List<CrossRefInfo> { new CrossRefInfo(info, this) } }
            };
        }

        /// <summary>
        /// True when a text of that kind is one variable path as a whole (not an expression or a script).
        /// </summary>
        public static bool IsWholeTextVariable(CrossRefType? type)
        {
            switch (type ?? Model.CrossRefType.None)
            {
                case CrossRefType.Variable:
                case CrossRefType.VARIABLE:
                case CrossRefType.VariablePath:
                case CrossRefType.IOVariable:
                case CrossRefType.JSVariable:
                case CrossRefType.DisplayVariableName:
                case CrossRefType.VariableMonitor:
                case CrossRefType.Property:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// One tree holding the given terminals and the nodes above them (copies of those nodes; the terminals
        /// keep their ModelInfo). Null when there are none.
        /// </summary>
        public static CrossRefModel CloneTree(List<CrossRefModel> terminals)
        {
            CrossRefModel root = null;
            var copies = new Dictionary<CrossRefModel, CrossRefModel>();
            foreach (var terminal in terminals)
            {
                var chain = new List<CrossRefModel>();
                for (var node = terminal; node != null; node = node.Parent)
                {
                    chain.Insert(0, node);
                }
                CrossRefModel parentCopy = null;
                foreach (var node in chain)
                {
                    CrossRefModel copy;
                    if (!copies.TryGetValue(node, out copy))
                    {
                        copy = new CrossRefModel(node.Name) { ModelInfo = node.ModelInfo, State = node.State, NodeMap = node.NodeMap };
                        copies.Add(node, copy);
                        if (parentCopy == null)
                        {
                            if (root == null)
                            {
                                root = copy;
                            }
                            else if (root != copy)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            parentCopy.Children.Add(copy);
                        }
                    }
                    parentCopy = copy;
                }
            }
            return root;
        }

        /// <summary>
        /// A deep copy of the tree below node (the copy has no parent).
        /// </summary>
        public static CrossRefModel CloneTree(CrossRefModel node)
        {
            if (node == null)
            {
                return null;
            }
            var copy = new CrossRefModel(node.Name)
            {
                State = node.State,
                NodeMap = node.NodeMap,
                ModelInfo = node.ModelInfo == null ? null : new ModelInfo
                {
                    Text = node.ModelInfo.Text,
                    IsObj = node.ModelInfo.IsObj,
                    ParentAbsolutePath = node.ModelInfo.ParentAbsolutePath,
                    TypeInfo = node.ModelInfo.TypeInfo == null ? null : new TypeInfo(node.ModelInfo.TypeInfo.DisplayName,
                        node.ModelInfo.TypeInfo.DisplayType, node.ModelInfo.TypeInfo.CrossRefType)
                }
            };
            foreach (var child in node.Children)
            {
                copy.Children.Add(CloneTree(child));
            }
            return copy;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// One reference: where it stands in a text (<see cref="ScriptInfo"/>) and the node holding the text.
    /// </summary>
    public class CrossRefInfo
    {
        public CrossRefInfo(ScriptInfo scriptInfo, CrossRefModel terminal)
        {
            ScriptInfo = scriptInfo;
            Terminal = terminal;
        }

        public ScriptInfo ScriptInfo { get; set; }

        public CrossRefModel Terminal { get; set; }

        /// <summary>
        /// Where the reference is, as shown to the user: the terminal's path, and the line for a script.
        /// </summary>
        public string GetRefString()
        {
            string path = Terminal == null ? string.Empty : Terminal.AbsolutePath;
            if (ScriptInfo != null && ScriptInfo.LineNum > 0)
            {
                path += string.Format(" ({0}, {1})", ScriptInfo.LineNum, ScriptInfo.ColumnNum);
            }
            return path;
        }
    }

    /// <summary>
    /// A search and replace over texts, and the count of replacements refused.
    /// </summary>
    public class ReplaceInfoModel
    {
        public string SearchContent { get; set; }

        public string ReplaceContent { get; set; }

        public bool IsCaseSensitive { get; set; }

        public int ReplacedErrorCount { get; set; }
    }
}
