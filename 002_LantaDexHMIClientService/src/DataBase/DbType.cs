/*
 * Database kinds with fixed integer values; UnKnown comes last, at 5.
 */
namespace LantaDex.HMI.ClientService.DataBase
{
    public enum DbType
    {
        SqlServer = 0,
        SqlServerCompact = 1,
        Orcal = 2,
        Access = 3,
        MySql = 4,
        UnKnown = 5,
    }
}
