using LantaDex.RTDB.HDA.Model;
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.HDA.Applet
{
    /// <summary>
    /// The variable records of a project (the "VarRecord" applet).
    /// </summary>
    public class HistoryApplet : ServerApplet
    {
        public HistoryApplet()
        {
            StorageModel.HistoryApplet = this;
        }

        public StorageModel StorageModel { get; } = new StorageModel();
    }
}
