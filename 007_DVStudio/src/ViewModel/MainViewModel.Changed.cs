using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.WebDesigner.View;
using LantaDex.ReportComponent;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel
    {
        /// <summary>
        /// Whether the document of a tab has unsaved changes, with how to save it and how to close
        /// it: a window or panel designer, a web page, a report, or a configuration screen whose
        /// view or view model has IsChanged and Save().
        /// </summary>
        public static bool CheckIfChanged(ContentControl page, out SaveMethodDelegate saveMethod, out CloseMethoDelegate closeMethod)
        {
            saveMethod = null;
            closeMethod = null;
            object content = page == null ? null : page.Content;
            var designer = content as HMIElementDesigner;
            if (designer != null)
            {
                saveMethod = () => designer.SaveXaml();
                closeMethod = designer.Close;
                return designer.ViewModel != null && designer.ViewModel.IsChanged;
            }
            var webDesigner = content as WEBHMIDesignControl;
            if (webDesigner != null)
            {
                saveMethod = () => webDesigner.ViewModel.SynchroSave();
                closeMethod = webDesigner.Close;
                return webDesigner.ViewModel != null && webDesigner.ViewModel.IsChanged;
            }
            var report = content as DiaViewMainControl;
            if (report != null)
            {
                saveMethod = report.SaveTemplate;
                return report.IsChange;
            }
            var element = content as FrameworkElement;
            if (element == null)
            {
                return false;
            }
            var disposable = content as IDisposable;
            if (disposable != null)
            {
                closeMethod = disposable.Dispose;
            }
            // A configuration screen: its view, or else its view model, keeps the change flag and saves.
            foreach (object target in new[] { content, element.DataContext })
            {
                if (target == null)
                {
                    continue;
                }
                PropertyInfo isChanged = target.GetType().GetProperty("IsChanged", typeof(bool));
                MethodInfo save = target.GetType().GetMethod("Save", Type.EmptyTypes);
                if (isChanged != null && save != null)
                {
                    object owner = target;
                    saveMethod = () => save.Invoke(owner, null);
                    return (bool)isChanged.GetValue(target);
                }
            }
            return false;
        }
    }
}
