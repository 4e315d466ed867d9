using System.Drawing;

namespace LantaDex.ReportComponent.PdfCvs
{
    /// <summary>
    /// Standard page sizes in points.
    /// </summary>
    public static class PdfPageSize
    {
        public static readonly SizeF A1 = new SizeF(1684f, 2384f);
        public static readonly SizeF A2 = new SizeF(1190f, 1684f);
        public static readonly SizeF A3 = new SizeF(842f, 1190f);
        public static readonly SizeF A4 = new SizeF(595f, 842f);
        public static readonly SizeF A5 = new SizeF(421f, 595f);
        public static readonly SizeF A6 = new SizeF(297f, 421f);
        public static readonly SizeF B4 = new SizeF(709f, 1002f);
        public static readonly SizeF B5 = new SizeF(501f, 709f);
        public static readonly SizeF Letter = new SizeF(612f, 792f);
        public static readonly SizeF Legal = new SizeF(612f, 1008f);
    }
}
