/*
 * Bridges calls from the JavaScript in the designer's web page to the view model given to the
 * constructor. Most members pass their arguments unchanged to one view model method and return its
 * result, so behaviour and failures come from the view model. The two image selectors first
 * rewrite backslashes in the returned path to forward slashes. DefaultLanguage is the one member
 * that does not touch the view model; it reads application settings. The only state is the view
 * model reference, which is set once at construction.
 */
using LantaDex.HMI.WebDesigner.ViewModel;
using System.Configuration;
namespace LantaDex.HMI.WebDesigner.Warpper
{
    public class JSCallBackAdapter
    {
        #region Fields
        /// <summary>
        /// 需要调用的视图模型对象
        /// </summary>
        private WEBHMIDesignControlViewModel _viewModel;
        #endregion
        /// <summary>
        /// 需要调用的视图模型对象
        /// </summary>
        public JSCallBackAdapter(WEBHMIDesignControlViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Jave Script 中调用的保存方法的封装
        /// </summary>
        public void save(string data)
        {
            _viewModel.SaveFile(data);
        }

        /// <summary>
        /// 通知工作流程中心画面渲染处理结束方法的封装
        /// </summary>
        public void notifyDrawned()
        {
            _viewModel.NotifyDrawned();
        }

        /// <summary>
        /// 通知窗口属性是否修改
        /// </summary>
        public void NotifyWindowChangeState(bool state)
        {
            _viewModel.UpdateSaveCommandStatus(state);
        }

        /// <summary>
        /// The string argument is handed over as is; any parsing of it happens in the view model.
        /// </summary>
        public void updateCommandStatus(string str)
        {
            _viewModel.UpdateCommandStatus(str);
        }

        public void updateUndoManagerStatus(string str)
        {
            _viewModel.UpdateUndoCommandStatus(str);
        }

        /// <summary>
        /// Returns the view model's verdict directly, so the script gets a plain boolean for the
        /// name check.
        /// </summary>
        public bool checkWindowNameIsLegal(string name)
        {
            return _viewModel.NameIsLegal(name);
        }

        public bool changeWindowFileName(string name)
        {
            return _viewModel.ReplaceName(name);
        }

        public string selectImage(string imagePath)
        {
            // A null argument becomes an empty string, so GetImagePath always receives a non-null
            // string.
            imagePath = string.IsNullOrEmpty(imagePath) ? string.Empty : imagePath;
            string path = _viewModel.GetImagePath(true, imagePath);
            // Separators are converted for use in the page, e.g. "images\\pump.png" is returned as
            // "images/pump.png".
            return path.Replace("\\",@"/");
        }

        public string selectDefaultImage(string imgName)
        {
            // Unlike selectImage, the name is passed without null normalisation before the same
            // separator rewrite.
            string path = _viewModel.GetDefaultImagePath(imgName);
            return path.Replace("\\", @"/");
        }

        public string GetGalleryClassifications()
        {
            return _viewModel.GetGalleryClassifications();
        }

        public void AddGroupToGallery(string CategoryName,string GroupName,string GroupData)
        {
            _viewModel.AddGroupToGallery(CategoryName, GroupName, GroupData);
        }

        /// <summary>
        /// When script omits the last argument, the view model is called with isExtendProperty set
        /// to false.
        /// </summary>
        public string CallScriptEditor(string scriptString, string allObjectofWindow, bool isExtendProperty = false)
        {
            return _viewModel.CallScriptEditor(scriptString, allObjectofWindow, isExtendProperty);
        }

        public string CallExpressionEditor(string expString)
        {
            return _viewModel.CallExpressionEditor(expString);
        }

        public string CallHistoryVariableBrowser(string expString,string itemLsit)
        {
            return _viewModel.CallHistoryVariableBrowser(expString,itemLsit);
        }

        public string CallSecurityArea(string expString)
        {
            return _viewModel.CallSecurityArea(expString);
        }

        public string CallVariableBrowser(string expString, string filterType)
        {
            return _viewModel.CallVariableBrowser(expString, filterType);
        }

        public string CloseWindowSelector(string windowList)
        {
            return _viewModel.CloseWindowSelector(windowList);
        }

        public string OpenAndCloseOthersWindowSelector(string windowList)
        {
            return _viewModel.OpenAndCloseOthersWindowSelector(windowList);
        }

        public string OpenWindowSelector(string windowList)
        {
            return _viewModel.OpenWindowSelector(windowList);
        }

        public bool SaveImageFiles(string filePathList)
        {
            return _viewModel.SaveImageFiles(filePathList);
        }

        /// <summary>
        ///获取报表模板列表
        /// </summary>
        public string GetReportList()
        {
            return _viewModel.GetReportList();
        }

        /// <summary>
        ///获取报表模板中的内容
        /// </summary>
        public string GetTemplateContent(string reportName)
        {
            return _viewModel.GetTemplateContent(reportName);
        }
        /// <summary>
        ///获取excel模板
        /// </summary>
        public string GetExcelContent(string reportName)
        {
            return _viewModel.GetExcelContent(reportName);
        }

        /// <summary>
        /// Read from configuration on every access rather than cached, so a changed setting is seen
        /// on the next read.
        /// </summary>
        public string DefaultLanguage
        {
            get
            {
                // The appSettings indexer returns null when the "DefaultLanguage" key is absent.
                return System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"];
            }
        }

        public void ZoomIn()
        {
            _viewModel.ZoomIn();
        }

        public void ZoomOut()
        {
            _viewModel.ZoomOut();
        }

        public void UpdatePanModeStatus(bool state)
        {
            _viewModel.UpdatePanModeStatus(state);
        }

        public void UpdateWindowNode(string windowNodeStr)
        {
            _viewModel.UpdateWindowNode(windowNodeStr);
        }

        public void ShowDVTool(bool isShowShowDevTools)
        {
            _viewModel.ShowDevTools(isShowShowDevTools);
        }

        public void CallPasteFunc()
        {
            _viewModel.CallPasteFunc();
        }

    }
}
