/*
 * Backs the template selection page of the new-project wizard. Its TemplateList becomes the same
 * collection as TemplateManager.TemplateList and is refilled from
 * TemplateManager.sourceTemplateList whenever the list is reset or filtered, after which the first
 * entry is selected. The constructor also drops entries whose archive is missing and saves the
 * result. Selecting an entry switches the preview and configuration panels, and the window size
 * properties keep a minimum of 1024 by 720.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LantaDex.RTDB.Config.Common;
using DVStudio.Resources;
using SCADA.HMI.Windows.Common;
using Delta.Windows.ControlCommon;

using DVStudio.WindowSearchAndReplace.WindowControl.Command;
namespace DVStudio.ViewModel.Wizard
{
    public class TemplateViewModel : NotificationObject
    {
        /// <summary>
        /// Filter text; FilterTemplate reads this field, so setting SearchKey alone does not
        /// refilter the list.
        /// </summary>
        private string searchKey;
        /// <summary>
        /// Cleared through SearchContentGotFocusCmd while the search box has focus and set again by
        /// SearchContentLostFocusCmd when it leaves.
        /// </summary>
        private bool isFocusOKButton = true;
        private Visibility _configVisibility = Visibility.Collapsed;
        private Visibility _previewVisibility = Visibility.Collapsed;
        private TemplateItem _SelectItem;
        private double _windowWidth;
        private double _windowHeigth;

        public ObservableCollection<TemplateItem> TemplateList { get; set; }

        public string SearchKey
        {
            get
            {
                return this.searchKey;
            }
            set
            {
                this.searchKey = value;
                this.RaisePropertyChanged(() => SearchKey);
            }
        }

        public bool IsFocusOKButton
        {
            get
            {
                return isFocusOKButton;
            }
            set
            {
                isFocusOKButton = value;
                this.RaisePropertyChanged(() => IsFocusOKButton);
            }
        }

        public RelayCommand SearchContentGotFocusCmd { get; set; }

        public RelayCommand SearchContentLostFocusCmd { get; set; }


        public TemplateViewModel()
        {
            // Starts from the primary screen size with the same floors as the setters: an 800 by
            // 600 screen yields 1024 by 720.
            _windowWidth = SystemParameters.PrimaryScreenWidth;
            _windowHeigth = SystemParameters.PrimaryScreenHeight;
            //设置默认页面的最小宽高
            if (_windowWidth < 1024)
            {
                _windowWidth = 1024;
            }
            if (_windowHeigth < 720)
            {
                _windowHeigth = 720;
            }
            // Must run before the pruning below, which reads TemplateList; on first use it also
            // binds this list to the manager's shared collection.
            ResetTemplateList();//重置选择项，防止每次打开新建模板都只保留上一次的，不会有新模板在界面显示


            //移除不存在的配置
            List<TemplateItem> items = new List<TemplateItem>();
            foreach (TemplateItem templateItem in this.TemplateList)
            {
                // User-defined entries need <name>.zip beside the index; imported entries need
                // <name>\template.zip, and that path is stored in TemplatePath for
                // CreateProjectFromTemplate.
                if (templateItem != null && templateItem.Type == TemplateType.UserDefined && !File.Exists(Path.Combine(Path.GetDirectoryName(TemplateManager.DefaultSavePath), templateItem.Name + ".zip")))
                {
                    items.Add(templateItem);
                }
                if (templateItem.Type == TemplateType.Imported)
                {
                    string templatePath = Path.Combine(Path.GetDirectoryName(TemplateManager.DefaultSavePath) + "\\" + templateItem.Name, "template.zip");
                    templateItem.TemplatePath = templatePath;
                    if (!File.Exists(templatePath))
                    {
                        items.Add(templateItem);
                    }
                }
            }
            // Removals are collected first because the list cannot change while it is enumerated;
            // the pruned list is then saved as the index.
            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    TemplateList.Remove(item);
                }
                TemplateManager.Save(TemplateList, TemplateManager.DefaultSavePath);
            }

            //第一个选项是选择项
            SelectItem = this.TemplateList[0];
            this.DeleteTemplateCommand = new ButtonDelegateCommand((o) => { this.DeleteTemplate(); }, (o) => { return this.CanDeleteTemplate(); });
            this.FilterTemplateCommand = new ButtonDelegateCommand((o) => { this.FilterTemplate(); }, (o) => { return this.CanFilterTemplate(); });
            this.SearchContentGotFocusCmd = new RelayCommand((o) => { this.IsFocusOKButton = false; }, (o) => { return true; });
            this.SearchContentLostFocusCmd = new RelayCommand((o) => { IsFocusOKButton = true; }, (o) => { return true; });
        }

        public TemplateItem SelectItem
        {
            get
            {
                return this._SelectItem;
            }
            set
            {
                // Panels change only for a new value: Imported shows the preview and leaves the
                // configuration panel as it was, the windowed built-in shows both, and every other
                // type hides both.
                if (value != this._SelectItem)
                {
                    this._SelectItem = value;
                    this.RaisePropertyChanged(() => SelectItem);
                    if (SelectItem != null)
                    {
                        switch (SelectItem.Type)
                        {
                            case TemplateType.Imported:
                                PreviewVisibility = Visibility.Visible;
                                break;
                            case TemplateType.Window:
                                PreviewVisibility = Visibility.Visible;
                                ConfigVisibility = Visibility.Visible;
                                break;
                            default:
                                PreviewVisibility = Visibility.Collapsed;
                                ConfigVisibility = Visibility.Collapsed;
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取或设置配置的可见性
        /// </summary>
        public Visibility ConfigVisibility
        {
            get
            {
                return this._configVisibility;
            }
            set
            {
                if (value != this._configVisibility)
                {
                    this._configVisibility = value;
                    this.RaisePropertyChanged(() => this.ConfigVisibility);
                }
            }
        }
        public Visibility PreviewVisibility
        {
            get
            {
                return this._previewVisibility;
            }
            set
            {
                if (value != this._previewVisibility)
                {
                    this._previewVisibility = value;
                    this.RaisePropertyChanged(() => this.PreviewVisibility);
                }
            }
        }

        /// <summary>
        /// 获取或设置页面宽度
        /// </summary>
        public double WindowWidth
        {
            get
            {
                return this._windowWidth;
            }
            set
            {
                //最小1024
                if (value < 1024)
                {
                    value = 1024;
                }
                // Values are clamped before comparison, so setting 800 stores 1024 and raises a
                // change only if the width was not already 1024.
                if (value != this._windowWidth)
                {
                    this._windowWidth = value;
                    this.RaisePropertyChanged(() => this.WindowWidth);
                }
            }
        }
        public double WindowHeigth
        {
            get
            {
                return this._windowHeigth;
            }
            set
            {
                //最小720
                if (value < 720)
                {
                    value = 720;
                }
                if (value != this._windowHeigth)
                {
                    this._windowHeigth = value;
                    this.RaisePropertyChanged(() => this.WindowHeigth);
                }
            }
        }

        public ICommand DeleteTemplateCommand { get; set; }

        public ICommand FilterTemplateCommand { get; set; }

        /// <summary>
        /// After a Yes in the confirmation box, TemplateManager.Remove deletes the entry from the
        /// master list, the index and disk; it is then taken out of this list and the first
        /// remaining entry is selected. Built-in entries are never deleted, and CanDeleteTemplate
        /// disables the command for them.
        /// </summary>
        private void DeleteTemplate()
        {
            if (SelectItem != null)
            {
                var item = SelectItem;
                if (item != null && (item.Type == TemplateType.UserDefined || item.Type == TemplateType.Imported))
                {
                    if (MessageBox.Show(string.Format(Resource.TemplateDeleteInfo, item.Name), Resource.MessageBoxHeader, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        TemplateManager.Remove(item.Name);
                        TemplateList.Remove(item);
                        if (TemplateList.Count > 0)
                        {
                            SelectItem = TemplateList[0];
                        }
                    }
                }
            }
        }

        private bool CanDeleteTemplate()
        {
            if (SelectItem != null)
            {
                var item = SelectItem;
                if (item != null && (item.Type == TemplateType.UserDefined || item.Type == TemplateType.Imported))
                {
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the full list before filtering, so each search starts from every template. The
        /// match is a case-sensitive substring test on Name: key "Line" keeps "Line1" but drops
        /// "line2", and an empty key keeps all.
        /// </summary>
        private void FilterTemplate()
        {
            ResetTemplateList();
            if (!string.IsNullOrEmpty(this.searchKey))
            {
                var removeList = this.TemplateList.Where(p => !p.Name.Contains(this.searchKey)).ToList();
                foreach (TemplateItem item in removeList)
                {
                    TemplateList.Remove(item);
                }
            }
            if (TemplateList.Count > 0)
            {
                SelectItem = TemplateList[0];
            }
        }

        private bool CanFilterTemplate()
        {
            return true;
        }

        /// <summary>
        /// Clears the list item by item and refills it with the same item objects from
        /// sourceTemplateList, so entries added or removed through the manager show up on the next
        /// reset. Because this list is the manager's TemplateList instance, the manager's earlier
        /// contents are replaced too.
        /// </summary>
        private void ResetTemplateList()
        {
            if (this.TemplateList == null)
            {
                this.TemplateList = TemplateManager.TemplateList;
            }
            while (this.TemplateList.Count > 0)
            {
                this.TemplateList.Remove(this.TemplateList[0]);
            }
            foreach (TemplateItem item in TemplateManager.sourceTemplateList)
            {
                this.TemplateList.Add(item);
            }
        }
    }
}
