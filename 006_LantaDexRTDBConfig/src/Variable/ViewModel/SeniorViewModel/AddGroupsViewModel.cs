/*
 * Holds the state for adding a group: a name, a flag, a lazily created root node exposed through a
 * one-item observable collection, and a dotted path built by walking a node's ParentNode links
 * upward. Setters raise change notifications only when a different instance is assigned.
 */
using LantaDex.RTDB.Config.Variable.View;
using Delta.Windows.ControlCommon;
using System.Collections.ObjectModel;

namespace LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel
{
    public class AddGroupsViewModel : NotificationObject
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public bool IsAddGroup { get; set; }

        private SeniorAddNode _groups;
        public SeniorAddNode Groups {
            get {
                return _groups ?? (_groups = new SeniorAddNode());
            }
            set {
                if (!ReferenceEquals(_groups, value)) {
                    _groups = value;
                    RaisePropertyChanged("Groups");
                }
            }
        }

        private ObservableCollection<SeniorAddNode> _groupsCollection;
        public ObservableCollection<SeniorAddNode> GroupsCollection {
            get {
                // The first read seeds the collection with Groups, so it also creates the root
                // node if none exists yet.
                return _groupsCollection ?? (_groupsCollection = new ObservableCollection<SeniorAddNode> {
                    Groups
                });
            }
            set {
                if (!ReferenceEquals(_groupsCollection, value)) {
                    _groupsCollection = value;
                    RaisePropertyChanged("GroupsCollection");
                }
            }
        }

        public string FindGroupPath(SeniorAddNode item)
        {
            // Each call prepends the current node's name to Path. Path must be null or empty
            // before the first call, or the result keeps any earlier text. For example, C under B
            // under A gives "C", then "B.C", then "A.B.C", returned once the parentless root is
            // reached.
            Path = string.IsNullOrEmpty(Path) ? item.NodeName : item.NodeName + "." + Path;
            if ((object)item.ParentNode == null) {
                return Path;
            }
            else {
                return FindGroupPath(item.ParentNode);
            }
        }
    }
}
