/*
 * Puts base64-encoded images into a grid model. Each index/base64 pair selects the n-th image-tag
 * cell of the template. That cell is sized from the grid's column widths and row heights, its
 * named graphic span is replaced, and the span's style shows the decoded bitmap. The matched
 * cells, now carrying size and raw bytes, are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.SerializeTemplate;
using System.IO;

namespace LantaDex.RENNOTIX.BB.XlsIo.Import
{
    class SetCellImage
    {
        public List<CellInfo> SetCellBase64Images(string[] imageIndexArray, string[] base64Array, GridModel gridModel, ModelObject modelObject)
        {
            List<CellInfo> cellList = new List<CellInfo>();

            // Pairs are matched by position. Extra entries in the longer array are ignored, and if
            // either array is empty the result is empty.
            int arraycount = (base64Array.Count() > imageIndexArray.Count()) ? imageIndexArray.Count() : base64Array.Count();
            if (arraycount == 0)
            {
                return cellList;
            }

            var gcollection = gridModel.GraphicModel.GraphicCells;

            for (var i = 0; i < arraycount; i++)
            {
                // Decoding comes before the index is parsed, so malformed base64 throws a
                // FormatException even when the index is not a number. Entries with a non-numeric
                // index or no matching cell are skipped.
                var base64 = Convert.FromBase64String(base64Array[i]);

                if (int.TryParse(imageIndexArray[i], out int imageIndex))
                {
                    var cell = GetImageCellInfo(imageIndex, modelObject);
                    if (cell != null)
                    {
                        cellList.Add(cell);

                        UpdateImageSize(gridModel, cell);

                        // The span is named by the image index, so an earlier span for the same
                        // index is removed first. Any entry the collection treats as equal to the
                        // new span is also removed before it is added.
                        GraphicCellSpanInfo gs = gcollection.Find(x => x.Name == imageIndex.ToString());
                        if (gs != null)
                        {
                            gcollection.Remove(gs);
                        }
                        gs = new GraphicCellSpanInfo(cell.RowIndex, cell.ColumnIndex, cell.Width, cell.Height);
                        if (gcollection.Contains(gs))
                        {
                            gcollection.Remove(gs);
                        }
                        gs.Name = imageIndex.ToString();
                        gcollection.Add(gs);

                        // The style found through the new span's CellSpanIndex turns into a
                        // disabled, borderless ImageCell holding the bitmap.
                        GraphicStyleInfo gd = gridModel.GraphicModel[gs.CellSpanIndex];
                        gd.CellType = "ImageCell";
                        gd.CellName = gs.Name;
                        BitmapImage img = new BitmapImage();
                        img.BeginInit();
                        img.StreamSource = new MemoryStream(base64);
                        img.EndInit();
                        gd.CellValue = img;
                        gd.Enabled = false;
                        gd.BorderThickness = new System.Windows.Thickness(0);

                        cell.ImageBinary = base64;
                    }
                }
            }
            return cellList;
        }

        /// <summary>
        /// Sums the widths of columns Left to Right and the heights of rows Top to Bottom, both
        /// inclusive; columns 2–3 with widths 64 and 80 give 144.
        /// </summary>
        private void UpdateImageSize(GridModel gridModel, CellInfo cell)
        {
            double width = 0;
            var colSizes = gridModel.ColumnWidths;
            for (int c = cell.Left; c <= cell.Right; c++)
            {
                width += colSizes[c];
            }

            var height = 0d;
            var rowSizes = gridModel.RowHeights;
            for (int r = cell.Top; r <= cell.Bottom; r++)
            {
                height += rowSizes[r];
            }

            cell.Width = width;
            cell.Height = height;
        }

        /// <summary>
        /// imageIndex is 1-based and counts the cells whose tag field, read after the first
        /// character, is "Image", in the order of modelObject.Cells. Index 2 returns the second
        /// such cell. An index of 0 or past the last image cell returns null.
        /// </summary>
        private CellInfo GetImageCellInfo(int imageIndex, ModelObject modelObject)
        {
            int imgNum = 1;
            if (modelObject == null || imageIndex < 0)
            {
                return null;
            }
            foreach (var item in modelObject.Cells)
            {
                var strVal = item.Value;
                if (!string.IsNullOrEmpty(strVal)  && strVal.Length >= 1)
                {
                    var imgVal = ParseRealTimeVariableUtil.GetFieldFromTag(strVal.Substring(1));
                    if (imgVal == "Image")
                    {
                        if (imageIndex == imgNum)
                        {
                            return item;
                        }
                        imgNum++;
                    }
                }
            }
            return null;
        }
    }
}
