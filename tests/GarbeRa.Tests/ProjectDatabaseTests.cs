using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>The project database that every service reads: made by its migrations, then reopened.</summary>
    public class ProjectDatabaseTests
    {
        [Fact]
        public async Task ProjectDatabase_TakesProjectAndTableWithSchemas_AndGivesThemBackAfterReopening()
        {
            TestServices.EnsureRegistered();
            var dbPath = Path.Combine(TestFolders.New(), "Audit.mivenor");
            using (var db = await AppDbContext.GetDBContext(dbPath))
            {
                db.Projects.Add(new Project { Name = "Audit", Path = dbPath, Version = "1" });
                // The columns go in with Index 1 before Index 0, so the ordered check after
                // reopening shows the order comes from Index, not insertion.
                db.Tables.Add(new Table
                {
                    Name = "Sales",
                    FileFullPath = "04_table/Sales.mivenor",
                    Schemas = new List<Schema>
                    {
                        new Schema { SqlName = "amount", ScriptName = "Amount", Type = "N", Index = 1 },
                        new Schema { SqlName = "name", ScriptName = "Name", Type = "C", Index = 0 },
                    },
                });
                await db.SaveChangesAsync();
            }

            // A second context on the same file, so the reads come from disk rather than from
            // entities the first context still tracks.
            using (var db = await AppDbContext.GetDBContext(dbPath))
            {
                var project = await db.Projects.SingleAsync();
                Assert.Equal("Audit", project.Name);
                // ProjectUuid is never set here, so saving must fill it in.
                Assert.False(string.IsNullOrEmpty(project.ProjectUuid));
                var table = await db.Tables.Include(t => t.Schemas).SingleAsync(t => t.Name == "Sales");
                Assert.Equal(new[] { "name", "amount" }, table.Schemas.OrderBy(s => s.Index).Select(s => s.SqlName));
                Assert.NotEqual(default, table.CreatedAt);
            }
        }
    }
}
