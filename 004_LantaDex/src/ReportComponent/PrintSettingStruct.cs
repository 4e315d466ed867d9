/*
 * Serializable print settings: a first-page header and footer plus a flag saying whether the first
 * page differs.
 */
using System;

namespace LantaDex.ReportComponent
{
    [Serializable]
    public class PrintSettingStruct
    {
        public bool FirstIsDifferent { get; set; }

        public HeaderFooter FirstHeader { get; set; }
        public HeaderFooter FirstFooter { get; set; }
    }

}
