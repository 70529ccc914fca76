/*
 * Builds an AppDbContext for Entity Framework Core design-time tools, such as migrations, with
 * SQLite pointed at one fixed database file rather than at a project's path.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace GarbeRa.Services.Database
{
    public class AppDBContextFactory : IDesignTimeDbContextFactory<AppDbContext>
    {
        public AppDbContext CreateDbContext(string[] args)
        {
            var optionsBuilder = new DbContextOptionsBuilder<AppDbContext>();
            optionsBuilder.UseSqlite("Data Source=C:\\Users\\sample_user\\Desktop\\GarbeRa\\mivenor\\GarbeRa.Services\\DefaultDatabase.mivenor");
            return new AppDbContext(optionsBuilder.Options);
        }
    }
}
