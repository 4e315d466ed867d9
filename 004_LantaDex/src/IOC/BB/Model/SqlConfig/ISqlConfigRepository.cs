/*
 * Declares loading, reloading and saving of report SQL configuration data, plus lookup by id or
 * name.
 */
namespace LantaDex.IOC.BB.Model.SqlConfig
{
    public interface ISqlConfigRepository
    {
        ReportSqlConfigData  Reload();
        ReportSqlConfigData Load();
        void Save(ReportSqlConfigData data);
        ReportSqlConfig Find(string id);
        ReportSqlConfig FindByName(string name);
    }
}
