/*
 * Builds a compile script, sends it to the script service and records the resulting table in the
 * project database. ExecuteCompile opens the aggregation table, optionally opens a linked table as
 * secondary, and appends the one-line command built by GenerateScript; the JSON reply is parsed
 * into BaseExecScript. HandleCompile takes a result model and swaps the table record of that name
 * for a new one whose path is stored relative to the project's 04_table folder.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class CompileService : ICompileService, IBaseService
    {
        public static CompileService _compileService;
        private readonly IScriptService _scriptService;
        private readonly ITableService _tableService;
        private readonly IOpenService _openService;
        private readonly IEventBusService _eventBusService;

        private CompileService() { }

        /// <summary>
        /// Creates the single instance on first read and returns that same object afterwards; the
        /// private constructor leaves this as the only way to get one.
        /// </summary>
        public static CompileService Instance
        {
            get
            {
                if (_compileService == null)
                {
                    _compileService = new CompileService();
                }
                return _compileService;
            }
        }
        public async Task<BaseExecScript?> ExecuteCompile(CompileModel model, CallbackDelegate callbackExecute)
        {
            // The script is newline-separated: the aggregation open, then the SECONDARY open only
            // when LinkedTablePath differs from the empty string, then the compile line.
            var command = this._openService.CreateOpenQuery(model.AggregationTablePath) + (model.LinkedTablePath != "" ? "\n" + this._openService.CreateOpenQuery(model.LinkedTablePath, ConstantsCommand.SECONDARY) : "") + "\n" + GenerateScript(model);

            var reqModel = new ExecuteScriptReqModel()
            {
                Command = command,
                ProjectPath = AppSettingUtils.LastProjectInfo!.Path
            };
            // A reply that is the JSON literal null yields a null result.
            return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService.ExecuteScript(reqModel, callbackExecute));
        }

        public async Task HandleCompile(CompileExecResModel model)
        {
            if (model.TableObj != null)
            {
                await _tableService.DeleteTable(model.TableObj!.Name);

                using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    Database.Models.Table newTableObj = new Database.Models.Table()
                    {
                        Name = model.TableObj!.Name,
                        FileFullPath = model.TableObj!.FileFullPath,
                        Schemas = model.TableObj!.Schemas,
                        KeepTitle = model.TableObj!.KeepTitle
                    };
                    // Example: a project file at C:\p\proj.db gives root C:\p\04_table, so
                    // C:\p\04_table\a\t.hdf5 is stored as a\t.hdf5; the match is ordinal and
                    // case-sensitive, so any other spelling keeps its full path.
                    var rootPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                    newTableObj.FileFullPath = newTableObj.FileFullPath.Replace(rootPath + @"\", "");
                    // Runs of either slash collapse to one backslash, e.g. a//b\\c becomes a\b\c.
                    newTableObj.FileFullPath = Regex.Replace(newTableObj.FileFullPath, @"[\\/]+", @"\");
                    await appContext.AddAsync(newTableObj);
                    await appContext.SaveChangesAsync();
                }
            }
        }

        /// <summary>
        /// Create compile command
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string GenerateScript(CompileModel model)
        {
            var command = new List<string>
            {
                ConstantsCommand.COMPILE
            };
            command.Add(ConstantsCommand.ON);
            // Token order is COMPILE, ON, aggregation field names, the optional linked part, an
            // optional IF clause, TO, the quoted output path and OPEN, joined with single spaces.
            command.AddRange(model.AggregationFields.Select(g => g.FieldName).ToList());
            if (!string.IsNullOrEmpty(model.LinkedTablePath))
            {
                List<string> linkedFields = model.LinkedFields.Select(g => g.FieldName).ToList();
                // A lone ALLFIELDS entry writes FIELDS then ON, any other non-empty list writes ON
                // then FIELDS, and both then append the names, ALLFIELDS included; an empty list
                // adds nothing.
                if (linkedFields.Count() == 1 && linkedFields[0] == ConstantsCommand.ALLFIELDS)
                {
                    command.Add(ConstantsCommand.FIELDS);
                    command.Add(ConstantsCommand.ON);
                }
                else if (linkedFields.Count() > 0)
                {
                    command.Add(ConstantsCommand.ON);
                    command.Add(ConstantsCommand.FIELDS);
                }
                command.AddRange(linkedFields);
            }

            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                command.Add($"{ConstantsCommand.IF} {model.IfStatement}");
            }

            command.Add(ConstantsCommand.TO);
            command.Add($"\"{model.OutputTablePath}\"");
            command.Add(ConstantsCommand.OPEN);

            return string.Join(" ", command);
        }
    }
}
