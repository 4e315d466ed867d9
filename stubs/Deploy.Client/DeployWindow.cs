// Stand-in for Deploy.Client's deploy window (the outside deployment client): it names the
// project folder and says that deployment is not available in this build.
using System.Windows;
using System.Windows.Controls;

namespace Deploy.Client.UI.View
{
    /// <summary>
    /// The window that deploys a project folder.
    /// </summary>
    public class DeployWindow : Window
    {
        public DeployWindow(string projectDirectory)
        {
            Title = "Deploy";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = new TextBlock
            {
                Margin = new Thickness(12),
                TextWrapping = TextWrapping.Wrap,
                Text = "Deployment is not available in this build.\n" + projectDirectory
            };
        }
    }
}
