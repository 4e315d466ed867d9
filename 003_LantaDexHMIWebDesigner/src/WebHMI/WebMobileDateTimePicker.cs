/*
 * Subclass of WebDateTimePicker that adds nothing; no "KEY" tag in the collection's Cast maps to
 * it.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebMobileDateTimePicker : WebDateTimePicker
    {
        public WebMobileDateTimePicker()
        {

        }
    }
}
