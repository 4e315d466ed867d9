/*
 * Holds a progress value for binding and lets worker threads change it by marshalling each write
 * onto the dispatcher given at construction. With a null dispatcher both update methods do
 * nothing.
 */
using Delta.Windows.ControlCommon;
using System.Windows.Threading;

namespace LantaDex.RENNOTIX.BB.ViewModels
{
    internal class ProgressBarViewModel : NotificationObject
    {
        Dispatcher _dispatcher;
        double _value;

        public ProgressBarViewModel(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;            
        }
        public double Value { get => _value; set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        /// <summary>
        /// 跨线程更新进度条值
        /// </summary>
        /// <param name="num">进度条值</param>
        public void UpdateProgressBarNum(double num)
        {
            if (_dispatcher == null)
                return;
            _dispatcher.Invoke(() => Value = num);
        }

        /// <summary>
        /// 跨线程更新进度条值
        /// </summary>
        /// <param name="step">进度条值增量</param>
        public void UpdateProgressBarStep(double step)
        {
            if (_dispatcher == null)
                return;
            // The increment runs on the dispatcher thread through a blocking Invoke, so steps from
            // several threads are applied one at a time.
            _dispatcher.Invoke(() => Value += (step));
        }


    }
}
