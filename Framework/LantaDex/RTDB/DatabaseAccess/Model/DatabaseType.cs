namespace LantaDex.RTDB.DatabaseAccess.Model
{
    /// <summary>
    /// The database servers a connection can go to. The names in one line are the same server.
    /// </summary>
    public enum DatabaseType
    {
        MSSQL = 0, SqlServer = MSSQL, Sqlserver = MSSQL,
        SQLite = 1, SqlLite = SQLite, Sqlite = SQLite,
        SQLCE = 2, Compact = SQLCE, Sqlserverce = SQLCE,
        MySQL = 3, MySql = MySQL,
        Oracle = 4,
        Firebird = 5,
        CustomDatabase = 6,
        Postgres = 7, PostgreSQL = Postgres
    }
}
