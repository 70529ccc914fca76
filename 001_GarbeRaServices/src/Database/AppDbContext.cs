/*
 * Opens, migrates and wraps a project's SQLite database through Entity Framework Core. Callers get
 * a context from GetDBContext, which applies pending migrations, switches the journal to memory
 * and gives the first project a UUID if it has none. The path is a static property that
 * OnConfiguring reads, so every instance shares it. The connection opened there is kept so Dispose
 * can close it after the context. Every save stamps added or modified rows with UTC times.
 */
using log4net;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Database
{
    public class AppDbContext : DbContext
    {
        /// <summary>
        /// Static, and read by OnConfiguring when a context is first used, so the last path set by
        /// any constructor is the one opened; null or empty selects an in-memory database.
        /// </summary>
        public static string DatabasePath { get; set; }
        // Table Definition
        public DbSet<NovaRoom> NovaRooms { get; set; }
        public DbSet<NovaHistory> NovaHistories { get; set; }
        public DbSet<NovaMessageReactionEvent> NovaMessageReactionEvents { get; set; }
        public DbSet<Computed> Computeds { get; set; }
        public DbSet<Project> Projects { get; set; }
        public DbSet<Schema> Schemas { get; set; }
        public DbSet<Models.Table> Tables { get; set; }
        public DbSet<ColorTable> ColorTables { get; set; }
        public DbSet<MessageCustom> MessageCustoms { get; set; }
        public DbSet<ReferenceProject> ReferenceProjects { get; set; }
        private SqliteConnection _connection;
        public AppDbContext(string dbPath)
        {
            DatabasePath = dbPath;
        }
        public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
        {
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);
            // With no path, the database lives only as long as its connection, and the
            // case-insensitive collation is not registered.
            if (String.IsNullOrEmpty(DatabasePath))
            {
                optionsBuilder.UseSqlite("Data Source=:memory:");
                return;
            }
            // SQLite opens the file itself, past Mono's IOMAP: a Windows-form path gets native separators.
            var connection = new SqliteConnection("Data Source=" + DatabasePath.Replace('\\', Path.DirectorySeparatorChar));
            connection.Open();
            // The collation exists only on this connection and compares ordinally without case, so
            // "abc" equals "ABC"; keeping the connection keeps the collation alive.
            connection.CreateCollation(Common.DBCOLLATION_IGNORE_CASE, (x, y) => String.Compare(x, y, StringComparison.OrdinalIgnoreCase));
            _connection = connection;
            optionsBuilder.UseSqlite(connection);
        }

        public override void Dispose()
        {
            base.Dispose();
            _connection?.Dispose();
            _connection = null;
        }

        public override async ValueTask DisposeAsync()
        {
            await base.DisposeAsync();
            _connection?.Dispose();
            _connection = null;
        }

        public static async Task<AppDbContext> GetDBContext(string dbPath)
        {
            try
            {
                var appContext = new AppDbContext(dbPath);
                await appContext.Database.MigrateAsync();
                await appContext.Database.ExecuteSqlRawAsync("PRAGMA journal_mode=MEMORY;");
                var project = await appContext.Projects.FirstOrDefaultAsync();
                // Only the first project row is checked; an empty or null UUID gets a new GUID
                // string, saved through the timestamping override below.
                if(project != null && String.IsNullOrEmpty(project.ProjectUuid))
                {
                    project.ProjectUuid = Guid.NewGuid().ToString();
                    await appContext.SaveChangesAsync();
                }
                return appContext;
            }
            catch (Exception)
            {
                // Any failure shows a localized error and ends the process with exit code 0, so
                // callers never receive a context that failed to open.
                var message = ServiceProvider.GetService<ILanguageService>().GetMessage("2147-467-259");
                ServiceProvider.GetService<IUIService>().ShowError(message);
                Environment.Exit(0);
                throw;
            }
        }
        public static async Task<AppDbContext> GetDBReferenceContext(string dbPath)
        {
            // A missing file yields null rather than creating a database, so callers must check
            // for null.
            if(!File.Exists(dbPath))
            {
                return null;
            }
            return await GetDBContext(dbPath);
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Entries are listed before any value changes. Each tracked entity needs CreatedAt and
            // UpdateAt properties, as BaseModel gives; otherwise Property throws. Added rows get
            // both times; modified rows only UpdateAt.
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
