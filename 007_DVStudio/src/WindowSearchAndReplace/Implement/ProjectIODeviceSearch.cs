/*
 * Builds a cross-reference tree of the current project's IO communication configuration and merges
 * it into the project-wide tree. Search looks up the server applet registered under "IO". It turns
 * each IO device into a node and each of the device's data items into a child leaf. It then takes
 * the tree returned by CrossRefMap.Search and replaces that tree's "IO" child with the new node.
 * SearchVariable delegates to Search, and SearchHistStorage produces no result.
 */
using System.Collections.Generic;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.IO.FrameRun;
using DIAView.IO.UIPackage.Resources;
using DVStudio.WindowSearchAndReplace.Interface;
using SCADA.RTDB.Framework;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    public class ProjectIODeviceSearch: ISearch
    {
        private const string NodeName = "IO";
        public CrossRefModel Search()
        {
            // The applet is fetched with the same key used as the node name. If no applet is
            // registered under it, or the one found is not an IOServerApplet, the search returns
            // null instead of a tree.
            IOServerApplet map =
                ProjectManager.CreateInstance().CurrentProject.ServerApplets[NodeName] as IOServerApplet;
            if (map == null)
                return null;
            var rootCrossRefModel = new CrossRefModel
            {
                Name = CrossRefMap.CurrentProjectMap().ProjectName,
                ModelInfo = new ModelInfo
                {
                    TypeInfo = CrossRefMapDic.TypeInfosDic[CrossRefMap.CurrentProjectMap().ProjectName]
                }
            };
            
            // Top-level "IO" node, shown with the IO communication caption; one child is attached
            // per device below.
            var ioDeviceRootModel = new CrossRefModel(NodeName)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo(NodeName){
                        DisplayName = IOResource.IoCommunication
                    }
                }
            };
            foreach (IODevice ioDevice in map.IODevicesRoot.Devices)
            {
                var ioDeviceCrossRefModel = SearchIoDevice(ioDevice);
                if (ioDeviceCrossRefModel != null)
                {
                    ioDeviceRootModel.Children.Add(ioDeviceCrossRefModel);
                }
            }
            var projectCrossRefModel = CrossRefMap.Search();
            // Any existing "IO" child is removed first, so the new node replaces the previous one
            // instead of sitting beside it.
            if (projectCrossRefModel.Children[NodeName] != null)
                projectCrossRefModel.Children.Remove(projectCrossRefModel.Children[NodeName]);
            projectCrossRefModel.Children.Add(ioDeviceRootModel);
            return projectCrossRefModel;
        }

        /// <summary>
        /// Each device node records "IO" as its parent path, matching the root node's name. It gets
        /// one child per data item, in the device's item order, and a device with no items still
        /// appears as an empty node.
        /// </summary>
        private CrossRefModel SearchIoDevice(IODevice ioDevice)
        {
            var ioDeviceModel = new CrossRefModel(ioDevice.Name)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = NodeName,
                    TypeInfo = new TypeInfo("IOServer"),
                    Text = ioDevice.Name
                }
            };
            foreach (IODataItem dataItem in ioDevice.IoDataItems)
            {
                var dataItemCrossRefModel =  SearchIoDataItem(dataItem);
                if (dataItemCrossRefModel != null)
                {
                    ioDeviceModel.Children.Add(dataItemCrossRefModel);
                }
            }
            return ioDeviceModel;
        }

        private CrossRefModel SearchIoDataItem(IODataItem dataItem)
        {
            // The parent path is the owning device's name, which links the leaf to the device node
            // built in SearchIoDevice.
            var dataItemModel = new CrossRefModel(dataItem.Name)
            {
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = dataItem.ParentIoDevice.Name,
                    TypeInfo = new TypeInfo("IOTag")
                    {
                        CrossRefType = CrossRefType.IOVariable
                    },
                    Text = dataItem.Name
                }
            };
            return dataItemModel;
        }
        public CrossRefModel SearchHistStorage()
        {
            return null;
        }
        public CrossRefModel SearchVariable()
        {
            return Search();
        }
    }
}
