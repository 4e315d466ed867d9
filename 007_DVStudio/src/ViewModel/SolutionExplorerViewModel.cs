/*
 * Holds the explorer's top-level tree nodes in an observable collection, created empty so that
 * bound views see nodes as they are added.
 */
using System.Collections.ObjectModel;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;

namespace DVStudio.ViewModel
{
    public class SolutionExplorerViewModel : NotificationObject
    {
        public ObservableCollection<ITreeNode> Models { get; set; }

        public SolutionExplorerViewModel()
        {
            Models = new ObservableCollection<ITreeNode>();
        }
    }
}
