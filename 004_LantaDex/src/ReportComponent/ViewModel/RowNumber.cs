namespace LantaDex.ReportComponent.ViewModel
{
    /// <summary>The row count shown for a sheet.</summary>
    public class RowNumber
    {
        public int Count { get; set; }
    }

    /// <summary>The column count shown for a sheet.</summary>
    public class ColumnNumber
    {
        public int Count { get; set; }
    }

    /// <summary>A tab of a contextual ribbon tab group.</summary>
    public class TabData
    {
        public TabData()
        {
        }

        public TabData(string header)
        {
            Header = header;
        }

        public string Header { get; set; }
    }
}
