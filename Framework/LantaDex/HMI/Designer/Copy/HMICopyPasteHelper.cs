using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;

namespace LantaDex.HMI.Designer.Copy
{
    /// <summary>
    /// What a designer puts on the clipboard: the copied elements as XAML, the images they use, and the
    /// project they come from.
    /// </summary>
    [Serializable]
    public class CopyPasteObject
    {
        /// <summary>
        /// Identifies one copy, so that pasting it twice is recognised.
        /// </summary>
        public Guid Guid { get; set; } = Guid.NewGuid();

        /// <summary>
        /// The copied elements, each as a XAML string.
        /// </summary>
        public List<object> Objects { get; set; } = new List<object>();

        /// <summary>
        /// The images the elements use: project-relative path to Base64 content.
        /// </summary>
        public Dictionary<string, string> HmiDictionary { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The folder of the project the elements were copied from.
        /// </summary>
        public string ProjectPath { get; set; }
    }

    /// <summary>
    /// Puts designer elements on the clipboard and reads them back; turns images into text and back.
    /// </summary>
    public static class HMICopyPasteHelper
    {
        /// <summary>
        /// The clipboard format of a CopyPasteObject.
        /// </summary>
        public const string ClipboardFormat = "LantaDex.HMI.Designer.CopyPasteObject";

        /// <summary>
        /// Puts the object on the clipboard.
        /// </summary>
        public static void SetClipboardData(CopyPasteObject data)
        {
            Clipboard.SetData(ClipboardFormat, data);
        }

        /// <summary>
        /// The designer elements on the clipboard; null when there are none.
        /// </summary>
        public static CopyPasteObject GetClipboardData()
        {
            try
            {
                return Clipboard.ContainsData(ClipboardFormat) ? Clipboard.GetData(ClipboardFormat) as CopyPasteObject : null;
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                return null;
            }
        }

        /// <summary>
        /// The image file as Base64 text (empty when the file is missing).
        /// </summary>
        public static string GetStringFromImage(string imageFile)
        {
            return File.Exists(imageFile) ? Convert.ToBase64String(File.ReadAllBytes(imageFile)) : string.Empty;
        }

        /// <summary>
        /// The image of Base64 text made by GetStringFromImage.
        /// </summary>
        public static Bitmap GetImageFromString(string content)
        {
            var stream = new MemoryStream(Convert.FromBase64String(content ?? string.Empty));
            return new Bitmap(stream);
        }
    }
}
