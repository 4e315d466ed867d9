/*
 * Contract for a view that hands back a single VisualObject.
 */
namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface
{
    public interface ICrossRefObjView
    {
        VisualObject GetRefObj();
    }
}
