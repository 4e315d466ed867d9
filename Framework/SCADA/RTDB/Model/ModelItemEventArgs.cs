using System;

namespace SCADA.RTDB.Model
{
    /// <summary>
    /// The object added to or removed from a group.
    /// </summary>
    public class ModelItemEventArgs : EventArgs
    {
        public ModelItemEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }
}
