/*
 * Puts an image from a chosen file into the active grid's current cell as a graphic cell. A span
 * entry for the cell is added to the grid's graphic model, and its style is marked as an image
 * cell. The file's bytes are then loaded into a BitmapImage, which becomes the style's value.
 */
using System.Runtime.InteropServices;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;

namespace LantaDex.ReportComponent.Commands
{
	public class InsertImageCommand : CommandBase<DiaViewMainControl>
	{
        [DllImport("gdi32")]
        public static extern bool DeleteObject(IntPtr hObject);

        public InsertImageCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            var cu = this.AssociatedControl.ActiveGrid.CurrentCell;
            // A missing current cell, or one in header row 0 or column 0, ends the command before
            // any dialog is shown.
            if (cu == null)
                return;
            if (cu.RowIndex == 0 || cu.ColumnIndex == 0)
                return;


            var dlg = new OpenFileDialog();
            dlg.Title = GetResource("System_Common_Open");
            dlg.Filter = "Supported Image Types (*.jpg, *.gif, *.bmp)|*.jpg;*.gif;*.bmp|JPEG Image|*.jpg|GIF Image|*.gif|BITMAP Image|*.bmp";
            DIAView.Common.Helpers.MessageBoxManager.BeginForSaveLanguage();
            var dialogResult = dlg.ShowDialog();
            DIAView.Common.Helpers.MessageBoxManager.EndForSaveLanguage();
            if (dialogResult == true)
            {
                var aa = new GraphicCellSpanInfo(cu.RowIndex, cu.ColumnIndex, 300d, 500d);
                // The entry is added only if the graphic-cell collection holds no equal entry.
                // Otherwise the chosen file is ignored.
                if (!this.AssociatedControl.ActiveGrid.Model.GraphicModel.GraphicCells.Contains(aa))
                {
                    this.AssociatedControl.ActiveGrid.Model.GraphicModel.GraphicCells.Add(aa);
                    var cellIndex = aa.CellSpanIndex;
                    var style = this.AssociatedControl.ActiveGrid.Model.GraphicModel[cellIndex];
                    style.CellType = "ImageCell";
                    style.CellName = aa.Name;

                    // FileShare.ReadWrite lets a file that another program holds open for writing
                    // still be read.
                    BinaryReader br = new BinaryReader(File.Open(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                    FileInfo fileInfo = new FileInfo(dlg.FileName);
                    byte[] filebytes = br.ReadBytes((int)fileInfo.Length);
                    // The reader is closed once all bytes are in memory. The bitmap then decodes
                    // from a MemoryStream, so the file is not kept open.
                    br.Close();
                    var bmpResult = new BitmapImage();
                    bmpResult.BeginInit();
                    bmpResult.StreamSource = new MemoryStream(filebytes);
                    bmpResult.EndInit();
                    style.CellValue = bmpResult;
                    style.BorderThickness = new Thickness(0);
                    // The whole grid is redrawn so the new image appears.
                    this.AssociatedControl.ActiveGrid.Model.InvalidateVisual(true);
                }
            }
			// Reached whenever a usable current cell exists, so the flag is set even when the
			// dialog was cancelled.
			this.AssociatedControl.IsChange = true;
        }
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            else
            {
                return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
            }
        }
    }
}
