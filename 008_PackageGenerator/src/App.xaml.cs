using System;
using System.Windows;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using PackageGenerator.ViewModel;

namespace PackageGenerator
{
    /// <summary>
    /// Started by the designer as PackageGenerator.exe -p "&lt;project file&gt;", from the suite's folder.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Logger.Info("Startup");
            // The designer's language, from DVStudio.exe.config beside this program.
            DefaultUiCultureSettingHelper.SetDefaultUiCulture("");
            string lan = DefaultUiCultureSettingHelper.GetDevStudioLanguage();

            string projectFile = null;
            int index = Array.IndexOf(e.Args, "-p");
            if (index >= 0 && index + 1 < e.Args.Length)
            {
                projectFile = e.Args[index + 1];
            }

            var viewModel = new MainWindowViewModel(lan, DefaultUiCultureSettingHelper.AssemblyDirectory, projectFile);
            viewModel.Load();
            var window = new MainWindow { DataContext = viewModel };
            viewModel.OwnerWindow = window;
            MainWindow = window;
            window.Show();
        }
    }
}
