/*
 * Serves the sheet tabs of a DiaViewMainControl as pages of records, reading the control's
 * TabItems list live on each call.
 */
using System.Collections.Generic;
using System.Linq;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent.Views
{
    public class SheetListBoxPaging : IPageControlContract
    {
        private DiaViewMainControl _control;

        public SheetListBoxPaging(DiaViewMainControl control)
        {
            _control = control;
        }

        public uint GetTotalCount()
        {
            return (uint)_control.TabItems.Count;
        }

        public ICollection<object> GetRecordsBy(uint StartingIndex, uint NumberOfRecords, object FilterTag)
        {
            // A start at or beyond the end gives an empty page rather than an error.
            if (StartingIndex >= _control.TabItems.Count)
            {
                return new List<object>();
            }
            List<SheetModel> records = new List<SheetModel>();
            // Stops at whichever limit comes first; for example, with 5 tabs, start 4 and count 3,
            // only index 4 is returned.
            for (int i = (int)StartingIndex; i < _control.TabItems.Count && i < (StartingIndex + NumberOfRecords); i++)
            {
                records.Add(_control.TabItems[i]);
            }
            return records.ToList<object>();
        }

    }
}
