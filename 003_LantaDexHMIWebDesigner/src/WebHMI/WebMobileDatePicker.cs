/*
 * Subclass of WebDatePicker that adds nothing; no "KEY" tag in the collection's Cast maps to it.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebMobileDatePicker : WebDatePicker
    {
        public WebMobileDatePicker()
        {

        }
    }
}
