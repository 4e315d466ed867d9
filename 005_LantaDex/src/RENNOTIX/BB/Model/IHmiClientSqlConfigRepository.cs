/*
 * Extends the SQL config repository with update and with runtime load, reload and save of the HMI
 * client's report SQL configuration.
 */
using System.Data.SqlClient;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Model.SqlConfig;
namespace LantaDex.RENNOTIX.BB.Model
{
    public interface IHmiClientSqlConfigRepository : ISqlConfigRepository
    {
        void Update(HmiClientReportSqlConfigData data);
        HmiClientReportSqlConfigData RunTimeReload();
        HmiClientReportSqlConfigData RunTimeLoad();
        void RunTimeSave(HmiClientReportSqlConfigData data);
    }
}
