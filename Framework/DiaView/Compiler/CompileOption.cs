using System;

namespace DiaView.Compiler
{
    /// <summary>
    /// Options of one compilation.
    /// </summary>
    public class CompileOption
    {
        /// <summary>
        /// Whether the members used on registered host objects must exist on them.
        /// </summary>
        public bool CheckHostObjectMember { get; set; }

        /// <summary>
        /// Gives the prefix written before an object whose member is used (e.g. the window of an
        /// element); null or empty writes none.
        /// </summary>
        public Func<MemberAccessNode, string> ObjectMemberOutputPrefix { get; set; }
    }

    /// <summary>
    /// A use of a member of an object, such as Button1.Text.
    /// </summary>
    public class MemberAccessNode
    {
        /// <summary>
        /// Creates the node of an object and its member.
        /// </summary>
        public MemberAccessNode(Token objectName, Token memberName)
        {
            ObjectName = objectName;
            MemberName = memberName;
        }

        /// <summary>
        /// The object.
        /// </summary>
        public Token ObjectName { get; }

        /// <summary>
        /// The member.
        /// </summary>
        public Token MemberName { get; }
    }
}
