using System.Collections.Generic;
using System.Data;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's history storage groups.
    /// </summary>
    public interface IHistGroupsStorageApplet
    {
        List<DataTable> GetHistGroupsStoragDtList();
    }
}
