// Stand-in for DIAView.DIAStudio.Interaction's tag file reader (the PLC programming tool's symbol
// configuration XML). It reads the type list by the names its classes carry: a SymbolConfiguration
// root, a TypeList holding TypeSimple and TypeUserDef elements (Name, ICEName, TypeClass, POUClass),
// each TypeUserDef holding UserDefElement elements (Name, ICEName, Type).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace DIAView.DIAStudio.Interaction.TagFile
{
    /// <summary>
    /// Reads a tag file.
    /// </summary>
    public static class TagFileParser
    {
        /// <summary>
        /// The symbol configuration of the file; null when it holds none.
        /// </summary>
        public static SymbolConfigurationNode Parse(string tagFile)
        {
            XElement root = XDocument.Load(tagFile).Root;
            XElement symbol = root != null && Is(root, "SymbolConfiguration") ? root : root?.Descendants().FirstOrDefault(e => Is(e, "SymbolConfiguration"));
            if (symbol == null)
            {
                return null;
            }
            var result = new SymbolConfigurationNode();
            XElement typeList = symbol.Descendants().FirstOrDefault(e => Is(e, "TypeList"));
            if (typeList == null)
            {
                return result;
            }
            foreach (XElement type in typeList.Elements())
            {
                if (Is(type, "TypeSimple"))
                {
                    result.TypeListNode.TypeNodes.Add(Fill(new TypeSimpleNode(), type));
                }
                else if (Is(type, "TypeUserDef"))
                {
                    var userDef = Fill(new TypeUserDefNode(), type);
                    userDef.TypeClass = Value(type, "TypeClass");
                    userDef.POUClass = Value(type, "POUClass");
                    foreach (XElement element in type.Descendants().Where(e => Is(e, "UserDefElement")))
                    {
                        userDef.UserDefElementNodes.Add(new UserDefElementNode
                        {
                            Name = Value(element, "Name"),
                            ICEName = Value(element, "ICEName") ?? Value(element, "Name"),
                            Type = Value(element, "Type")
                        });
                    }
                    result.TypeListNode.TypeNodes.Add(userDef);
                }
            }
            return result;
        }

        private static bool Is(XElement element, string name)
        {
            return string.Equals(element.Name.LocalName, name, StringComparison.OrdinalIgnoreCase);
        }

        // An attribute, or else a child element, of that name.
        private static string Value(XElement element, string name)
        {
            XAttribute attribute = element.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
            if (attribute != null)
            {
                return attribute.Value;
            }
            return element.Elements().FirstOrDefault(e => Is(e, name))?.Value;
        }

        private static T Fill<T>(T node, XElement element) where T : TypeNode
        {
            node.Name = Value(element, "Name");
            node.ICEName = Value(element, "ICEName") ?? node.Name;
            return node;
        }
    }

    /// <summary>
    /// The symbol configuration of a tag file.
    /// </summary>
    public class SymbolConfigurationNode
    {
        /// <summary>
        /// Its type list.
        /// </summary>
        public TypeListNode TypeListNode { get; } = new TypeListNode();
    }

    /// <summary>
    /// The types of a tag file.
    /// </summary>
    public class TypeListNode
    {
        /// <summary>
        /// The types.
        /// </summary>
        public TypeNodeCollection TypeNodes { get; } = new TypeNodeCollection();
    }

    /// <summary>
    /// The types, found by name (ignoring case).
    /// </summary>
    public class TypeNodeCollection : Collection<TypeNode>
    {
        /// <summary>
        /// The type of that name; null when there is none.
        /// </summary>
        public TypeNode this[string name]
        {
            get { return this.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>
    /// A type of the tag file.
    /// </summary>
    public abstract class TypeNode
    {
        /// <summary>
        /// Its name in the tag file.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Its IEC name.
        /// </summary>
        public string ICEName { get; set; }
    }

    /// <summary>
    /// A simple (elementary) type.
    /// </summary>
    public class TypeSimpleNode : TypeNode
    {
    }

    /// <summary>
    /// A user-defined type (a structure when its POU class says so).
    /// </summary>
    public class TypeUserDefNode : TypeNode
    {
        public string TypeClass { get; set; }

        public string POUClass { get; set; }

        /// <summary>
        /// Its elements.
        /// </summary>
        public Collection<UserDefElementNode> UserDefElementNodes { get; } = new Collection<UserDefElementNode>();
    }

    /// <summary>
    /// An element of a user-defined type.
    /// </summary>
    public class UserDefElementNode
    {
        public string Name { get; set; }

        public string ICEName { get; set; }

        /// <summary>
        /// The name of its type.
        /// </summary>
        public string Type { get; set; }
    }
}
