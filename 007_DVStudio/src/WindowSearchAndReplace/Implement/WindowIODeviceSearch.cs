/*
 * Builds a standalone cross-reference tree of the current project's IO communication
 * configuration. The tree has a root "IO" node, one node per IO device and one IOTag leaf per data
 * item. Unlike the project-level search, the result is returned on its own rather than merged into
 * the project map. SearchVariable delegates to Search, and SearchHistStorage returns null.
 */
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.IO.FrameRun;
using DIAView.IO.UIPackage.Resources;
using DVStudio.WindowSearchAndReplace.Interface;
using SCADA.RTDB.Framework;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    public class WindowIODeviceSearch: ISearch
    {
        private const string NodeName = "IO";
        public CrossRefModel Search()
        {
            // Returns null when the current project has no IOServerApplet under the "IO" key, so
            // callers must handle a missing tree.
            IOServerApplet map =
                ProjectManager.CreateInstance().CurrentProject.ServerApplets[NodeName] as IOServerApplet;
            if (map == null)
                return null;
            var rootCrossRefModel = new CrossRefModel(NodeName)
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
                    rootCrossRefModel.Children.Add(ioDeviceCrossRefModel);
                }
            }
            return rootCrossRefModel;
        }

        private CrossRefModel SearchIoDevice(IODevice ioDevice)
        {
            // Device nodes carry "IO" as their parent path, matching the root node's name. A
            // device without data items still appears as an empty node.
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
            // Each data item becomes a leaf with the IOVariable cross-reference type. Its parent
            // path is set to the owning device's name, which links it back to the device node.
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
