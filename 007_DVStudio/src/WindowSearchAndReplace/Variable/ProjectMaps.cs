using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.IO.FrameRun;
using DIAView.IO.UIPackage.Resources;
using DVStudio.Resources;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Implement;
using DVStudio.WindowSearchAndReplace.Implement.WebWindow.Replace;
using DVStudio.WindowSearchAndReplace.Implement.WebWindow.Search;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.WebHMI;

namespace DVStudio.WindowSearchAndReplace.Variable
{
    /// <summary>
    /// The reports' part of the project's reference tree ("Report").
    /// </summary>
    public class ReportVariable : ProjectNodeMap
    {
        public override CrossRefModel Search()
        {
            return new ReportVariableSearch().Search();
        }

        public override CrossRefModel SearchVariable()
        {
            return new ReportVariableSearch().SearchVariable();
        }

        public override bool Replace(IList<CrossRefModel> nodes)
        {
            return new ReportVariableReplace().Replace(nodes);
        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            return new ReportVariableReplace().Replace(nodes, replaceInfo);
        }
    }

    /// <summary>
    /// The web windows' part of the project's reference tree ("WebWindowRoot"): a folder node per
    /// folder under WebGraphicPages and a window node (named by its file) per page, each searched
    /// by <see cref="WebSearchImplement"/>.
    /// </summary>
    public class WebWindowVariable : ProjectNodeMap
    {
        private const string RootName = "WebWindowRoot";

        public override CrossRefModel Search()
        {
            var applet = ProjectManager.CreateInstance().CurrentProject?.ServerApplets["WebHMI"] as WebHMIApplet;
            if (applet == null)
            {
                return null;
            }
            var root = new CrossRefModel(RootName)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo("WindowRoot") { DisplayName = Resource.WebWindowRootNodeCaption }
                }
            };
            string projectDirectory = applet.WebHmiAppletConfiguration.ProjectDirectory;
            foreach (WebHMIPage page in applet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
            {
                string filePath = Path.Combine(projectDirectory, page.Path);
                if (!File.Exists(filePath))
                {
                    continue;
                }
                string content = File.ReadAllText(filePath);
                if (string.IsNullOrEmpty(content))
                {
                    continue;
                }
                CrossRefModel window = new WebSearchImplement().Search(SearchAndReplaceHelper.DeserializeJSON(content));
                if (window == null)
                {
                    continue;
                }
                window.Name = Path.GetFileName(page.Path);
                window.ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo("Window") { DisplayName = page.Name } };

                // "WebGraphicPages\A\B\page.json": A and B become folder nodes.
                string[] segments = page.Path.Split('\\');
                CrossRefModel parent = root;
                for (int i = 1; i < segments.Length - 1; i++)
                {
                    CrossRefModel folder = parent.Children[segments[i]];
                    if (folder == null)
                    {
                        folder = new CrossRefModel(segments[i])
                        {
                            ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo("Folder") { DisplayName = segments[i] } }
                        };
                        parent.Children.Add(folder);
                    }
                    parent = folder;
                }
                parent.Children.Add(window);
            }
            return root;
        }

        public override bool Replace(IList<CrossRefModel> nodes)
        {
            return new WebWindowVariableReplace().Replace(nodes);
        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            return new WebWindowVariableReplace().Replace(nodes, replaceInfo);
        }
    }

    /// <summary>
    /// The IO part of the project's reference tree ("IO"): the devices and their data items, which
    /// the variables name. They hold no references of their own, so nothing is written back.
    /// </summary>
    public class IoRef : ProjectNodeMap
    {
        private const string NodeName = "IO";

        public override CrossRefModel Search()
        {
            var applet = ProjectManager.CreateInstance().CurrentProject?.ServerApplets[NodeName] as IOServerApplet;
            if (applet == null)
            {
                return null;
            }
            var root = new CrossRefModel(NodeName)
            {
                ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo(NodeName) { DisplayName = IOResource.IoCommunication } }
            };
            foreach (IODevice device in applet.IODevicesRoot.Devices)
            {
                var deviceModel = new CrossRefModel(device.Name)
                {
                    ModelInfo = new ModelInfo { IsObj = true, ParentAbsolutePath = NodeName, TypeInfo = new TypeInfo("IOServer"), Text = device.Name }
                };
                foreach (IODataItem item in device.IoDataItems)
                {
                    deviceModel.Children.Add(new CrossRefModel(item.Name)
                    {
                        ModelInfo = new ModelInfo
                        {
                            IsObj = true,
                            ParentAbsolutePath = device.Name,
                            TypeInfo = new TypeInfo("IOTag") { CrossRefType = CrossRefType.IOVariable },
                            Text = item.Name
                        }
                    });
                }
                root.Children.Add(deviceModel);
            }
            return root;
        }

        public override bool Replace(IList<CrossRefModel> nodes)
        {
            return true;
        }

        public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
        {
            return true;
        }
    }
}
