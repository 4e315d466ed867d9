/*
 * Clipboard payload that carries copied HMI elements together with the project path and the image
 * file paths they use.
 */
using LantaDex.HMI.WebDesigner.WebHMI;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using Newtonsoft.Json;

namespace LantaDex.HMI.WebDesigner.Model
{
    public class WebClipboardModel
    {
        /// <summary>
        /// This property has no JsonProperty attribute, so Newtonsoft.Json uses its own name
        /// "guid".
        /// </summary>
        public string guid { get; set; }

        [JsonProperty("projectPath")]
        public string ProjectPath { get; set; }

        [JsonProperty("imageFilePaths")]
        public string[] ImageFilePaths { get; set; }

        [JsonProperty("data")]
        public WebHMIElementCollection Data { get; set; }
    }
}
