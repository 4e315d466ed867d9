/*
 * Prints a DocumentPaginator through the standard print dialog, limited to the dialog's page range
 * unless all pages are selected.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace LantaDex.ReportComponent.GridPrint
{
    /// <summary>
    /// A class for printing partial page ranges.
    /// </summary>
    /// <example>
    /// Code to print only pages 3-5:
    /// 
    ///    PrintQueue printQueue = LocalPrintServer.GetDefaultPrintQueue();
    ///    PrintTicket printTicket = printQueue.DefaultPrintTicket;
    ///    PrintDialogWithPageRange printDialog = new PrintDialogWithPageRange();
    ///    PageRangeSelection pageRangeSelection = printDialog.PageRangeSelection;
    ///    printDialog.PageRange = new PageRange(3, 5);
    ///    printDialog.PageRangeSelection = PageRangeSelection.UserPages;
    ///    printDialog.PrintQueue = printQueue;
    ///    printDialog.PrintTicket = printTicket;
    ///    printDialog.PrintDocument(((IDocumentPaginatorSource)doc).DocumentPaginator, "Test Print Job 2");
    /// </example>
    public class PrintDialogWithPageRange : PrintDialog
    {
        /// <summary>
        /// Any selection other than AllPages goes through an in-memory XPS copy: the whole document
        /// is written once, then only the pages in PageRange are sent to PrintQueue with
        /// PrintTicket as one batch.
        /// </summary>
        public void PrintDocument(DocumentPaginator doc, String desp)
        {
            if (this.PageRangeSelection == PageRangeSelection.AllPages)
            {
                base.PrintDocument(doc, desp);
                return;
            }

            // The pack URI is built from the current day of year, hour, minute and second, and the
            // package must stay registered in PackageStore while the XPS document reads from it.
            string dateStr = DateTime.Now.DayOfYear.ToString() + DateTime.Now.Hour.ToString() +
              DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
            String fileName = "temp" + dateStr + ".xps";
            Uri uri = new Uri("pack://" + fileName);
            MemoryStream stream = new MemoryStream();
            Package package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite);
            PackageStore.AddPackage(uri, package);
            string packageUri = "pack://temp" + dateStr + ".xps";

            XpsDocument xpsDoc = new XpsDocument(package, CompressionOption.SuperFast, packageUri);
            XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(xpsDoc);

            xw.Write(doc);
            FixedDocumentSequence fds = xpsDoc.GetFixedDocumentSequence();

            VisualsToXpsDocument vtx = (VisualsToXpsDocument)PrintQueue.CreateXpsDocumentWriter(PrintQueue).CreateVisualsCollator();
            vtx.BeginBatchWrite();
            // PageFrom and PageTo are one-based and inclusive, so a range of 3 to 5 prints indexes
            // 2, 3 and 4.
            for (int i = PageRange.PageFrom - 1; i < PageRange.PageTo; i++)
            {
                Visual vs = fds.DocumentPaginator.GetPage(i).Visual;
                ContainerVisual cv = new ContainerVisual();
                // Each page visual is wrapped in a container for writing and detached from it
                // again afterwards.
                cv.Children.Add(vs);
                vtx.Write(cv, PrintTicket);
                cv.Children.Remove(vs);
            }
            vtx.EndBatchWrite();
            // Cleanup runs in reverse order of setup: document, package registration, then stream.
            xpsDoc.Close();
            PackageStore.RemovePackage(uri);
            stream.Close();
            stream.Dispose();
        }
    }
}
