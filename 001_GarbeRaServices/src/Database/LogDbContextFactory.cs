/*
 * Lets Entity Framework Core design-time tools create a LogDbContext by invoking its private
 * string constructor through reflection with an empty path, which also becomes the static current
 * path.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace GarbeRa.Services.Database
{
    internal class LogDbContextFactory : IDesignTimeDbContextFactory<LogDbContext>
    {
        public LogDbContext CreateDbContext(string[] args)
        {
            string dbPath = "";
            return (LogDbContext)typeof(LogDbContext).GetConstructor(
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null,
                new Type[] { typeof(string) },
                null
            ).Invoke(new object[] { dbPath });
        }
    }
}
