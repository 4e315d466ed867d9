/*
 * Runs the packaging job and shows estimated progress for it. StartCreateSetup starts a one-shot
 * timer, subscribes OnProcess to the SetupService's stage events and calls CreateSetup; each stage
 * event moves CurrentStage forward. Every second, TimerCallback looks up the current stage in a
 * fixed table of progress bands and expected durations, advances Progress linearly through the
 * band and recomputes RemainingTime. When the job ends, the owner window is closed through its
 * dispatcher, a result message is shown and the timer is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PackageGenerator.Service;
using Log = DIAView.Common.Log;
using DIAView.Common.Helpers;
using PackageGenerator.Utils;
using System.Diagnostics;
using PackageGenerator.Resources;

namespace PackageGenerator.ViewModel
{
    public class PackingProgressViewModel : ViewModelBase
    {        
        private string _message;
        private int _progress = 0;
        private int _remainingTime;
        /// <summary>
        /// Guards CurrentStage updates coming from the packaging service's events.
        /// </summary>
        private readonly object objLock = new object();
        private Timer timer = null;
        
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged("Message");
            }
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                // Values outside 1–100 and repeated values are dropped, so no change notification
                // is raised for them.
                if (value <= 0 || value > 100 || value == this._progress) return;
                _progress = value;
                RaisePropertyChanged("Progress");
            }
        }

        public int RemainingTime
        {
            get { return _remainingTime; }
            set
            {
                // Values of 1 or less are dropped, so the display keeps its last value once the
                // estimate runs out.
                if (value <= 1 || value == this._remainingTime) return;
                _remainingTime = value;
                RaisePropertyChanged("RemainingTime");
            }
        }

        public void OnProcess(PackingEventArgs packingEvent)
        {
            lock (objLock)
            {
                CurrentStage = packingEvent.PackingStage;
            }
        }

        private PackingPhase _currentStage;
        public PackingPhase CurrentStage
        {
            get { return _currentStage; }
            private set
            {
                // The stage only moves forward by enum order; a request for an earlier or the same
                // stage is ignored.
                if (!this._currentStage.Equals(value) && _currentStage < value)
                {
                    _currentStage = value;
                }
            }
        }
        /// <summary>
        /// Each entry gives a stage a progress band and an expected duration in seconds.
        /// StartDateTime stays MinValue until the timer first sees that stage.
        /// </summary>
        private List<PackingStageInfo> CompileProgress = new List<PackingStageInfo>();

        public PackingProgressViewModel()
        {
            #region
            CompileProgress.Add(new PackingStageInfo(PackingPhase.Start, 1, 1, 1, DateTime.MinValue));
            CompileProgress.Add(new PackingStageInfo(PackingPhase.PrepareCompile, 2, 6, 3, DateTime.MinValue));
            CompileProgress.Add(new PackingStageInfo(PackingPhase.PrepareInstallFile, 5, 30, 60, DateTime.MinValue));
            CompileProgress.Add(new PackingStageInfo(PackingPhase.StartCompileRuntime, 31, 92, 100, DateTime.MinValue));
            CompileProgress.Add(new PackingStageInfo(PackingPhase.StartCompileUserProject, 93, 94, 2, DateTime.MinValue));
            CompileProgress.Add(new PackingStageInfo(PackingPhase.CopyFileToOutputDir, 95, 99, 10, DateTime.MinValue));
            CompileProgress.Add(new PackingStageInfo(PackingPhase.Finished, 100, 100, 0, DateTime.MinValue));            
            #endregion
        }

        /// <summary>
        /// Stops the timer first so a slow run can't overlap the next one. The finally block rearms
        /// it for one second while the stage is below Finished, and during None the callback just
        /// waits and rechecks.
        /// </summary>
        private void TimerCallback(Object state)
        {
            try
            {
                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                DateTime dtNow = DateTime.Now;
                if (this.CurrentStage == PackingPhase.None)
                {
                    return;
                }

                PackingStageInfo pInfo = GetCompileStageInfo(CurrentStage);
                if (pInfo != null)
                {
                    if (pInfo.StartDateTime == DateTime.MinValue)
                    {
                        pInfo.StartDateTime = dtNow;
                    }

                    if (this.Progress < pInfo.StartProgress)
                    {
                        this.Progress = pInfo.StartProgress;
                    }

                    // Progress is linear in elapsed time. With StartProgress 5, EndProgress 30 and
                    // ExcuteMaxSecond 60 the rate is 25/60 per second, so after 24 s progress is 5
                    // + 24 × 0.4167 = 15; past 60 s the value would exceed 30, so it is held
                    // instead.
                    double exeducateSecond = (dtNow - pInfo.StartDateTime).TotalSeconds;
                    if (pInfo.ExcuteMaxSecond > 0)
                    {
                        double avgSecond = ((pInfo.EndProgress - pInfo.StartProgress) * 1.0) / pInfo.ExcuteMaxSecond;
                        int newProgress = (int)(pInfo.StartProgress + exeducateSecond * avgSecond);
                        if (newProgress <= pInfo.EndProgress && newProgress > pInfo.StartProgress)
                        {
                            this.Progress = newProgress;
                            Log.Logger.Trace(string.Format("Packing progress {0}", Progress));
                        }

                        this.RemainingTime = GetRemainingTime(this.CurrentStage, dtNow);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error(string.Format("{0}", ex));
            }
            finally
            {
                if (CurrentStage < PackingPhase.Finished)
                {
                    this.timer?.Change(1000, Timeout.Infinite);
                }
            }
        }

        private PackingStageInfo GetCompileStageInfo(PackingPhase packingStage)
        {
            foreach (var item in this.CompileProgress)
            {
                if (item.PackingStage == packingStage)
                {
                    return item;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Sums what is left of the current stage (expected duration minus time since it started)
        /// and the full duration of every later stage. For example, 20 s into a 60 s stage followed
        /// by stages of 100, 2, 10 and 0 s gives 40 + 112 = 152.
        /// </summary>
        private int GetRemainingTime(PackingPhase packingStage, DateTime dtNow)
        {
            int iRemainingTime = 0;
            foreach (var item in this.CompileProgress)
            {
                if (item.PackingStage >= packingStage)
                {
                    if (item.PackingStage == packingStage)
                    {
                        iRemainingTime += (int)(item.ExcuteMaxSecond - (dtNow - item.StartDateTime).TotalSeconds);
                    }
                    else if (item.PackingStage > packingStage)
                    {
                        iRemainingTime += item.ExcuteMaxSecond;
                    }
                }
            }
            return iRemainingTime;
        }

        /// <summary>
        /// Stops and releases the timer. Setting it to null makes the callback's ?.Change skip
        /// rearming and lets StartTimer create a new one.
        /// </summary>
        public void DisposeTimer()
        {
            if (this.timer != null)
            {
                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                this.timer.Dispose();
                this.timer = null;
            }
        }

        public void StartTimer()
        {
            if (this.timer == null)
            {
                // A due time of 0 with period Infinite fires the first callback at once and only
                // once; later ticks come from the callback rearming itself.
                this.timer = new Timer(TimerCallback, null, 0, Timeout.Infinite);
            }
        }

        public PackingOption PackingOption { get; set; }

        /// <summary>
        /// The state argument is unused. The window is closed through Dispatcher.Invoke so that the
        /// close runs on the window's own thread.
        /// </summary>
        public void StartCreateSetup(object state)
        {
            StartTimer();
            SetupService packSetup = new SetupService();
            packSetup.OnProcessHandler += OnProcess;

            try
            {
                // initialize language for msi gui
                DefaultUiCultureSettingHelper.SetDefaultUiCulture("");

                packSetup.CreateSetup(this.PackingOption);
                // Reaching Finished also stops the timer callback from rearming itself.
                this.CurrentStage = PackingPhase.Finished;
                this.OwnerWindow.Dispatcher.Invoke(() =>
                {
                    this.OwnerWindow.Close();
                });
                ShowInfoMessageBox(Resource.PackingSuccessMessage);
                OpenFolderAndSelectFile(this.PackingOption.OutputDir);
            }
            catch (Exception ex)
            {
                this.CurrentStage = PackingPhase.Failed;
                this.OwnerWindow.Dispatcher.Invoke(() =>
                {
                    this.OwnerWindow.Close();
                });
                Log.Logger.Error(ex.ToString());
                ShowErrorMessageBox(ex.Message);
            }
            finally
            {
                // The timer is released whether packing succeeded or failed.
                DisposeTimer();
            }
        }
        private void OpenFolderAndSelectFile(string fileFullName)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("Explorer.exe");
                // Explorer's /select switch opens the containing folder with the given item
                // highlighted. Any failure to start it is ignored, so it cannot turn a finished
                // packing into an error.
                info.Arguments = "/e,/select," + fileFullName;
                Process.Start(info);
            }
            catch (Exception)
            {
                
            }
        }
    }
}
