/*
 * Describes a tree of variable groups, where each node links to its parent, its child groups and
 * the variable path strings it holds.
 */
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    public class VariablePaths
    {
        /// <summary>
        /// 变量父组
        /// </summary>
        public VariablePaths ParentGroup { get; set; }

        private List<VariablePaths> _childGroups;
        /// <summary>
        /// 变量子组
        /// </summary>
        public List<VariablePaths> ChildGroups {
            get {
                // Reading an unset list creates and stores an empty one, so callers can add to it
                // without a null check. Assigning null makes the next read create a fresh list.
                return _childGroups ?? (_childGroups = new List<VariablePaths>());
            }
            set {
                _childGroups = value;
            }
        }

        private List<string> _childPaths;
        /// <summary>
        /// 变量路径
        /// </summary>
        public List<string> ChildPaths {
            get {
                return _childPaths ?? (_childPaths = new List<string>());
            }
            set {
                _childPaths = value;
            }
        }
    }
}
