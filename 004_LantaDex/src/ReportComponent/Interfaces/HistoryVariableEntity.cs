/*
 * Stores the names of a history, column and variable as plain properties, plus a visibility flag
 * that starts as true. Setting the flag raises PropertyChanged so bound views can react.
 */
using LantaDex.RTDB.DB.Entity;
using LantaDex.RTDB.DB.Entity.SEG;
using System.ComponentModel;
using System.Windows;

namespace LantaDex.ReportComponent.Interfaces
{
    public class HistoryVariableEntity : INotifyPropertyChanged
    {
        public string HistoryName { get; set; }
        public string ColumnName { get; set; }
        public string VariableName { get; set; }

        private bool _isVisiable = true;
        public bool IsVisiable
        {
            get { return _isVisiable; }
            // Raises the event on every assignment, even when the new value equals the old one.
            set { _isVisiable = value; OnPropertyChanged("IsVisiable"); }
        }

        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 属性改变方法
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so this check skips raising it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
