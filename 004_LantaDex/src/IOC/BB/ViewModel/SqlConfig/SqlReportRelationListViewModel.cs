/*
 * Lists every report as a RefReportRow so the user can link the given SQL config to a sheet cell
 * of each report. InitRows matches the config's existing references to reports and removes
 * references whose report or sheet is gone. Save_Execute applies the checked and unchecked rows to
 * the config and then persists through the repository.
 */
using LantaDex.IOC.BB.Model.SqlConfig;
using Delta.Windows.ControlCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class SqlReportRelationListViewModel : NotificationObject
    {
        private readonly IReportInfoProvider _reportInfoProvider;
        private readonly ISqlConfigRepository _repository;
        private readonly ReportSqlConfig _model;
        public event EventHandler Saved;

        public SqlReportRelationListViewModel(IReportInfoProvider reportInfoProvider, ISqlConfigRepository repository, ReportSqlConfig model)
        {
            this.SaveCommand = new DelegateCommand(Save_Execute, p=>true);
            _reportInfoProvider = reportInfoProvider;
            _repository = repository;
            _model = model;
            InitRows(_model);
        }

        public void InitRows(ReportSqlConfig m)
        {
            Rows = new ObservableCollection<RefReportRow>();
            // ToDictionary throws if two references share a ReportId. Entries still left in dict
            // after the loop are references with no matching report and sheet.
            var dict = m.ReportRefs.ToDictionary(it => it.ReportId, it => it);
            _reportInfoProvider.GetReportInfos().ForEach(it =>
            {
                if (dict.TryGetValue(it.Id, out var r) && it.SheetInfos.Find(s => s.Id == r.SheetId) != null)
                {
                    Rows.Add(new RefReportRow(r, it));
                    dict.Remove(it.Id);
                }
                else
                {
                    // An unlinked report gets a new reference with no SqlConfigId, so its row
                    // starts unchecked. It defaults to the first sheet (or "" if there is none),
                    // row 1 and column 1.
                    var sheetId = it.SheetInfos.Count > 0 ? it.SheetInfos[0].Id : "";
                    Rows.Add(new RefReportRow(new ReportSqlReference { ReportId = it.Id, SheetId = sheetId,ColumnIndex=1,RowIndex=1}, it));
                }
            });

            DeleteUnusedRefs(m, dict);
        }

        private void DeleteUnusedRefs(ReportSqlConfig m, Dictionary<string, ReportSqlReference> dict)
        {
            if (dict.Count > 0)
            {
                foreach (var d in dict.Values)
                {
                    m.DeleteRef(d);
                }
                
                // Persists by loading and then saving the repository data, and does so only when a
                // reference was removed.
                var model = _repository.Load();
                _repository.Save(model);
            }
        }

        private void Save_Execute(object obj)
        {
            // Any row with validation errors cancels the whole save without showing a message.
            if (Rows.Any(it => it.HasErrors))
            {
                return;
            }

            foreach (var r in Rows)
            {
                if (r.IsCheck)
                {
                    SqlConfigOptions.Mapper.Map(r, r.Model);
                    // A reference without a SqlConfigId is new and is added to the config.
                    // Existing references were already updated in place by the mapping.
                    if (string.IsNullOrEmpty(r.Model.SqlConfigId))
                    {
                        _model.AddRef(r.Model);
                    }
                }
                else if (r.Model.SqlConfigId == _model.Id)
                {
                    _model.DeleteRef(r.Model);
                }
            }

            var model = _repository.Load();
            _repository.Save(model);
            Saved?.Invoke(this, EventArgs.Empty);
        }

        public ICommand SaveCommand { get; set; }
        public ObservableCollection<RefReportRow> Rows { get; set; }
    }
}
