/*
 * Builds an editable list of property view models from a customer's AlarmContentFormat, together
 * with its date and time formats. Save has every item save itself, rebuilds the customer's list
 * from the items' models in the order on screen, and then saves the customer. Move swaps an item
 * with its neighbour and marks the customer changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using SCADA.RTDB.Model.AlarmHandle;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public class AlarmContentFormatViewModel : Delta.Windows.ControlCommon.NotificationObject
    {
        private AlarmContentFormat _alarmContentFormat;
        readonly private CustomerViewModel _customer;
        private BufferedObservableCollection<AlarmPropertyFormatViewModel> _alarmPropertyFormat;

        public AlarmContentFormatViewModel(CustomerViewModel customer)
        {
            _customer = customer;
            _alarmContentFormat = customer.AlarmContentFormat;

            // The collection is cleared, including its buffer, before filling, and the adds are
            // followed by a single Flush.
            AlarmPropertyFormats.Clear();
            AlarmPropertyFormats.ClearBuffer();
            foreach (AlarmPropertyFormat item in _alarmContentFormat.AlarmPropertyFormats)
            {
                AlarmPropertyFormats.Add(new AlarmPropertyFormatViewModel(item, customer));
            }
            AlarmPropertyFormats.Flush();
            TimeFormat = _alarmContentFormat.TimeFormat;
            // The model's DataFormat field feeds the view model's DateFormat property.
            DateFormat = _alarmContentFormat.DataFormat;
        }

        public BufferedObservableCollection<AlarmPropertyFormatViewModel> AlarmPropertyFormats
        {
            get
            {
                return _alarmPropertyFormat ?? (_alarmPropertyFormat = new BufferedObservableCollection<AlarmPropertyFormatViewModel>());
            }
        }

        public TimeFormatType TimeFormat
        {
            get;
            set;
        }

        public DateFormatType DateFormat
        {
            get;
            set;
        }

        public void Save()
        {
            // With no customer nothing is saved. The item saves come first, so the models
            // collected next carry their edits, and the list order written is the on-screen order
            // left by Move.
            if (_customer != null)
            {
                foreach (AlarmPropertyFormatViewModel item in AlarmPropertyFormats)
                    item.Save();

                _customer.AlarmContentFormat.AlarmPropertyFormats = AlarmPropertyFormats.Select(n => n.AlarmPropertyFormat).ToList();
                _customer.AlarmContentFormat.DataFormat = DateFormat;
                _customer.AlarmContentFormat.TimeFormat = TimeFormat;
                _customer.Save();
            }
        }

        /// <summary>
        /// 上下移动项
        /// </summary>
        /// <param name="item"></param>
        /// <param name="isup"></param>
        /// <returns></returns>
        public AlarmPropertyFormatViewModel Move(AlarmPropertyFormatViewModel item, bool isup)
        {
            // Target index is one before or one after the current one; at either end the item is
            // returned unmoved, e.g. index 0 moving up. Each of the remove and insert steps is
            // followed by a Flush.
            int id = AlarmPropertyFormats.IndexOf(item);
            if (isup)
            {
                id -= 1;
                if (id < 0) return item;
            }
            else
            {
                id += 1;
                if (id >= AlarmPropertyFormats.Count) return item;
            }
            AlarmPropertyFormats.Remove(item);
            AlarmPropertyFormats.Flush();
            AlarmPropertyFormats.Insert(id, item);
            AlarmPropertyFormats.Flush();
            _customer.IsChanged();
            return item;
        }

    }
}
