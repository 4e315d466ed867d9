/*
 * Holds designer-wide defaults. ZoomLevel is settable and reads back as "100%" whenever it is
 * unset or empty, and WebGroupInfo passes through GalleryInfoHelper.GroupXamlInfo.
 */
using DiaView.MainFrame.Interface;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    public static class WebHMIDefault
    {
        private static string _zoomLevel;

        public static string ZoomLevel
        {
            get
            {
                return string.IsNullOrEmpty(_zoomLevel) ? "100%" : _zoomLevel;
            }
            set
            {
                _zoomLevel = value;
            }
        }

        public static string WebGroupInfo
        {
            get { return GalleryInfoHelper.GroupXamlInfo; }
        }
    }
    
}
