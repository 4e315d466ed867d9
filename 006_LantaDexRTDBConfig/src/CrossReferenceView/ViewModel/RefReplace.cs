/*
 * Applies reference replacements. Each tuple maps a key in dic to a new string. Tuples with
 * unknown keys are dropped, and the matching info lists go to CrossRefMap.Replace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DIAView.Common;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel
{
    public class RefReplace:IRefReplace
    {
        public void Replace(Dictionary<string,List<CrossRefInfo>> dic,List<Tuple<string, string>> items)
        {
            var tupleList = items.Where(tuple => dic.ContainsKey(tuple.Item1)).Select(tuple => new Tuple<IList<CrossRefInfo>, string>(dic[tuple.Item1], tuple.Item2)).ToList();
            if (tupleList.Count > 0) 
            {
                // Task.Run only posts the work back to the UI dispatcher at background priority.
                // Replace therefore returns at once, and the replacement runs later on the UI
                // thread.
                Task.Run(() =>
                {
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() => { CrossRefMap.Replace(tupleList); }),
                        DispatcherPriority.Background);
                });
            }
        }
    }
}
