/*
 * Contract for getting an object type, browsing from a variable path, and exposing nodes by key.
 */
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface
{
    public interface ICrossRefReplace
    {
        string GetRefObjType(string str);

        bool CanBrowse();

        string OpenBrowserGetResult(string variablePath);

        IDictionary<string, VisualNode> GetObjectRefDic();
    }
}
