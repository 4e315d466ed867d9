/*
 * Backs a template preview: two commands step through the preview images of the selected template
 * and publish the current image path for binding. The caller must set SelectTemplateItem and
 * PicIndex first, and the commands' can-execute checks keep the index inside the image list.
 */
namespace DVStudio.ViewModel.Wizard
{
    using Delta.Windows.ControlCommon;
    using DVStudio.WindowSearchAndReplace.WindowControl.Command;
    using System;
    using System.Collections.Generic;

    public class PreviewTemplateViewModel : NotificationObject
    {
        public string _PicSoucePath;
        public RelayCommand ShowPreviousCommand { get; set; }
        public RelayCommand ShowNextCommand { get; set; }

        public PreviewTemplateViewModel()
        {
            // Each command moves PicIndex by one and is enabled only while a neighbouring image
            // exists. With four images, previous is disabled at index 0 and next at index 3.
            ShowPreviousCommand = new RelayCommand(
                o =>
                { SwitchPreviousPic(); },
                o => { return IsCanSwitchPrevious(); }
                );

            ShowNextCommand = new RelayCommand(
                o =>
                { SwitchNextPic(); },
                o => { return IsCanSwitchNext(); }
                );
        }

        public int PicIndex { get; set; }
        public TemplateItem SelectTemplateItem { get; set; }

        public string PicSoucePath
        {
            get
            {
                return _PicSoucePath;
            }
            set
            {
                _PicSoucePath = value;
                // Raising the change lets the bound image follow each step.
                RaisePropertyChanged(() => PicSoucePath);
            }
        }

        private void SwitchPreviousPic()
        {
            List<PreviewImg> imgList = this.SelectTemplateItem.PreViewImgs;
            PicSoucePath = imgList[--this.PicIndex].SourcePath;
        }

        private bool IsCanSwitchPrevious()
        {
            return this.PicIndex > 0;
        }

        private void SwitchNextPic()
        {
            List<PreviewImg> imgList = this.SelectTemplateItem.PreViewImgs;
            PicSoucePath = imgList[++this.PicIndex].SourcePath;
        }

        private bool IsCanSwitchNext()
        {
            return this.PicIndex < this.SelectTemplateItem.PreViewImgs.Count - 1;
        }
    }

    /// <summary>
    /// Describes a template, and TemplateItem takes its name, summary, version, category and
    /// preview images from it.
    /// </summary>
    public class TemplateConfig
    {
        public string TemplateName { get; set; }
        public string Lang { get; set; }
        public string VersionNo { get; set; }
        public string Category { get; set; }
        public string Summary { get; set; }
        public int FileSize{ get; set; }

        public List<PreviewImg> PreviewImgs { get; set; }
    }

    public class PreviewImg
    {
        public int Index { get; set; }
        public string SourcePath { get; set; }
    }
}
