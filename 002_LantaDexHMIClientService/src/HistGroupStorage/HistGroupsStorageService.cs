/*
 * Owns the historical storage groups and lets them be looked up by name. The group collection is
 * created on the first read of its property, with this service as parent, and can be swapped
 * through the setter.
 */
using System;
using System.ComponentModel;
using DIAView.Common.Log;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using Newtonsoft.Json.Linq;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    [Serializable()]
    public class HistGroupsStorageService
    {
        private HistStorageGroupCollection _HistRecordGroupCollection;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ScriptVisible(ScriptVisibleLevel.PublicAndPrivate)]
        public HistStorageGroupCollection HistRecordGroupCollection
        {
            get
            {
                // Built lazily with this service as parent; setting null makes the next read
                // create a new empty collection.
                return _HistRecordGroupCollection ?? (_HistRecordGroupCollection = new HistStorageGroupCollection(this));
            }
            set { _HistRecordGroupCollection = value; }
        }

        public object this[string name]
        {
            get
            {
                // Reads the field, not the property, so before the property's first read it
                // returns null instead of creating the collection.
                if (_HistRecordGroupCollection != null && _HistRecordGroupCollection[name] != null)
                    return _HistRecordGroupCollection[name];
                return null;
            }
        }

        public string AbsolutePath
        {
            // The enum member's name, here "HistGroupsStorage".
            get{return ServiceType.HistGroupsStorage.ToString();}
        }

    }
}
