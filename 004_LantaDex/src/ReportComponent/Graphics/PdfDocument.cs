using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using LantaDex.ReportComponent.PdfCvs;
using PdfSharp.Drawing;

namespace LantaDex.ReportComponent.Graphics
{
    /// <summary>
    /// The size and margin of the pages of a document, in points.
    /// </summary>
    public class PdfPageSettings
    {
        public PdfPageSettings()
            : this(PdfPageSize.A4, 40f)
        {
        }

        public PdfPageSettings(SizeF size, float margins)
        {
            Size = size;
            Margins = margins;
        }

        public SizeF Size { get; set; }

        /// <summary>The margin on each side.</summary>
        public float Margins { get; set; }

        public float Width
        {
            get { return Size.Width; }
        }

        public float Height
        {
            get { return Size.Height; }
        }
    }

    /// <summary>
    /// A PDF document, written by PDFsharp.
    /// </summary>
    public class PdfDocument : IDisposable
    {
        private PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

        public PdfDocument()
        {
            PageSettings = new PdfPageSettings();
            Pages = new PdfPageCollection(this);
        }

        /// <summary>The size and margin of pages added from now on.</summary>
        public PdfPageSettings PageSettings { get; set; }

        /// <summary>The pages.</summary>
        public PdfPageCollection Pages { get; private set; }

        /// <summary>Kept for the callers that set it; PDFsharp writes as it goes.</summary>
        public bool EnableMemoryOptimization { get; set; }

        internal PdfSharp.Pdf.PdfDocument Inner
        {
            get { return document; }
        }

        /// <summary>Writes the document to a file.</summary>
        public void Save(string fileName)
        {
            Pages.CloseGraphics();
            document.Save(fileName);
        }

        /// <summary>Writes the document to a stream.</summary>
        public void Save(Stream stream)
        {
            Pages.CloseGraphics();
            document.Save(stream, false);
        }

        /// <summary>Lets go of the document.</summary>
        public void Close(bool completely)
        {
            Dispose();
        }

        /// <summary>Lets go of the document.</summary>
        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (document != null)
            {
                Pages.CloseGraphics();
                document.Dispose();
                document = null;
            }
        }
    }

    /// <summary>
    /// The pages of a document.
    /// </summary>
    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        private readonly PdfDocument owner;
        private readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public PdfPage this[int index]
        {
            get { return pages[index]; }
        }

        /// <summary>Adds a page of the document's page settings.</summary>
        public PdfPage Add()
        {
            PdfSharp.Pdf.PdfPage inner = owner.Inner.AddPage();
            inner.Width = XUnit.FromPoint(owner.PageSettings.Width);
            inner.Height = XUnit.FromPoint(owner.PageSettings.Height);
            PdfPage page = new PdfPage(owner, inner, owner.PageSettings.Margins);
            pages.Add(page);
            return page;
        }

        internal void CloseGraphics()
        {
            foreach (PdfPage page in pages)
            {
                page.CloseGraphics();
            }
        }

        public IEnumerator<PdfPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pages.GetEnumerator();
        }
    }

    /// <summary>
    /// A page of a document; drawing happens inside its margins.
    /// </summary>
    public class PdfPage
    {
        private readonly PdfSharp.Pdf.PdfPage inner;
        private XGraphics graphics;

        internal PdfPage(PdfDocument document, PdfSharp.Pdf.PdfPage inner, float margins)
        {
            Document = document;
            this.inner = inner;
            Margins = margins;
        }

        /// <summary>The document of the page.</summary>
        public PdfDocument Document { get; private set; }

        /// <summary>The margin on each side, in points.</summary>
        public float Margins { get; private set; }

        /// <summary>The page size in points.</summary>
        public SizeF Size
        {
            get { return new SizeF((float)inner.Width.Point, (float)inner.Height.Point); }
        }

        /// <summary>The size inside the margins.</summary>
        public SizeF ClientSize
        {
            get { return new SizeF(Math.Max(0, Size.Width - 2 * Margins), Math.Max(0, Size.Height - 2 * Margins)); }
        }

        internal XGraphics Graphics
        {
            get { return graphics ?? (graphics = XGraphics.FromPdfPage(inner)); }
        }

        internal void CloseGraphics()
        {
            if (graphics != null)
            {
                graphics.Dispose();
                graphics = null;
            }
        }
    }
}
