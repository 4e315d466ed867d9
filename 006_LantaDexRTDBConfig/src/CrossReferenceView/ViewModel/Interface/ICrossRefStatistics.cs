/*
 * A base contract yields statistics text; its extension also clears unreferenced objects, reports
 * button enablement and lists errors by key.
 */
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface
{
    public interface ICrossRefStaticticsBase
    {
        string GetStatisticsInfo();
    }

    public interface ICrossRefStatistics: ICrossRefStaticticsBase
    {
        void ClearNotRefObj();

        bool ClearNullRefObjBtnEnabled();

        Dictionary<string, List<ErrorReferenceInfo>> GetErrorReferenceList();
    }
}
