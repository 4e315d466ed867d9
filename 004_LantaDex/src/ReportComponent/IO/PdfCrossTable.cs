using LantaDex.ReportComponent.Primitives;

namespace LantaDex.ReportComponent.IO
{
    /// <summary>
    /// Resolves the references between the objects of a PDF file. The objects of this model hold
    /// each other directly, so an object resolves to itself.
    /// </summary>
    public class PdfCrossTable
    {
        /// <summary>The object a value stands for.</summary>
        public IPdfPrimitive GetObject(IPdfPrimitive value)
        {
            return value;
        }
    }
}
