/*
 * Sends a FUZZYDUP command on one field of an opened table to the script service, registers the
 * result table in the project database, and removes a leftover table file. ExecuteFuzzydup sends
 * the open-table line for model.TablePath followed by the command from GenerateScript, whose
 * output ends with OPEN. HandleFuzzydup replaces any table record of the same name through the
 * table service. It stores the new file path relative to the project's 04_table folder. Instance
 * creates the single instance on its first read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class FuzzydupService : IFuzzydupService, IBaseService
    {
        private static FuzzydupService? _fuzzydupService;

        private readonly IScriptService _scriptService;
        private readonly IOpenService _openService;
        private readonly ITableService _tableService;
        private readonly IEventBusService _eventBusService;

        private FuzzydupService()
        {
        }

        public static FuzzydupService Instance
        {
            get
            {
                if (_fuzzydupService == null)
                {
                    _fuzzydupService = new FuzzydupService();
                }

                return _fuzzydupService;
            }
        }

        public async Task<BaseExecScript?> ExecuteFuzzydup(FuzzydupModel model, CallbackDelegate callbackDelegate)
        {
            var commands = _openService.CreateOpenQuery(model.TablePath, null) + "\n" + GenerateScript(model);
            var executeScriptReqModel = new ExecuteScriptReqModel
            { Command = commands, ProjectPath = AppSettingUtils.LastProjectInfo.Path };
            return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService
                .ExecuteScript(executeScriptReqModel, callbackDelegate, 0));
        }

        /// <summary>
        /// Does nothing when TableObj is null. Deleting by name first keeps one record per table
        /// name.
        /// </summary>
        public async Task HandleFuzzydup(FuzzydupExecuteModel model)
        {
            if (model.TableObj != null)
            {
                await _tableService.DeleteTable(model.TableObj.Name);

                using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    var table = new Database.Models.Table
                    {
                        Name = model.TableObj.Name,
                        FileFullPath = model.TableObj.FileFullPath,
                        Schemas = model.TableObj.Schemas,
                        KeepTitle = model.TableObj.KeepTitle
                    };
                    var tableFolder = Path.Combine(
                        Path.GetDirectoryName(
                            AppSettingUtils.LastProjectPath), "04_table");

                    // Example: with project file C:\p\proj.db, C:\p\04_table\dup.hdf5 is stored as
                    // dup.hdf5. Runs of slashes of either kind are then collapsed into one
                    // backslash.
                    table.FileFullPath = table.FileFullPath.Replace(tableFolder + "\\", "");
                    table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", @"\");

                    await appContext.AddAsync(table);
                    await appContext.SaveChangesAsync();
                }
            }
        }

        /// <summary>
        /// There is no surrounding handler, so a DirectoryNotFoundException from the file search
        /// reaches the caller. The delete is skipped only when no .hdf5 file exists under the
        /// file's folder and the file itself is absent.
        /// </summary>
        public void RemoveFileTemporary(CommandOptionsFuzzydupModel? model)
        {
            if (model != null && model.TableObject != null)
            {
                if (!(Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5", SearchOption.AllDirectories)
                          .Length == 0 && !File.Exists(model.TableObject.FileFullPath)))
                {
                    // Tries the delete once; a locked or read-only file is left in place.
                    while (true)
                    {
                        try
                        {
                            if (File.Exists(model.TableObject.FileFullPath))
                            {
                                File.Delete(model.TableObject.FileFullPath);
                            }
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

        /// <summary>
        /// Example: field Vendor, other field Amount with AllFieldsOther false, distance 2, IsExact
        /// and output C:\d.hdf5 give FUZZYDUP ON FIELDS [Vendor] OTHER FIELDS Amount LEVDISTANCE 2
        /// EXACT TO "C:\d.hdf5" OPEN.
        /// </summary>
        private static string GenerateScript(FuzzydupModel model)
        {
            List<string> commands = new List<string>
            {
                "FUZZYDUP ON FIELDS"
            };

            // Only the main field is wrapped in brackets; the other field names are written as
            // they are.
            commands.Add("[" + model.FieldName + "]");

            // The OTHER clause appears only when OtherFields has entries. When AllFieldsOther is
            // set, the FIELDS keyword is left out before the names.
            if (model.OtherFields.Select(g => g.FieldName).ToList().Any())
            {
                commands.Add("OTHER");
                if (!model.AllFieldsOther)
                {
                    commands.Add("FIELDS");
                }

                commands.AddRange(
                    model.OtherFields.Select(g => g.FieldName).ToList()
                );
            }

            // LEVDISTANCE is always written. DIFFPCT and RESULTSIZE appear only when their flags
            // are set, each followed by the model's value.
            commands.Add($"LEVDISTANCE {model.Levdistance}");
            if (model.IsDiffpct)
            {
                commands.Add($"DIFFPCT {model.Diffpct}");
            }

            if (model.IsResultSize)
            {
                commands.Add($"RESULTSIZE {model.ResultSize}");
            }

            if (model.IsExact)
            {
                commands.Add("EXACT");

            }
            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                commands.Add("IF " + model.IfStatement);
            }

            // The output path and OPEN share one token, so the result table is opened after the
            // run.
            commands.Add("TO");

            commands.Add("\"" + model.PathExport + "\" OPEN");

            return string.Join(" ", commands);
        }
    }
}
