using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Database;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Utils
{
    /// <summary>
    /// Table look-ups that leave no entry in the command log: the engine is asked with
    /// OPEN_TABLE_NO_LOG, which reads a table the way OPEN does but records nothing.
    /// </summary>
    public static class NoLogCommandHelper
    {
        /// <summary>
        /// Rescans the folder that holds tablePath and registers in the project database every
        /// table file (.hdf5) of that folder that has no table row yet, with the schemas the engine
        /// reads from the file. A missing folder leaves the database as it is.
        /// </summary>
        public static void ScanFilesAndUpdateTable(string tablePath)
        {
            var folder = Path.GetDirectoryName(tablePath);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return;
            }

            // Run off the caller's synchronization context so the wait cannot block the UI thread's
            // own continuations.
            Task.Run(async () =>
            {
                var tableFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table");
                using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
                var names = new HashSet<string>(await appContext.Tables.AsNoTracking().Select(t => t.Name).ToListAsync());
                foreach (var file in Directory.GetFiles(folder, "*.hdf5"))
                {
                    var name = Path.GetFileNameWithoutExtension(file);
                    if (names.Contains(name))
                    {
                        continue;
                    }

                    var data = await APIUtils.ParseCommand<ListTableResModel>(new ExecuteScriptReqModel
                    {
                        Command = $"OPEN \"{name}\""
                    }, Constants.COMMAND_TYPE_CPP.OPEN_TABLE_NO_LOG);
                    if (data?.TableObj == null)
                    {
                        continue;
                    }

                    var table = data.TableObj;
                    table.Id = 0;
                    table.Name = name;
                    table.FileFullPath = file.StartsWith(tableFolder, StringComparison.OrdinalIgnoreCase)
                        ? file.Substring(tableFolder.Length).TrimStart('\\', '/')
                        : file;
                    if (table.Schemas != null)
                    {
                        foreach (var schema in table.Schemas)
                        {
                            schema.Id = 0;
                            schema.TableId = 0;
                            if (schema.Computeds != null)
                            {
                                foreach (var computed in schema.Computeds)
                                {
                                    computed.Id = 0;
                                    computed.SchemaId = 0;
                                }
                            }
                        }
                    }

                    await appContext.Tables.AddAsync(table);
                    names.Add(name);
                }

                await appContext.SaveChangesAsync();
            }).GetAwaiter().GetResult();
        }
    }
}
