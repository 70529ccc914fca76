/*
 * Runs a vertical stack over a table and records the resulting table. ExecuteVStack puts an open
 * query for the source table ahead of a generated stack command, runs both through the script
 * service and parses the JSON reply. HandleVStack then stores the output table's definition in the
 * project database under its name, replacing any earlier entry. RemoveFileTemporary deletes the
 * table file once .hdf5 files exist in its folder tree. A single instance is created lazily
 * through Instance.
 */
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class VStackService : IVStackService, IBaseService
    {
        private VStackService()
        {
        }

        private static VStackService _vStackService;

        /// <summary>
        /// Created on the first read and returned on every later read.
        /// </summary>
        public static VStackService Instance
        {
            get
            {
                if (_vStackService == null)
                {
                    _vStackService = new VStackService();
                }

                return _vStackService;
            }
        }

        private readonly IScriptService _scriptService = null;
        private readonly ITableService _tableService = null;
        private readonly IOpenService _openService = null;
        private readonly IEventBusService _eventBusService = null;

        public async Task<BaseExecScript> ExecuteVStack(VStackModel model, CallbackDelegate callbackDelegate)
        {
            // The newline makes the open query and the stack command two statements, run in that
            // order; the project path comes from the last opened project.
            var cmd = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);
            var request = new ExecuteScriptReqModel()
            {
                Command = cmd,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };
            var result = await _scriptService.ExecuteScript(request, callbackDelegate);
            // An empty reply is replaced by JSON for a result with an empty Hdf5Path, so
            // deserialization still returns an object.
            if (result.Equals(String.Empty))
            {
                result = JsonSerializer.Serialize(new BaseExecScript()
                {
                    Hdf5Path = String.Empty
                });
            }
            return JsonSerializer.Deserialize<BaseExecScript>(result);
        }

        public async Task HandleVStack(VStackExecResModel model)
        {
            //Save table properties
            if (model.TableObj != null)
            {
                // The old entry is deleted through the table service before the new one is added,
                // so a reused name ends with one entry holding the new definition.
                await _tableService.DeleteTable(model.TableObj.Name);

                using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
                foreach (var item in model.TableObj.Schemas)
                {
                    // Zeroed keys make EF Core treat the schemas as new rows and generate their
                    // ids when the table is added.
                    item.Id = 0;
                }
                var itemNew = new Database.Models.Table()
                {
                    Name = model.TableObj.Name,
                    FileFullPath = model.TableObj.FileFullPath,
                    Schemas = model.TableObj.Schemas,
                    KeepTitle = model.TableObj.KeepTitle
                };
                // Makes the path relative to the 04_table folder beside the project file, then
                // collapses runs of slashes; project D:\w\p.db with table
                // D:\w\04_table\out//t.hdf5 gives out\t.hdf5. The prefix match is case-sensitive
                // and needs a backslash, so other paths stay absolute.
                var tableRootPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                itemNew.FileFullPath = itemNew.FileFullPath.Replace(tableRootPath + "\\", "");
                itemNew.FileFullPath = Regex.Replace(itemNew.FileFullPath, @"[\\/]+", "\\");
                await appContext.AddAsync(itemNew);
                await appContext.SaveChangesAsync();
            }
        }

        public void RemoveFileTemporary(CommandOptionsVStackModel model)
        {
            try
            {
                if (model != null && model.TableObject != null)
                {
                    var files = Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5", SearchOption.AllDirectories);
                    if (files.Length > 0)
                    {
                        // Each pass ends in break whether the delete succeeds or throws, so the
                        // loop runs once and a failed delete is ignored.
                        while (true)
                        {
                            try
                            {
                                if (File.Exists(model.TableObject.FileFullPath))
                                    File.Delete(model.TableObject.FileFullPath);
                                break;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Tokens are joined by single spaces. Fixed fields A and B, stack field C, blanks
        /// excluded, condition X and output o.hdf5 give VSTACK ON A B STACKFIELDS C EXCLUDE BLANKS
        /// IF X TO "o.hdf5" OPEN.
        /// </summary>
        private static string GenerateScript(VStackModel model)
        {
            List<string> cmdLines = new List<string>();
            cmdLines.Add("VSTACK ON");
            if (model.FixedFields.Count > 0)
            {
                // Only the first entry is checked; if it is ALLFIELDS, that keyword alone is
                // emitted and other names are dropped. An empty list adds nothing before
                // STACKFIELDS.
                if (model.FixedFields[0].FieldName == "ALLFIELDS")
                {
                    cmdLines.Add($"ALLFIELDS");
                }
                else
                {
                    cmdLines.AddRange(model.FixedFields.Select(g => g.FieldName).ToList());
                }
            }

            cmdLines.Add("STACKFIELDS");
            if (model.StackFields.Count > 0)
            {
                if (model.StackFields[0].FieldName == "ALLFIELDS")
                {
                    cmdLines.Add($"ALLFIELDS");
                }
                else
                {
                    cmdLines.AddRange(model.StackFields.Select(g => g.FieldName).ToList());
                }
            }

            if (model.IsExcludeBlanks)
            {
                cmdLines.Add($"EXCLUDE BLANKS");
            }

            if (!String.IsNullOrEmpty(model.IfStatement))
            {
                cmdLines.Add($"IF {model.IfStatement}");
            }
            cmdLines.Add($"TO");
            cmdLines.Add($"\"{model.OutputTablePath}\"");
            cmdLines.Add($"OPEN");
            var script = String.Join(" ", cmdLines);
            return script;
        }
    }
}
