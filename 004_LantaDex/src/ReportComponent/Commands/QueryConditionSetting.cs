/*
 * Holds two strings, Conditon and Types, with no logic of its own.
 */
namespace LantaDex.ReportComponent.Commands
{
    public class QueryConditionSetting
    {
        public string Conditon { get; set; }
        public string Types { get; set; }
    }
}
