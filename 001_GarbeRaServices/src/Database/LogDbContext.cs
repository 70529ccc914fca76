/*
 * Gives access to a separate SQLite log database of Log rows. The constructor is private, so
 * contexts come from GetDBContext, which applies migrations and sets the journal to memory, or
 * from the design-time factory. Each construction records its path on the instance and in a static
 * property, and each save stamps UTC creation and update times.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Database
{
    internal class LogDbContext : DbContext
    {
        public string DatabasePath { get; set; }
        public static string CurrentDatabasePath { get; private set; }
        public DbSet<Log> Logs { get; set; }

        private LogDbContext(string dbPath)
        {
            DatabasePath = dbPath;
            CurrentDatabasePath = dbPath;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);
            // The path goes into the connection string as given, with no separator change and no
            // collation.
            optionsBuilder.UseSqlite($"Data Source={DatabasePath}");
        }

        public static async Task<LogDbContext> GetDBContext(string dbPath)
        {
            try
            {
                var appContext = new LogDbContext(dbPath);
                await appContext.Database.MigrateAsync();
                await appContext.Database.ExecuteSqlRawAsync("PRAGMA journal_mode=MEMORY;");
                return appContext;
            }
            catch (Exception)
            {
                throw new ServiceException(new MIVENORResError()
                {
                    Detail = "020020-465"
                });
            }
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same stamping as the project context: added rows get both times, modified rows only
            // UpdateAt.
            var modifiedEntities = ChangeTracker.Entries().Where(E => E.State == EntityState.Added || E.State == EntityState.Modified).ToList();
            foreach (var change in modifiedEntities)
            {
                if (change.State == EntityState.Modified)
                {
                    change.Property("UpdateAt").CurrentValue = DateTime.UtcNow;
                }
                else if (change.State == EntityState.Added)
                {
                    change.Property("CreatedAt").CurrentValue = DateTime.UtcNow;
                    change.Property("UpdateAt").CurrentValue = DateTime.UtcNow;
                }
            }
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }
    }
}
