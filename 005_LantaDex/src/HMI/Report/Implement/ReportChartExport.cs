/*
 * Exports a report template to a workbook file. The string overloads take images as '|'-separated
 * chunks of comma-separated decimal bytes and convert them to byte arrays. One path fills every
 * sheet model's formula cells with live values from IGetData and saves all sheets. The other path
 * passes a DataTable and only the first sheet model to ReportExcelWorksheet. Both paths also pass
 * the path of the ConstStatic.Xls file with the template's base name in the template's folder.
 */
using LantaDex.ReportComponent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using LantaDex.ReportComponent.SerializeTemplate;
using System.Text.RegularExpressions;
using LantaDex.HMI.Core;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Helper;
using System.Data;
using DIAView.Common.Helpers;

namespace LantaDex.HMI.Report.Implement
{
    internal static class ReportChartExport
    {
        /// <summary>
        /// Fills template cells in place. In each cell that starts with "=" or "#", every
        /// GetNumValue call becomes a live value or the trigger time, or marks the cell as an
        /// image. Images go out in cell order, one per "Image" call, from images.
        /// </summary>
        private static void ModelObjectFixedCells(ModelObject mObject, byte[][] images, IGetData data)
        {
            int imageIndex = 0;
            foreach (CellInfo cell in mObject.Cells)
            {
                string cellValue = cell.Value;
                if (string.IsNullOrEmpty(cellValue) == false && cellValue.Length >= 1)
                {
                    if (cellValue.StartsWith("=") || cellValue.StartsWith("#"))
                    {
                        // Matches one or more '=' or '#' characters, then GetNumValue( with a
                        // quoted argument and a closing parenthesis. The "type" group is the whole
                        // call including its prefix, and the argument may not contain '='.
                        Regex reg = new Regex(@"(?<type>[=#]+GetNumValue\((['""]+)([^=]+)(['""]+)\))");
                        foreach (Match match in reg.Matches(cellValue))
                        {
                            string functionValue = match.Groups["type"].Value;
                            // Only one prefix character is dropped before the call text is
                            // resolved to a path.
                            string path = RTVFunctionEngine.GetInstance().GetObjectField(functionValue.Substring(1));
                            if (path == "Image")
                            {
                                cell.IsImage = true;
                                // Image calls beyond the length of images still mark the cell as
                                // an image but leave ImageBinary unset.
                                if (images != null && imageIndex <= images.Length - 1)
                                {
                                    cell.ImageBinary = images[imageIndex];
                                    imageIndex++;
                                }
                            }
                            else if (path == "TriggerTime")
                            {
                                // Replace changes every occurrence of the same call text, and the
                                // time uses a fixed format.
                                cellValue = cellValue.Replace(functionValue, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                            }
                            else
                            {
                                // A null value leaves the call text in the cell unchanged.
                                object value = data.GetVariableValue(path);
                                if (value != null)
                                {
                                    cellValue = cellValue.Replace(functionValue, value.ToString());
                                }
                            }
                        }
                        // The deserialized model is changed in place and then saved by the caller.
                        cell.Value = cellValue;
                    }
                }
            }
        }

        /// <summary>
        /// Parses decimal byte values separated by commas; for example, "1,2,255" gives {1, 2,
        /// 255}. A non-numeric part throws FormatException and a value above 255 throws
        /// OverflowException.
        /// </summary>
        private static byte[] GetByteArray(string shex)
        {
            string[] strArray = shex.Split(',');
            List<byte> lbyteArr = new List<byte>();
            foreach (string s in strArray)
            {
                lbyteArr.Add(Convert.ToByte(s, 10));
            }
            return lbyteArr.ToArray();
        }

        internal static void ExportDataByTemplate(string fileName, string templateName, string imageBytes, IGetData data)
        {
            byte[][] images = null;
            if (!string.IsNullOrEmpty(imageBytes))
            {
                // Each '|'-separated chunk becomes one image, in order.
                string[] splitImage = imageBytes.Split('|');
                images = new byte[splitImage.Length][];
                for (int i = 0; i < splitImage.Length; i++)
                {
                    images[i] = GetByteArray(splitImage[i]);
                }
            }

            ExportDataByTemplate(fileName, templateName, images, data);
        }

        internal static void ExportDataByTemplate(string fileName, string templateName, byte[][] images, IGetData data)
        {
            List<ModelObject> objects = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateName).SheetModelObjects;
            // A template with no sheet models produces no file and no error.
            if (objects == null || objects.Count == 0)
            {
                return;
            }
            // Exceptions from filling or saving end the export here and are passed on to the
            // caller.
            try
            {
                ReportExcelWorksheet instance = new ReportExcelWorksheet();
                foreach (ModelObject modelObject in objects)
                {
                    ModelObjectFixedCells(modelObject, images, data);
                }
                // For example, "reports/daily.rpt" gives "reports/daily" plus ConstStatic.Xls.
                string iFileName = Path.GetFileNameWithoutExtension(templateName);
                string iTemplateName = Path.Combine(Path.GetDirectoryName(templateName), iFileName + ConstStatic.Xls);
                instance.SaveToWorkSheet(objects, fileName, iTemplateName);
            }
            catch
            {
                throw;
            }
        }

        internal static void ExportDataByTemplate(string fileName, string templateName, DataTable dt, string imageBytes)
        {
            byte[][] images = null;
            if (!string.IsNullOrEmpty(imageBytes))
            {
                string[] splitImage = imageBytes.Split('|');
                images = new byte[splitImage.Length][];
                for (int i = 0; i < splitImage.Length; i++)
                {
                    images[i] = GetByteArray(splitImage[i]);
                }
            }
            ExportDataByTemplate(fileName, templateName, dt, images);
        }

        /// <summary>
        /// Only the first sheet model is exported together with the table. When there are no
        /// models, nothing is written.
        /// </summary>
        internal static void ExportDataByTemplate(string fileName, string templateName, DataTable dt, byte[][] images)
        {
            List<ModelObject> objects = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateName).SheetModelObjects;
            if (objects != null && objects.Count > 0)
            {
                string iFileName = Path.GetFileNameWithoutExtension(templateName);
                string iTemplateName = Path.Combine(Path.GetDirectoryName(templateName), iFileName + ConstStatic.Xls);

                ReportExcelWorksheet instance = new ReportExcelWorksheet();
                instance.SaveToWorkSheet(fileName, objects[0], dt, images, iTemplateName);
            }
        }
    }
}
