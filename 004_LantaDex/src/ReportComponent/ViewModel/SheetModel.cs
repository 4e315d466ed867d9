/*
 * Holds one worksheet tab's state: its name, zoom, menu flag, a lazily built grid model, query
 * data storage, and the matching NPOI sheet in the workbook owned by Control. Control must be
 * assigned before SheetName is set or Sheet, SheetIndex or ModelObject are read, because each of
 * them goes through it. A rename is validated first. The workbook sheet is then rebuilt under the
 * new name at the same position, and the name is pushed into the grid model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using System.Windows;
using System.Xml.Serialization;

using LantaDex.IOC.BB.Resources;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.XlsIo;
using NPOI.Util;

using NPOI.SS.Util;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using LantaDex.IOC.BB.Model;

namespace LantaDex.ReportComponent.ViewModel
{
    /// <summary>
    /// Sheet页实体类
    /// </summary>
    public class SheetModel : INotifyPropertyChanged
    {

        public SheetModel()
        {

        }

        private string _sheetName;
        private bool isShowMenu = true;
        private double zoomFactor = 100.0;

        /// <summary>
        /// 是否显示菜单栏
        /// </summary>
        public bool IsShowMenu
        {
            get { return isShowMenu; }
            set { isShowMenu = value; RaisePropertyChanged("IsShowMenu"); }
        }

        public string SheetName
        {
            get { return _sheetName; }
            set
            {
                // Rejected values return silently without any notification: the same name, null or
                // empty, more than 30 characters, or containing \ / ? * [ ] :. A 30-character name
                // passes; a 31-character name does not.
                if (_sheetName == value) return;
                if (string.IsNullOrEmpty(value)) return;
                if (value.Length > 30) return;
                if (value.Contains('\\')) return;
                if (value.Contains('/')) return;
                if (value.Contains('?')) return;
                if (value.Contains('*')) return;
                if (value.Contains('[')) return;
                if (value.Contains(']')) return;
                if (value.Contains(':')) return;
                //改名称同名不处理
                var ws =
                    Control.TabItems.ToList().FindAll(w => w.SheetName.ToLower() == value.ToLower());
                // Matching ignores case and includes this tab, so renaming "Sheet1" to "SHEET1"
                // finds this tab and is refused. SheetName is re-announced so bound editors read
                // back the old name.
                if (ws != null && ws.Count == 1)
                {
                    MessageBox.Show(MultiLanguageUtil.GetResource("IOC_BB_RenameWorkSheetError"));

                    RaisePropertyChanged("SheetName");
                    return;
                }
                // The old name is kept because the workbook is still keyed by it.
                var lastSheetName = _sheetName;
                _sheetName = value;
                //当打开模板后，要修改sheet名称。
                var index = Control.Workbook.GetSheetIndex(lastSheetName);
                // Only a sheet already in the workbook, such as one from an opened template, is
                // rebuilt. It is copied under the new name, the original is removed, and the copy
                // is moved back to the old index.
                if (index >= 0)
                {
                    Control.Workbook.GetSheetAt(index).CopySheet(_sheetName);

                    Control.Workbook.RemoveSheetAt(index);
                    Control.Workbook.SetSheetOrder(_sheetName, index);
                }
                Model.SheetName = _sheetName;
                RaisePropertyChanged("SheetName");
            }
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local prevents a null call if it is unsubscribed between
            // the check and the invoke.
            var prop = this.PropertyChanged;
            if (prop != null)
                prop(this, new PropertyChangedEventArgs(propertyName));
        }

        private GridModel _gridModel;

        /// <summary>
        /// 格子模型
        /// </summary>
        public GridModel Model
        {
            get
            {
                // Built and initialised by ImportExcelToGrid on first read; a model passed to the
                // setter skips that initialisation.
                if (_gridModel == null)
                {
                    _gridModel = new GridModel();
                    ImportExcelToGrid.InitModelInstance(_gridModel);
                }
                return _gridModel;
            }
            set
            {
                _gridModel = value;
                RaisePropertyChanged("Model");
            }
        }

        private ISheet sheet;

        public ISheet Sheet
        {
            get
            {
                // Resolved by name on every read, so it follows renames; a missing sheet is
                // created from the grid model. The field holds only the last result.
                sheet = Control.Workbook.GetSheet(SheetName);
                if (sheet == null)
                {
                    sheet = Control.InitSheet(SheetName, Model);
                }
                return sheet;
            }
        }


        private DataTable _dtStorage;

        public DataTable DtStorage
        {
            // These storage getters create an empty object on first read; assigning null makes the
            // next read create a fresh one.
            get { return _dtStorage ?? (_dtStorage = new DataTable()); }
            set { _dtStorage = value; }
        }

        private DataSet _dsStorage;

        public DataSet DsStorage
        {
            get { return _dsStorage ?? (_dsStorage = new DataSet()); }
            set { _dsStorage = value; }
        }

        private DataSet _subDsStorage;

        public DataSet SubDsStorage
        {
            get { return _subDsStorage ?? (_subDsStorage = new DataSet()); }
            set { _subDsStorage = value; }
        }

        private ExternalDataModel _externalData;

        public ExternalDataModel ExternalData
        {
            get { return _externalData ?? (_externalData = new ExternalDataModel()); }
            set { _externalData = value; }
        }

        private List<ExternalDataModelExt> _externalDataSet;

        public List<ExternalDataModelExt> ExternalDataSet
        {
            get { return _externalDataSet ?? (_externalDataSet = new List<ExternalDataModelExt>()); }
            set { _externalDataSet = value; }
        }

        public int SheetIndex
        {
            get
            {
                // -1 when this instance is not in Control.TabItems.
                return Control.TabItems.IndexOf(this);
            }
        }

        /// <summary>
        /// sheet对应modelobject
        /// </summary>
        public ModelObject ModelObject
        {
            // Assumes Control.ModelObject is ordered the same way as TabItems.
            get { return Control.ModelObject[SheetIndex]; }
        }

        /// <summary>
        /// 页面显示比例
        /// </summary>
        public double ZoomFactor
        {
            get
            {
                return zoomFactor;
            }
            set
            {
                zoomFactor = value;
                RaisePropertyChanged("ZoomFactor");
            }
        }

        /// <summary>
        /// 当前操作对象
        /// </summary>
        /// <value>The control.</value>
        public DiaViewMainControl Control { get; set; }
        /// <summary>
        /// bb view数据源 用LinQ查询对象
        /// </summary>
        [XmlIgnore]
        public List<LantaDex.IOC.BB.Model.SqlConfig.HmiClientReportSqlConfig> SqlConfigs { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
