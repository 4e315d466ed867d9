/*
 * Contract for applying replacement pairs, given as string tuples, to string-keyed lists of
 * CrossRefInfo.
 */
using System;
using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel.Model;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface
{
    public interface IRefReplace
    {
        void Replace(Dictionary<string, List<CrossRefInfo>> dic, List<Tuple<string, string>> items);
    }
}
