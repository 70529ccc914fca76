using Microsoft.Data.Sqlite;

namespace GarbeRa.Services.Utils
{
    /// <summary>
    /// SqliteConnection.ClearAllPools came with connection pooling in Microsoft.Data.Sqlite 6.0.
    /// The 3.1 provider that EF Core 3.1 brings on net48 keeps no pool: a connection closes its
    /// database file when it is disposed, so there is no pooled connection left to clear.
    /// </summary>
    public static class SqliteConnectionExtensions
    {
        extension(SqliteConnection)
        {
            public static void ClearAllPools()
            {
            }
        }
    }
}
