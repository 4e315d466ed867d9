/*
 * A tree leaf for signature comments whose view is built on demand; each CreateView call wires a
 * new view model to the comment repository taken from the service container.
 */
using System.IO;
using DIAView.Common.Service;
using DIAView.ElectronicSignature.Repository;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.ElectronicSign.View;
using LantaDex.RTDB.Config.ElectronicSign.ViewModel;
using DVStudio.Resources;

namespace DVStudio.ViewModel.ElectronicSign
{
  public class SignCommentNode : NodeBase
  {
    public SignCommentNode(ITreeNode parent)
    {
      Parent = parent;
      _caption = Resource.ESign_Comment;
      // Path.Combine joins the parent path and the caption with the platform's directory
      // separator.
      NodePath = Path.Combine(Parent.NodePath, Caption);
      Image = BitmapToBitmapImage(Resource.Variable);
    }

    public override object CreateView()
    {
      return
          new SignCommentView(new SignCommentViewModel(ApplicationServiceContainer.Current.GetService<ISignCommentRepository>()));
    }
  }
}
