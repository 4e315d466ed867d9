/*
 * Subclass of WebCheckBox that adds nothing; no "KEY" tag in the collection's Cast maps to it.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebMobileCheckBox : WebCheckBox
    {
        public WebMobileCheckBox()
        {

        }
    }
}
