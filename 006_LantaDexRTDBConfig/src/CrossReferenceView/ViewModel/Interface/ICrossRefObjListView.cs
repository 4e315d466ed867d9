/*
 * Contract for a view offering an observable object list and a string-keyed dictionary of
 * CrossRefInfo lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DIAView.Common.CrossReferenceModel.Model;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface
{
    public interface ICrossRefObjListView
    {
        ObservableCollection<VisualObject> GetRefObjList();

        Dictionary<string, List<CrossRefInfo>> GetRefObjDic();
    }
}
