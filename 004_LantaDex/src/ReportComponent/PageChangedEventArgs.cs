/*
 * Event data for a page change: the constructor sets only the DocumentPage, leaving Visual null
 * until assigned.
 */
using System;
using System.Windows;
using System.Windows.Documents;

namespace LantaDex.ReportComponent
{
    class PageChangedEventArgs : EventArgs
    {
        public DocumentPage DocumentPage { get; set; }
        public FrameworkElement Visual { get; set; }

        public PageChangedEventArgs(DocumentPage page)
        {
            DocumentPage = page;
        }
    }
}
