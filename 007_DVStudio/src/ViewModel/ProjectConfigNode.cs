/*
 * Opens the project configuration dialog when its tree node is asked for a view, and returns no
 * view to show. Once the dialog is confirmed, it copies settings into two files. When web
 * publishing is installed, the web project's Project.json gets the WebHMI applet's start pages and
 * server flag plus the project's HTTPS, IP and port settings. Then the IsRemoteClient entry of
 * HMIRun.exe.config beside the executable is set from the project's network attributes.
 */
using System;
using DiaView.MainFrame.Interface;
using DVStudio.Resources;
using System.Windows;
using System.Xml;
using System.IO;
using DIAView.Common.Project;
using LantaDex.RTDB.Config.ProjectConfig.View;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.WebHMI;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Model;

namespace DVStudio.ViewModel
{
    public class ProjectConfigNode : NodeBase
    {
        public ProjectConfigNode(NodeBase parent)
        {
            Parent = parent;
            _caption = Resource.ProjectConfigNodeCaption;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resource.ProjectConfig);
        }

        public override object CreateView()
        {
            ProjectManager projManager = ProjectManager.CreateInstance();
            //判定是否安装了Web发布
            var webHMIInstalled = LantaDex.HMI.WebDesigner.Helpers.WebHMIHelper.WebHmiInstalled;
            var window = new ProjectConfigView(new ProjectConfigViewModel(), ProjectConfigPage.Other, webHMIInstalled);
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var win = window.ShowDialog();
            // Files change only when ShowDialog returns true; a cancelled or closed dialog leaves
            // both untouched, and the result is null either way.
            if (win == true)
            {
                //如果安装了Web发布，则写入配置文件
                if (webHMIInstalled)
                {
                    var project = projManager.CurrentProject;
                    // Only an existing Project.json is rewritten; it is not created here. Its
                    // start pages are replaced as a whole, so the file ends up listing exactly the
                    // applet's start page names in the applet's order.
                    string webProjectJsonPath = Path.Combine(project.GetProjectDirectory(), "WebGraphicPages", "Project.json");
                    //选择启动页面
                    if (File.Exists(webProjectJsonPath))
                    {
                        var webProjectJson = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(webProjectJsonPath));
                        webProjectJson.StartPages.Clear();
                        // Expects the project to hold a WebHMI server applet of type WebHMIApplet.
                        // The JSON is written back as UTF-8.
                        WebHMIApplet webHmiApplet = project.ServerApplets["WebHMI"] as WebHMIApplet;
                        foreach (var item in webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.ToList())
                        {
                            webProjectJson.StartPages.Add(item.Name);
                        }
                        webProjectJson.IsStartWebServer = webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.IsStartWebServer;
                        webProjectJson.IsSupportWebHttps = project.ProjectSetting.IsSupportWebHttps;
                        webProjectJson.WebIP = project.ProjectSetting.WebIP;
                        webProjectJson.WebPort = project.ProjectSetting.WebPort;
                        var text = JsonConvert.SerializeObject(webProjectJson);
                        File.WriteAllText(webProjectJsonPath, text, System.Text.Encoding.UTF8);
                    }
                }
                //暂时表示可以设定运行模式
                SetIORunModel();
                var currentPath = AppDomain.CurrentDomain.BaseDirectory;
                string configPath = currentPath + "HMIRun.exe.config";
                // Without the runtime's config file there is nothing to update, and the method
                // returns null early.
                if (!File.Exists(configPath))
                    return null;
                XmlDocument doc = new XmlDocument();
                doc.Load(configPath);
                bool? openLocalSource;
                string remoteIP;
                int? remotePort;
                // openLocalSource may come back null; only a value of true produces True below.
                ProjectObjectManager.ReadNetworkAttribute(out openLocalSource, out remoteIP, out remotePort, projManager.ProjectPath);
                var nodeList = doc.SelectNodes("configuration/appSettings/add");
                if (nodeList != null)
                {
                    foreach (var appSettingsNode in nodeList)
                    {
                        if (appSettingsNode is XmlNode node)
                        {
                            // Only the first appSettings add entry whose key is IsRemoteClient is
                            // changed. Its value becomes the text True or False; for example,
                            // False when openLocalSource is null or false.
                            if ((node).Attributes?["key"].Value.ToString() == "IsRemoteClient")
                            {

                                node.Attributes["value"].Value = (openLocalSource.HasValue ? openLocalSource.Value == true : false).ToString();
                                break;
                            }
                        }
                    }

                }
                // The document is saved even when no IsRemoteClient entry was found, in which case
                // its content is as loaded.
                doc.Save(configPath);
            }
            return null;
        }

        private void SetIORunModel()
        {
        }
    }
}
