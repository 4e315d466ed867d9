/*
 * Holds the editable window-alarm settings of an alarm-handling applet. The constructor wraps each
 * WindowAlarmItem of the applet's window-alarm handle in a WindowAlarmItemViewModel and offers the
 * HMI applet's graphic page list as AllWindows. Changes go back to the model through Save, which
 * rewrites the handle's Enable flag and its whole item list from this view model and then calls
 * the applet's OnSave. Item view models call back into Save through their Handle reference, so
 * Applet must be set before any edit is saved.
 */
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using DIAView.Common.Project;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.AlarmHandle;
using SCADA.RTDB.Model.HMI;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.WindowAlarm
{
    public class WindowAlarmHandleViewModel : NotificationObject
    {
        /// <summary>
        /// Seeded directly in the constructor rather than through Enable, so loading does not
        /// trigger a Save.
        /// </summary>
        private bool _enableWindowAlarmHandle;
        public WindowAlarmHandleViewModel(AlarmHandleApplet applet)
        {
            WindowAlarmViewModel = new BufferedObservableCollection<WindowAlarmItemViewModel>();
            // Any null link in this chain leaves the collection empty instead of throwing.
            var windowAlarmItemList = applet?.AlarmHandleGroup?.WindowAlarmHandle?.WindowAlarmList;
            if (windowAlarmItemList != null)
            {
                foreach (var windowAlarmItem in windowAlarmItemList)
                {
                    this.WindowAlarmViewModel.Add(new WindowAlarmItemViewModel(this, windowAlarmItem));
                }
            }
            _enableWindowAlarmHandle = applet?.AlarmHandleGroup?.WindowAlarmHandle?.Enable == true;
            // GetAllWindows returns null when no HMIApplet is found, so fall back to an empty
            // list.
            this.AllWindows = this.GetAllWindows() ?? new ObservableCollection<string>();

            // Assigned last; nothing run above calls Save, which dereferences Applet.
            this.Applet = applet;
        }

        public bool Enable
        {
            get => _enableWindowAlarmHandle;      
            // Saves and raises the notification on every assignment, even when the value is
            // unchanged.
            set
            {
                _enableWindowAlarmHandle = value;
                this.Save();
                RaisePropertyChanged("Enable");
            }
        }
        public ObservableCollection<string> AllWindows { get; set; }
        public DIAView.Common.Mvvm.RelayCommand AddItemCommand { get; set; }
        public DIAView.Common.Mvvm.RelayCommand DeleteItemCommand { get; set; }
        public AlarmHandleApplet Applet { get; set; }

        private ObservableCollection<string> GetAllWindows()
        {
            // If the entry registered under "HMI" is not an HMIApplet, the cast yields null and so
            // does the method; the pages are refreshed before the list is read.
            HMIApplet hmiapplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["HMI"] as HMIApplet;
            hmiapplet?.UpdateGraphicPages();
            return hmiapplet?.AllGraphicPages;
        }

        public BufferedObservableCollection<WindowAlarmItemViewModel> WindowAlarmViewModel { get; set; }

        public WindowAlarmItemViewModel AddWindowAlarmItem()
        {
            // The new item is built, added and saved inside a SupperssPushToProjectObjects scope,
            // which is disposed when the method returns.
            using (var supperss = new SupperssPushToProjectObjects())
            {
                WindowAlarmItem item = new WindowAlarmItem();
                // Defaults for a new row; 60 is the smallest non-zero interval the item's
                // AlarmInterval setter accepts, and the other values are raw casts into the flag
                // and priority enums.
                item.AlarmInterval = 60;
                item.AlarmType = (SCADA.RTDB.Model.Alarm.AlarmTypeFlags)0x7FFF;
                item.Priority = (SCADA.RTDB.Model.AlarmHandle.AlarmPriority)31;
                item.RecordStatus = (SCADA.RTDB.Model.Alarm.AlarmStatusFlags)1;

                var viewmodel = new WindowAlarmItemViewModel(this, item);
                this.WindowAlarmViewModel.Add(viewmodel);
                // Flush is called before Save enumerates the collection into the model.
                this.WindowAlarmViewModel.Flush();
                this.Save();
                return viewmodel;
            }
        }

        /// <summary>
        /// Drains items while removing each matching view model, and returns the row to select
        /// next, or null when the list ends up empty.
        /// </summary>
        public WindowAlarmItemViewModel DeleteWindowAlarmItems(IList items)
        {
            var list = this.WindowAlarmViewModel;
            var index = -1;
            while (items.Count>0)
            {
                var item = items[0] as WindowAlarmItemViewModel;
                if (null!=item)
                {
                    index = list.IndexOf(item);
                    if (index >= 0)
                    {
                        // If removing from the list already shrank items, the head is not removed
                        // a second time; either way the loop advances.
                        var count = items.Count;
                        list.RemoveAt(index);

                        if(count == items.Count)
                        {
                            items.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // Entries not found in the list, or not item view models, are discarded so
                        // the loop still terminates.
                        items.RemoveAt(0);                       
                    }                   
                }
                else
                {
                    items.RemoveAt(0);
                }
            }
            list.Flush();
            // index is where the last removed row sat; clamp it to the new end, e.g. deleting the
            // last of 5 rows leaves index 4 with 4 rows left, so row 3 is returned.
            if(index >= list.Count)
            {
                index = list.Count - 1;
            }
            this.Save();
            return index >= 0 ? list[index] : null;
        }

        /// <summary>
        /// Clears and refills the model's list, so its order always follows WindowAlarmViewModel.
        /// </summary>
        public void Save( )
        {
            Applet.AlarmHandleGroup.WindowAlarmHandle.Enable = this.Enable;
            Applet.AlarmHandleGroup.WindowAlarmHandle.WindowAlarmList.Clear();
            foreach (var item in this.WindowAlarmViewModel)
            {
                Applet.AlarmHandleGroup.WindowAlarmHandle.WindowAlarmList.Add(item.WindowAlarmItem);
            }
           
            this.Applet.OnSave();
        }
    }
}
