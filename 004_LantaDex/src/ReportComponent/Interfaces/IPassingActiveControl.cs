using System.Windows.Media;

namespace LantaDex.ReportComponent.Interfaces
{
    /// <summary>
    /// A ribbon (or a stand-in for one) that passes the report control it acts on and reports the
    /// state of its formatting items.
    /// </summary>
    public interface IPassingActiveControl
    {
        /// <summary>The report control the ribbon acts on.</summary>
        DiaViewMainControl Control { get; set; }

        /// <summary>The fill colour chosen.</summary>
        SolidColorBrush FillColor { get; }

        /// <summary>The font colour chosen.</summary>
        SolidColorBrush FontColor { get; }

        /// <summary>The font family chosen.</summary>
        FontFamily FontFamily { get; }

        /// <summary>The font size chosen.</summary>
        double FontSize { get; }

        /// <summary>Clears the fill colour chosen.</summary>
        void SetFillColorNull();

        /// <summary>Clears the font colour chosen.</summary>
        void SetFontColorNull();

        /// <summary>True when the bold item is checked.</summary>
        bool CheckBold();

        /// <summary>True when the italic item is checked.</summary>
        bool CheckItalic();

        /// <summary>True when the underline item is checked.</summary>
        bool CheckUnderline();

        /// <summary>True when the wrap item is checked.</summary>
        bool CheckWrapText();

        /// <summary>Sets the header text of the item of that name.</summary>
        void SetControlHeader(string name, string header);

        /// <summary>True when the menu item of that name is checked.</summary>
        bool GetMenuItemCheckStatus(string name);

        /// <summary>Applies the border item of that name.</summary>
        void ChangeBorder(string name);
    }

    /// <summary>
    /// A side of a cell's border.
    /// </summary>
    public enum CellBorderSide
    {
        Top,
        Left,
        Right,
        Bottom
    }
}
