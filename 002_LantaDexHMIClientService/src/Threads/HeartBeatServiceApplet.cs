/*
 * Sends a heartbeat on each thread tick and acts on the reply. After successful replies it counts
 * ticks and periodically refreshes downloaded files; on any other reply it pauses the project and
 * raises a reconnect notification. The tick interval comes from the HeartBeatTimeout app setting.
 */
using System.Threading;
using LantaDex.HMI.ClientService.Service;
using System.Configuration;
using System;

namespace LantaDex.HMI.ClientService.Threads
{
    class HeartBeatServiceApplet : ThreadServiceAppletBase, System.ComponentModel.INotifyPropertyChanged
    {
        string _heartBeatFrequent;
        int UpdataThreadTime = 1;
        int UpdataFileCount = 1;
        /// <summary>
        /// Static, so one value is shared by every instance; Start overwrites it with the project's
        /// HMI retry setting.
        /// </summary>
        public static int MaxDisConCount = 30;
        public HeartBeatServiceApplet(AutoResetEvent autoset)
        {
            this._autoSet = autoset;
            this.ThreadName = "Heart Process";
            this._heartBeatFrequent = ConfigurationManager.AppSettings["HeartBeatTimeout"];
        }
        public override int GetTotalMilliSecond()
        {
            // A non-numeric setting makes Convert.ToInt32 throw a FormatException; only a missing
            // or empty one falls back to 500 ms.
            if (!string.IsNullOrEmpty(_heartBeatFrequent))
                return Convert.ToInt32(_heartBeatFrequent);
            else
                return 500;
        }             
        public override void Start()
        {
            base.Start();
            MaxDisConCount = Project.GetInstance().ProjectConfigInfo.Project.HmiConnRetry;
        }
        public override void ExcuteThreadAction(object obj)
        {
            // While paused, no heartbeat is sent and the file counter does not advance.
            if (IsPause) return;
            string result = UtilitiyService.GetInstance().SendHeartbeat();
            if (result == "OK")
            {
                // With UpdataThreadTime at 1 the target is 600, so the counter reaches it on the
                // 600th success, resets to 0 and is bumped to 1, giving one file refresh every 600
                // successful heartbeats.
                if (UpdataFileCount == 600 / UpdataThreadTime)
                {
                    Project.GetInstance().FileManageService.UpdateDownLoadFiles();
                    UpdataFileCount = 0;
                }
                UpdataFileCount++;
            }
            else
            {
                Project.GetInstance().Pause();
                Project.GetInstance().FireReConnectChanged(true);
               
            }

        }
        #region NotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {

                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }



        #endregion
    }
}
