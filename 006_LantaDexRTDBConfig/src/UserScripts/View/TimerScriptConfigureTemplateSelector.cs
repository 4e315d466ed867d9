/*
 * Selects the data template for a timer script row by its TriggerMode. "Start" and "Stop" use
 * FirstDataTemplate and every other mode uses SecondDataTemplate. Items that are not
 * TimerUserScriptViewModel fall back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.UserScripts.ViewModel;

namespace LantaDex.RTDB.Config.UserScripts.View
{
    class TimerScriptConfigureTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SecondDataTemplate { get; set; }
        public DataTemplate FirstDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var timerUserScriptViewModel = item as TimerUserScriptViewModel;
            if (timerUserScriptViewModel == null) return base.SelectTemplate(item, container);
            if (timerUserScriptViewModel.TriggerMode == "Start" || timerUserScriptViewModel.TriggerMode == "Stop")
            {
                return FirstDataTemplate;
            }

            return SecondDataTemplate;
        }
    }
}
