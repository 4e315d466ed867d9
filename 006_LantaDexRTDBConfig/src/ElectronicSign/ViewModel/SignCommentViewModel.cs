/*
 * Holds the electronic-signature comment settings in two parallel lists: the SignCommentData
 * loaded from the repository and the SignCommentRow wrappers shown in the grid. Each edit changes
 * both lists at the same position and marks the model as changed. Import reads rows from an Excel
 * file and appends them by replacing Rows with a new collection. Save validates every row and
 * writes the data back through the repository only if no row has errors.
 */
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.ElectronicSignature;
using DIAView.ElectronicSignature.Model;
using DIAView.ElectronicSignature.Repository;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace LantaDex.RTDB.Config.ElectronicSign.ViewModel
{
    public class SignCommentViewModel : NotificationObject
    {
        private readonly ISignCommentRepository _repository;
        private SignCommentData _data;
        private ObservableCollection<SignCommentRow> _rows;
        /// <summary>
        /// Static, so the list is shared by all instances; it is filled from CommentTypeItem.Items
        /// on first read and reused after that.
        /// </summary>
        private static List<CommentTypeItem> _types;

        public SignCommentViewModel(ISignCommentRepository repository)
        {
            _repository = repository;
            // Init, called next, replaces this empty collection with the loaded rows.
            Rows = new ObservableCollection<SignCommentRow>();
            Init();
        }

        public void Export(string filePath)
        {
            ImportExportExcelNew.ExportToExcel(filePath, Rows, Config.Resources.Resource.Sign_Comment, false);
        }

        public void Import(string filePath)
        {
            var list = ImportExportExcelNew.ImportFromExcel<SignCommentRow>(filePath, false);
            Add(list);
            // Add(IEnumerable) does not mark a change itself, so Import marks it here.
            IsChange();
        }

        public void Delete(SignCommentRow row)
        {
            Rows.Remove(row);
            _data.Comments.Remove(row.Model);
            IsChange();
        }

        public void Insert(SignCommentRow after)
        {
            // A null anchor, or one not in Rows, leaves both lists unchanged.
            if (after == null) return;
            var idx = Rows.IndexOf(after);
            if (idx < 0) return;
            // The new comment copies the anchor's type, operate type and order. It goes in at the
            // anchor's index, so it lands above the anchor: for an anchor at index 2, the new row
            // takes 2 and the anchor moves to 3.
            var newModel = new SignComment()
            {
                Type = after.SelectedType.Type,
                OperateType = after.SelectedOperateType.OperateType,
                Order = after.Order
            };
            // The same index is used in both lists, which stay in step only because every edit
            // here changes them together.
            _data.Comments.Insert(idx, newModel);
            Rows.Insert(idx, new SignCommentRow(this, newModel));
            IsChange();
        }

        public void Add()
        {
            // These defaults apply only to an empty grid; otherwise the last row's type, operate
            // type and order are copied.
            var model = new SignComment()
            {
                Type = SignCommentType.Other,
                OperateType = SignCommentRow.OperateTypeItems.First().OperateType
            };
            var lastRow = Rows.LastOrDefault();
            if (lastRow != null)
            {
                model.Type = lastRow.SelectedType.Type;
                model.OperateType = lastRow.SelectedOperateType.OperateType;
                model.Order = lastRow.Order;
            }
            _data.Comments.Add(model);
            Rows.Add(new SignCommentRow(this, model));
            IsChange();
        }

        public void Add(IEnumerable<SignCommentRow> rows)
        {
            // The copy collects all imported rows and is assigned once, so a single Rows change
            // notification replaces the grid's source.
            var list = new ObservableCollection<SignCommentRow>(Rows);
            foreach (var row in rows)
            {
                _data.Comments.Add(row.Model);
                row.BindParent(this);
                list.Add(row);
            }
            Rows = list;
        }

        private void Init()
        {
            _data = _repository.Load();
            var comments = _data.Comments;
            Rows = new ObservableCollection<SignCommentRow>(comments.Select(it => new SignCommentRow(this, it)));
        }

        public ObservableCollection<SignCommentRow> Rows
        {
            get { return _rows; }
            set
            {
                _rows = value;
                RaisePropertyChanged(() => Rows);
            }
        }

        public static List<CommentTypeItem> CommentTypes
        {
            get { return _types ?? (_types = CommentTypeItem.Items); }
        }


        public bool IsChanged { get; private set; }
        /// <summary>
        /// Only ever sets the flag to true; Save is the only place that clears it.
        /// </summary>
        public void IsChange() => IsChanged = true;

        public void Save()
        {
            foreach (var row in Rows)
            {
                // Every row is validated before the check below, so each row's errors are set, not
                // just the first one's; any error stops the save and IsChanged stays true.
                row.Validate(true);
            }
            if (Rows.Any(it => it.HasErrors)) return;
            _repository.Save(_data);
            IsChanged = false;
        }

    }
}
