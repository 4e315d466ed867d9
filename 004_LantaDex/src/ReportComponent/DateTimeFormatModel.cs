/*
 * Holds the date and time format strings and whether dates are shown.
 */
namespace LantaDex.ReportComponent
{
    public class DateTimeFormatModel
    {
        public bool IsShowDate { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }
}
